/*
 * Runs a pit stop as a state machine with six states: ready, approaching, in pit stop, continue
 * pressed, exiting and done. The approach starts either when the section is entered with no enter
 * condition assigned, or when that condition turns true while the machine is ready. Each state's
 * enter and exit handlers switch force fields, send camera, shooting-input and tentacle messages,
 * and notify the shop keeper. Initialize must run before any state change, so Awake and both
 * section callbacks call it, and a flag stops handlers and states from being added twice.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using ElvaRen.LevelSections;
using Random = UnityEngine.Random;

public class PitStop : FSMMonoBehaviour
{
	public ShopKeeper shopKeeper;
	public ParticleSystem activationOneShotParticlePrefab;
	public ParticleSystem[] brainActivatedParticles;
	public FabricAudioEventTrigger brainActivatedAudioEvent;
	public FabricAudioEventTrigger exitPitstopAudioEvent;
	public FabricAudioEventTrigger exitTutorialAudioEvent;
	
	public BaseCondition 					enterPitstopCondition;
	public LevelSection						connectedSection;
	public bool 							doEnterPitstop;
	public RenderAndEffectSettings			enterSectionRenderSettings;
	public RenderAndEffectSettings			openPitstopRenderSettings;
	public RenderAndEffectSettings			exitPitstopRenderSettings;

	/// <summary>
	/// Read only in Initialize, so a change after the first initialization does not alter the
	/// approach state's duration.
	/// </summary>
	public float							approachDuration = 2f;
	public float							exitDuration = 2f;
	
	public bool								openTutorial;
	
	[SerializeField]
	protected BaseForceField				enterPitstopForcefield;
	[SerializeField]
	protected BaseForceField				_inPitstopForceField;
	public BaseForceField					exitPitstopForcefield;

	public BaseCameraController             enterPitstopCamController;
	public BaseCameraController             inPitstopCamController;
	public BaseCameraController             exitPitstopCamController;
	public BaseCondition					stopApproachCondition;
	public BaseCondition					stopExitSequenceCondition;
	
	/// <summary>
	/// Within this class it is only ever set to false, by both exit paths.
	/// </summary>
	public bool								IsOpeningPitstop { get; set; }


	public BombRippleEffect rippleEffect;
	/// <summary>
	/// Defaults to an empty array, so the null check in ApproachingPitstopExit passes and the shoot
	/// message is still sent, with no targets.
	/// </summary>
	public Transform[] shootTentaclePositions = new Transform[] { }; 
	
	private FSMState ready;
	private FSMState approachingPitstop;
	private FSMState inPitstop;
	private FSMState continueButtonPressed;
	private FSMState exitPitstop;
	private FSMState done;

	/// <summary>
	/// Created only when exitPitstopCamController is assigned; every use below checks for null or
	/// sits inside that same condition.
	/// </summary>
	private CamControllerHolder exitCamControllerHolder;
	
	
	/// <summary>
	/// Sampled at 0 when the exit state is entered, then at stateFraction on each exit update, so
	/// its shape sets how the exit camera's weight changes over exitDuration.
	/// </summary>
	public AnimationCurve exitCamControllerBlendWeight;
	
	private void Awake()
	{
		Initialize ();
	}

	private bool _isInitialized;
	/// <summary>
	/// Runs from Awake and again from the section callbacks; the flag keeps handlers and states
	/// from being added twice. enterPitstopCondition is optional and is subscribed only when assigned.
	/// </summary>
	private void Initialize()
	{
		if ( _isInitialized )
			return;
		
		_isInitialized = true;
		if ( enterPitstopCondition!=null )
			enterPitstopCondition.onConditionChangedTrue += OnEnterConditionTrue;
		
		if ( stopApproachCondition!=null )
			stopApproachCondition.onConditionChangedTrue += OnStopApproach;
		
		if ( stopExitSequenceCondition!=null )
			stopExitSequenceCondition.onConditionChangedTrue += OnStopExitSequence;
		
		ready = AddStateToList( "ready", null, ReadyEnter);
		approachingPitstop = AddStateToList( "approachingPitstop", ApproachingPitstopUpdate, ApproachingPitstopEnter, ApproachingPitstopExit );
		inPitstop = AddStateToList( "inPitstop", null, InPitstopEnter);
		continueButtonPressed = AddStateToList( "continueButtonPressed", null, ContinueButtonPressEnter );
		
		exitPitstop = AddStateToList( "exitPitstop", ExitPitstopUpdate, ExitPitstopEnter, ExitPitstopExit );
		done = AddStateToList( "done", null );
		
		// Only the approach, continue and exit states get a next state and a duration; ready,
		// inPitstop and done change only through explicit calls.
		approachingPitstop.nextState = inPitstop;
		approachingPitstop.stateDuration = approachDuration;
		
		continueButtonPressed.nextState = exitPitstop;
		// A short pause between the exit request and the exit sequence.
		continueButtonPressed.stateDuration = 0.3f;
		
		exitPitstop.nextState = done;
		exitPitstop.stateDuration = exitDuration;
		
		// Turns shooting back on 0.8 s into the exit, using the same "PitStop" key as the disable
		// in ApproachingPitstopEnter. ExitPitstopExit sends it again, so input also comes back
		// when the exit is cut short.
		exitPitstop.AddTimedEvent( delegate{MessageSystem.Send(new EnableShootingInput("PitStop" ) );}, 0.8f );
		
		if ( exitPitstopCamController!=null )
			exitCamControllerHolder = new CamControllerHolder( exitPitstopCamController );
		
		if ( enterPitstopForcefield != null )
			enterPitstopForcefield.gameObject.SetActive( false );
		
		if ( _inPitstopForceField != null )
			_inPitstopForceField.gameObject.SetActive( false );
		
		ChangeState( ready );
	}

	void OnStopApproach( BaseCondition condition )
	{
		// Ignored outside the approach, so the condition cannot skip the machine ahead from ready
		// or from later states.
		if ( currentState == approachingPitstop )
			ChangeState( inPitstop );
	}

	void OnStopExitSequence( BaseCondition condition )
	{
		if ( currentState == exitPitstop )
			ChangeState( done );
	}

	private void OnSectionReset()
	{
		Initialize();
		
		for ( int i = 0; i < brainActivatedParticles.Length; ++i )
			brainActivatedParticles[i].enableEmission = false;
		
		// Going back to ready runs ReadyEnter, which turns off all three force fields.
		ChangeState( ready );
	}
	
	private void OnSectionEnter()
	{
		Initialize();
		
		var saveGame = SessionHandler.Instance.SaveGame;
		// The Contains check keeps each section name to a single entry in the visited list.
		if ( !saveGame.PlayerStats.SectionsVisited.Contains( LevelSection.CurrentSection.name ) )
			saveGame.PlayerStats.SectionsVisited.Add( LevelSection.CurrentSection.name );
		
		// Uses Unity's object truth test: with no enter condition assigned, the approach starts as
		// soon as the section is entered.
		if ( !enterPitstopCondition )
			EnterPitStop();
		
		if ( doEnterPitstop )
		{
			if ( enterSectionRenderSettings )
				RenderSettingsHandler.LerpToSettings( enterSectionRenderSettings, 1.5f );
		}
	}

	private void OnEnterConditionTrue( BaseCondition condition )
	{
		// The ready check means repeated triggers cannot restart a pit stop that is already
		// running.
		if ( currentState == ready )
		{
			if ( enterPitstopCondition is OnTentacleConnectCondition && rippleEffect != null )
			{
				// The ripple is placed at the first connected tip, so connectedTips must have at
				// least one entry here.
				rippleEffect.transform.position = ((OnTentacleConnectCondition)(enterPitstopCondition) ).connectedTips[0].transform.position;
				rippleEffect.transform.rotation = ((OnTentacleConnectCondition)(enterPitstopCondition) ).connectedTips[0].transform.rotation;
			}
			
			if ( rippleEffect != null )
				rippleEffect.EnterExpansion();

			MessageSystem.Send( new ReleaseAllTentacles() );
			EnterPitStop();
		}
	}

	public void EnterPitStop()
	{
		ChangeState( approachingPitstop );
	}

	/// <summary>
	/// Passed as the callback to the tutorial queue. Like ExitPitstop, it leaves through
	/// continueButtonPressed, but it posts the tutorial's own audio event.
	/// </summary>
	private void ExitTutorial()
	{
		exitTutorialAudioEvent.PostEvent();
		ChangeState( continueButtonPressed );
		IsOpeningPitstop = false;
	}

	/// <summary>
	/// Also called from InPitstopEnter when neither the tutorial nor doEnterPitstop is set, so the
	/// pit stop then passes straight through to the exit.
	/// </summary>
	public void ExitPitstop()
	{
		exitPitstopAudioEvent.PostEvent( gameObject );
		ChangeState( continueButtonPressed );
		IsOpeningPitstop = false;
	}

	void ReadyEnter()
	{
		if ( enterPitstopForcefield != null )
			enterPitstopForcefield.gameObject.SetActive( false );
		
		if ( exitPitstopForcefield != null )
			exitPitstopForcefield.gameObject.SetActive( false );
		
		if ( _inPitstopForceField != null )
			_inPitstopForceField.gameObject.SetActive( false );
	}

	void ApproachingPitstopEnter ()
	{
		MessageSystem.Send(new StartPitStopApproach( this ) );
		
		if ( openTutorial )
			MessageSystem.Send(new StartTutorial() );
		
		for ( int i = 0; i < brainActivatedParticles.Length; ++i )
			brainActivatedParticles[i].enableEmission = true; 
		
		if ( activationOneShotParticlePrefab != null && rippleEffect != null )
			PoolManager.generalPool.Spawn( activationOneShotParticlePrefab, rippleEffect.transform.position, rippleEffect.transform.rotation );

		brainActivatedAudioEvent.PostEvent();
			
		// Shooting is disabled and tentacles released only when an enter force field exists.
		if ( enterPitstopForcefield!=null	)
		{
			MessageSystem.Send(new ReleaseAllTentacles() );
			
			MessageSystem.Send(new DisableShootingInput( "PitStop" ) );
			
			enterPitstopForcefield.gameObject.SetActive( true );
		}
		
		// The camera stays locked to this pit stop until ExitPitstopEnter sends
		// UnlockCamController.
		MessageSystem.Send( new LockCamController( this ) );
		
		if ( enterPitstopCamController != null )
			MessageSystem.Send( new SetCamController( enterPitstopCamController, this ) );
		
		if ( shopKeeper != null )
			shopKeeper.BrainActivated();
	}

	void ApproachingPitstopUpdate ( float deltaTime )
	{}

	/// <summary>
	/// Swaps the enter force field for the in-pit one, then fires tentacles at the configured
	/// targets.
	/// </summary>
	void ApproachingPitstopExit ()
	{
		if ( enterPitstopForcefield!=null )
			enterPitstopForcefield.gameObject.SetActive( false );
		
		if ( _inPitstopForceField!=null )
			_inPitstopForceField.gameObject.SetActive( true );

		if ( shootTentaclePositions != null )
			MessageSystem.Send(new ShootTentaclesAtTransforms( shootTentaclePositions ) );
	}


	
	void InPitstopEnter ()
	{
		// Tutorial first, then doEnterPitstop, otherwise an immediate exit. Only the
		// doEnterPitstop branch sends EnterPitStop and lerps the render settings.
		if ( openTutorial )
		{
			PrePitstopInfoQueue.instance.StartTutorialMessages( ExitTutorial );
			if ( inPitstopCamController!=null )
				MessageSystem.Send( new SetCamController( inPitstopCamController, this ) );

		}
		else if ( doEnterPitstop )
		{
			MessageSystem.Send(new EnterPitStop( this ) );
			
			if ( openPitstopRenderSettings!=null )
				RenderSettingsHandler.LerpToSettings( openPitstopRenderSettings, 0.75f );
			
			if ( inPitstopCamController!=null )
				MessageSystem.Send( new SetCamController( inPitstopCamController, this ) );
		}
		else
		{
			ExitPitstop();
		}
	}

	void ContinueButtonPressEnter ()
	{
		// After this message the state's 0.3 s duration hands over to exitPitstop.
		MessageSystem.Send(new ExitPitStop( this ) );
	}
	
	void ExitPitstopEnter ()
	{
		if ( exitPitstopRenderSettings != null )
			RenderSettingsHandler.LerpToSettings( exitPitstopRenderSettings, 0.5f);
		
		for ( int i = 0; i < brainActivatedParticles.Length; ++i )
			brainActivatedParticles[i].enableEmission = false;
		
		if ( _inPitstopForceField!=null )
			_inPitstopForceField.gameObject.SetActive( false );

		
		if ( exitPitstopForcefield!= null )
			exitPitstopForcefield.gameObject.SetActive( true );
		
		MessageSystem.Send( new UnlockCamController() );
		
		if (exitPitstopCamController != null)
		{
			// connectedSection must be assigned whenever exitPitstopCamController is. The next
			// section's default controller is used when it has one; otherwise the global default
			// is used.
			if (connectedSection.nextSection == null || connectedSection.nextSection.defaultCamController == null)
			{
				MessageSystem.Send(new ChangeToDefaultCamController());
			}
			else
			{
				MessageSystem.Send(
					new SetCamController(connectedSection.nextSection.defaultCamController, this));
			}
			

			// The exit controller is blended on top of the base controller, starting at the
			// curve's value at 0.
			MainCamera.Instance.AddCamControllerHolder( exitCamControllerHolder );
			exitCamControllerHolder.weight = exitCamControllerBlendWeight.Evaluate(0);
		}
		

		if ( shopKeeper != null )
			shopKeeper.PitstopExit();
		
		MessageSystem.Send(new ReleaseAllTentacles() );
	}

	void ExitPitstopUpdate ( float deltaTime )
	{
		if ( exitCamControllerHolder != null )
			exitCamControllerHolder.weight = exitCamControllerBlendWeight.Evaluate( stateFraction );
		
		// Polled here as well as handled in OnStopExitSequence, so a condition that is already
		// true when the exit starts also ends it early.
		if ( stopExitSequenceCondition != null && stopExitSequenceCondition.conditionStatus )
			ChangeState( done );
	}

	void ExitPitstopExit ()
	{
		if ( exitPitstopForcefield!=null )
		{
			exitPitstopForcefield.gameObject.SetActive( false );
		}
		
		// Removes the holder that ExitPitstopEnter added, because both steps depend on the same
		// exit camera controller being assigned.
		if ( exitCamControllerHolder != null )
			MainCamera.Instance.RemoveCamControllerHolder( exitCamControllerHolder );
		
		if ( openTutorial )
			MessageSystem.Send(new EndTutorial() );
		
		MessageSystem.Send(new EnableShootingInput( "PitStop" ) );
	}
}
