using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaRen.Framework;

/// <summary>
/// A state machine on a GameObject, ticked by the FSMMonoBehaviorBatcher: BatchUpdate ticks the
/// current state, BatchLateUpdate runs its late update. States are added with AddStateToList and
/// entered with ChangeState.
/// </summary>
public class FSMMonoBehaviour : BatchedBehavior<FSMMonoBehaviorBatcher, FSMMonoBehaviour>, IFSMObject
{
    /// <summary>
    /// Tick with the unscaled frame time, so the machine runs while the time scale is 0.
    /// </summary>
    public bool useRealDeltaTime = false;
    /// <summary>
    /// With real time: take the raw frame time, not clamped to Time.maximumDeltaTime.
    /// </summary>
    public bool ignoreMaxDeltaTime = false;
    /// <summary>
    /// With real time: stand still while TimeUtils has time stopped.
    /// </summary>
    public bool realDeltaTimePauseOnTimestop = false;

    protected List<FSMState> states = new List<FSMState>();

    public event Action<FSMState> onChangeState;

    public FSMState currentState { get; private set; }

    public float stateTime
    {
        get { return currentState != null ? currentState.stateTime : 0f; }
    }

    public float stateFraction
    {
        get { return currentState != null ? currentState.stateFraction : 0f; }
    }

    public FSMMonoBehaviour()
    {
    }

    protected internal FSMMonoBehaviour(UIntPtr dummy) : base(dummy)
    {
    }

    protected float DeltaTime
    {
        get
        {
            if (!useRealDeltaTime)
            {
                return Time.deltaTime;
            }
            if (realDeltaTimePauseOnTimestop)
            {
                return ignoreMaxDeltaTime ? TimeUtils.realDeltaTimePauseOnTimeStop : TimeUtils.deltaTimeIgnoreTimescalePauseOnTimeStop;
            }
            return ignoreMaxDeltaTime ? TimeUtils.realDeltaTime : TimeUtils.deltaTimeIgnoreTimescale;
        }
    }

    public FSMState AddStateToList(FSMState newState)
    {
        states.Add(newState);
        newState.SetFSMObject(this);
        return newState;
    }

    public FSMState AddStateToList(string name, Action<float> onUpdateState = null, Action onEnterState = null, Action onExitState = null)
    {
        return AddStateToList(new FSMState(this, name, onUpdateState, onEnterState, onExitState));
    }

    public T AddStateToList<T>(string name) where T : FSMState, new()
    {
        T newState = new T();
        newState.name = name;
        AddStateToList(newState);
        return newState;
    }

    /// <summary>
    /// Leaves the current state and enters newState; null leaves the machine in no state. A state
    /// that was never added (a serialized one) is bound to this machine on its first entry.
    /// </summary>
    public void ChangeState(FSMState newState)
    {
        if (newState != null && newState.fsmObject == null)
        {
            newState.SetFSMObject(this);
        }
        if (currentState != null)
        {
            currentState.ExitState();
        }
        currentState = newState;
        if (newState != null)
        {
            newState.EnterState();
        }
        if (onChangeState != null)
        {
            onChangeState(newState);
        }
    }

    /// <summary>
    /// Enters newState for duration seconds, then moves on to next (null: no state).
    /// </summary>
    public void ChangeState(FSMState newState, float duration, FSMState next = null)
    {
        newState.stateDuration = duration;
        newState.nextState = next;
        ChangeState(newState);
    }

    public void ChangeState(string stateName)
    {
        FSMState state = states.Find(s => s.name == stateName);
        if (state == null)
        {
            Debug.LogError("No state named " + stateName + " on " + gameObject.name);
            return;
        }
        ChangeState(state);
    }

    public void ChangeToNoState()
    {
        ChangeState((FSMState)null);
    }

    public virtual void BatchUpdate()
    {
        if (currentState != null)
        {
            currentState.Update(DeltaTime);
        }
    }

    public virtual void BatchLateUpdate()
    {
        if (currentState != null)
        {
            currentState.LateUpdate(DeltaTime);
        }
    }

    #region Serialization

    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        useRealDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
    }

    #endregion
}
