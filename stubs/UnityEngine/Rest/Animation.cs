// Stand-in for the Unity 4 engine's animation: the legacy Animation component with its clips and states, and the
// Mecanim Animator with its parameters. Nothing is posed. Play records the state; a playing state's time runs on with
// the stand-in's Time (read when asked), so a clip that doesn't loop stops once its length has passed. Clip events are
// kept but not sent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationEvent[] events
        {
            get { return _events.ToArray(); }
            set { _events.Clear(); if (value != null) _events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
    }

    // A reference to something the engine tracks (an animation state): it tests true while it exists.
    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return (object)exists != null; }
    }

    public class AnimationState : TrackedReference
    {
        private float _time, _stamp;
        private bool _enabled;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        // Brings the time up to the stand-in's clock; a clip played once stops (and rewinds) at its end.
        internal void Sync()
        {
            float now = Time.time;
            if (_enabled)
            {
                _time += (now - _stamp) * speed;
                WrapMode mode = wrapMode == WrapMode.Default && clip != null ? clip.wrapMode : wrapMode;
                bool once = mode == WrapMode.Default || mode == WrapMode.Once;
                if (once && (speed >= 0f ? _time >= length : _time <= 0f))
                {
                    _enabled = false;
                    _time = 0f;
                }
            }
            _stamp = now;
        }

        public float time
        {
            get { Sync(); return _time; }
            set { Sync(); _time = value; }
        }

        public float normalizedTime
        {
            get { float l = length; return l > 0f ? time / l : 0f; }
            set { time = value * length; }
        }

        public bool enabled
        {
            get { Sync(); return _enabled; }
            set { Sync(); _enabled = value; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> _states = new List<AnimationState>();
        private readonly List<AnimationState> _queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in _states) if (s.name == name) return s;
                return null;
            }
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(_states).GetEnumerator(); }

        public int GetClipCount() { return _states.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            _states.Add(new AnimationState(clip, newName) { wrapMode = wrapMode });
        }

        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }

        public void RemoveClip(string clipName) { _states.RemoveAll(s => s.name == clipName); }

        public void RemoveClip(AnimationClip clip) { _states.RemoveAll(s => s.clip == clip); }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.clip : null;
        }

        // Starts queued states once nothing else plays.
        private void RunQueue()
        {
            if (_queue.Count == 0) return;
            foreach (AnimationState s in _states) if (s.enabled) return;
            AnimationState next = _queue[0];
            _queue.RemoveAt(0);
            Start(next);
        }

        public bool isPlaying
        {
            get
            {
                RunQueue();
                foreach (AnimationState s in _states) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            RunQueue();
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        private static void Start(AnimationState s)
        {
            if (!s.enabled) s.time = 0f;
            s.enabled = true;
            s.weight = 1f;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            _queue.Clear();
            foreach (AnimationState s in _states)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) s.enabled = false;
            Start(state);
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            if (queue == QueueMode.PlayNow) Start(state);
            else { _queue.Add(state); RunQueue(); }
            return state;
        }

        public void Stop()
        {
            _queue.Clear();
            foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s == null) return;
            s.enabled = false;
            s.time = 0f;
        }

        public void Rewind() { foreach (AnimationState s in _states) s.time = 0f; }

        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

        public void Sample() { }

        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = true;
            s.weight = targetWeight;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal int m_Tag;
        internal bool m_Loop;

        public int nameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public int tagHash { get { return m_Tag; } }
        public bool loop { get { return m_Loop; } }

        public bool IsName(string name) { return Animator.StringToHash(name) == m_Name; }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
    }

    public class Avatar : Object
    {
        public bool isValid { get { return true; } }
        public bool isHuman { get { return false; } }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();

        // The avatar the animator was given with its model: a placeholder, as the models are not here.
        public Avatar avatar { get; set; } = new Avatar();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        // The layers the game has addressed (the base layer at least).
        public int layerCount
        {
            get
            {
                int count = 1;
                foreach (int l in _layerWeights.Keys) count = Mathf.Max(count, l + 1);
                return count;
            }
        }

        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }

        public float GetLayerWeight(int layerIndex)
        {
            float w;
            return _layerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f);
        }

        public void SetLayerWeight(int layerIndex, float weight) { _layerWeights[layerIndex] = weight; }

        // The engine's name hash: the CRC-32 of the name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        private T Get<T>(int id) { object v; return _parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T); }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { _parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { _parameters[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { _parameters[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetTrigger(string name) { SetBool(name, true); }
        public void SetTrigger(int id) { SetBool(id, true); }
        public void ResetTrigger(string name) { SetBool(name, false); }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }

        // Records the state as the layer's current one.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _states[layer < 0 ? 0 : layer] = new AnimatorStateInfo
            {
                m_Name = stateNameHash,
                m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime
            };
        }

        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(stateName, layer, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            _states.TryGetValue(layerIndex, out info);
            return info;
        }

        // No transitions run: there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }

        public bool IsInTransition(int layerIndex) { return false; }
    }
}
