/*
 * Pushes this object's Rigidbody away from nearby geometry each frame. Update calls
 * FindWallsUsingRayCast, which casts rays around the object, sums a push for each hit shaped by
 * forceCurve, eases a stored force toward that sum and applies it. The serialization pair writes
 * and reads the tuning fields in one fixed order. Each static Native* method resolves a GC handle
 * to the instance, calls one method and returns -1L.
 */
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class ForceAwayFromWalls : MonoBehaviour, IUnitySerializable {
    public float radius = 10f;
    public float force = 100f;
    public AnimationCurve forceCurve;
    public LayerMask layers;
    /// <summary>
    /// Set in Awake from gameObject.transform and read by FindWallsUsingRayCast.
    /// </summary>
    protected Transform	transform;
    public int			sphereCastRadiusSamples = 3;
    
    /// <summary>
    /// Reused hit buffer, cleared at the start of each search.
    /// </summary>
    private System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
    
    private Vector3 currentForce = Vector3.zero;

    public float forceSmoothing = 1f;

    public ForceAwayFromWalls() {
    }
    
    private void Awake() {
        transform = gameObject.transform;
    }
    
    private void Update() {
        FindWallsUsingRayCast();
    }
    
    public void FindWallsUsingRayCast() {
        hits.Clear();
        Vector3 force	= Vector3.zero;
        Vector3 pos		= transform.position;
        // Rays follow the forwardBackUpDownRightLeft6 sample set, rotated by the object's
        // rotation; they reach out to radius and are filtered by layers. With no hit the sum stays
        // zero.
        if (CollisionTools.RaycastOnSphere(pos, radius, hits, CollisionTools.RaycastOnSphereSamples.forwardBackUpDownRightLeft6, layers, transform.rotation)) {
            for (int i = 0; i < hits.Count; i++) {
                Vector3 vector = pos - hits[i].point;
                float distance = vector.magnitude;
                // Each hit pushes along the unit vector from the hit point to the object. The push
                // is forceCurve at distance/radius, clamped to 0..1, times force. Example: radius
                // 10, a hit 4 away, curve(0.4) = 0.5 and force 100 give a push of 50.
                force += forceCurve.Evaluate(Mathf.Clamp01(distance / radius)) * this.force * (vector / distance);
            }
        }
        // Lerp clamps its factor to 0..1. With forceSmoothing 1 and a 0.02 s frame, the stored
        // force moves 2% of the way toward the new sum; a factor of 1 or more jumps straight to
        // it.
        currentForce		= Vector3.Lerp(currentForce, force, Time.deltaTime * forceSmoothing);
        rigidbody.AddForce(currentForce * Time.deltaTime);
    }

    public override void Unity_Serialize() {
        SerializedStateWriter.Instance.WriteSingle(this.radius);
        SerializedStateWriter.Instance.WriteSingle(this.force);
        SerializedStateWriter.Instance.WriteAnimationCurve(this.forceCurve);
        // Align pads the stream after the layer mask, before the Int32. Unity_Deserialize must
        // read the fields in exactly this order.
        this.layers.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32(this.sphereCastRadiusSamples);
        SerializedStateWriter.Instance.WriteSingle(this.forceSmoothing);
    }
    
    public override void Unity_Deserialize() {
        this.radius = SerializedStateReader.Instance.ReadSingle();
        this.force = SerializedStateReader.Instance.ReadSingle();
        this.forceCurve = SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
        // LayerMask is a struct, so it is read into a local copy and then assigned back to the
        // field.
        LayerMask temp_layers = this.layers;
        temp_layers.Unity_Deserialize();
        this.layers = temp_layers;
        SerializedStateReader.Instance.Align();
        this.sphereCastRadiusSamples = SerializedStateReader.Instance.ReadInt32();
        this.forceSmoothing = SerializedStateReader.Instance.ReadSingle();
    }
    
    /// <summary>
    /// Empty because no serialized field holds a UnityEngine.Object reference.
    /// </summary>
    public override void Unity_RemapPPtrs() {
    }

    protected internal ForceAwayFromWalls(System.UIntPtr dummy) : base(dummy) {
    }

    /// <summary>
    /// The static accessors cast the passed object to this type, so any other type throws
    /// InvalidCastException.
    /// </summary>
    public static float GetRadius(object instance) {
        return ((ForceAwayFromWalls) instance).radius;
    }

    public static void SetRadius(object instance, float value) {
        ((ForceAwayFromWalls) instance).radius = value;
    }

    public static float GetForce(object instance) {
        return ((ForceAwayFromWalls) instance).force;
    }

    public static void SetForce(object instance, float value) {
        ((ForceAwayFromWalls) instance).force = value;
    }

    public static float GetForceSmoothing(object instance) {
        return ((ForceAwayFromWalls) instance).forceSmoothing;
    }

    public static void SetForceSmoothing(object instance, float value) {
        ((ForceAwayFromWalls) instance).forceSmoothing = value;
    }

    public static unsafe long NativeAwake(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1L;
    }

    public static unsafe long NativeFindWalls(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).FindWallsUsingRayCast();
        return -1L;
    }

    public static unsafe long NativeDeserialize(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long NativeRemapPPtrs(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long NativeSerialize(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long NativeUpdate(long instance, long* args) {
        ((ForceAwayFromWalls) GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }
}
