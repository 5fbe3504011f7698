/*
 * Poses an Animation at a chosen point of one clip by playing it at speed zero and setting its
 * time, so callers can scrub by fraction or by seconds, optionally counting back from the end. The
 * clip is added under its own name the first time it is used. speedMod scales both Duration and
 * the seconds-to-time mapping.
 */
using UnityEngine;
using Serialization = UnityEngine.Serialization;

public class ScrubbingAnimation : MonoBehaviour {
	
	public Animation animation;
	public AnimationClip clip;
	public float speedMod = 1f;
	public bool ReverseAnimation = false;
	
	public float Duration
	{
		get
		{
			// The length is divided by speedMod, so a 2 s clip with a speedMod of 2 reports 1 s.
			return (float)animation[clip.name].length / (float)speedMod;
		}
	}
	
	public void SetFraction(float fraction)
	{
		if (animation[clip.name] == null)
			animation.AddClip(clip, clip.name);
		
		animation.Play(clip.name);
		
		// Zero speed freezes the state, so the time set below stays put.
		animation[clip.name].speed = 0;
		
		// With a 4 s clip, a fraction of 0.25 gives a time of 1, or 3 when reversed.
		if (ReverseAnimation)
			animation[clip.name].time = animation[clip.name].length - (fraction * animation[clip.name].length);
		else
			animation[clip.name].time = (fraction * animation[clip.name].length);
	}
	
	public void SetTime(float time)
	{
		if (animation[clip.name] == null)
			animation.AddClip(clip, clip.name);
		
		animation.Play(clip.name);
		
		animation[clip.name].speed = 0;

		if (ReverseAnimation)
			animation[clip.name].time = animation[clip.name].length - (speedMod * time);
		else
			animation[clip.name].time = (speedMod * time);
	}
	
	#region RSC
	public override void Unity_Serialize() {
		Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(animation);
		Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(clip);
		Serialization.SerializedStateWriter.Instance.WriteSingle(speedMod);
		Serialization.SerializedStateWriter.Instance.WriteBoolean(ReverseAnimation);
		Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize() {
		animation = Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Animation;
		clip = Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
		speedMod = Serialization.SerializedStateReader.Instance.ReadSingle();
		ReverseAnimation = Serialization.SerializedStateReader.Instance.ReadBoolean();
		Serialization.SerializedStateReader.Instance.Align();
	}

	public override void Unity_RemapPPtrs() {
		// Casting to object tests for a real null reference, bypassing UnityEngine.Object's
		// overloaded equality.
		if ((object)animation != null) {
			animation = Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animation) as Animation;
		}
		if ((object)clip != null) {
			clip = Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(clip) as AnimationClip;
		}
	}
	#endregion
}
