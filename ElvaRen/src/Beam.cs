/*
 * A beam that grows along local Z from nothing to `length`, scaling its graphics and capsule
 * trigger each frame, and damages Lemmy while the trigger overlaps him. Fire shows the mesh and
 * restarts the growth. Update advances progress over timeToShootout seconds through shootoutCurve,
 * then resizes LineGraphics and the capsule. Stop hides the mesh and collapses the capsule.
 * OnTriggerStay deals damage only while isActive is set, at most about once per second. Awake must
 * run before Fire, Stop or Update, because it caches the collider and renderer those methods use.
 */
using UnityEngine;
using WinRTBridge;

public class Beam : MonoBehaviour, UnityEngine.IUnitySerializable
{	
	/// <summary>
	/// Maps progress, which runs from 0 to about 1, to the fraction of `length` that is currently
	/// drawn.
	/// </summary>
	public AnimationCurve shootoutCurve;
	public float timeToShootout = 0.5f;
	public float length = 50;
	public float width = 5;
	public int damage = 100;
	
	public GameObject LineGraphics;
    private SkinnedMeshRenderer meshRenderer;
	
	private CapsuleCollider capsuleCollider;
	
	private float currentLength 	= 0;
	private float progress			= 0;
	
	/// <summary>
	/// Cooldown before Lemmy can be hit again. It is set to 1 after a hit and counted down in
	/// Update.
	/// </summary>
	private float invulnerableTimeLeft  = 0;
	
	public FabricAudioEventTrigger 	beamOnAudio;
	public FabricAudioEventTrigger 	beamOffAudio;
	
	public Beam() {}
	
    void Awake()
    {
        capsuleCollider = GetComponent<CapsuleCollider>();

        meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // The beam stays hidden until Fire is called.
        meshRenderer.enabled = false;

        // With a height below its diameter, Unity treats the capsule as a sphere of radius
        // width/2.
        capsuleCollider.height = 0.001f;
        capsuleCollider.radius = width / 2;	
		capsuleCollider.center = new Vector3(0,0, length/2);	
    }
	
	/// <summary>
	/// This flag gates only damage. Update resizes the beam whether or not it is set.
	/// </summary>
	public bool isActive = false;
	
	public void Fire()
	{
		isActive = true;
		meshRenderer.enabled = true;
		LineGraphics.transform.localScale = new Vector3(1,1,0.001f);
		// Resetting progress and length restarts the growth from zero. A cooldown of 0 still
		// blocks hits until one Update pushes it below zero.
		progress = 0;
		currentLength = 0;
		invulnerableTimeLeft = 0;
        beamOnAudio.PostEvent();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// For example, with timeToShootout 0.5 and deltaTime 0.02, each frame adds 0.04, so
		// progress reaches 1 after 25 frames. The last step can overshoot past 1.
		if (progress < 1)
		{
			progress += Time.deltaTime * (1f/timeToShootout);
			currentLength = shootoutCurve.Evaluate(progress) * length;
		}
		
		// The Z scale is 0.005 per unit of length, so a full length of 50 gives a scale of 0.25.
		LineGraphics.transform.localScale = new Vector3(1,1,currentLength * 0.005f);
		
		// The extra 0.01 keeps the height above zero when currentLength is 0. The center at half
		// the length keeps the capsule starting at the beam origin.
		capsuleCollider.height = currentLength + 0.01f;
		capsuleCollider.center = new Vector3(0,0, currentLength/2);
		
		// Decreases every frame with no lower bound. Any negative value allows the next hit.
		invulnerableTimeLeft -= Time.deltaTime;
	}
	
	public void Stop()
	{
		isActive = false;
		meshRenderer.enabled = false;
		capsuleCollider.height = 0.001f;
        beamOffAudio.PostEvent();
	}	
	
	public void OnTriggerStay(Collider other)
	{
		if(isActive)
		{
			// Only Lemmy.Instance's own GameObject takes damage. Every other collider is ignored.
			if(invulnerableTimeLeft < 0 && other.gameObject == Lemmy.Instance.gameObject) 
			{
				// The damage normal points from the beam origin toward Lemmy.
				Vector3 collisionNormal = (Lemmy.Instance.transform.position - transform.position);
        		collisionNormal.Normalize();
				
				BaseDamager.DamageFromTo(gameObject, other.gameObject, new DamageData(gameObject, collisionNormal, damage));
				// The one-second cooldown means constant overlap at damage 100 deals 100 about
				// once per second.
				invulnerableTimeLeft = 1;
			}
		}
	}
	
	/// <summary>
	/// Fields are written in declaration order. Each audio trigger is serialized inline and is
	/// created empty if it is null, so the stream layout never changes. Align follows the trailing
	/// bool.
	/// </summary>
	public override void Unity_Serialize() {
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.shootoutCurve);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.timeToShootout);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.length);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.width);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.damage);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.LineGraphics);
		if ( null == this.beamOnAudio) {
			this.beamOnAudio = new FabricAudioEventTrigger(null);
		}
		this.beamOnAudio.Unity_Serialize();
		if ( null == this.beamOffAudio) {
			this.beamOffAudio = new FabricAudioEventTrigger(null);
		}
		this.beamOffAudio.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.isActive);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	/// <summary>
	/// Reads back in exactly the order Unity_Serialize writes. Missing audio triggers are created
	/// before they are filled.
	/// </summary>
	public override void Unity_Deserialize() {
		this.shootoutCurve = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as global::UnityEngine.AnimationCurve;
		this.timeToShootout = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.length = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.width = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.damage = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		this.LineGraphics = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.GameObject;
		if ( null == this.beamOnAudio) {
			this.beamOnAudio = new FabricAudioEventTrigger(null);
		}
		this.beamOnAudio.Unity_Deserialize();
		if ( null == this.beamOffAudio) {
			this.beamOffAudio = new FabricAudioEventTrigger(null);
		}
		this.beamOffAudio.Unity_Deserialize();
		this.isActive = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}
	
	/// <summary>
	/// Remaps LineGraphics itself and lets each audio trigger remap its own references.
	/// </summary>
	public override void Unity_RemapPPtrs() {
		if (null != this.LineGraphics) {
			this.LineGraphics = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.LineGraphics) as global::UnityEngine.GameObject;
		}
		if ( null != this.beamOnAudio) {
			this.beamOnAudio.Unity_RemapPPtrs();
		}
		if ( null != this.beamOffAudio) {
			this.beamOffAudio.Unity_RemapPPtrs();
		}
	}
	
	protected internal Beam(System.UIntPtr dummy) : base(dummy) {}

	/// <summary>
	/// Static accessors read or write the tunable fields on an instance passed in as an object.
	/// </summary>
	public unsafe static float GetTimeToShootout(object instance) {
		return ((Beam)instance).timeToShootout;
	}

	public unsafe static void SetTimeToShootout(object instance, float value) {
		((Beam)instance).timeToShootout = value;
	}

	public unsafe static float GetLength(object instance) {
		return ((Beam)instance).length;
	}

	public unsafe static void SetLength(object instance, float value) {
		((Beam)instance).length = value;
	}

	public unsafe static float GetWidth(object instance) {
		return ((Beam)instance).width;
	}

	public unsafe static void SetWidth(object instance, float value) {
		((Beam)instance).width = value;
	}

	public unsafe static bool GetIsActive(object instance) {
		return ((Beam)instance).isActive;
	}

	public unsafe static void SetIsActive(object instance, bool value) {
		((Beam)instance).isActive = value;
	}
	
	/// <summary>
	/// Each Invoke helper resolves the instance handle, calls the matching method and returns -1.
	/// </summary>
	public unsafe static long InvokeAwake(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
		return -1L;
	}
	
	public unsafe static long InvokeFire(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Fire();
		return -1L;
	}
	
	public unsafe static long InvokeOnTriggerStay(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnTriggerStay((UnityEngine.Collider)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}
	
	public unsafe static long InvokeStop(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Stop();
		return -1L;
	}
	
	public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}
	
	public unsafe static long InvokeUnitySerialize(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
	
	public unsafe static long InvokeUpdate(long instance, long* args) {
		((Beam)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
		return -1L;
	}
}
