/*
 * Polls Unity's Input every frame and exposes single-touch, tap and two-finger pinch state,
 * treating the mouse as a single finger until any real touch is seen. Update refreshes the cached
 * single-touch and tap flags (UpdateTouch) and the right-mouse pinch emulation (UpdatePinchTouch).
 * It then raycasts the current pointer against NGUILayers to set the Used flags. Some getters read
 * this cached state, which lasts until the next Update; others query Input directly. The Ray
 * variants convert the chosen screen point with camera.ScreenPointToRay.
 */
using UnityEngine;
using Lift;

[AddComponentMenu("Lift/Input Manager")]
public class InputManager : ManualSingleton<InputManager> {
	public InputManager()
	{
	}

	protected internal InputManager(System.UIntPtr dummy) : base(dummy)
	{
	}


	/// <summary>
	/// True if there was an input event this frame which was processed by one of the DoubleTap consumers
	/// </summary>
	[HideInInspector]
	public bool UsedDoubleTap;

	/// <summary>
	/// True if there was an input event this frame which was processed by one of the SingleTouch consumers
	/// </summary>
	[HideInInspector]
	public bool UsedOneTouch;

	/// <summary>
	/// True if there was an input event this frame which was processed by one of the DoubleTouch consumers
	/// </summary>
	[HideInInspector]
	public bool UsedTwoTouch;

	// CONFIGURATION //

	/// <summary>
	/// The maximum distance between finger down and finger up that registers a single tap
	/// </summary>
	public float MaxSingleTapDistance = 32;

	/// <summary>
	/// The maximum time between finger down and finger up that registers a single tap
	/// </summary>
	public float MaxSingleTapTime = 0.09f;

	/// <summary>
	/// The size of the pinch gap required to register a two touch that isn't treated as single touches. Adjust this based on device screen resolution
	/// </summary>
	public float MinPinchSize = 32f;

	/// <summary>
	/// The layers to use when raycasting for NGUI widgets
	/// </summary>
	public LayerMask NGUILayers;

	public bool DoLogInputState;

	public bool CheckNGUI = false;

	// PRIVATE MEMBERS //

	/// <summary>
	/// Indicates whetehr the device/editor we are running on has touch input or
	/// mouse/keyboard input. If it has touch input we disable the mouse based events
	/// </summary>
	private bool HasTouchEvents = false;

	// Parameters about current touches
	private bool MightBeSingleTap = false;
	/// <summary>
	/// Screen position of the latest press. The tap getters also report this position, so a tap is
	/// reported where the finger went down rather than where it lifted.
	/// </summary>
	private Vector2 SingleTouchDownPos;

	/// <summary>
	/// Size restored each time the right button is first pressed. Horizontal dragging then grows or
	/// shrinks it.
	/// </summary>
	private float TwoTouchEmulationInitialSize = 50000f;
	private Vector2 TwoTouchEmulationExpansionStartPos;
	private bool TwoTouchEmulationIsExpanding = false;
	private float TwoTouchEmulationSize;
	private float TwoTouchEmulationAngle;
	private float TwoTouchEmulationInitialAngle;

	private bool TwoTouchHeld = false;
	private bool TwoTouchDown = false;
	private bool SingleTap = false;
	private bool SingleTapExclusive = false;
	private bool SingleTouchDown = false;

	//How long ago we started the press exactly? Used to measure time between press down and press up (time elapsed since tap down)
	private float TapStartTime;

	public void Update()
	{
		// Latches: once any touch is seen, HasTouchEvents stays true. From then on, every mouse
		// branch (button 0 and the emulated pinch) is ignored.
		if (Input.touchCount > 0) HasTouchEvents = true;

		UpdateTouch();
		UpdatePinchTouch();

		// In touch mode, with anything other than exactly one touch, the raycast uses (0,0). All
		// three Used flags copy this one result.
		UsedOneTouch = CheckNGUIInput(InternalGetSingleTouchPos());

		UsedDoubleTap = UsedOneTouch;
		UsedTwoTouch = UsedOneTouch;

	}


	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void LogInputState()
	{
		if ( DoLogInputState )
		{
			int frame = Time.frameCount;

			bool done = false;

			var pos = Input.mousePosition;
			float posx = pos.x;
			float posy = pos.y;

			if (Input.GetMouseButtonDown(0)) {
				Debug.Log( string.Format("[{0}] Mouse 0 Down ({1:0}, {2:0})\n", frame, posx, posy) );
				done = true;
			}
			if (!done && Input.GetMouseButton(0))
				Debug.Log( string.Format("[{0}] Mouse 0 Held ({1:0}, {2:0})\n", frame, posx, posy) );
			if (Input.GetMouseButtonUp(0))
				Debug.Log( string.Format("[{0}] Mouse 0 Up ({1:0}, {2:0})\n", frame, posx, posy) );

			int tou = 0;
			foreach (var touch in Input.touches)
				Debug.Log( string.Format("[{0}] Touch {1} - {2} ({3:0}, {4:0}\n", frame, tou++, touch.phase, touch.position.x, touch.position.y) );

		}
	}

	/// <summary>
	/// The three flags are cleared at the start of each call, so each one is true for a single
	/// frame only. A pending tap is judged before a new press is recorded, so a press in this frame
	/// starts a fresh candidate.
	/// </summary>
	void UpdateTouch()
	{
		SingleTouchDown = false;
		SingleTap = false;
		SingleTapExclusive = false;

		Vector2 touchDownPos = new Vector2();//not important
		bool hasTouchDown = InternalGetSingleTouchDown(out touchDownPos);

		Vector2 touchHeldPos = new Vector2();
		bool hasTouchHeld = InternalGetSingleTouchHeld(out touchHeldPos);

		if (MightBeSingleTap) {
			// Example: with MaxSingleTapTime 0.09 and a press at time 1.00, a release seen at 1.05
			// passes (1.09 > 1.05) and sets SingleTap. A release seen at 1.10 drops the candidate
			// with no tap.
			if ((TapStartTime + MaxSingleTapTime) > Time.time) {
				if (hasTouchHeld) {
					// Dragging more than MaxSingleTapDistance while held cancels the tap. For
					// example, a 40 px move with the default 32 cancels it.
					if ((SingleTouchDownPos - touchHeldPos).magnitude > MaxSingleTapDistance)
						MightBeSingleTap = false;
				} else {
					MightBeSingleTap = false;
					SingleTap = true;
					SingleTapExclusive = true;
				}
			} else {
				MightBeSingleTap = false;
			}
		}

		if (hasTouchDown) {
			MightBeSingleTap = true;
			SingleTouchDown = true;
			SingleTouchDownPos = touchDownPos;
			TapStartTime = Time.time;
		}
	}

	/// <summary>
	/// Right mouse button held emulates a two-finger touch. TwoTouchDown is set only on the first
	/// frame of the press, which also resets size and angle. Holding the middle button as well
	/// adjusts size and angle, but only from the second frame of the right press.
	/// </summary>
	void UpdatePinchTouch()
	{
		TwoTouchDown = false;
		if(Input.GetMouseButton(1)) {
			if(!TwoTouchHeld)
			{
				TwoTouchEmulationIsExpanding = false;
				TwoTouchDown = true;
				TwoTouchHeld = true;
				TwoTouchEmulationExpansionStartPos = Input.mousePosition;
				TwoTouchEmulationSize = TwoTouchEmulationInitialSize;
				TwoTouchEmulationAngle = TwoTouchEmulationInitialAngle;
			}
			else if(Input.GetMouseButton(2))
			{
				if(TwoTouchEmulationIsExpanding) {

					Vector2 delta = (Vector2)Input.mousePosition;
					delta -= TwoTouchEmulationExpansionStartPos;

					// Horizontal motion changes size by 20 per pixel, and vertical motion changes
					// the angle by 0.01 radians per pixel. For example, a move of 5 px right and
					// 10 px up adds 100 to size and 0.1 to the angle.
					TwoTouchEmulationSize += delta.x * 20;
					// The upper bound is the value itself, so this only keeps size from dropping
					// below MinPinchSize.
					TwoTouchEmulationSize = Mathf.Clamp(TwoTouchEmulationSize, MinPinchSize, TwoTouchEmulationSize);

					TwoTouchEmulationAngle += delta.y * 0.01f;

					while (TwoTouchEmulationAngle < 0) TwoTouchEmulationAngle += (Mathf.PI * 2);
					while (TwoTouchEmulationAngle >= (Mathf.PI * 2)) TwoTouchEmulationAngle -= (Mathf.PI * 2);

					// Re-anchoring each frame makes the delta per-frame motion rather than
					// distance from where dragging began.
					TwoTouchEmulationExpansionStartPos = Input.mousePosition;
				} else {
					TwoTouchEmulationIsExpanding = true;
					TwoTouchEmulationExpansionStartPos = Input.mousePosition;
				}
			} else {
				// Releasing the middle button ends expansion, so the next middle press re-anchors
				// instead of applying one large jump.
				TwoTouchEmulationIsExpanding = false;
			}
		} else {
			TwoTouchHeld = false;
		}
	}

	/// <summary>
	/// Returns false at once when CheckNGUI is off. Otherwise it returns true on the first camera
	/// whose ray from pos hits a collider on NGUILayers.
	/// </summary>
	private bool CheckNGUIInput( Vector2 pos )
	{
		if (CheckNGUI) {
			var cams = Camera.allCameras;

			foreach(var cam in cams) {

				// Orthographic cameras whose viewport rect lies wholly outside 0..1 are skipped.
				// Perspective cameras are always tested.
				if (cam.orthographic) {
					if (cam.rect.xMin > 1f) continue;
					if (cam.rect.xMax < 0f) continue;
					if (cam.rect.yMin > 1f) continue;
					if (cam.rect.yMax < 0f) continue;
				}

				var ray = cam.ScreenPointToRay(pos);
				RaycastHit info;
				// Any exception from the raycast is caught, and the loop moves on to the next
				// camera.
				try {
					if (Physics.Raycast(ray.origin, ray.direction, out info, float.PositiveInfinity, NGUILayers)) {
						return true;
					}
				} catch {
				}	
			}
		}
		
		return false;
	}
	

	/// <summary>
	/// Reads Input directly. For a touch, the Began phase does not count as held, unlike
	/// InternalGetSingleTouchHeld. With a mouse, the press frame does count. vec is left unchanged
	/// when false is returned.
	/// </summary>
	public bool GetOneTouchHeld(ref Vector2 vec)
	{
		if (!HasTouchEvents && Input.GetMouseButton(0))
		{
			vec = Input.mousePosition;
			return true;
		}
		else if(Input.touchCount == 1)
		{
			Touch t = Input.GetTouch(0);
			if((t.phase == TouchPhase.Moved) || (t.phase == TouchPhase.Stationary))
			{
				vec = t.position;
				return true;
			}
		}
		
			
		return false;
	}

	public bool GetOneTouchHeldRay(Camera camera, ref Ray ray)
	{
		Vector2 vec = new Vector2();
		if (!GetOneTouchHeld(ref vec))
			return false;
		
		ray = camera.ScreenPointToRay(vec);
		return true;
	}

	
	
	/// <summary>
	/// Reports the press that UpdateTouch cached this frame, and zeroes vec when there was none.
	/// </summary>
	public bool GetOneTouchDown(ref Vector2 vec)
	{
		if (this.SingleTouchDown)
		{
			vec = this.SingleTouchDownPos;
			return true;
		}
		else
		{
			vec = Vector2.zero;
			return false;
		}
	}
	
	public bool GetOneTouchDownRay(Camera camera, ref Ray ray)
	{
		Vector2 vec = new Vector2();
		if (!GetOneTouchDown(ref vec))
			return false;
		
		ray = camera.ScreenPointToRay(vec);
		return true;
	}

	
	/// <summary>
	/// SingleTap and SingleTapExclusive are always set together in UpdateTouch, so this and
	/// GetOneTapExclusive currently return the same result.
	/// </summary>
	public bool GetOneTap(ref Vector2 vec)
	{
		if (SingleTap)
		{
			vec = SingleTouchDownPos;
			return true;
		}
		else
		{
			vec = Vector2.zero;
			return false;
		}
	}
	
	public  bool GetOneTapExclusive(out Vector2 vec)
	{
		if (SingleTapExclusive)
		{
			vec = SingleTouchDownPos;
			return true;
		}
		else
		{
			vec = Vector2.zero;
			return false;
		}
	}

	public bool GetOneTapExclusiveRay(Camera camera, out Ray ray)
	{
		ray = new Ray();
		Vector2 vec;
		
		if (!GetOneTapExclusive(out vec))
			return false;
		
		ray = camera.ScreenPointToRay(vec);
		return true;
	}


	
	/// <summary>
	/// Fires only when exactly one touch exists and it is in Ended or Canceled, or on the frame
	/// mouse button 0 is released in mouse mode.
	/// </summary>
	public bool GetOneTouchUp(ref Vector2 vec)
	{
		if (!HasTouchEvents && Input.GetMouseButtonUp(0))
		{
			vec = Input.mousePosition;
			return true;
		}
		else if(Input.touchCount == 1)
		{
			Touch t = Input.GetTouch(0);
			if((t.phase == TouchPhase.Canceled) || (t.phase == TouchPhase.Ended))
			{
				vec = t.position;
				return true;
			}
		}
		
		return false;
	}
	
	public bool GetOneTouchUpRay(Camera camera, ref Ray ray)
	{
		Vector2 vec = new Vector2();
		if (!GetOneTouchUp(ref vec))
			return false;
		
		ray = camera.ScreenPointToRay(vec);
		return true;
	}
	

	
	/// <summary>
	/// In mouse mode the emulated pinch is reported at the current mouse position. Real touches
	/// report the midpoint, the distance and the Atan2 angle from finger 0 to finger 1. Example:
	/// fingers at (100,100) and (130,140) give size 50, vec (115,120) and angle ≈0.927. Real angles
	/// lie in (-π, π], while emulated angles lie in [0, 2π).
	/// </summary>
	public bool GetTwoTouchHeld(out Vector2 vec, out float size, out float angle)
	{
		if (!HasTouchEvents && TwoTouchHeld) {
			vec = Input.mousePosition;
			size = TwoTouchEmulationSize;
			angle = TwoTouchEmulationAngle;
			return true;
		}

		if(Input.touchCount == 2)
		{
			Touch fing1 = Input.GetTouch(0);
			Touch fing2 = Input.GetTouch(1);
			
			Vector2 line = fing2.position - fing1.position;
			angle = Mathf.Atan2(line.y, line.x);
			
			vec = (fing1.position + fing2.position) / 2;
			size = line.magnitude;
			
			// Gaps narrower than MinPinchSize are reported as size 0.
			if(size < MinPinchSize)
				size = 0;
			
			return true;
		}
		
		size = 0;
		vec = Vector2.zero;
		angle = 0;
		return false;
	}
	
	/// <summary>
	/// Real touches only: there is no mouse emulation and no MinPinchSize zeroing. The rays are
	/// left unchanged when false is returned.
	/// </summary>
	public bool GetTwoTouchHeldRays(Camera camera, ref Ray ray1, ref Ray ray2, out float size, out float angle)
	{
		if(Input.touchCount == 2)
		{
			Touch fing1 = Input.GetTouch(0);
			Touch fing2 = Input.GetTouch(1);
			
			Vector2 line = fing2.position - fing1.position;
			angle = Mathf.Atan2(line.y, line.x);
			size = line.magnitude;
			
			ray1 = camera.ScreenPointToRay(fing1.position);
			ray2 = camera.ScreenPointToRay(fing2.position);
			return true;
		}
		
		size = 0;
		angle = 0;
		return false;
	}

	/// <summary>
	/// True on the frame either of exactly two fingers begins. In mouse mode it is true only on the
	/// first frame of the right-button press.
	/// </summary>
	public bool GetTwoTouchDown(out Vector2 vec, out float size, out float angle)
	{
		if (!HasTouchEvents && TwoTouchDown) {
			vec = Input.mousePosition;
			size = TwoTouchEmulationSize;
			angle = TwoTouchEmulationAngle;
			return true;
		}
		
		if(Input.touchCount == 2)
		{
			Touch fing1 = Input.GetTouch(0);
			Touch fing2 = Input.GetTouch(1);
			
			Vector2 line = fing2.position - fing1.position;
			angle = Mathf.Atan2(line.y, line.x);
			
			if(fing1.phase == TouchPhase.Began || fing2.phase == TouchPhase.Began)
			{
				vec = (fing1.position + fing2.position) / 2;
				size = line.magnitude;
				
				if(size < MinPinchSize)
					size = 0;
				
				return true;
			}
		}
		
		size = 0;
		vec = Vector2.zero;
		angle = 0;
		return false;
	}
	
	/// <summary>
	/// Size and angle are computed before the Began check, but any path that returns false resets
	/// them to 0.
	/// </summary>
	public bool GetTwoTouchDownRays(Camera camera, ref Ray ray1, ref Ray ray2, out float size, out float angle)
	{
		if(Input.touchCount == 2)
		{
			Touch fing1 = Input.GetTouch(0);
			Touch fing2 = Input.GetTouch(1);
			
			Vector2 line = fing2.position - fing1.position;
			angle = Mathf.Atan2(line.y, line.x);
			size = line.magnitude;
			
			if(fing1.phase == TouchPhase.Began || fing2.phase == TouchPhase.Began)
			{
				ray1 = camera.ScreenPointToRay(fing1.position);
				ray2 = camera.ScreenPointToRay(fing2.position);
				return true;
			}
		}
		
		size = 0;
		angle = 0;
		return false;
	}

	/// <summary>
	/// Unlike the public GetOneTouchHeld, this counts the Began phase as held.
	/// </summary>
	bool InternalGetSingleTouchHeld(out  Vector2 vec)
	{
		if (!HasTouchEvents && Input.GetMouseButton(0))
		{
			vec = Input.mousePosition;
			return true;
		}
		else if (Input.touchCount == 1)
		{
			Touch t = Input.GetTouch(0);
			if ((t.phase == TouchPhase.Moved) || (t.phase == TouchPhase.Stationary) || (t.phase == TouchPhase.Began))
			{
				vec = t.position;
				return true;
			}
		}
			
		vec = Vector2.zero;
		return false;
	}
	
	bool InternalGetSingleTouchDown( out Vector2 vec)
	{
		if (!HasTouchEvents && Input.GetMouseButtonDown(0))
		{
			vec = Input.mousePosition;
			return true;
		}
		else if(Input.touchCount == 1)
		{
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began)
			{
				vec = t.position;
				return true;
			}
		}
			
			
		vec = Vector2.zero;
		return false;
	}

	/// <summary>
	/// In mouse mode this returns the cursor position even when no button is pressed.
	/// </summary>
	Vector2 InternalGetSingleTouchPos()
	{
		if (!HasTouchEvents) {
			return Input.mousePosition;
		} else {
			if (Input.touchCount == 1)
				return Input.touches[0].position;
			else
				return Vector2.zero;
		}
	}

	public bool GetHasTouchEvents()
	{
		return HasTouchEvents;
	}
	
	/// <summary>
	/// Fields are written in a fixed order, with an Align after each bool and after the layer mask.
	/// Unity_Deserialize must read them in exactly this order.
	/// </summary>
	public override void Unity_Serialize()
	{
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.DestroyOnSceneChange);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.UsedDoubleTap);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.UsedOneTouch);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.UsedTwoTouch);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.MaxSingleTapDistance);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.MaxSingleTapTime);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.MinPinchSize);
		this.NGUILayers.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.DoLogInputState);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.CheckNGUI);
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		this.DestroyOnSceneChange = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.UsedDoubleTap = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.UsedOneTouch = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.UsedTwoTouch = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.MaxSingleTapDistance = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.MaxSingleTapTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.MinPinchSize = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.NGUILayers.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.DoLogInputState = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.CheckNGUI = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}


	public override void Unity_RemapPPtrs()
	{
	}
}
