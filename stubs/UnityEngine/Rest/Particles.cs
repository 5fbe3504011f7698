// Stand-in for the Unity 4 engine's particle systems (Shuriken ParticleSystem and the particle renderers). No particle
// is made or drawn; a system holds its settings and its play state, and its time runs on with the stand-in's Time
// (read when asked), so a system that doesn't loop stops once its duration has passed.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool _playing, _paused;
        private float _time, _stamp;

        // A new system starts playing, as one set to play on awake does.
        public ParticleSystem()
        {
            _playing = playOnAwake;
            _stamp = Time.time;
        }

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float playbackSpeed { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startDelay { get; set; }
        public int particleCount { get { return 0; } }

        // Brings the time up to the stand-in's clock; a system that doesn't loop stops at the end of its duration.
        private void Sync()
        {
            float now = Time.time;
            if (_playing && !_paused) Advance((now - _stamp) * playbackSpeed);
            _stamp = now;
        }

        private void Advance(float t)
        {
            _time += t;
            if (_time < duration) return;
            if (loop) _time = duration > 0f ? _time % duration : 0f;
            else { _time = duration; _playing = false; }
        }

        public float time
        {
            get { Sync(); return _time; }
            set { Sync(); _time = value; }
        }

        public bool isPlaying { get { Sync(); return _playing && !_paused; } }
        public bool isPaused { get { return _paused; } }
        public bool isStopped { get { Sync(); return !_playing; } }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren || gameObject == null) { action(this); return; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) action(ps);
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { ForEach(withChildren, ps => ps.PlayOne()); }

        private void PlayOne()
        {
            Sync();
            if (!_playing) _time = 0f;
            _playing = true;
            _paused = false;
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { ForEach(withChildren, ps => { ps.Sync(); ps._playing = false; ps._paused = false; }); }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { ForEach(withChildren, ps => { ps.Sync(); ps._paused = true; }); }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }

        public void Emit(int count) { }

        // Fast-forwards the system by t seconds.
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            ForEach(withChildren, ps =>
            {
                ps.Sync();
                if (restart) ps._time = 0f;
                ps._playing = true;
                ps._paused = true;
                ps.Advance(t);
            });
        }

        // Alive until it stops (paused counts): no particles outlive it, as none are made.
        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            bool alive = false;
            ForEach(withChildren, ps => alive |= !ps.isStopped);
            return alive;
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }
}
