/*
 * Pushes a target Rigidbody away from the nearest point on the main camera path. Start builds a
 * path traverser over CameraPathHandler.Instance.MainPath. Each Update moves the traverser to the
 * point closest to the target, then applies a force of size power along the normalized offset from
 * that point to the target. Only target and power are serialized.
 */
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class ForceOrthogonalToPath : MonoBehaviour, IUnitySerializable {
    /// <summary>
    /// Not serialized; it is created in Start, so Update depends on Start having run.
    /// </summary>
    private CurveNodePathTraverser	pathTraverserTarget;
    public Rigidbody				target;
    public float					power = 1f;

    public ForceOrthogonalToPath() {
    }
    
    private void Start() {
        pathTraverserTarget = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
    }
    
    private void Update() {
        pathTraverserTarget.FindClosestFromWorldPosition(target.transform.position);
        // Only the direction is kept: normalizing drops the distance, so the push is the same
        // whether the target is just off the path or far from it. A zero offset gives a zero
        // vector.
        Vector3 force = (target.transform.position - pathTraverserTarget.CurrentWorldPosition()).normalized;
        force *= power;
        // Scaled by deltaTime. Example: power 1 at 60 frames per second adds about 1/60 per frame.
        target.AddForce(force * Time.deltaTime);
    }

    public override void Unity_Serialize() {
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.target);
        SerializedStateWriter.Instance.WriteSingle(this.power);
    }
    
    public override void Unity_Deserialize() {
        this.target = SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Rigidbody;
        this.power = SerializedStateReader.Instance.ReadSingle();
    }
    
    public override void Unity_RemapPPtrs() {
        // The cast to object tests the raw reference and skips UnityEngine.Object's overloaded
        // equality.
        if ((object) this.target != null) {
            this.target = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.target) as UnityEngine.Rigidbody;
        }
    }

    protected internal ForceOrthogonalToPath(System.UIntPtr dummy) : base(dummy) {
    }

    public static float GetPower(object instance) {
        return ((ForceOrthogonalToPath) instance).power;
    }

    public static void SetPower(object instance, float value) {
        ((ForceOrthogonalToPath) instance).power = value;
    }

    public static unsafe long NativeStart(long instance, long* args) {
        ((ForceOrthogonalToPath) GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long NativeDeserialize(long instance, long* args) {
        ((ForceOrthogonalToPath) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long NativeRemapPPtrs(long instance, long* args) {
        ((ForceOrthogonalToPath) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long NativeSerialize(long instance, long* args) {
        ((ForceOrthogonalToPath) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long NativeUpdate(long instance, long* args) {
        ((ForceOrthogonalToPath) GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }
}
