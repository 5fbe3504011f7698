/*
 * Lets the Animator graph drive the FSM instead of the reverse. Each late update first ticks the
 * current state. It then checks whether layer 0 has moved away from that state's hash, either by
 * transition target or by current state. If so, it finds the registered FSMMecanimState whose hash
 * matches and switches the FSM to it. Serialization stores the same fields in the same layout as
 * FSMMecanim.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

public class FSMAutoMecanim : FSMMecanim {
    public FSMAutoMecanim()
    {
    }

    protected internal FSMAutoMecanim(System.UIntPtr dummy) : base(dummy)
    {
    }

	/// <summary>
	/// The base late update runs first so the current state is ticked before the Animator's
	/// position is compared against it.
	/// </summary>
	public override void BatchLateUpdate () {
		base.BatchLateUpdate(); // tick the current state
		if ( currentState.IsInState == false ) {
			// we may have been transitioned to an new state, so see what it is
			AnimatorStateInfo nextState = animator.GetNextAnimatorStateInfo( 0 );
			int targetNameHash = 0;
			// A positive next-state length means a transition is under way, so its destination
			// counts as where the Animator is. Otherwise the current layer-0 state is used.
			// FSMMecanimState.IsInState applies the same rule.
			if ( nextState.length > 0 ) {
				targetNameHash = nextState.nameHash;
			} else {
				targetNameHash = animator.GetCurrentAnimatorStateInfo( 0 ).nameHash;
			}
	
			// A linear search that takes the first state whose hash matches. If two states share a
			// name, the earlier one in the list wins.
			for ( int i = 0; i < states.Count; ++i ) {
				FSMMecanimState newState = states[ i ] as FSMMecanimState;
				if ( newState != null && newState.nameHash == targetNameHash ) {
					ChangeState( newState );
					return;
				}
			}
			// No state is changed here. Because IsInState stays false, the lookup and this error
			// repeat on every late update until the Animator reaches a registered state.
			Debug.LogError( "FSMAutoMecanim failed to find current state, check setup" );
		}
    }
    
    /// <summary>
    /// Hides the base property and gives it a typed view. The as-cast returns null when the current
    /// state is not an FSMMecanimState.
    /// </summary>
    public FSMMecanimState currentState {
        get { 
            return (base.currentState as FSMMecanimState);
        }
    }

    #region Serialization

    /// <summary>
    /// Align follows each bool so the next field starts on a padded boundary. Unity_Deserialize
    /// must mirror this exact sequence.
    /// </summary>
    public override void Unity_Serialize() {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(animator);
    }

    public override void Unity_Deserialize() {
        useRealDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        animator = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Animator;
    }

    public override void Unity_RemapPPtrs() {
        if(animator != null) { animator = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animator) as Animator; }
    }

    #endregion
}
