using UnityEngine;
using FenteRia.ExtensionMethods;

public class MouseTouchWrapperUpdater : ElvaRen.Framework.MonoSingleton<MouseTouchWrapperUpdater> {
	
	public Vector2 lastFrameMousePosition;

	override protected void Awake(){
		base.Awake();
		lastFrameMousePosition=Input.mousePosition;
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so deltas read during Update compare against the
	/// previous frame.
	/// </summary>
	void LateUpdate(){
		lastFrameMousePosition=Input.mousePosition;	
	}
}
