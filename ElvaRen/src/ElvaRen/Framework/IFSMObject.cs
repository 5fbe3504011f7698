using UnityEngine;

/// <summary>
/// Owner of FSMState objects: a state reads its owner's GameObject and, when its duration runs
/// out, moves its owner on to its next state.
/// </summary>
public interface IFSMObject
{
    GameObject gameObject { get; }

    FSMState currentState { get; }

    void ChangeState(FSMState newState);
}
