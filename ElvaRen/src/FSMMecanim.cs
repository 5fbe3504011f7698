/*
 * Hosts FSMMecanimState entries that mirror states of a Mecanim Animator. Awake finds the Animator
 * in the hierarchy if none is assigned and reports an invalid avatar. The AddStateToList overloads
 * build or accept a state, bind it to this object and append it to the inherited states list.
 * Binding copies the animator and UsePlayInsteadOfParameters into the state at that moment. Both
 * must therefore be set before states are added; later changes do not reach states already in the
 * list.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

/*
	Functionality for putting a Mecanim Animation graph into our FSM world
*/
public class FSMMecanim : FSMMonoBehaviour {
	public FSMMecanim()
	{
	}

	protected internal FSMMecanim(System.UIntPtr dummy) : base(dummy)
	{
	}


	/// <summary>
	/// Serialized through Unity_Serialize and remapped in Unity_RemapPPtrs. When it is null, Awake
	/// fills it.
	/// </summary>
	public UnityEngine.Animator animator = null; // to store our animator cached
	
    /// <summary>
    /// Not written by Unity_Serialize, so it keeps its default of false after deserialization. It
    /// takes effect only in states bound after it is set.
    /// </summary>
    public bool UsePlayInsteadOfParameters {
        get;
        set;
    }

	protected virtual void Awake() {
		if(animator == null) {
			// GetComponentInChildren searches this GameObject as well as its children.
			animator = GetComponentInChildren<Animator>();
		}
		// check avatar
		if(animator == null || animator.avatar == null || !animator.avatar.isValid) {
			// Only logs and continues. A null animator here still leads to failures later in
			// states that use it.
			Debug.LogError("Avatar is Invalid: " + gameObject.name);
		}
	}

	/// <summary>
	/// Declared with new, so it hides any inherited Start rather than overriding it.
	/// </summary>
	protected virtual new void Start () {

	}

	/// <summary>
	/// Binding happens after the append, so the state is already in the list if SetFSMObject throws
	/// for a wrong owner type.
	/// </summary>
	public FSMMecanimState AddStateToList(FSMMecanimState newState) {
		states.Add(newState);
		newState.SetFSMObject( (IFSMObject) this );

		return newState;
	}

	/// <summary>
	/// Each name-based overload builds and binds a state, then delegates to
	/// AddStateToList(FSMMecanimState), which binds it again. The second bind recomputes the same
	/// animator, play mode and hash.
	/// </summary>
	public FSMMecanimState AddStateToList(string name) {
		FSMMecanimState newState = new FSMMecanimState(this, name);
		newState.SetFSMObject( (IFSMObject) this );
		return AddStateToList(newState);
	}

	public FSMMecanimState AddStateToList(string name, Action<float> onUpdateState) {
		FSMMecanimState newState = new FSMMecanimState(this, name, onUpdateState);
		newState.SetFSMObject( (IFSMObject) this );
		return AddStateToList(newState);
	}

	public FSMMecanimState AddStateToList(string name, Action<float> onUpdateState, Action onEnterState) {
		FSMMecanimState newState = new FSMMecanimState(this, name, onUpdateState, onEnterState, null);
		newState.SetFSMObject( (IFSMObject) this );
		return AddStateToList(newState);
	}

	public FSMMecanimState AddStateToList(string name, Action<float> onUpdateState, Action onEnterState, Action onExitState) {
		FSMMecanimState newState = new FSMMecanimState(this, name, onUpdateState, onEnterState, onExitState);
		newState.SetFSMObject( (IFSMObject) this );
		return AddStateToList(newState);
	}

    #region Serialization

    /// <summary>
    /// Same layout as FSMAutoMecanim: three bools, each followed by Align, then the animator.
    /// Unity_Deserialize must read in this order.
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
        // The Animator reference is swapped for its remapped instance. States already bound keep
        // the animator they cached.
        if(animator != null) { animator = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animator) as Animator; }
    }

    #endregion
}
