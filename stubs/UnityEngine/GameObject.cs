// Stand-in for the Unity engine (GameObject): the engine can't be had here; an in-memory object tree with real lifecycle calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isTemplate;   // prefab loaded by Resources: never runs, never found
        string m_tag = "Untagged";
        int m_layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_isTemplate = template;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!template) Engine.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted here, and null is stored as "Untagged"; Unity instead reports an
        /// error when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        /// <summary>
        /// Any integer is stored here, while Unity accepts only layers 0 to 31 and logs an error
        /// for any other value.
        /// </summary>
        public int layer { get { return m_layer; } set { m_layer = value; } }
        /// <summary>
        /// This stub compares the strings directly, so a tag that is not defined simply gives
        /// false; Unity logs an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) { return m_tag == tag; }
        public bool isStatic { get; set; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || m_isTemplate) return false;
                Transform t = m_transform;
                while (t != null)
                {
                    if (!t.m_gameObject.m_activeSelf) return false;
                    t = t.m_parent;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            if (m_isTemplate || m_destroyed) { m_activeSelf = value; return; }
            bool parentActive = m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy;
            if (!value)
            {
                if (parentActive) Engine.Deactivating(this);
                m_activeSelf = false;
            }
            else
            {
                m_activeSelf = true;
                if (parentActive) Engine.Activated(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform c in m_transform.m_children.ToArray()) c.m_gameObject.SetActiveRecursively(state);
        }

        // --- components -------------------------------------------------------------------
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && rt != componentType && GetComponent(rt) == null && !rt.IsAbstract) AddComponent(rt);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.InitSerialized(c);
            AttachComponent(c);
            Engine.ComponentAdded(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        static bool Alive(Component c) { return !c.m_destroyed; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (Alive(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (Alive(c) && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
            {
                if (!Alive(c)) continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type || t.FullName == type) return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in m_components)
                if (Alive(c) && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            GetComponents<T>(r);
            return r.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_components)
                if (Alive(c) && c is T) results.Add((T)(object)c);
        }

        void Collect(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !activeInHierarchy && !m_isTemplate) return;
            if (!includeInactive && m_isTemplate && !m_activeSelf) return;
            foreach (Component c in m_components)
                if (Alive(c) && type.IsInstanceOfType(c)) into.Add(c);
            foreach (Transform ch in m_transform.m_children)
                if (!ch.m_gameObject.m_destroyed) ch.m_gameObject.Collect(type, includeInactive, into);
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            Collect(type, includeInactive, r);
            return r.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> r = new List<T>();
            GetComponentsInChildren<T>(includeInactive, r);
            return r.ToArray();
        }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            List<Component> r = new List<Component>();
            Collect(typeof(T), includeInactive, r);
            results.Clear();
            foreach (Component c in r) results.Add((T)(object)c);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            Collect(type, includeInactive, r);
            return r.Count > 0 ? r[0] : null;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                GameObject g = t.m_gameObject;
                if (!includeInactive && !g.activeInHierarchy && !g.m_isTemplate) continue;
                foreach (Component c in g.m_components)
                    if (Alive(c) && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            Component[] a = GetComponentsInParent(typeof(T), includeInactive);
            T[] r = new T[a.Length];
            for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
            return r;
        }
        public Component GetComponentInParent(Type type)
        {
            Component[] a = GetComponentsInParent(type, false);
            return a.Length > 0 ? a[0] : null;
        }
        public T GetComponentInParent<T>()
        {
            Component c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        // --- messages ---------------------------------------------------------------------
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_transform; t != null; t = t.m_parent)
                any |= Messages.Send(t.m_gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = Broadcast(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy) return false;
            bool any = Messages.Send(this, methodName, parameter);
            foreach (Transform c in m_transform.m_children.ToArray())
                any |= c.m_gameObject.Broadcast(methodName, parameter);
            return any;
        }

        // --- lookup -----------------------------------------------------------------------
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rooted = name[0] == '/';
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject g in Engine.LiveGameObjects())
                {
                    if (g.name != first || !g.activeInHierarchy) continue;
                    if (rooted && g.m_transform.m_parent != null) continue;
                    if (rest == null) return g;
                    Transform t = g.m_transform.Find(rest);
                    if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
                }
                return null;
            }
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            Primitives.Build(go, type);
            return go;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException. The search returns the first live, active match in registration order.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.m_tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// An undefined tag yields an empty array here, where Unity throws a UnityException.
        /// Objects that are inactive in the hierarchy are skipped, as in Unity.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.m_tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }
}
