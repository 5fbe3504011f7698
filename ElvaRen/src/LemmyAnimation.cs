/*
 * Animation state machine for the player with five named states. Each public method switches to
 * one state through ChangeState. Start links the three reaction states (chew, electric damage,
 * general damage) back to idle; no next state is set here for eatEye. BatchUpdate runs the base
 * update and then sets this object's rotation from Lemmy's main-path rotation, so it needs the
 * Lemmy singleton and its positionOnMainPath to exist. Serialization writes three inherited flags,
 * the animation reference and the five states in a fixed order, and reading mirrors that order.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;

public class LemmyAnimation : FSMAnimation, IUnitySerializable
{
	public LemmyAnimation()
	{
	}

	protected internal LemmyAnimation(System.UIntPtr dummy) : base(dummy)
	{
	}

	public FSMAnimationState idle;
	public FSMAnimationState eatEye;
	public FSMAnimationState chewEye;
	public FSMAnimationState electricDamage;
	public FSMAnimationState generalDamage;

	void Start()
	{
		chewEye.nextState = idle;
		electricDamage.nextState = idle;
		generalDamage.nextState = idle;
	}

	public override void BatchUpdate()
	{
		base.BatchUpdate();
		// Runs after base.BatchUpdate, so this object ends each update with the main-path
		// rotation.
		transform.rotation = Lemmy.Instance.positionOnMainPath.CurrentWorldRotation();
	}

	public void Idle()
	{
		ChangeState(idle);
	}

	public void EatEye()
	{
		ChangeState(eatEye);
	}

	public void ChewEye()
	{
		ChangeState(chewEye);
	}

	public void ElectricDamage()
	{
		ChangeState(electricDamage);
	}

	public void GeneralDamage()
	{
		ChangeState(generalDamage);
	}

	void OnEnterAnimationState()
	{
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteBoolean(this.useRealDeltaTime);
		// Each boolean is followed by Align, and Unity_Deserialize calls Align at the same points.
		// Dropping one on either side misaligns every later value.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.ignoreMaxDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.realDeltaTimePauseOnTimestop);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.animation);
		// A null state is created before writing, so every slot always writes its data and the
		// stream always holds five states in a fixed layout.
		if(idle == null) { idle = new FSMAnimationState(); }
		idle.Unity_Serialize();
		if(eatEye == null) { eatEye = new FSMAnimationState(); }
		eatEye.Unity_Serialize();
		if(chewEye == null) { chewEye = new FSMAnimationState(); }
		chewEye.Unity_Serialize();
		if(electricDamage == null) { electricDamage = new FSMAnimationState(); }
		electricDamage.Unity_Serialize();
		if(generalDamage == null) { generalDamage = new FSMAnimationState(); }
		generalDamage.Unity_Serialize();
	}

	public override void Unity_Deserialize()
	{
		this.useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.animation = SerializedStateReader.Instance.ReadUnityEngineObject() as Animation;
		if(idle == null) { idle = new FSMAnimationState(); }
		idle.Unity_Deserialize();
		if(eatEye == null) { eatEye = new FSMAnimationState(); }
		eatEye.Unity_Deserialize();
		if(chewEye == null) { chewEye = new FSMAnimationState(); }
		chewEye.Unity_Deserialize();
		if(electricDamage == null) { electricDamage = new FSMAnimationState(); }
		electricDamage.Unity_Deserialize();
		if(generalDamage == null) { generalDamage = new FSMAnimationState(); }
		generalDamage.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		// The animation reference is replaced only when it is set. Each state then remaps its own
		// references.
		if(this.animation != null)
		{
			this.animation = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animation) as Animation;
		}
		if(idle != null) { idle.Unity_RemapPPtrs(); }
		if(eatEye != null) { eatEye.Unity_RemapPPtrs(); }
		if(chewEye != null) { chewEye.Unity_RemapPPtrs(); }
		if(electricDamage != null) { electricDamage.Unity_RemapPPtrs(); }
		if(generalDamage != null) { generalDamage.Unity_RemapPPtrs(); }
	}
}
