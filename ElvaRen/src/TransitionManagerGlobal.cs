/*
 * Runs a full-screen transition as a singleton state machine with four states: Idle,
 * TransitionStarting, MidTransitionLooping and TransitionEnding. StartTransitionToLoopingMid
 * scrubs the start clip by stateFraction and then moves into the mid loop. The mid loop fires a
 * one-shot callback once and a looping callback on every update. ExitTransitionFromLoopingMid
 * scrubs the end clip, then invokes the completion callback, deactivates the object and sends
 * GlobalTransitionDone. StartRestartFlow chains these steps: at the midpoint it restarts the level
 * and exits only after SprintIsReady arrives.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Tentacles2Touch;
using Assets.Code.Tentacles2Touch.Core;

public class TransitionManagerGlobal : FSMMonoRSCSingleton<TransitionManagerGlobal, TransitionManagerGlobal.Creator>, IUnitySerializable
{
    /// <summary>
    /// These durations are passed to ChangeState with the starting and ending states.
    /// </summary>
    public float transitionStartDuration	= 1.5f;
    public float transitionExitDuration	= 1.5f;

	/// <summary>
	/// onMidTransition and onTransitionComplete are one-shot and cleared after they are invoked;
	/// onMidTransitionLoopingUpdate runs on every mid-state update.
	/// </summary>
	Action onMidTransition;
	Action onMidTransitionLoopingUpdate;
	Action onTransitionComplete;

    	public string	startTransitionAnimationClip;
	public string	endTransitionAnimationClip;
	public string	midTransitionLoopAnimationClip;
	

	public static void StartTransitionToLoopingMid(Action onMidTransition, Action onMidTransitionLoopingUpdate)
	{
		// Only starting is guarded; ExitTransitionFromLoopingMid has no state check, so calling it
		// switches to TransitionEnding from any state.
		if (Instance.currentState != Instance.Idle)
		{
			Debug.LogWarning("CANT START NEW TRANSITION WHILE DOING OTHER TRANSITION");
			return;
		}
		Instance.onMidTransition = onMidTransition;
		Instance.onMidTransitionLoopingUpdate = onMidTransitionLoopingUpdate;
		
		// Passes MidTransitionLooping as the state that follows TransitionStarting.
		Instance.ChangeState(Instance.TransitionStarting, Instance.transitionStartDuration, Instance.MidTransitionLooping);
	}

	public static void ExitTransitionFromLoopingMid(Action onTransitionComplete)
	{
		// The callback is stored before ChangeState so it is in place when TransitionEnding's exit
		// handler runs.
		Instance.onTransitionComplete = onTransitionComplete;
		
		Instance.ChangeState(Instance.TransitionEnding, Instance.transitionExitDuration, Instance.Idle);
        MessageSystem.Send(new TransitionOut(), null);
    }

    public static void StartRestartFlow()
    {
        // OnTransitionMid becomes the one-shot midpoint callback, with no looping update.
        StartTransitionToLoopingMid(OnTransitionMid, null);
    }

    static	void	OnTransitionMid()
	{
        // Registering before RestartLevel means a SprintIsReady sent while the restart runs is not
        // missed.
        MessageSystem.Register<SprintIsReady>(SprintIsReady, null);

        // This stop-time key must match the one removed in SprintIsReady.
        TimeUtils.AddStopTime("RestartingSprint");
        
        Core.RestartLevel(SprintTier.CurrentTier);
    }

    /// <summary>
    /// It unregisters itself, so each restart exits the transition only once.
    /// </summary>
    static void SprintIsReady(SprintIsReady message)
    {
        ExitTransitionFromLoopingMid(null);
        
        TimeUtils.RemoveStopTime("RestartingSprint");
        
        MessageSystem.UnRegister<SprintIsReady>(SprintIsReady);
    }
	
    /// <summary>
    /// The new modifier hides the inherited Component.animation member.
    /// </summary>
    public new Animation	animation;
    private AnimationState currentAnimationState;
	
    private FSMState Idle;
    private FSMState TransitionStarting;
    private FSMState MidTransitionLooping;
    private FSMState TransitionEnding;
	
	public struct Creator : SingletonCreator
	{
		string SingletonCreator.ResourcePath
		{
			get { return "Core/RSC_TransitionManagerGlobal"; }
		}
    }
	
    protected override void Awake()
    {
        base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
		
		// Arguments are name, update, enter and exit handlers; Idle has only an enter handler,
		// which deactivates the object.
		Idle					= AddStateToList("Idle",				null,								OnIdleEnter,							null);
		TransitionStarting		= AddStateToList("TransitionStarting",	OnTransitionStartingUpdate,			OnTransitionStartingEnter,				OnTransitionStartingExit);
		TransitionEnding		= AddStateToList("TransitionEnding",	OnTransitionEndingUpdate,			OnTransitionEndingEnter,				OnTransitionEndingExit);
		MidTransitionLooping	= AddStateToList("MidTransitionLooping",OnMidTransitionLoopingUpdate,		OnMidTransitionLoopingEnter,			OnMidTransitionLoopingExit);
		
		// Starting in Idle lets StartTransitionToLoopingMid accept the first request.
		ChangeState(Idle);
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
    	}

	public	override	void BatchUpdate()
	{
		if (currentState != null)
		{
			currentState.Update(TimeUtils.deltaTimeIgnoreTimescale);
		}
	}
    	
    void OnIdleEnter()
	{		
		this.gameObject.SetActive(false);
	}
	
	void OnTransitionStartingEnter()
	{
		this.gameObject.SetActive(true);
        MessageSystem.Send(new TransitionInStarted(), null);
		// Speed 0 stops the clip from advancing by itself; its position is set by hand from
		// stateFraction on each update.
		currentAnimationState					    = animation[startTransitionAnimationClip];
		
		currentAnimationState.enabled				= true;
		currentAnimationState.weight				= 1.0f;
		currentAnimationState.speed				= 0.0f;
		currentAnimationState.normalizedTime		= 0;
    }
    
    void OnTransitionStartingUpdate(float deltaTime)
	{
		// For example, a stateFraction of 0.5 poses the clip at its midpoint.
		currentAnimationState.normalizedTime		= stateFraction;
	}
    
	/// <summary>
	/// Turns the start clip off and poses the end clip at time 0 with full weight, so the mid loop
	/// holds the end clip's first pose.
	/// </summary>
	void OnTransitionStartingExit()
	{
		currentAnimationState.enabled				= false;
		currentAnimationState.weight				= 0.0f;
													
		currentAnimationState					    = animation[endTransitionAnimationClip];
													
		currentAnimationState.enabled				= true;
		currentAnimationState.weight				= 1.0f;
		currentAnimationState.speed				= 0.0f;
		currentAnimationState.normalizedTime		= 0;

    }
    
    void OnMidTransitionLoopingEnter()
	{
    }
    
    void OnMidTransitionLoopingUpdate(float deltaTime)
	{
        // Cleared after invoking, so it runs on the first mid-state update only.
        if (onMidTransition != null)
		{
			onMidTransition.Invoke();
			onMidTransition = null;
		}
		
		if (onMidTransitionLoopingUpdate != null)
			onMidTransitionLoopingUpdate.Invoke();
    }
    
    void OnMidTransitionLoopingExit()
	{		
	}
    
    void OnTransitionEndingEnter()
	{
		
		// A missing UIRoot is skipped; if present, it is hidden as the exit begins.
		UIRoot uiRoot = (UIRoot)this.transform.GetComponentInChildren(typeof(UIRoot));
		if (uiRoot)
		{
			uiRoot.gameObject.SetActive(false);
		}
		
		// Repeats the setup from TransitionStarting's exit, so the end clip starts at time 0 even
		// when ending begins from another state.
		currentAnimationState					    = animation[endTransitionAnimationClip];
		
		currentAnimationState.enabled				= true;
		currentAnimationState.weight				= 1.0f;
		currentAnimationState.speed				= 0.0f;
		currentAnimationState.normalizedTime		= 0;
	}
	
	void OnTransitionEndingUpdate(float deltaTime)
	{
		currentAnimationState.normalizedTime		= stateFraction;
    }
    
    void OnTransitionEndingExit()
	{	
		
		// Cleared so a later transition does not fire it again.
		if (onTransitionComplete != null)
		{
			onTransitionComplete.Invoke();
			onTransitionComplete = null;
		}
		
		this.gameObject.SetActive(false);
        MessageSystem.Send(new GlobalTransitionDone(), null);
    }

	public override void Unity_Serialize()
    {
        // Each boolean is followed by Align, and Unity_Deserialize repeats this exact sequence, so
        // adding a field means changing both methods together.
        SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteSingle(transitionStartDuration);
        SerializedStateWriter.Instance.WriteSingle(transitionExitDuration);
        SerializedStateWriter.Instance.WriteString(startTransitionAnimationClip);
        SerializedStateWriter.Instance.WriteString(endTransitionAnimationClip);
        SerializedStateWriter.Instance.WriteString(midTransitionLoopAnimationClip);
        SerializedStateWriter.Instance.WriteUnityEngineObject(animation);
    }

    public override void Unity_Deserialize()
    {
        useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        transitionStartDuration = SerializedStateReader.Instance.ReadSingle();
        transitionExitDuration = SerializedStateReader.Instance.ReadSingle();
        startTransitionAnimationClip = SerializedStateReader.Instance.ReadString() as string;
        endTransitionAnimationClip = SerializedStateReader.Instance.ReadString() as string;
        midTransitionLoopAnimationClip = SerializedStateReader.Instance.ReadString() as string;
        animation = (SerializedStateReader.Instance.ReadUnityEngineObject() as Animation);
    }

    public override void Unity_RemapPPtrs()
    {
        // The animation component is the only object reference here that needs remapping.
        if (animation != null)
        {
            animation = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animation) as Animation);
        }
    }
}
