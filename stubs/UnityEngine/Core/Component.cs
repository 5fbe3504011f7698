// Stand-in for the Unity 4 engine: Component, Behaviour, MonoBehaviour (coroutines, Invoke) and ScriptableObject,
// with the Windows Phone 8 bridge's (UIntPtr) constructors and Unity_Serialize/Unity_Deserialize/Unity_RemapPPtrs.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;

        public Component() { }

        protected internal Component(UIntPtr dummy) { }

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.transform; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }

        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }

        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public Component GetComponentInParent(Type type) { return m_GameObject.GetComponentInParent(type); }

        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInParent(type, includeInactive); }

        public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }

        public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

        public void SendMessageUpwards(string methodName) { m_GameObject.SendMessageUpwards(methodName); }

        public void SendMessageUpwards(string methodName, object value) { m_GameObject.SendMessageUpwards(methodName, value); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public Behaviour() { }

        protected internal Behaviour(UIntPtr dummy) : base(dummy) { }

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && (object)m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed)
                {
                    if (value) PlayerLoop.Enable(mb); else PlayerLoop.Disable(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour, IUnitySerializable
    {
        internal bool m_Awoken, m_Running, m_Started, m_StartQueued;

        public MonoBehaviour() { }

        protected internal MonoBehaviour(UIntPtr dummy) : base(dummy) { }

        public bool useGUILayout { get; set; } = true;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator routine = method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
            return routine == null ? null : PlayerLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, c => c.m_MethodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(this, c => c.m_Routine == routine); }

        public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutines(this, c => c == routine); }

        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, c => true); }

        // ---- invokes ----

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

        // ---- the phone bridge's generated serialization members ----

        public virtual void Unity_Serialize() { }

        public virtual void Unity_Deserialize() { }

        public virtual void Unity_RemapPPtrs() { }
    }

    public class ScriptableObject : Object, IUnitySerializable
    {
        public ScriptableObject() { PlayerLoop.Register(this); }

        protected internal ScriptableObject(UIntPtr dummy) : base(dummy) { PlayerLoop.Register(this); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Cloner.CreateInstance(type);
            PlayerLoop.ScriptableObjectCreated(so);
            return so;
        }

        /// <summary>
        /// An unknown class name gives a null type here, which then throws inside
        /// Cloner.CreateInstance; Unity instead logs an error and returns null.
        /// </summary>
        public static ScriptableObject CreateInstance(string className) { return CreateInstance(Cloner.FindType(className)); }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        /// <summary>
        /// Empty in this stub; in Unity the dirty mark only matters to the editor, which uses it to
        /// save the asset.
        /// </summary>
        public void SetDirty() { }

        public virtual void Unity_Serialize() { }

        public virtual void Unity_Deserialize() { }

        public virtual void Unity_RemapPPtrs() { }
    }
}
