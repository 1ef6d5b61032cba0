// Stand-in for the Unity 4.3 engine (UnityEngine): GameObject (activation, components, messages, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_transform;
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_dontDestroy;
        int m_layer;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            SetName(name);
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene) { m_inScene = true; Scene.roots.Add(this); }
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// logs an error for other values.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool IsLive => m_inScene && !m_destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = IsLive;
            m_activeSelf = value;
            Scene.OnLiveChanged(this, was);
        }

        public Renderer renderer => GetComponent<Renderer>();

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => Collect<T>(typeof(T), false, false);
        internal Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            return FindInChildren(this, type);
        }
        static Component FindInChildren(GameObject g, Type type)
        {
            if (!g.m_activeSelf) return null;
            var c = g.GetComponent(type);
            if (c != null) return c;
            foreach (var ch in g.m_transform.m_children)
            {
                c = FindInChildren(ch.m_gameObject, type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public T[] GetComponentsInChildren<T>() => Collect<T>(typeof(T), true, false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(typeof(T), true, includeInactive);

        T[] Collect<T>(Type type, bool children, bool includeInactive)
        {
            var list = new List<T>();
            if (!children) { foreach (var c in m_components) if (type.IsInstanceOfType(c)) list.Add((T)(object)c); }
            else if (includeInactive || activeInHierarchy) CollectRec(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void CollectRec<T>(GameObject g, Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.m_activeSelf) return;
            foreach (var c in g.m_components) if (type.IsInstanceOfType(c)) list.Add((T)(object)c);
            foreach (var ch in g.m_transform.m_children) CollectRec(ch.m_gameObject, type, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className)
        {
            var t = TypeResolver.FindComponent(className);
            if (t == null) { Debug.LogError("AddComponent: no component class named '" + className + "'"); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType.Name);
                return null;
            }
            // Only the first type of each RequireComponent is added here, while Unity's
            // RequireComponent can name up to three types and adds each one that is missing.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var comp = (Component)Activator.CreateInstance(componentType, true);
            comp.m_gameObject = this;
            m_components.Add(comp);
            if (comp is MonoBehaviour mb && IsLive) Scene.AwakeAndEnable(mb);
            return comp;
        }

        public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);

        public static GameObject Find(string name) => Scene.Find(name);
    }
}
