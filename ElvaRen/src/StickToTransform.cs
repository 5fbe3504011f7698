/*
 * Keeps an object fixed to another transform at a constant relative offset. StickTo captures the
 * object's current position and rotation in the target's local space. Afterwards DoUpdate, called
 * by StickToTransformBatcher in the update loops the flags select, reapplies that offset in world
 * space. The serialize, deserialize and remap methods handle the same fields in one fixed order,
 * with an alignment after each value.
 */
using UnityEngine;
using ElvaRen.Framework;

[ExecuteInEditMode]
public class StickToTransform : BatchedBehavior<StickToTransformBatcher, StickToTransform> {
	public Vector3 stickToLocalPosition = Vector3.zero;
	public Quaternion stickToLocalRotation = Quaternion.identity;
	public Transform stickTo;
	public bool disablePosition;
	public bool disableRotation;
	/// <summary>
	/// Selects which batcher loops call DoUpdate, and more than one may be set.
	/// </summary>
	public bool useLateUpdate = true;
	public bool useUpdate;
	public bool useFixedUpdate;
	
	/// <summary>
	/// Caches the component's transform in Awake so DoUpdate skips the base property lookup. It
	/// hides the inherited member.
	/// </summary>
	new Transform transform;

	protected override void OnEnable() {
		base.OnEnable();
	}
	
	protected override void OnDisable() {
		base.OnDisable();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}
	
	/// <summary>
	/// Stores the current pose relative to the new target, so the object does not jump when
	/// sticking starts. This needs a non-null transform, because UpdateLocalPosition reads from it.
	/// </summary>
	public void StickTo(Transform stickTo) {
		this.stickTo = stickTo;
		UpdateLocalPosition();
	}
	
	void Awake() {
		transform = base.transform;
	}
	
	/// <summary>
	/// For example, a target at (10,0,0) with no rotation or scale and an offset of (1,2,0) puts
	/// this object at (11,2,0). A missing or destroyed target makes this do nothing.
	/// </summary>
	public void DoUpdate() {
		if (!stickTo) return;

		if (!disablePosition)
			transform.position = stickTo.TransformPoint(stickToLocalPosition);
		// The target's rotation is applied first and then the stored relative rotation, which
		// inverts how UpdateLocalPosition derived it.
		if (!disableRotation)
			transform.rotation = stickTo.rotation * stickToLocalRotation;
	}
	
	void UpdateLocalPosition() {
		stickToLocalPosition = stickTo.InverseTransformPoint(transform.position);
		stickToLocalRotation = Quaternion.Inverse(stickTo.rotation) * transform.rotation;
	}
	
	/// <summary>
	/// Reuses a component already on the object, so repeated calls keep one component and only
	/// re-anchor it.
	/// </summary>
	public static StickToTransform StickTo(GameObject target, Transform stickTo) {
		var stick = target.GetComponent<StickToTransform>();
		
		if (stick == null) {
			stick = target.AddComponent<StickToTransform>();
		}
		
		stick.StickTo(stickTo);
		return stick;
	}
	
	/// <summary>
	/// The write order here must match Unity_Deserialize exactly, so adding or reordering a field
	/// in one needs the same change in the other.
	/// </summary>
	public override void Unity_Serialize(){
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.stickTo);
		stickToLocalPosition.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		stickToLocalRotation.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.disablePosition);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.disableRotation);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.useLateUpdate);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.useUpdate);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.useFixedUpdate);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize(){
		this.stickTo = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
		stickToLocalPosition.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		stickToLocalRotation.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.disablePosition = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.disableRotation = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.useLateUpdate = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.useUpdate = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.useFixedUpdate = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}
	
	/// <summary>
	/// Swaps the stored target for its replacement instance. The cast gives null if the replacement
	/// is not a Transform.
	/// </summary>
	public override void Unity_RemapPPtrs(){
		if (this.stickTo != null) {
			this.stickTo = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.stickTo) as global::UnityEngine.Transform;
		}
	}
}
