using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One state of an FSMMonoBehaviour. Entering resets stateTime; each Update adds the delta time,
/// fires the timed events whose time was passed, runs the update callback and, once stateTime
/// reaches stateDuration, changes the owner to nextState (null means no state). A stateDuration
/// of -1 never ends.
/// </summary>
[Serializable]
public class FSMState : IUnitySerializable
{
    /// <summary>
    /// An action fired once per entry when stateTime passes time (or, for a fraction, passes that
    /// fraction of stateDuration).
    /// </summary>
    [Serializable]
    public class TimedEvent
    {
        public Action action;
        public float time;
        public bool isFraction;

        public TimedEvent()
        {
        }

        protected internal TimedEvent(UIntPtr dummy)
        {
        }
    }

    public string name;

    public IFSMObject fsmObject;

    public float stateDuration = -1f;
    public FSMState nextState;

    public Action<float> onUpdateState;
    public Action onEnterState;
    public Action onExitState;
    public Action<float> onLateUpdateState;

    private readonly List<TimedEvent> timedEvents = new List<TimedEvent>();

    public float stateTime { get; private set; }

    /// <summary>
    /// stateTime as a fraction of stateDuration, 0 to 1; 0 for a state without a duration.
    /// </summary>
    public float stateFraction
    {
        get { return stateDuration > 0f ? Mathf.Clamp01(stateTime / stateDuration) : 0f; }
    }

    public FSMState()
    {
    }

    protected internal FSMState(UIntPtr dummy)
    {
    }

    public FSMState(IFSMObject fsmObject, string name, Action<float> onUpdateState = null, Action onEnterState = null, Action onExitState = null)
    {
        this.fsmObject = fsmObject;
        this.name = name;
        this.onUpdateState = onUpdateState;
        this.onEnterState = onEnterState;
        this.onExitState = onExitState;
    }

    public FSMState(IFSMObject fsmObject, string name, Action<float> onUpdateState, float stateDuration, FSMState nextState)
        : this(fsmObject, name, onUpdateState, null, null, stateDuration, nextState)
    {
    }

    public FSMState(IFSMObject fsmObject, string name, Action<float> onUpdateState, Action onEnterState, Action onExitState, float stateDuration, FSMState nextState)
        : this(fsmObject, name, onUpdateState, onEnterState, onExitState)
    {
        this.stateDuration = stateDuration;
        this.nextState = nextState;
    }

    public void AddTimedEvent(Action action, float time)
    {
        timedEvents.Add(new TimedEvent { action = action, time = time });
    }

    public void AddTimedEventFraction(Action action, float fraction)
    {
        timedEvents.Add(new TimedEvent { action = action, time = fraction, isFraction = true });
    }

    public virtual void SetFSMObject(IFSMObject fsmObject)
    {
        this.fsmObject = fsmObject;
    }

    public virtual void EnterState()
    {
        stateTime = 0f;
        if (onEnterState != null)
        {
            onEnterState();
        }
    }

    public virtual void UpdateState(float deltaTime)
    {
        if (onUpdateState != null)
        {
            onUpdateState(deltaTime);
        }
    }

    public virtual void ExitState()
    {
        if (onExitState != null)
        {
            onExitState();
        }
    }

    /// <summary>
    /// Ticks this state while it is its owner's current state.
    /// </summary>
    public void Update(float deltaTime)
    {
        float previousTime = stateTime;
        stateTime += deltaTime;

        for (int i = 0; i < timedEvents.Count; i++)
        {
            TimedEvent timedEvent = timedEvents[i];
            float time = timedEvent.isFraction ? timedEvent.time * stateDuration : timedEvent.time;
            if (previousTime <= time && time < stateTime && timedEvent.action != null)
            {
                timedEvent.action();
            }
        }

        UpdateState(deltaTime);

        // The callbacks above may already have moved the owner to another state.
        if (stateDuration >= 0f && stateTime >= stateDuration && fsmObject != null && fsmObject.currentState == this)
        {
            fsmObject.ChangeState(nextState);
        }
    }

    public void LateUpdate(float deltaTime)
    {
        if (onLateUpdateState != null)
        {
            onLateUpdateState(deltaTime);
        }
    }

    #region Serialization

    public virtual void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(name);
    }

    public virtual void Unity_Deserialize()
    {
        name = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
    }

    public virtual void Unity_RemapPPtrs()
    {
    }

    #endregion
}
