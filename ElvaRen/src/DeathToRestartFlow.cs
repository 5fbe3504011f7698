/*
 * Runs a state machine that decides what follows a finish-level message. In campaign mode it goes
 * to a revive flow if a pitstop was visited, and otherwise to the tutorial-return state. Outside
 * campaign it ends the game and plays a wake-up cutscene that opens the death panel. Timed states
 * chain through nextState and stateDuration. StartRestartSequence plays the fall-asleep clip and
 * then announces that the intro sequence is done.
 */
using UnityEngine;
using ElvaRen.Framework ;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;

public class DeathToRestartFlow : FSMMonoBehaviour {

	/// <summary>
	/// Only states given a nextState in Start advance on their own; limbo is left only by its
	/// message handlers.
	/// </summary>
	private FSMState backToTutorial,toReviveFlow,lemmyExplosion,inLimbo,reviving,wakingPhluff,
		drowsyLooping,waitForDeathCompletion,phluffFallsAsleep,idle;
	
	public ScrubbingAnimation cutsceneAnim;
	public AnimationClip drowsyAwake, drowsyToSleep, drowsyLoop;


	public UICachedPanel deathPanel;
	public UICachedPanel revivePanel;

	void Start () {
		backToTutorial = AddStateToList(new FSMState(this,"backToTutorial",null,BackToTutorialEnter,
			BackToTutorialExit));
		toReviveFlow = AddStateToList(new FSMState(this,"toReviveFlow",null,ToReviveFlowEnter));
		lemmyExplosion = AddStateToList(new FSMState(this, "lemmyExplosion", null ));
		
		inLimbo = AddStateToList(new FSMState(this,"inLimbo",null,InLimboEnter,InLimboExit));
		reviving = AddStateToList(new FSMState(this,"reviving",null,ReviveEnter,ReviveExit));
		
		wakingPhluff = AddStateToList(new FSMState(this,"wakingPhluff",PhluffWakesUpUpdate,PhluffWakesUpEnter,PhluffWakesUpExit));
		drowsyLooping = AddStateToList(new FSMState(this,"drowsyLooping",DrowsyLoopingUpdate,DrowsyLoopingEnter));
		
		
		phluffFallsAsleep = AddStateToList(new FSMState(this,"phluffFallsAsleep",PhluffFallsAsleepUpdate,PhluffFallsAsleepEnter,PhluffFallsAsleepExit));
		idle = AddStateToList(new FSMState(this,"idle",null));

		waitForDeathCompletion = AddStateToList(new FSMState(this,"waitForDeathCompletion"));
		
		
		// Durations are written as tenths, so 2.0f*0.1f gives 0.2 and 28.0f*0.1f gives 2.8.
		backToTutorial.stateDuration = 2.0f*0.1f;
		
		toReviveFlow.nextState = lemmyExplosion;
		toReviveFlow.stateDuration = 2.0f*0.1f;
		lemmyExplosion.nextState = inLimbo;
		lemmyExplosion.stateDuration = 5.0f*0.1f;
		

		wakingPhluff.nextState = drowsyLooping;
		wakingPhluff.stateDuration = 28.0f*0.1f;
		
		phluffFallsAsleep.nextState = idle;
		phluffFallsAsleep.stateDuration = 28.0f*0.1f;

		waitForDeathCompletion.nextState = wakingPhluff;
		waitForDeathCompletion.stateDuration = 17.0f*0.1f;
		

		// Starts idle, so nothing plays until a finish-level message or StartRestartSequence
		// arrives.
		ChangeState(idle);
		MessageSystem.Register<StartFinishLevelSequence>(StartFinishLevelSequence,gameObject);
		
	}


	public void StartRestartSequence()
	{
		ChangeState( phluffFallsAsleep );
	}


	void BackToTutorialEnter()
	{
		MessageSystem.Send(new OnFinishLevel(),null);
	}
	void BackToTutorialExit()
	{
		Lemmy.Instance.healthLogic.DeathIsFinal();
		TransitionManagerGlobal.StartRestartFlow();
	}

	void ToReviveFlowEnter()
	{
		MessageSystem.Send(new OnFinishLevel(),null);
	}

	void StartFinishLevelSequence( StartFinishLevelSequence message )
	{
		
		// Both campaign branches send OnFinishLevel on entry; only the tutorial branch starts the
		// restart flow, and it does so on exit.
		if (SessionHandler.Instance.GameMode == GameMode.Campaign)
		{
			if (SessionHandler.Instance.SaveGame.HasBeenInPitstop)
			{
				ChangeState( toReviveFlow );
			}
			else
			{
				ChangeState( backToTutorial );
			}
			
		}
		else
		{
			Lemmy.Instance.healthLogic.DeathIsFinal();
			MessageSystem.Send(new GameEnded(), null);
			// The non-campaign path waits 1.7, then plays the 2.8 wake-up clip, and then loops the
			// drowsy clip.
			ChangeState( waitForDeathCompletion );
		}
	}

	void InLimboEnter()
	{
		// These handlers are removed again in InLimboExit, so revive or forfeit messages only act
		// while limbo is the current state.
		MessageSystem.Register<ReviveDuringLimbo>(ReviveDuringLimbo,gameObject);
		MessageSystem.Register<ForfeitRevive>(ForfeitReviveDuringLimbo,gameObject);
		
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.OpenPanel(revivePanel);
	}
	
	void ReviveDuringLimbo(ReviveDuringLimbo message)
	{
		ChangeState( reviving );
	}
	
	void ForfeitReviveDuringLimbo(ForfeitRevive message)
	{
		MessageSystem.Send(new GameEnded(), null);
		// A forfeit reuses the non-campaign wake-up cutscene, skipping the 1.7 wait.
		ChangeState( wakingPhluff );
	}
	
	
	void InLimboExit()
	{
		MessageSystem.UnRegister<ReviveDuringLimbo>(ReviveDuringLimbo);
		MessageSystem.UnRegister<ForfeitRevive>(ForfeitReviveDuringLimbo);
	}



	void ReviveEnter()
	{
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.ClosePanel(revivePanel);
		Lemmy.Instance.healthLogic.Revive();


	}

	void ReviveExit()
	{
	}





	void DrowsyLoopingEnter()
	{
		cutsceneAnim.clip = drowsyLoop;
	}

	void DrowsyLoopingUpdate( float deltaTime)
	{
		// The modulo wraps playback; with a 1.5 clip, a stateTime of 4.0 shows time 1.0.
		cutsceneAnim.SetTime( (stateTime)%drowsyLoop.length );
	}



	void PhluffWakesUpEnter()
	{
		// Marks the death final here because the forfeit path reaches this state without having
		// done so.
		Lemmy.Instance.healthLogic.DeathIsFinal();

		cutsceneAnim.gameObject.SetActive(true);
		cutsceneAnim.clip = drowsyAwake;
	}
	
	
	void PhluffWakesUpUpdate( float deltaTime)
	{
		// Maps the state's progress onto the clip, so the clip is stretched across the 2.8
		// duration.
		cutsceneAnim.SetFraction( stateFraction );
	}
	
	void PhluffWakesUpExit()
	{
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.OpenPanel(deathPanel);
	}
	
	
	void PhluffFallsAsleepEnter()
	{
		cutsceneAnim.gameObject.SetActive(true);
		cutsceneAnim.clip = drowsyToSleep;
	}



	void PhluffFallsAsleepUpdate( float deltaTime)
	{
		cutsceneAnim.SetFraction( stateFraction );
	}

	/// <summary>
	/// Runs when the 2.8 clip ends and the machine moves to idle, and then hides the cutscene
	/// object.
	/// </summary>
	void PhluffFallsAsleepExit()
	{
		MessageSystem.Send(new IntroSequenceDone(), null);
		cutsceneAnim.gameObject.SetActive(false);
	}





}
