/*
 * Runs a three-state cycle of idle, warning and attack, and scales a transform to match. Start
 * chains warning to attack and attack back to idle by duration. The Lemmy enter callback starts a
 * warning from idle, and the exit callback sends the pending warning back to idle instead of
 * attacking. Each BatchUpdate sets the scale from the idle curve over game time, plus the active
 * state's curve over its progress.
 */
using UnityEngine;

public class ScalingAttackDamager : FSMMonoBehaviour
{
	public float timeMod = 1f;
	public float scaleMod = 1f;
	public Transform scaleThis;
	public AnimationCurve scaleOverTimeIdle;
	
	public float warningTime = 1.4f;
	public float attackTime = 0.7f;
	
	FSMState idleState;
	FSMState warningState;
	FSMState attackState;
	public AnimationCurve warningScaler;
	public AnimationCurve attackScaler;
	
	public Vector3 startScale;
	
	void Start()
	{
		if( scaleThis == null )
		{
			scaleThis = this.transform;
		}
		
		startScale = scaleThis.localScale;
		
		idleState = AddStateToList("Idle");
		warningState = AddStateToList("Warning");
		attackState = AddStateToList("Attack");
		
		warningState.stateDuration = warningTime;
		warningState.nextState = attackState;
		
		attackState.stateDuration = attackTime;
		attackState.nextState = idleState;
		
		ChangeState(idleState);
	}
	
	public void TriggeredByLemmyEnter()
	{
		if( currentState == idleState )
		{
			ChangeState(warningState, warningTime, attackState);
		}
		
		// Re-entering during a warning restores attack as the next state, undoing an earlier exit.
		if( currentState == warningState )
		{
			warningState.nextState = attackState;
		}
	}
	
	public void TriggeredByLemmyExit()
	{
		if( currentState == warningState )
		{
			warningState.nextState = idleState;
		}
	}
	
	public override void BatchUpdate()
	{
		base.BatchUpdate();
		
		var scaler = (scaleOverTimeIdle.Evaluate(Time.time) * scaleMod) * startScale;
		
		if( currentState == warningState )
		{
			scaler += warningScaler.Evaluate(stateFraction) * scaleMod * startScale;
		}
		if( currentState == attackState )
		{
			scaler += attackScaler.Evaluate(stateFraction) * scaleMod * startScale;
		}
		scaleThis.localScale = scaler;
	}
}
