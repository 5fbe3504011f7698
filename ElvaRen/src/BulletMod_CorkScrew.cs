/*
 * Bends a bullet onto a spiral by adding a sideways push that turns once every `period` seconds
 * around the bullet's heading. Update converts the bullet's age into an angle, turns that angle
 * into a direction in the bullet's local frame, and adds it to the bullet's velocity, scaled by
 * force and frame time.
 */
using UnityEngine;
using WinRTBridge;

public class BulletMod_CorkScrew : BulletMod, UnityEngine.IUnitySerializable {

    /// <summary>
    /// Seconds per full turn of the push. A value of zero makes the modulo in Update return NaN.
    /// </summary>
    public float period = 1.5f;
    public float force = 4;

    public BulletMod_CorkScrew() {}

    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
        // For example, with period 1.5 and lifetimeCounter 2.25: 2.25 % 1.5 = 0.75, and 0.75 / 1.5
        // = 0.5, which gives an angle of π.
        float angle = lifetimeCounter % period / period * Mathf.PI * 2;
        // The result is cast to Vector3 and rotated by the bullet's rotation, so the angle is
        // measured in the bullet's local frame.
        Vector3 direction = transform.rotation * (Vector3)MathUtils.RadiansToXY(angle);
        // A debug line, visible only in the Scene view.
        Debug.DrawRay(transform.position, direction * 20);
        // Force acts as an acceleration: force 4 held for one second adds up to 4 units per second
        // of velocity.
        velocity += direction * Time.deltaTime * force;
    }
	
	/// <summary>
	/// Writes period and then force. Unity_Deserialize reads them in the same order.
	/// </summary>
	public override void Unity_Serialize() {
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.period);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.force);
	}
	
	public override void Unity_Deserialize() {
		this.period = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.force = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal BulletMod_CorkScrew(System.UIntPtr dummy) : base(dummy) {}

	public unsafe static float GetPeriod(object instance) {
		return ((BulletMod_CorkScrew)instance).period;
	}

	public unsafe static void SetPeriod(object instance, float value) {
		((BulletMod_CorkScrew)instance).period = value;
	}

	public unsafe static float GetForce(object instance) {
		return ((BulletMod_CorkScrew)instance).force;
	}

	public unsafe static void SetForce(object instance, float value) {
		((BulletMod_CorkScrew)instance).force = value;
	}
	
	public unsafe static long InvokeStart10(long instance, long* args) {
		((BulletMod_CorkScrew)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}
	
	public unsafe static long InvokeUnityDeserialize24(long instance, long* args) {
		((BulletMod_CorkScrew)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs24(long instance, long* args) {
		((BulletMod_CorkScrew)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize24(long instance, long* args) {
		((BulletMod_CorkScrew)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
	
	public unsafe static long InvokeUpdate(long instance, long* args) {
		((BulletMod_CorkScrew)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
		return -1L;
	}
}
