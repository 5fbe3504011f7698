// Stand-in for the Unity 4 engine's particle systems (Shuriken ParticleSystem and the particle renderers). No particle
// is made or drawn; a system holds its settings and its play state, and its time runs on with the stand-in's Time
// (read when asked). A new system plays, as one set to play on awake does, and loops.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool _playing = true, _paused;
        private float _time, _stamp = Time.time;

        public float duration { get; set; } = 5f;
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;

        // Brings the time up to the stand-in's clock, looping over the duration.
        private void Sync()
        {
            float now = Time.time;
            if (_playing && !_paused) Advance(now - _stamp);
            _stamp = now;
        }

        private void Advance(float t)
        {
            _time += t;
            if (_time >= duration) _time = duration > 0f ? _time % duration : 0f;
        }

        public float time
        {
            get { Sync(); return _time; }
            set { Sync(); _time = value; }
        }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) { action(this); return; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) action(ps);
        }

        public void Play()
        {
            ForEach(true, ps =>
            {
                ps.Sync();
                if (!ps._playing) ps._time = 0f;
                ps._playing = true;
                ps._paused = false;
            });
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { ForEach(withChildren, ps => { ps.Sync(); ps._playing = false; ps._paused = false; }); }

        // Fast-forwards the system (and its children) by t seconds, from the start on a restart, and holds it there.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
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

        // Alive until it stops: no particles outlive it, as none are made.
        public bool IsAlive(bool withChildren)
        {
            bool alive = false;
            ForEach(withChildren, ps => alive |= ps._playing);
            return alive;
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }
}
