/*
 * An FSM state that mirrors the Animator state with the same name on layer 0. SetFSMObject must
 * run first: it requires an FSMMecanim owner and caches its animator and play mode. It also hashes
 * the state name. On entry the state either plays that Animator state directly or sets a bool
 * parameter with the same hash. In parameter mode the bool is cleared on the second update and on
 * exit, so it acts as a short pulse. IsInState reports whether layer 0 is in or transitioning to
 * this state.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class FSMMecanimState : FSMStateGO{
	protected internal FSMMecanimState(System.UIntPtr dummy) : base(dummy)
	{
	}


	public Action OnStateEnded;

	/// <summary>
	/// Copied from the owner in SetFSMObject. It stays fixed for this state even if the owner's
	/// setting changes later.
	/// </summary>
	private bool UsePlayInsteadOfParameters {
        get;
        set;
    }

    private Animator _cachedAnimator;
	private Animator cachedAnimator {get{ return _cachedAnimator;}}
	
	/// <summary>
	/// Animator.StringToHash of name, set in SetFSMObject; 0 when the name is empty. It serves both
	/// as the Animator state hash and as the bool parameter hash.
	/// </summary>
	public int nameHash {
        get;
        private set; // only controlled internally
    }
	
	public FSMMecanimState() : base(){}	
	
	public FSMMecanimState(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState, Action onEnterState, Action onExitState) : base(fsmObject, name, onUpdateState, onEnterState, onExitState) {
		
	}

	public FSMMecanimState(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState, Action onEnterState) : base(fsmObject, name, onUpdateState, onEnterState, null) {
		
	}
	
	public FSMMecanimState(FSMMonoBehaviour fsmObject, string name, Action<float> onUpdateState) : base(fsmObject, name, onUpdateState, null, null) {
		
	}

	public FSMMecanimState(FSMMonoBehaviour fsmObject, string name) : base(fsmObject, name, null, null, null) {
		
	}
	
    // we don't need everything in this to fire off on the state, so single run it with firstFrame
	private bool firstFrame = true;

    /// <summary>
    /// Play jumps layer 0 straight to the state with this hash. Otherwise a bool parameter with the
    /// same hash is raised for the Animator's own transitions to react to. Resetting firstFrame
    /// keeps that bool set through the next update.
    /// </summary>
    public override void EnterState() {
        if(UsePlayInsteadOfParameters) {
             cachedAnimator.Play(nameHash, 0);
        } else {
            cachedAnimator.SetBool( nameHash, true );
        }
        firstFrame = true;
        base.EnterState();
        
	}

	/// <summary>
	/// Trace in parameter mode: EnterState sets the bool true. The first update sees firstFrame
	/// true and leaves it, then clears firstFrame. The second update sets the bool false. The
	/// parameter therefore stays true for exactly one update after entry.
	/// </summary>
	public override void UpdateState (float deltaTime) {
		if(!firstFrame && !UsePlayInsteadOfParameters) {
			cachedAnimator.SetBool( nameHash, false );
		}
		firstFrame = false;
		base.UpdateState (deltaTime);
	}

	/// <summary>
	/// Clearing on exit covers states left before their second update.
	/// </summary>
	public override void ExitState ()  {
        if(!UsePlayInsteadOfParameters) {
		    cachedAnimator.SetBool( nameHash, false );
        }
		base.ExitState();
	}
	
	public override void SetFSMObject(IFSMObject fsmObject) {
		
		// Checked before anything is stored. A null fsmObject fails this test and then throws a
		// NullReferenceException when GetType is called for the message.
		if(!(fsmObject is FSMMecanim)) {
			throw new Exception("FSM object of type " + fsmObject.GetType() + " type mismatch. FSMMecanimState can ONLY be added to FSMMecanim objects");
		}
		
		// cast and assign it to Base class
		base.SetFSMObject(fsmObject);

        _cachedAnimator = (fsmObject as FSMMecanim).animator;
        
        UsePlayInsteadOfParameters = (fsmObject as FSMMecanim).UsePlayInsteadOfParameters;
                
		// An empty name gives hash 0, which matches no named Animator state. The error is logged
		// and binding continues.
		if(string.IsNullOrEmpty(name)) {
			nameHash = 0;
			Debug.LogError("name for a state not set int: " + fsmObject.gameObject.name);
		} else {
			nameHash = Animator.StringToHash(name);
		}
		
	}
	
	/// <summary>
	/// The transition target counts as being in the state. During a crossfade from A to B, B
	/// reports true and A reports false.
	/// </summary>
	public bool IsInState {
        get {
		    // we may be in transition
		    AnimatorStateInfo nextState = cachedAnimator.GetNextAnimatorStateInfo( 0 );

		    int targetNameHash = 0;
		    if ( nextState.length > 0 ) { // there is a next state, get that nameHash
			    targetNameHash = nextState.nameHash;
		    } else { // there wasn't a next state, so get the current animation state:
			    AnimatorStateInfo curState = cachedAnimator.GetCurrentAnimatorStateInfo( 0 );
			    targetNameHash = curState.nameHash;
		    }
		    return (targetNameHash == nameHash);
        }
	}

    #region Serialization

    /// <summary>
    /// Only the name is stored. The animator, play mode and nameHash are rebuilt when SetFSMObject
    /// runs again.
    /// </summary>
    public override void Unity_Serialize() {
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(name);
    }

    public override void Unity_Deserialize() {
        name = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
    }

    public override void Unity_RemapPPtrs() {
    }
    #endregion
}
