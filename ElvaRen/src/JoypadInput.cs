/*
 * Static members read button presses and stick values from whichever joypad sends them, with no
 * per-pad state, so they work without an instance. Each named button property forwards a fixed
 * index to OnButtonDownAll, which maps it to a KeyCode. The four Joypad fields are the per-pad
 * alternative; nothing in this class assigns them or calls their Update.
 */
using UnityEngine;

public class JoypadInput : MonoBehaviour 
{
	public JoypadInput()
	{
	}

	protected internal JoypadInput(System.UIntPtr dummy) : base(dummy)
	{
	}

	public Joypad joypad1;
	public Joypad joypad2;
	public Joypad joypad3;
	public Joypad joypad4;


	/// <summary>
	/// Button indices follow the JoystickButton numbering used by OnButtonDownAll: 0 A, 1 B, 2 X, 3
	/// Y, 4 and 5 bumpers, 6 Back, 7 Start, 8 and 9 stick clicks.
	/// </summary>
	public static bool OnBackDownAll
	{
		get
		{
			return OnButtonDownAll(6);
		}
	}

	public static bool OnStartDownAll
	{
		get
		{
			return OnButtonDownAll(7);
		}
	}

	public static bool OnADownAll
	{
		get
		{
			return OnButtonDownAll(0);
		}
	}

	public static bool OnBDownAll
	{
		get
		{
			return OnButtonDownAll(1);
		}
	}

	public static bool OnXDownAll
	{
		get
		{
			return OnButtonDownAll(2);
		}
	}

	public static bool OnYDownAll
	{
		get
		{
			return OnButtonDownAll(3);
		}
	}

	public static bool OnLeftBumperDownAll
	{
		get
		{
			return OnButtonDownAll(4);
		}
	}

	public static bool OnRightBumperDownAll
	{
		get
		{
			return OnButtonDownAll(5);
		}
	}

	public static bool OnLeftStickDownAll
	{
		get
		{
			return OnButtonDownAll(8);
		}
	}

	public static bool OnRightStickDownAll
	{
		get
		{
			return OnButtonDownAll(9);
		}
	}

	/// <summary>
	/// Input.GetAxis applies the Input Manager's smoothing and sensitivity, unlike the raw read in
	/// InputAxis, and no dead zone or curve is applied here.
	/// </summary>
	public static Vector2 LeftStickAll()
	{
		// These axis names must exist in the Input Manager, or GetAxis throws.
		float h = Input.GetAxis("allJoypads_horizontal_left");
		float v = Input.GetAxis("allJoypads_vertical_left");
		
		return new Vector2(h, v);
	}

	public static Vector2 RightStickAll()
	{
		// Each component is read on its own, so a diagonal can give a vector longer than 1, about
		// 1.41 at full tilt on both axes.
		float h = Input.GetAxis("allJoypads_horizontal_right");
		float v = Input.GetAxis("allJoypads_vertical_right");
		
		return new Vector2(h, v);
	}

	/// <summary>
	/// KeyCode.JoystickButtonN is read from any connected joypad. Indices outside 0 to 19 return
	/// false.
	/// </summary>
	public static bool OnButtonDownAll(int buttonIndex)
	{
		// GetKeyDown is true only during the frame the button goes down, so a press is missed
		// unless this is polled in that frame.
		switch(buttonIndex)
		{
			case 0:
				return Input.GetKeyDown(KeyCode.JoystickButton0);
			case 1:
				return Input.GetKeyDown(KeyCode.JoystickButton1);
			case 2:
				return Input.GetKeyDown(KeyCode.JoystickButton2);
			case 3:
				return Input.GetKeyDown(KeyCode.JoystickButton3);
			case 4:
				return Input.GetKeyDown(KeyCode.JoystickButton4);
			case 5:
				return Input.GetKeyDown(KeyCode.JoystickButton5);
			case 6:
				return Input.GetKeyDown(KeyCode.JoystickButton6);
			case 7:
				return Input.GetKeyDown(KeyCode.JoystickButton7);
			case 8:
				return Input.GetKeyDown(KeyCode.JoystickButton8);
			case 9:
				return Input.GetKeyDown(KeyCode.JoystickButton9);
			case 10:
				return Input.GetKeyDown(KeyCode.JoystickButton10);
			case 11:
				return Input.GetKeyDown(KeyCode.JoystickButton11);
			case 12:
				return Input.GetKeyDown(KeyCode.JoystickButton12);
			case 13:
				return Input.GetKeyDown(KeyCode.JoystickButton13);
			case 14:
				return Input.GetKeyDown(KeyCode.JoystickButton14);
			case 15:
				return Input.GetKeyDown(KeyCode.JoystickButton15);
			case 16:
				return Input.GetKeyDown(KeyCode.JoystickButton16);
			case 17:
				return Input.GetKeyDown(KeyCode.JoystickButton17);
			case 18:
				return Input.GetKeyDown(KeyCode.JoystickButton18);
			case 19:
				return Input.GetKeyDown(KeyCode.JoystickButton19);
			// Negative indices end up here too, as do 20 and above.
			default:
				return false;
			}

	}

}
