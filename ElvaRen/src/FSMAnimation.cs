/*
 * Keeps a reference to an Animation component for the FSM base behaviour, and its lifecycle
 * overrides only call the base methods.
 */
using UnityEngine;
using ElvaRen.Framework;

public class FSMAnimation : FSMMonoBehaviour {
	public FSMAnimation()
	{
	}

	protected internal FSMAnimation(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	public global::UnityEngine.Animation animation;
	
	
	protected override void OnEnable() {
		base.OnEnable();
	}

	protected override void OnDisable() {
		base.OnDisable();
	}

	protected override void OnDestroy() {
		base.OnDestroy();
	}

}
