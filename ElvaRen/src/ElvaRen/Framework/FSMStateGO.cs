/*
 * Restricts the owner handed to FSMState's constructors to an FSMMonoBehaviour; every constructor
 * passes its arguments on unchanged, so timing, timed events and the move to nextState all run in
 * FSMState.
 */
using System;

/// <summary>
/// A state whose owner is an FSMMonoBehaviour, i.e. a state machine living on a GameObject.
/// </summary>
[Serializable]
public class FSMStateGO : FSMState
{
    /// <summary>
    /// Leaves fsmObject null, and FSMState changes state only through a non-null owner, so until
    /// SetFSMObject is called an ended duration moves nothing on.
    /// </summary>
    public FSMStateGO() : base()
    {
    }

    protected internal FSMStateGO(UIntPtr dummy) : base(dummy)
    {
    }

    public FSMStateGO(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState = null, Action onEnterState = null, Action onExitState = null)
        : base(fsmObject, name, onUpdateState, onEnterState, onExitState)
    {
    }

    public FSMStateGO(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState, float stateDuration, FSMState nextState)
        : base(fsmObject, name, onUpdateState, stateDuration, nextState)
    {
    }

    public FSMStateGO(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState, Action onEnterState, Action onExitState, float stateDuration, FSMState nextState)
        : base(fsmObject, name, onUpdateState, onEnterState, onExitState, stateDuration, nextState)
    {
    }
}
