// Stand-in for Unity's trigger physics: sphere and box colliders, trigger enter / stay / exit each
// fixed step, and ray casts. No rigid bodies, no forces. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal bool live => enabled && !destroyed && gameObject.live;
        // The collider as a box in world space: centre, axes and half sizes.
        internal virtual (Vector3 c, Vector3[] axes, Vector3 half) Box() => default;
        internal virtual bool IsSphere => false;
        internal virtual float Radius => 0;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override bool IsSphere => true;
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override (Vector3 c, Vector3[] axes, Vector3 half) Box()
        {
            Quaternion r = transform.rotation;
            Vector3 h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            return (WorldCenter, new[] { r * Vector3.right, r * Vector3.forward, r * Vector3.up }, new Vector3(Math.Abs(h.x), Math.Abs(h.z), Math.Abs(h.y)));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static Vector3 Closest(Vector3 p, (Vector3 c, Vector3[] axes, Vector3 half) b)
        {
            Vector3 d = p - b.c, q = b.c;
            for (int i = 0; i < 3; i++)
                q += b.axes[i] * Mathf.Clamp(Vector3.Dot(d, b.axes[i]), -Get(b.half, i), Get(b.half, i));
            return q;
        }

        static bool Separated(Vector3 axis, (Vector3 c, Vector3[] axes, Vector3 half) a, (Vector3 c, Vector3[] axes, Vector3 half) b)
        {
            if (axis.magnitude < 1e-6f) return false;
            float Reach((Vector3 c, Vector3[] axes, Vector3 half) o) =>
                Enumerable.Range(0, 3).Sum(i => Get(o.half, i) * Math.Abs(Vector3.Dot(o.axes[i], axis)));
            return Math.Abs(Vector3.Dot(b.c - a.c, axis)) > Reach(a) + Reach(b);
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a.IsSphere && b.IsSphere) return Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.Radius + b.Radius;
            if (a.IsSphere || b.IsSphere)
            {
                Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
                return Vector3.Distance(Closest(s.WorldCenter, box.Box()), s.WorldCenter) <= s.Radius;
            }
            var ba = a.Box(); var bb = b.Box();
            var axes = ba.axes.Concat(bb.axes).Concat(ba.axes.SelectMany(x => bb.axes.Select(y => Vector3.Cross(x, y))));
            return !axes.Any(ax => Separated(ax.normalized, ba, bb));
        }

        static IEnumerable<Collider> All() =>
            Engine.objects.Where(g => g.live).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToList();

        // One fixed step of trigger contacts: Enter on the first step of a contact, Stay on each.
        internal static void Step()
        {
            // This stub sends trigger messages for any overlapping pair where one collider is a
            // trigger; Unity also needs a Rigidbody on at least one of the two objects.
            var all = All().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
            {
                if (!touching.Remove(pair)) Tell(pair, "OnTriggerEnter");
                Tell(pair, "OnTriggerStay");
            }
            foreach (var pair in touching.Where(p => p.Item1.live && p.Item2.live))
                Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (var mb in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (pair.a.gameObject.live) mb.Call(message, pair.b);
            foreach (var mb in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (pair.b.gameObject.live) mb.Call(message, pair.a);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            // This stub has no layer mask, so any live collider, trigger or not, can be hit,
            // whereas Unity's default mask skips the Ignore Raycast layer.
            foreach (var c in All())
            {
                float t = c.IsSphere ? RaySphere(origin, d, c.WorldCenter, c.Radius) : RayBox(origin, d, c.Box());
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hit = new RaycastHit { collider = c, point = origin + d * t, distance = t };
                }
            }
            return hit.collider != null;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r;
            if (k <= 0) return -1;
            float disc = b * b - k;
            if (b > 0 || disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }

        static float RayBox(Vector3 o, Vector3 d, (Vector3 c, Vector3[] axes, Vector3 half) b)
        {
            float tmin = float.MinValue, tmax = float.MaxValue;
            Vector3 p = b.c - o;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(b.axes[i], p), f = Vector3.Dot(b.axes[i], d), h = Get(b.half, i);
                if (Math.Abs(f) < 1e-6f) { if (Math.Abs(e) > h) return -1; continue; }
                float t1 = (e + h) / f, t2 = (e - h) / f;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin >= 0 ? tmin : -1;
        }
    }
}
