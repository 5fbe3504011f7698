/*
 * Records the mouse position at Awake and after each frame in LateUpdate, so MouseTouchWrapper can
 * subtract it to get this frame's mouse delta.
 */
using UnityEngine;

public class MouseTouchWrapperUpdater : ElvaRen.Framework.MonoSingleton<MouseTouchWrapperUpdater> {
	public MouseTouchWrapperUpdater()
	{
	}

	protected internal MouseTouchWrapperUpdater(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	public Vector2 lastFrameMousePosition;

	override protected void Awake(){
		base.Awake();
		lastFrameMousePosition=Input.mousePosition;
	}
	
	void LateUpdate(){
		lastFrameMousePosition=Input.mousePosition;	
	}
}
