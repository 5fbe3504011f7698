/*
 * Spawns pooled bullets and launches them from a muzzle. The four Fire overloads all end in the
 * one that takes position, direction, speed and the tutorial flag. The shorter overloads fill in
 * the nozzle pose or defaultSpeed. That last overload spawns an instance of the bullet prefab from
 * PoolManager.generalPool, facing along the direction, then hands it the start position and
 * velocity through BaseBullet.Fire. The serialization methods keep nozzle, defaultSpeed and bullet
 * in one fixed order. The static Invoke helpers reach these methods through GC handles.
 */
using UnityEngine;
using WinRTBridge;

public class BaseCannon : MonoBehaviour, UnityEngine.IUnitySerializable
{
	/// <summary>
	/// Muzzle used by the parameterless and speed-only overloads. When it is unset, the first such
	/// call falls back to this object's own transform and keeps it.
	/// </summary>
	public Transform nozzle;
	public float defaultSpeed = 10;
	
	public BaseBullet bullet;
	
	public BaseCannon() {}
	
	public BaseBullet Fire()
	{
		// Storing the fallback in nozzle means later calls skip this branch while the transform is
		// alive.
		if(nozzle == null) nozzle = transform;
		return Fire(nozzle.position, nozzle.forward, defaultSpeed);
	}
	
	public BaseBullet Fire(float speed)
	{
		if(nozzle == null) nozzle = transform;
		return Fire(nozzle.position, nozzle.forward, speed);
	}
	
	/// <summary>
	/// Fires at defaultSpeed. The optional flag keeps two-argument calls valid.
	/// </summary>
	public BaseBullet Fire(Vector3 startPosition, Vector3 direction, bool isTutorialEnemy = false) 
	{
		return Fire(startPosition, direction, defaultSpeed, isTutorialEnemy);
	}	
	
	public BaseBullet Fire(Vector3 startPosition, Vector3 direction, float speed, bool isTutorialEnemy = false)
	{
		// The direction is normalized so that speed alone sets the magnitude. For example,
		// direction (0,0,2) at speed 10 gives velocity (0,0,10). A zero direction normalizes to
		// zero, so the bullet gets no velocity.
		Vector3 velocity = direction.normalized * speed;
		
		// The spawned instance is rotated to face the direction. GetComponent expects the bullet
		// prefab to carry a BaseBullet.
		BaseBullet result = PoolManager.generalPool.Spawn(bullet.transform, startPosition, Quaternion.LookRotation(direction)).GetComponent<BaseBullet>();
		result.Fire(startPosition, velocity, isTutorialEnemy);
		
		return result;
	}
	
	/// <summary>
	/// Writes nozzle, then defaultSpeed, then bullet. Unity_Deserialize must read them back in
	/// exactly this order.
	/// </summary>
	public override void Unity_Serialize() {
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.nozzle);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.defaultSpeed);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.bullet);
	}
	
	public override void Unity_Deserialize() {
		this.nozzle = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
		this.defaultSpeed = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.bullet = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::BaseBullet;
	}
	
	/// <summary>
	/// Swaps each object reference for its replacement instance. Null references are left
	/// untouched.
	/// </summary>
	public override void Unity_RemapPPtrs() {
		if (null != this.nozzle) {
			this.nozzle = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.nozzle) as global::UnityEngine.Transform;
		}
		if (null != this.bullet) {
			this.bullet = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.bullet) as global::BaseBullet;
		}
	}
	
	protected internal BaseCannon(System.UIntPtr dummy) : base(dummy) {}

	public unsafe static float GetDefaultSpeed(object instance) {
		return ((BaseCannon)instance).defaultSpeed;
	}

	public unsafe static void SetDefaultSpeed(object instance, float value) {
		((BaseCannon)instance).defaultSpeed = value;
	}
	
	public unsafe static long InvokeFire(long instance, long* args) {
		// Resolves the instance handle, calls Fire() and returns a handle to the spawned bullet.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Fire());
	}
	
	public unsafe static long InvokeFireWithSpeed(long instance, long* args) {
		// The first argument slot holds the speed as a raw float.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Fire(*(float*)args));
	}
	
	public unsafe static long InvokeFireFromVectors(long instance, long* args) {
		// Arguments sit in 8-byte slots. Offset 0 and offset 8 hold handles to the boxed start and
		// direction vectors, and offset 16 holds the tutorial flag.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Fire((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((nint)args + 8)), *(bool*)((nint)args + 16)));
	}
	
	public unsafe static long InvokeFireFromVectorsWithSpeed(long instance, long* args) {
		// Same layout as the previous helper, except that offset 16 holds the speed as a float and
		// the flag moves to offset 24.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Fire((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((nint)args + 8)), *(float*)((nint)args + 16), *(bool*)((nint)args + 24)));
	}
	
	public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
		((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		// Methods without a result return -1 instead of an object handle.
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
		((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize(long instance, long* args) {
		((BaseCannon)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
