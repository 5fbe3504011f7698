// Stand-in for the Unity 4 engine: the shortcut properties of GameObject and Component to the engine's own
// components (rigidbody, collider, renderer, ...), null where the object has none.
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public partial class Component
    {
        public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
        public Collider collider { get { return m_GameObject.collider; } }
        public Renderer renderer { get { return m_GameObject.renderer; } }
        public Camera camera { get { return m_GameObject.camera; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
        public Light light { get { return m_GameObject.light; } }
        public AudioSource audio { get { return m_GameObject.audio; } }
    }
}
