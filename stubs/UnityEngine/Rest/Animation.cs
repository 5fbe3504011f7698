// Stand-in for the Unity 4 engine's animation: the legacy Animation component with its clips and states, and the
// Mecanim Animator with its parameters. Nothing is posed. Play records the state; a playing state's time runs on with
// the stand-in's Time (read when asked), so a clip that doesn't loop stops once its length has passed. Clip events are
// not sent.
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
        public float length { get; internal set; }
        public float frameRate { get; set; } = 60f;

        public void AddEvent(AnimationEvent evt) { }
    }

    // A reference to something the engine tracks (an animation state): it tests true while it exists.
    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return (object)exists != null; }
    }

    [System.Serializable] // an instantiated Animation gets its own copy of each clip's state
    public class AnimationState : TrackedReference
    {
        private float _time, _stamp;
        private bool _enabled;

        internal AnimationState(AnimationClip clip, string name)
        {
            Clip = clip;
            Name = name;
        }

        internal AnimationClip Clip { get; private set; }
        internal string Name { get; private set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return Clip != null ? Clip.length : 0f; } }

        // Brings the time up to the stand-in's clock; a clip played once stops (and rewinds) at its end.
        private void Sync()
        {
            float now = Time.time;
            if (_enabled)
            {
                _time += (now - _stamp) * speed;
                bool once = wrapMode == WrapMode.Default || wrapMode == WrapMode.Once;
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

    public class Animation : Behaviour
    {
        private List<AnimationState> _states = new List<AnimationState>(); // kept by Instantiate, as the engine keeps the clips
        private readonly List<AnimationState> _queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in _states) if (s.Name == name) return s;
                if (!gameObject.m_IsPlaceholder) return null;
                // A placeholder holds no art: every clip asked of it is a blank one.
                AddClip(new AnimationClip(), name);
                return this[name];
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.RemoveAll(s => s.Name == newName);
            _states.Add(new AnimationState(clip, newName));
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.Clip : null;
        }

        // Starts the queued states, one after another, once nothing else plays.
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

        private static void Start(AnimationState s)
        {
            if (!s.enabled) s.time = 0f;
            s.enabled = true;
            s.weight = 1f;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        // Stops the other states and plays this one (from its start unless it already plays).
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            _queue.Clear();
            foreach (AnimationState s in _states) if (s != state) s.enabled = false;
            Start(state);
            return true;
        }

        // No blending: a cross-fade plays at once.
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            _queue.Add(state);
            RunQueue();
            return state;
        }

        public void Stop()
        {
            _queue.Clear();
            foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal float m_NormalizedTime;

        public int nameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return 0f; } }
    }

    public class Avatar : Object
    {
        public bool isValid { get { return true; } }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();

        // The avatar the animator was given with its model: a placeholder, as the models are not here.
        public Avatar avatar { get; set; } = new Avatar();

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
        public void SetFloat(int id, float value) { _parameters[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }

        // Records the state as the layer's current one.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _states[layer < 0 ? 0 : layer] = new AnimatorStateInfo
            {
                m_Name = stateNameHash,
                m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime
            };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            _states.TryGetValue(layerIndex, out info);
            return info;
        }

        // No transitions run: there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
    }
}
