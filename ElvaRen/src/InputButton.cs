/*
 * Tracks one button's held, pressed and released state per frame, either from a named key via
 * Update or from an analog value via UpdateBasedOnAxisValue, and fires the matching delegate
 * whenever a state is set to true.
 */
using UnityEngine;


public class InputButton {
	protected internal InputButton(System.UIntPtr dummy)
	{
	}


	public delegate void InputButtonDelegate ();

	public InputButtonDelegate onDown;
	public InputButtonDelegate whileDown;
	public InputButtonDelegate onRelease;

	private string key;
	public bool wasDownLastFrame;

	private bool _releasedThisFrame;
	private bool _downThisFrame;
	private bool _isDown;
	/// <summary>
	/// Stays -1 until the first press; after that it holds the realtimeSinceStartup of the latest
	/// press.
	/// </summary>
	private float _lastOnDownTime = -1;

	public InputButton (string key) {
		this.key = key;
	}


	public float lastOnDownTime {
		get {
			return _lastOnDownTime;
		}
	}

	public bool releasedThisFrame {
		get {
			return _releasedThisFrame;
		}
		private set {
			if (value == true) {
				if (onRelease != null) 	onRelease ();
			}
			_releasedThisFrame = value;
		}
	}

	public bool downThisFrame {
		get {
			return _downThisFrame;
		} 
		private set {
			_downThisFrame = value;
			if (value == true) {
				if (onDown != null) onDown();
			}
			if (_downThisFrame == true) {
				_lastOnDownTime = Time.realtimeSinceStartup;
			}
		}
	}

	public bool isDown {
		get {
			return _isDown;
		}
		private set {
			if (value == true) {
				// Fires on every frame the button is set as held, not only once.
				if (whileDown != null)	whileDown();
			}
			_isDown = value;
		}
	}

	public bool isActive {
		get {
			return (releasedThisFrame || downThisFrame || isDown);
		}
	}


	public void Update () {
		// isDown is set first, so whileDown runs before onDown in the frame of a press.
		isDown = Input.GetKey (key);
		downThisFrame = Input.GetKeyDown (key);
		releasedThisFrame = Input.GetKeyUp (key);
	}


	public void Reset () {
		isDown = false;
		downThisFrame = false;
		releasedThisFrame = false;
	}


	public void UpdateBasedOnAxisValue (float v) {
		// Edges come from comparing with wasDownLastFrame: values 0.2 then 0.8 give a press on the
		// second call, and a later 0.3 gives a release.
		if (v > 0.5f) {
			isDown = true;
		}
		else {
			isDown = false;
		}
			
		if (isDown == true && wasDownLastFrame == false) {
			downThisFrame = true;
		}
		else {
			downThisFrame = false;
		}

		if (wasDownLastFrame == true && isDown == false) {
			releasedThisFrame = true;
		}
		else {
			releasedThisFrame = false;
		}

		wasDownLastFrame = isDown;
	}


	public override string ToString () {
		return "isDown " + isDown + " downThisFrame " + downThisFrame + " releasedThisFrame " + releasedThisFrame;
	}
}
