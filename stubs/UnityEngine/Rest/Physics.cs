// Stand-in for the Unity 4 engine's physics: Physics, Rigidbody, the colliders, RaycastHit, Collision, ContactPoint and
// LayerMask. No physics world is simulated: every query answers "nothing there" (casts false, overlaps empty) and no
// collision or trigger callback is ever sent. Rigidbodies hold their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return new RaycastHit[0]; }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { return false; }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return new RaycastHit[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return new Collider[0]; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return false; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    // A body of mass 1: forces act at once on the velocity held here (a force over one fixed time step); nothing moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        private static Vector3 Change(Vector3 force, ForceMode mode)
        {
            return mode == ForceMode.Force ? force * Time.fixedDeltaTime : force;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }

        // Pushes away from the centre, fading linearly to nothing at the radius (a radius of 0 reaches everywhere).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float fade = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = distance > 0f ? away / distance : Vector3.up;
            AddForce((dir + Vector3.up * upwardsModifier).normalized * (explosionForce * fade), mode);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collider2D : Behaviour { }

    public struct LayerMask
    {
        // The layer names the engine itself defines; the game's own layers were set in the editor and are not in the
        // files, so their names are unknown here (-1, as the engine answers for an undefined name).
        private static readonly Dictionary<string, int> BuiltinLayers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public void Unity_Serialize() { UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(m_Mask); }

        public void Unity_Deserialize() { m_Mask = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32(); }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && BuiltinLayers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
