// Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value; }

        internal Object CloneRaw() { return (Object)MemberwiseClone(); }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = !x, yn = !y;
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            var o = other as Object;
            return (o != null || other == null) && this == o;
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) EngineHost.ScheduleDestroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in EngineHost.LiveComponents(typeof(T))) return (T)(object)c;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var c in EngineHost.LiveComponents(typeof(T))) list.Add((T)(object)c);
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineHost.Clone(original, parent); }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        internal override string GetName() { return m_gameObject == null ? base.GetName() : m_gameObject.name; }
        internal override void SetName(string value) { if (m_gameObject == null) base.SetName(value); else m_gameObject.name = value; }

        internal virtual void Tick(float dt) { }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null) EngineHost.Refresh(mb);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool m_active = true;
        internal bool placeholder, scene, asset;
        readonly Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            asset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            comps.Add(m_transform);
            if (!isAsset) EngineHost.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (asset) return false;
                for (var t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (EngineHost.LogActivation) EngineHost.Log.WriteLine((value ? "show " : "hide ") + name);
            if (activeInHierarchy != was) EngineHost.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            // Only the first type of each RequireComponent is added here; Unity also adds the
            // second and third types that the attribute can name.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            comps.Add(c);
            EngineHost.Added(c);
        }

        internal Component Find(Type type)
        {
            foreach (var c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// On a placeholder object a missing non-abstract component is created and attached on
        /// lookup, unlike Unity, where GetComponent never adds a component and gives null when none
        /// is found.
        /// </summary>
        internal Component FindOrAdd(Type type)
        {
            var c = Find(type);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = AddComponent(type);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)FindOrAdd(typeof(T)); }
        public Component GetComponent(Type type) { return FindOrAdd(type); }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in comps) if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var found = Search(typeof(T));
            if (found == null && placeholder) found = FindOrAdd(typeof(T));
            return (T)(object)found;
        }

        Component Search(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = Find(type);
            if (c != null) return c;
            foreach (var ch in m_transform.children)
            {
                c = ch.m_gameObject.Search(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !m_active) return;
            foreach (var c in comps) if (!c.destroyed && c is T) list.Add((T)(object)c);
            foreach (var ch in m_transform.children) ch.m_gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in comps.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = null;
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (cand.Name == methodName && cand.GetParameters().Length <= 1) { m = cand; break; }
                if (m == null) continue;
                received = true;
                EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) EngineHost.Log.WriteLine("error: SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// When no active object with the name exists, this returns a new placeholder object rather
        /// than null as Unity does, and GetComponent, GetComponentInChildren, Transform.Find and
        /// GetChild on that object create whatever is asked for.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in EngineHost.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            var p = new GameObject(name);
            p.placeholder = true;
            return p;
        }
    }
}
