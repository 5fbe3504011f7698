/*
 * Tracks whether the player is using touch or mouse and keyboard, broadcasts a message whenever
 * that changes, and chooses the pointer cursor. Update inspects touches and mouse movement each
 * frame to switch scheme, and in mouse mode also tests the pointer against creature targets to
 * send hover messages. Those hover and menu messages come back through the registered handlers,
 * which set flags and call UpdateCursor; its SetPointerCursor message is applied by SetCursor,
 * which is registered only in the editor. The cursor textures and hot spots are written and read
 * back in one fixed field order.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;


using UnityEngine.Serialization;


public class TouchVSMouseHandler : MonoRSCSingleton<TouchVSMouseHandler, TouchVSMouseHandler.Creator>, IUnitySerializable
{
	public enum InputScheme
	{
		MouseAndKeyboard,
		Touch
	}

	public struct Creator : SingletonCreator
	{
		public string ResourcePath { get { return "Core/RSC_TouchVSMouseHandler"; } }
	}

	/// <summary>
	/// Starts as Touch, so with only a mouse the scheme stays Touch until the mouse moves far
	/// enough in Update.
	/// </summary>
	private InputScheme _inputScheme = InputScheme.Touch;
	private Vector3 _lastMousePosition;
	public InputScheme ActivInputScheme
	{
		get
		{
			return _inputScheme;
		}
	}

	public Texture2D DefaultCursor;
	public Vector2 DefaultCursorHotSpot;
	public Texture2D TentacleCursor;
	public Vector2 TentacleCursorHotSpot;
	public Texture2D ClawCursor;
	public Vector2 ClawCursorHotSpot;

	private bool lastFrameWasTouch = false;
	/// <summary>
	/// Starts true, so the UpdateCursor call in Start requests the menu cursor.
	/// </summary>
	private bool UsingMenuCursor = true;
	/// <summary>
	/// Mirrors the last hover message received; CheckPointerOverCreature compares against it so On
	/// and Off are sent only on transitions.
	/// </summary>
	private bool MouseOverCreature = false;

	protected override void Awake()
	{
		base.Awake();

		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder( this.gameObject );
	}

	void Start()
	{
		_lastMousePosition = Input.mousePosition;
		MessageSystem.Register<MouseKeyboardMessages.MenuCursorOn>(MenuCursorOn, this);
		MessageSystem.Register<MouseKeyboardMessages.MenuCursorOff>(MenuCursorOff, this);
		MessageSystem.Register<MouseKeyboardMessages.MouseOverCreatureOn>(MouseOverCreatureOn, this);
		MessageSystem.Register<MouseKeyboardMessages.MouseOverCreatureOff>(MouseOverCreatureOff, this);

		if (Application.isEditor)
		{
			// Outside the editor nothing here applies the requested cursor texture.
			MessageSystem.Register<MouseKeyboardMessages.SetPointerCursor>(SetCursor, this);
		}

		// With simulation off, touches do not also act as mouse input for this object's mouse
		// checks.
		Input.simulateMouseWithTouches = false;
		UpdateCursor();
	}

	private void MenuCursorOn( MouseKeyboardMessages.MenuCursorOn message )
	{
		UsingMenuCursor = true;
		UpdateCursor();
	}
	private void MenuCursorOff( MouseKeyboardMessages.MenuCursorOff message )
	{
		UsingMenuCursor = false;
		UpdateCursor();
	}
	private void MouseOverCreatureOn( MouseKeyboardMessages.MouseOverCreatureOn message )
	{
		MouseOverCreature = true;
		UpdateCursor();
	}
	private void MouseOverCreatureOff( MouseKeyboardMessages.MouseOverCreatureOff message )
	{
		MouseOverCreature = false;
		UpdateCursor();
	}

	/// <summary>
	/// Priority is menu first, then creature hover (claw), otherwise tentacle.
	/// </summary>
	private void UpdateCursor()
	{
		if ( UsingMenuCursor)
		{
			MessageSystem.Send<MouseKeyboardMessages.SetPointerCursor>( new MouseKeyboardMessages.SetPointerCursor( MouseKeyboardMessages.SetPointerCursor.CursorType.Menu ) );
		}
		else if ( MouseOverCreature )
		{
			MessageSystem.Send<MouseKeyboardMessages.SetPointerCursor>( new MouseKeyboardMessages.SetPointerCursor( MouseKeyboardMessages.SetPointerCursor.CursorType.ShootClaw ) );
		}
		else
		{
			MessageSystem.Send<MouseKeyboardMessages.SetPointerCursor>( new MouseKeyboardMessages.SetPointerCursor( MouseKeyboardMessages.SetPointerCursor.CursorType.ShootTentacle ) );
		}
	}

	private void SetCursor( MouseKeyboardMessages.SetPointerCursor message )
	{
		switch (message.Cursor )
		{
			case MouseKeyboardMessages.SetPointerCursor.CursorType.Menu:
				Cursor.SetCursor(DefaultCursor, DefaultCursorHotSpot, CursorMode.Auto);
				break;
			case MouseKeyboardMessages.SetPointerCursor.CursorType.ShootTentacle:
				Cursor.SetCursor(TentacleCursor, TentacleCursorHotSpot, CursorMode.Auto);
				break;
			case MouseKeyboardMessages.SetPointerCursor.CursorType.ShootClaw:
				Cursor.SetCursor(ClawCursor, ClawCursorHotSpot, CursorMode.Auto);
				break;
		}
	}

	void Update()
	{
		if (Input.touchCount == 0)
		{
			// A touchless frame right after a touch frame only refreshes the reference position,
			// so the stale position from before the touch cannot trigger a switch.
			if (!lastFrameWasTouch)
			{
				// sqrMagnitude is in squared pixels: a move of (3,2) gives 13 > 10 and switches,
				// while (2,2) gives 8 and does not, so roughly 3.2 pixels of travel per frame is
				// needed.
				if ((Input.mousePosition - _lastMousePosition).sqrMagnitude > 10   && ActivInputScheme != InputScheme.MouseAndKeyboard)
				{
					SwitchToMouseAndKeyboard();
				}				
			}

			_lastMousePosition = Input.mousePosition;
			lastFrameWasTouch = false;
		}

		// Any touch, or holding T in the editor, selects touch mode and marks the frame so the
		// next touchless frame skips the mouse-movement test.
		if ( Input.touchCount > 0 || ( Application.isEditor && Input.GetKey( KeyCode.T ) ) )
		{
			lastFrameWasTouch = true;
			if (ActivInputScheme != InputScheme.Touch )
			{
				SwitchToTouch();
			}
		}

		// Hover is tested only in mouse mode, since touch has no resting pointer.
		if( ActivInputScheme == InputScheme.MouseAndKeyboard )
		{
			CheckPointerOverCreature();
		}
	}
	private void CheckPointerOverCreature()
	{
		// The flag is not set here; it changes only when this object's own handler receives the
		// sent message.
		if ( InputTarget.CheckAnyTargetInsideRadius( Input.mousePosition ) )
		{
			if (!MouseOverCreature)
			{
				MessageSystem.Send<MouseKeyboardMessages.MouseOverCreatureOn>(new MouseKeyboardMessages.MouseOverCreatureOn());
			}
		}
		else if ( MouseOverCreature )
		{
			MessageSystem.Send<MouseKeyboardMessages.MouseOverCreatureOff>(new MouseKeyboardMessages.MouseOverCreatureOff());
		}
	}

	private void SwitchToMouseAndKeyboard()
	{
		// Guards against resending the switch message when the scheme is already active.
		if (_inputScheme != InputScheme.MouseAndKeyboard)
		{
			_inputScheme = InputScheme.MouseAndKeyboard;
			MessageSystem.Send<MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput>(new MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput());
		}
	}
	
	private void SwitchToTouch()
	{
		if (_inputScheme != InputScheme.Touch)
		{
			_inputScheme = InputScheme.Touch;
			MessageSystem.Send<MouseKeyboardMessages.SwitchedToTouchInput>(new MouseKeyboardMessages.SwitchedToTouchInput());
		}
	}


	#region IUnitySerializable implementation

	/// <summary>
	/// Writes each texture reference, then its hot spot, then aligns; Unity_Deserialize must read
	/// in exactly this order.
	/// </summary>
	public override void Unity_Serialize( )
	{
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.DefaultCursor );
		this.DefaultCursorHotSpot.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.TentacleCursor );
		this.TentacleCursorHotSpot.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( this.ClawCursor );
		this.ClawCursorHotSpot.Unity_Serialize();
		global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	/// <summary>
	/// Reads in the same texture, hot spot, align order as Unity_Serialize; a reference that is not
	/// a Texture2D becomes null through the cast.
	/// </summary>
	public override void Unity_Deserialize( )
	{
		this.DefaultCursor = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Texture2D;
		this.DefaultCursorHotSpot.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.TentacleCursor = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Texture2D;
		this.TentacleCursorHotSpot.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.ClawCursor = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Texture2D;
		this.ClawCursorHotSpot.Unity_Deserialize();
		global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	/// <summary>
	/// Swaps each non-null cursor texture for the instance the remapper returns; null fields are
	/// left untouched.
	/// </summary>
	public override void Unity_RemapPPtrs( )
	{
		if( this.DefaultCursor != null )
		{
			this.DefaultCursor = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.DefaultCursor ) as Texture2D;
		}
		if( this.TentacleCursor != null )
		{
			this.TentacleCursor = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.TentacleCursor ) as Texture2D;
		}
		if( this.ClawCursor != null )
		{
			this.ClawCursor = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( this.ClawCursor ) as Texture2D;
		}
	}

	#endregion
}

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct MouseKeyboardMessages
	{
		/// <summary>
		/// Carries the cursor chosen by UpdateCursor; SetCursor maps each CursorType to its texture
		/// and hot spot.
		/// </summary>
		public struct SetPointerCursor : Message
		{
			public enum CursorType
			{
				Menu,
				ShootTentacle,
				ShootClaw
			}

			public CursorType Cursor;

			public SetPointerCursor( CursorType cursor  )
			{
				Cursor = cursor;
			}
		}
		/// <summary>
		/// These field-less messages act purely as signals; the receiver only uses their type.
		/// </summary>
		public struct MenuCursorOff : Message
		{
		}
		public struct MenuCursorOn : Message
		{
		}
		public struct MouseOverCreatureOff : Message
		{
		}
		public struct MouseOverCreatureOn : Message
		{
		}
		/// <summary>
		/// Sent by the Switch methods only when the scheme actually changes;
		/// MouseOrTouchGOActivator listens for this and SwitchedToTouchInput.
		/// </summary>
		public struct SwitchedToMouseAndKeyboardInput : Message
		{
		}
		public struct SwitchedToTouchInput : Message
		{
		}
	}
}
