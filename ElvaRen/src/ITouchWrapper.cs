/*
 * Gives touches and mouse buttons one read-only view of screen position, movement delta and phase.
 * TouchWrapper looks its touch up again by finger id on each read; once a lookup fails, it stays
 * expired and reports the last seen position and Ended. MouseTouchWrapper reads the mouse directly
 * and takes its delta from the position MouseTouchWrapperUpdater stores each frame.
 */
using UnityEngine;

public interface ITouchWrapper{
	Vector2 ScreenPosition{get;}
	Vector2 deltaPosition{get;}
	TouchPhase phase{get;}
}

public struct TouchWrapper:ITouchWrapper{
	
	int fingerId;
	bool touchExpired;
	Touch cachedTouch;
	Vector2 lastPosition;
	
	public TouchWrapper(Touch touch){
		fingerId=touch.fingerId;
		lastPosition=touch.position;
		touchExpired=false;
		cachedTouch=touch;
	}
	
	Touch touch
	{
		get{
			if(!InputTools.GetTouchWithFingerID(fingerId, out cachedTouch))
				touchExpired=true;
			return cachedTouch;
		}
	}

	public Vector2 deltaPosition  {
		get {
			return touch.deltaPosition;	
		}
	}
	public Vector2 ScreenPosition  {
		get {
			
			if(touchExpired)
				return lastPosition;
			
			Touch current=touch;
			// The touch lookup just above may have marked the touch expired.
			if(touchExpired)
				return lastPosition;
			lastPosition=current.position;
			return lastPosition;
		}
	}
	public TouchPhase phase {
		get {
			if(touchExpired)
				return TouchPhase.Ended;
			TouchPhase current=touch.phase;
			if(touchExpired)
				return TouchPhase.Ended;
			return current;
		}
	}
	
}

public struct MouseTouchWrapper:ITouchWrapper{
	
	int button;

	public MouseTouchWrapper(int button){
		this.button=button;
	}
	
	#region ITouchWrapper implementation

	public Vector2 ScreenPosition {
		get {
			return Input.mousePosition;
		}
	}
	
	public Vector2 deltaPosition {
		get {
			return ScreenPosition-MouseTouchWrapperUpdater.Instance.lastFrameMousePosition;
		}
	}
	
	public TouchPhase phase {
		get {
			
			if(Input.GetMouseButtonDown(button))
				return TouchPhase.Began;
			
			if(Input.GetMouseButtonUp(button))
				return TouchPhase.Ended;
						
			// Any frame without a press or release counts as Moved, whether the button is held or
			// not.
			return TouchPhase.Moved;
			
		}
	}

	#endregion
}
