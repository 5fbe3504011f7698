/*
 * Links an FSM state to a clip on a legacy Animation component. SetFSMObject must run first: it
 * caches the owner's Animation and registers the clip under its own name. EnterState then
 * crossfades to that clip by name. For a timed state with a non-looping clip, playback is frozen
 * and each UpdateState poses the clip from the state's progress fraction, so animation and state
 * finish together. Untimed or looping states simply play at loopSpeed.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;


[Serializable]
public class FSMAnimationState : FSMStateGO {
	protected internal FSMAnimationState(System.UIntPtr dummy) : base(dummy)
	{
	}

    public FSMAnimationState() : base() { }

	public FSMAnimationState(AnimationClip animClip, FSMAnimation fsmObject, string name) : base(fsmObject, name) {
		this.animClip = animClip;
	}
	
	public FSMAnimationState(AnimationClip animClip, FSMAnimation fsmObject, string name, Action<float> onUpdateState) : base(fsmObject, name, onUpdateState) {
		this.animClip = animClip;
	}
	
	public FSMAnimationState(AnimationClip animClip, FSMAnimation fsmObject, string name, Action<float> onUpdateState, Action onEnterState, Action onExitState) : base(fsmObject, name, onUpdateState, onEnterState, onExitState) {
		this.animClip = animClip;
	}
	
	public FSMAnimationState(AnimationClip animClip, FSMAnimation fsmObject, string name, Action<float> onUpdateState, float stateDuration, FSMState nextState) : base(fsmObject, name, onUpdateState, stateDuration, nextState) {
		this.animClip = animClip;
	}
	
	public FSMAnimationState(AnimationClip animClip, FSMAnimation fsmObject, string name, Action<float> onUpdateState, Action onEnterState, Action onExitState, float stateDuration, FSMState nextState) : base(fsmObject, name, onUpdateState, onEnterState, onExitState, stateDuration, nextState) {
		this.animClip = animClip;
	}
	
	/// <summary>
	/// The cast throws an InvalidCastException unless the owner is an FSMAnimation. The clip is
	/// added under animClip.name because EnterState looks it up by that same name.
	/// </summary>
	public override void SetFSMObject(IFSMObject fsmObject) {
		this.fsmObject = fsmObject;
		
		anim = ((FSMAnimation)fsmObject).animation;
		if(anim && animClip != null) {
			anim.AddClip(animClip, animClip.name);
		}
	}

	public override void EnterState () {
		base.EnterState ();
		if(anim && animClip != null) {
			// blendIn is passed as the crossfade length, so 0 switches at once.
			anim.CrossFade(animClip.name, blendIn);
			animState = anim[animClip.name];
			
			// A stateDuration of -1 marks an untimed state. For example, with duration 2 and a
			// Once clip, speed becomes 0 so Unity does not advance the clip; UpdateState sets its
			// time instead. A Loop clip, or duration -1, plays freely at loopSpeed.
			if(stateDuration != -1 && !animState.wrapMode.Equals(WrapMode.Loop)) {
				animState.speed = 0;
			} else {
				animState.speed = loopSpeed;
			}
		}
	}

	public override void UpdateState (float deltaTime) {
		base.UpdateState (deltaTime);
		// With speed 0, normalizedTime follows the base's stateFraction. For example, a fraction
		// of 0.5 shows the clip's halfway pose.
		if(stateDuration != -1 && animState != null && !animState.wrapMode.Equals(WrapMode.Loop) && animState) {
			animState.normalizedTime = stateFraction;
		}
	}	

	public override void ExitState () {
        base.ExitState();
    }
	
    #region Serialization
	private Animation anim;
	private AnimationState animState;
	public AnimationClip animClip;
	public float blendIn;
	/// <summary>
	/// 1 is normal playback speed; 2 plays a looping clip twice as fast.
	/// </summary>
	public float loopSpeed = 1;
	
	/// <summary>
	/// Write order is name, clip, blendIn, loopSpeed. Unity_Deserialize must read in exactly this
	/// order.
	/// </summary>
	public override void Unity_Serialize() {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(name);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(animClip);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(blendIn);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(loopSpeed);
	}
	
	public override void Unity_Deserialize() {
        name = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
		animClip = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
		blendIn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		loopSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
	}
	
	public override void Unity_RemapPPtrs() {
		// The clip reference is swapped for its remapped instance. animState is not stored and is
		// rebuilt on the next EnterState.
		if(animClip != null) { animClip = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animClip) as AnimationClip; }
	}
	
	#endregion    
}
