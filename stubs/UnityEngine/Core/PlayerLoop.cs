// Stand-in for the Unity 4 engine's player: keeps the live objects and runs the frames (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, coroutines, Invoke, OnDisable, OnDestroy, Destroy at frame end, Time) and
// the phone bridge's UnityApp.BeginInvoke queue. The start and the tests drive it with Step/RunFrames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>All engine state is kept under this lock; a frame runs while holding it.</summary>
        public static readonly object Sync = new object();

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static string s_PendingLevel;
        static int s_PendingLevelIndex;
        static bool s_QuitSent;

        class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Set by Application.Quit; the frame that sees it sends OnApplicationQuit, and the host stops
        /// running frames.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The frame length used by Step() when none is given.</summary>
        public static float DefaultDeltaTime = 1f / 60f;

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Step();
        }

        public static void Step() { Step(DefaultDeltaTime); }

        public static void Step(float realDeltaTime)
        {
            lock (Sync)
            {
                Time.BeginFrame(realDeltaTime);
                UnityPlayer.UnityApp.RunQueued();
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.BeginFixedStep();
                    foreach (MonoBehaviour mb in Running()) if (mb.m_Running && mb.m_Started) Messages.Call(mb, "FixedUpdate");
                    RunCoroutines(Coroutine.Wait.FixedUpdate);
                    Time.EndFixedStep();
                }
                foreach (MonoBehaviour mb in Running()) if (mb.m_Running && mb.m_Started) Messages.Call(mb, "Update");
                RunInvokes();
                RunCoroutines(Coroutine.Wait.Update);
                foreach (MonoBehaviour mb in Running()) if (mb.m_Running && mb.m_Started) Messages.Call(mb, "LateUpdate");
                RunCoroutines(Coroutine.Wait.EndOfFrame);
                RunDestroys();
                RunLevelLoad();
                if (QuitRequested && !s_QuitSent)
                {
                    s_QuitSent = true;
                    foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (mb.m_GameObject.activeInHierarchy) Messages.Call(mb, "OnApplicationQuit");
                }
            }
        }

        // ---- registry ----

        internal static void Register(GameObject go) { lock (Sync) s_GameObjects.Add(go); }

        internal static void Register(ScriptableObject so) { lock (Sync) s_ScriptableObjects.Add(so); }

        internal static GameObject[] LiveGameObjects() { lock (Sync) return s_GameObjects.ToArray(); }

        internal static ScriptableObject[] LiveScriptableObjects() { lock (Sync) return s_ScriptableObjects.ToArray(); }

        static MonoBehaviour[] Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in s_Behaviours) if (mb.m_Running) running.Add(mb);
            return running.ToArray();
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            lock (Sync)
            {
                s_Behaviours.Add(mb);
                if (c.m_GameObject.activeInHierarchy) Activate(mb);
            }
        }

        internal static void ScriptableObjectCreated(ScriptableObject so)
        {
            Messages.Call(so, "Awake");
            if (!so.m_Destroyed) Messages.Call(so, "OnEnable");
        }

        /// <summary>Awake once, then OnEnable if enabled; Start is queued for the next frame.</summary>
        static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            }
            if (mb.m_Enabled) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.m_Running) return;
            mb.m_Running = true;
            Messages.Call(mb, "OnEnable");
            if (!mb.m_Started && !mb.m_StartQueued)
            {
                mb.m_StartQueued = true;
                s_StartQueue.Add(mb);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_Running) return;
            mb.m_Running = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            lock (Sync)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (active) Activate(mb);
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
                foreach (Transform child in go.transform.m_Children.ToArray())
                    if (child.m_GameObject.m_ActiveSelf) ActivationChanged(child.m_GameObject, active);
            }
        }

        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                MonoBehaviour[] batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (!mb.m_Running || mb.m_Started || mb.m_Destroyed) continue;
                    mb.m_Started = true;
                    IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
                    if (routine != null) StartCoroutine(mb, routine, "Start");
                }
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            lock (Sync) s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(d => d.Value <= Time.time);
            s_Destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            lock (Sync)
            {
                if (obj.m_Destroyed) return;
                GameObject go = obj as GameObject;
                if (go != null) { DestroyGameObject(go); return; }
                Component c = obj as Component;
                // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
                // refuses to destroy a Transform component and logs an error telling the caller to
                // destroy the game object instead.
                if (c is Transform) { DestroyGameObject(c.m_GameObject); return; }
                if (c != null)
                {
                    DestroyComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    return;
                }
                ScriptableObject so = obj as ScriptableObject;
                if (so != null)
                {
                    Messages.Call(so, "OnDisable");
                    Messages.Call(so, "OnDestroy");
                    s_ScriptableObjects.Remove(so);
                }
                obj.m_Destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (go.activeInHierarchy) ActivationChanged(go, false);
            DestroyTree(go);
            Transform t = go.transform;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = null;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        // ---- levels ----

        internal static void LoadLevel(string name, int index)
        {
            lock (Sync) { s_PendingLevel = name; s_PendingLevelIndex = index; }
        }

        internal static bool LevelPending { get { return s_PendingLevel != null; } }

        /// <summary>Scenes are not written: loading one destroys what is not kept, newest first, and loads nothing.</summary>
        static void RunLevelLoad()
        {
            if (s_PendingLevel == null) return;
            GameObject[] roots = s_GameObjects.ToArray();
            Array.Reverse(roots);
            foreach (GameObject go in roots)
                if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_DontDestroyOnLoad && !go.m_IsAsset) DestroyNow(go); // assets stay
            Application.SetLoadedLevel(s_PendingLevel, s_PendingLevelIndex);
            s_PendingLevel = null;
            Time.LevelLoaded();
            foreach (MonoBehaviour mb in Running()) Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            lock (Sync)
            {
                s_Coroutines.Add(co);
                Advance(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            lock (Sync)
            {
                foreach (Coroutine co in s_Coroutines.ToArray())
                    if (co.m_Owner == owner && match(co)) { co.m_Done = true; s_Coroutines.Remove(co); }
            }
        }

        /// <summary>Runs the routine to its next yield and decides what it waits for.</summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.m_Done) return;
            if (!more || co.m_Owner.m_Destroyed)
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
                return;
            }
            object current = co.m_Routine.Current;
            co.m_YieldFrame = Time.frameCount;
            co.m_WaitOn = null;
            co.m_Wait = Coroutine.Wait.Update;
            if (current is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
            else co.m_ResumeAt = 0f;
            if (current is WaitForFixedUpdate) co.m_Wait = Coroutine.Wait.FixedUpdate;
            else if (current is WaitForEndOfFrame) co.m_Wait = Coroutine.Wait.EndOfFrame;
            else if (current is Coroutine) co.m_WaitOn = current;
            else if (current is IEnumerator) co.m_WaitOn = StartCoroutine(co.m_Owner, (IEnumerator)current, null);
            else if (current != null && IsDoneProperty(current.GetType()) != null) co.m_WaitOn = current;
        }

        static PropertyInfo IsDoneProperty(Type type) { return type.GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance); }

        static bool Ready(Coroutine co, Coroutine.Wait phase)
        {
            if (co.m_Wait != phase) return false;
            if (phase == Coroutine.Wait.EndOfFrame) return true;
            if (phase == Coroutine.Wait.Update && co.m_YieldFrame >= Time.frameCount) return false;
            if (co.m_WaitOn is Coroutine) return ((Coroutine)co.m_WaitOn).m_Done;
            if (co.m_WaitOn != null) return (bool)IsDoneProperty(co.m_WaitOn.GetType()).GetValue(co.m_WaitOn);
            return Time.time >= co.m_ResumeAt;
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && Ready(co, phase)) Advance(co);
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            lock (Sync) s_Invokes.Add(new PendingInvoke { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            lock (Sync) s_Invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            lock (Sync) return s_Invokes.Exists(i => i.target == (object)target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke pending in s_Invokes.ToArray())
            {
                if (pending.time > Time.time || !pending.target.m_GameObject.activeInHierarchy) continue;
                if (pending.repeat > 0f) pending.time += pending.repeat;
                else s_Invokes.Remove(pending);
                if (Messages.Find(pending.target.GetType(), pending.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + pending.target.GetType().Name + "." + pending.method + " couldn't be called.");
                else Messages.Call(pending.target, pending.method);
            }
        }
    }
}
