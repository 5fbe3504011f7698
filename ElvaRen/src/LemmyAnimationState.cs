/*
 * Animation state that writes its name, clip reference, blend-in time and loop speed, and reads
 * them back in the same order. The remap step replaces only the clip, the sole object reference
 * among these values.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;

[Serializable]
public class LemmyAnimationState : FSMAnimationState, IUnitySerializable
{
	public LemmyAnimationState()
	{
	}

	protected internal LemmyAnimationState(System.UIntPtr dummy) : base(dummy)
	{
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(this.name);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.animClip);
		SerializedStateWriter.Instance.WriteSingle(this.blendIn);
		SerializedStateWriter.Instance.WriteSingle(this.loopSpeed);
	}

	public override void Unity_Deserialize()
	{
		// Reads must follow the exact order of Unity_Serialize, because the values are read in
		// sequence with no field tags.
		this.name = SerializedStateReader.Instance.ReadString() as String;
		this.animClip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
		this.blendIn = SerializedStateReader.Instance.ReadSingle();
		this.loopSpeed = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
		if(this.animClip != null)
		{
			this.animClip = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animClip) as AnimationClip;
		}
	}
}
