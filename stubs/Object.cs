// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour and the
// inspector attributes), written from the scripts' use of it. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Cloner.CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Enter(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            Engine.destroyQueue.Add((obj, Time.time + t));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        /// <summary>
        /// Any string can be assigned here, but Unity throws when a tag not defined in its tag
        /// manager is set.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        // The host's part builds scene objects with new GameObject(name) and prefabs with
        // Engine.Prefab(name).
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inPrefab => isPrefab || (transform.parent != null && transform.parent.gameObject.inPrefab);
        internal bool live => activeInHierarchy && !inPrefab;

        /// <summary>
        /// This stub only sets the flag, whereas Unity's SetActive also calls OnEnable or OnDisable
        /// on the object's enabled scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Cloner.FillSerialized(c);
            Attach(c);
            // Only Awake runs here, whereas Unity's AddComponent on an active object also calls
            // OnEnable right after Awake.
            if (live && c is MonoBehaviour mb) mb.Call("Awake");
            return c;
        }

        internal void AttachCopy(Component c) => Attach(c);
        internal void Remove(Component c) => components.Remove(c);

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public void SendMessage(string methodName) => Send(methodName, new object[0]);
        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        void Send(string methodName, object[] args)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                received |= mb.Call(methodName, args);
            if (!received) Debug.Log($"SendMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.live && g.name == name);
        /// <summary>
        /// This stub returns an empty array for any tag no object carries, whereas Unity throws a
        /// UnityException for a tag not defined in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.live && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        // Called on a component's copy once Instantiate has copied its fields.
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(b => b.GetBaseDefinition() == m.GetBaseDefinition())));
                methods[(type, name)] = found = list.OrderByDescending(m => m.GetParameters().Length).ToArray();
            }
            return found;
        }

        // Calls the method of that name, as Unity's messages do; false when there is none.
        internal bool Call(string name, params object[] args)
        {
            foreach (var m in Methods(GetType(), name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && args.Length == 1)
                {
                    object arg = args[0];
                    Type pt = ps[0].ParameterType;
                    if (arg != null && !pt.IsInstanceOfType(arg))
                    {
                        if (!arg.GetType().IsPrimitive || !pt.IsPrimitive) continue;
                        arg = Convert.ChangeType(arg, pt);
                    }
                    Invoke(m, new[] { arg });
                    return true;
                }
                if (ps.Length == 0) { Invoke(m, new object[0]); return true; }
            }
            return false;
        }

        void Invoke(MethodInfo m, object[] args)
        {
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
