// Stand-in for Unity's player loop and scene loading, for the host's part (the example and the
// tests): build objects and prefabs, register scene builders, step frames. Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        // Builders of the scenes Application.LoadLevel can load, by scene name.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        static double fixedTime;

        static Engine() => CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // A prefab asset: not in the scene, no callbacks, copied into the scene by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name, true);

        // Everything back to a fresh start: empty scene, empty prefs, no builders, default screen.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear(); destroyQueue.Clear(); scenes.Clear(); Resources.registered.Clear();
            PlayerPrefs.DeleteAll(); Input.Reset(); Physics.Reset();
            pendingLevel = null; Time.now = fixedTime = 0; Time.timeScale = 1;
            Screen.SetResolution(1280, 720, false); Cursor.lockState = CursorLockMode.None;
            Application.platform = RuntimePlatform.LinuxPlayer; Application.loadedLevelName = ""; Application.quitRequested = false;
            GUI.drawn.Clear(); GUI.depth = 0;
        }

        // Loads a scene at once, as a pending LoadLevel does at the end of a frame.
        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (var g in objects.Where(g => !g.inPrefab).ToList()) Kill(g);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            Physics.Reset();
            Application.loadedLevelName = name;
            // A name with no registered builder still clears the scene and sets loadedLevelName,
            // leaving an empty scene. Unity instead logs an error and keeps the current scene.
            if (scenes.TryGetValue(name, out var build)) build();
        }

        internal static void Enter(GameObject root)
        {
            root.isPrefab = false;
            foreach (var mb in Behaviours(root)) if (mb.gameObject.live) mb.Call("Awake");
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject root) =>
            root.components.OfType<MonoBehaviour>().Concat(root.transform.children.ToList().SelectMany(c => Behaviours(c.gameObject))).ToList();

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour mb) => mb.enabled && !mb.destroyed && mb.gameObject.live;

        static void Each(string message)
        {
            foreach (var mb in Live()) if (Runs(mb) && mb.started) mb.Call(message);
        }

        static void StartPending()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Live().Where(mb => Runs(mb) && !mb.started).ToList()).Count > 0)
                foreach (var mb in waiting) if (!mb.started && Runs(mb)) { mb.started = true; mb.Call("Start"); }
        }

        // One frame of the player loop.
        public static void Frame()
        {
            // Every frame lasts exactly 0.02 s of game time times Time.timeScale, where Unity
            // measures real frame time. At timeScale 1 the fixed loop below runs once a frame, at
            // 0.5 once every second frame, and at 0 never.
            float dt = FrameTime * Time.timeScale;
            Time.now += dt;
            StartPending();
            while (fixedTime + FrameTime <= Time.now + 1e-6)
            {
                fixedTime += FrameTime;
                Each("FixedUpdate");
                Physics.Step();
                StartPending();
            }
            // Only Update is sent after the fixed steps; no LateUpdate follows, unlike Unity.
            Each("Update");
            foreach (var g in objects.Where(g => g.live).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is Animation a) a.Advance(dt);
                    if (c is AudioSource s) s.Advance(dt);
                }
            GUI.drawn.Clear();
            foreach (var mb in Live())
                if (Runs(mb) && mb.started) { GUI.matrix = Matrix4x4.identity; GUI.color = Color.white; mb.Call("OnGUI"); }
            foreach (var d in destroyQueue.Where(d => d.time <= Time.now + 1e-4).ToList())
            {
                destroyQueue.Remove(d);
                if (d.obj is GameObject g) Kill(g);
                else if (d.obj is Component c && !(c is Transform)) { c.gameObject.Remove(c); c.destroyed = true; }
            }
            Input.EndFrame();
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }
    }

    // Instantiate's copy and AddComponent's defaults, as Unity's serializer gives them.
    static class Cloner
    {
        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray &&
            t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || t.Namespace == "UnityEngine") &&
            t.GetConstructor(Type.EmptyTypes) != null;

        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value != null) { if (IsSerializableClass(t)) FillSerialized(value, depth + 1); }
                else if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsSerializableClass(t)) { var v = Activator.CreateInstance(t); FillSerialized(v, depth + 1); f.SetValue(target, v); }
            }
        }

        internal static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = Shell(source, map, true);
            foreach (var kv in map.ToList())
                if (kv.Key is Component from && !(from is Transform))
                {
                    foreach (var f in Fields(from.GetType())) f.SetValue(kv.Value, Copy(f.GetValue(from), map));
                    ((Component)kv.Value).OnCopied();
                }
            return copy;
        }

        static GameObject Shell(GameObject source, Dictionary<Object, Object> map, bool root)
        {
            var g = new GameObject(source.name, root) { tag = source.tag };
            g.SetActive(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                g.AttachCopy(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToList())
                Shell(child.gameObject, map, false).transform.SetParent(g.transform, false);
            return g;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
            }
            if (!IsSerializableClass(value.GetType())) return value;
            var copy = Activator.CreateInstance(value.GetType());
            foreach (var f in Fields(value.GetType())) f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }
    }
}
