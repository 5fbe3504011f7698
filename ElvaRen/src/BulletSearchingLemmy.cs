/*
 * Makes a bullet home in on Lemmy. Each frame it turns the velocity toward him by a limited angle
 * and changes the speed, with both amounts scaled by curves evaluated at the bullet's age.
 * OnEnable caches Lemmy's transform, and Update reads it, so Lemmy.Instance must exist whenever
 * this component is enabled.
 */
using UnityEngine;
using WinRTBridge;

public class BulletSearchingLemmy : BulletMod, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Refreshed on every enable, so a re-enabled instance tracks the current Lemmy.
    /// </summary>
    private Transform target;

    /// <summary>
    /// Maximum turn rate in radians per second, before the curve scaling.
    /// </summary>
    public float rotation;
    public float speedUp;

    public AnimationCurve rotationByLifeTime;
    public AnimationCurve speedUpByLifeTime;

    public BulletSearchingLemmy() {}

    void OnEnable()
    {
		target = Lemmy.Instance.transform;
    }
	
	void Update () 
    {
        Vector3 toTarget = target.position - transform.position;
        // For example, with rotation 2, deltaTime 0.02 and a curve value of 0.5, the velocity may
        // turn 0.02 radians this frame.
        float smoothRotation = rotation * Time.deltaTime * rotationByLifeTime.Evaluate(lifetimeCounter);
		
		// The large magnitude delta leaves the length unconstrained. Only the direction of the
		// result is used below.
		Vector3 newVelocity = Vector3.RotateTowards(velocity, toTarget, smoothRotation, 10000);
		// The new speed is the old speed plus speedUp × deltaTime × curve, clamped at zero, so a
		// negative speedUp slows the bullet but never reverses it. For example, speed 10 with
		// speedUp 5, deltaTime 0.02 and a curve value of 1 gives 10.1.
		velocity = Mathf.Clamp(velocity.magnitude + speedUp * Time.deltaTime * speedUpByLifeTime.Evaluate(lifetimeCounter), 0, float.MaxValue) * newVelocity.normalized;
    }
	
	/// <summary>
	/// Writes the two floats and then the two curves. Unity_Deserialize reads them in the same
	/// order.
	/// </summary>
	public override void Unity_Serialize() {
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.rotation);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.speedUp);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.rotationByLifeTime);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.speedUpByLifeTime);
	}
	
	public override void Unity_Deserialize() {
		this.rotation = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.speedUp = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.rotationByLifeTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as global::UnityEngine.AnimationCurve;
		this.speedUpByLifeTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as global::UnityEngine.AnimationCurve;
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal BulletSearchingLemmy(System.UIntPtr dummy) : base(dummy) {}

	public unsafe static float GetRotation(object instance) {
		return ((BulletSearchingLemmy)instance).rotation;
	}

	public unsafe static void SetRotation(object instance, float value) {
		((BulletSearchingLemmy)instance).rotation = value;
	}

	public unsafe static float GetSpeedUp(object instance) {
		return ((BulletSearchingLemmy)instance).speedUp;
	}

	public unsafe static void SetSpeedUp(object instance, float value) {
		((BulletSearchingLemmy)instance).speedUp = value;
	}
	
	public unsafe static long InvokeOnEnable(long instance, long* args) {
		((BulletSearchingLemmy)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
		return -1L;
	}
	
	public unsafe static long InvokeUnityDeserialize25(long instance, long* args) {
		((BulletSearchingLemmy)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs25(long instance, long* args) {
		((BulletSearchingLemmy)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize25(long instance, long* args) {
		((BulletSearchingLemmy)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
	
	public unsafe static long InvokeUpdate(long instance, long* args) {
		((BulletSearchingLemmy)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
		return -1L;
	}
}
