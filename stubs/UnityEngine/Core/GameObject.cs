// Stand-in for the Unity 4 engine: GameObject (components, activation, tags, layers, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        /// <summary>A Resources placeholder (a prefab asset): inactive so that it never wakes itself, while its
        /// clones wake as an instantiated prefab's do.</summary>
        internal bool m_IsAsset;
        internal bool m_IsPlaceholder; // a blank asset of Resources.Load, or a copy of one

        internal GameObject(string name, bool active) : this(name) { m_ActiveSelf = active; m_IsAsset = true; m_IsPlaceholder = true; }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// The layer is stored as given in this stub, with no range check, while Unity rejects a
        /// layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// A tag that is not defined simply compares false in this stub, while Unity reports an
        /// error for a tag missing from the tag list.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform parent = transform.m_Parent;
                return (object)parent == null || parent.m_GameObject.activeInHierarchy;
            }
        }

        /// <summary>Unity 4's deprecated flag: reads as activeInHierarchy, writes as SetActive.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) PlayerLoop.ActivationChanged(this, now);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return null;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent: '" + componentType + "' is not a component type that can be added.");
            foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent required = (RequireComponent)attribute;
                foreach (Type needed in new Type[] { required.m_Type0, required.m_Type1, required.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            }
            Component component = Cloner.CreateInstance(componentType) as Component;
            component.m_GameObject = this;
            m_Components.Add(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        public Component AddComponent(string className)
        {
            Type type = Cloner.FindType(className);
            if (type == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
            return AddComponent(type);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type) { return Collect<Component>(type, false, false, false); }

        public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false, false); }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = Collect<Component>(type, true, false, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type) { return Collect<Component>(type, true, false, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect<Component>(type, true, false, includeInactive); }

        public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false, false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, false, includeInactive); }

        public Component GetComponentInParent(Type type)
        {
            Component[] all = Collect<Component>(type, false, true, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return Collect<Component>(type, false, true, includeInactive); }

        public T[] GetComponentsInParent<T>() { return Collect<T>(typeof(T), false, true, false); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return Collect<T>(typeof(T), false, true, includeInactive); }

        T[] Collect<T>(Type type, bool children, bool parents, bool includeInactive)
        {
            List<T> found = new List<T>();
            if (children) CollectDown(transform, type, includeInactive, found);
            else if (parents)
            {
                for (Transform t = transform; (object)t != null; t = t.m_Parent)
                    if (includeInactive || t.m_GameObject.activeInHierarchy)
                        foreach (Component c in t.m_GameObject.m_Components) if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
            }
            else
                foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
            return found.ToArray();
        }

        static void CollectDown<T>(Transform t, Type type, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.m_GameObject.activeInHierarchy) return;
            foreach (Component c in t.m_GameObject.m_Components) if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
            foreach (Transform child in t.m_Children) CollectDown(child, type, includeInactive, found);
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(transform, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(Transform t, string methodName, object parameter)
        {
            bool received = Messages.Send(t.m_GameObject, methodName, parameter);
            foreach (Transform child in t.m_Children.ToArray()) received |= Broadcast(child, methodName, parameter);
            return received;
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; (object)t != null; t = t.m_Parent) received |= Messages.Send(t.m_GameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                bool fromRoot = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in PlayerLoop.LiveGameObjects())
                {
                    if (go.name != first || !go.activeInHierarchy) continue;
                    if (fromRoot && (object)go.transform.m_Parent != null) continue;
                    if (slash < 0) return go;
                    Transform found = go.transform.Find(path.Substring(slash + 1));
                    if ((object)found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            foreach (GameObject go in PlayerLoop.LiveGameObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.LiveGameObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Only an empty object named after the primitive type is made in this stub; Unity also
            // adds a mesh filter, a mesh renderer and a collider for the shape.
            return new GameObject(type.ToString());
        }
    }
}
