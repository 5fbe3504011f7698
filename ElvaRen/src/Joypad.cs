/*
 * Groups the buttons, sticks and triggers of one game pad, chosen by an index from 0 to 3. The
 * constructor takes each control's Unity input name from a four-entry table per control. Update
 * refreshes every control, so callers need to call it each frame before reading values.
 */
using UnityEngine;

public class Joypad
{
	protected internal Joypad(System.UIntPtr dummy)
	{
	}

	/// <summary>
	/// Each table holds one name per pad index. The names at index 0 carry no joystick number, so
	/// Unity reads them from any joystick.
	/// </summary>
	static string[] A_ButtonKey = {"joystick button 1", "joystick 1 button 1", "joystick 2 button 1", "joystick 3 button 1"};
	static string[] B_ButtonKey = {"joystick button 2", "joystick 1 button 2", "joystick 2 button 2", "joystick 3 button 2"};
	static string[] X_ButtonKey = {"joystick button 3", "joystick 1 button 3", "joystick 2 button 3", "joystick 3 button 3"};
	static string[] Y_ButtonKey = {"joystick button 4", "joystick 1 button 4", "joystick 2 button 4", "joystick 3 button 4"};

	static string[] LeftStick_ButtonKey = {"joystick button 5", "joystick 1 button 5", "joystick 2 button 5", "joystick 3 button 5"};
	static string[] RightStick_ButtonKey = {"joystick button 6", "joystick 1 button 6", "joystick 2 button 6", "joystick 3 button 6"};

	static string[] Back_ButtonKey = {"joystick button 7", "joystick 1 button 7", "joystick 2 button 7", "joystick 3 button 7"};
	static string[] Start_ButtonKey = {"joystick button 8", "joystick 1 button 8", "joystick 2 button 8", "joystick 3 button 8"};

	static string[] LeftBumper_ButtonKey = {"joystick button 12", "joystick 1 button 12", "joystick 2 button 12", "joystick 3 button 12"};
	static string[] RightBumper_ButtonKey = {"joystick button 13", "joystick 1 button 13", "joystick 2 button 13", "joystick 3 button 13"};

	/// <summary>
	/// Stick axes are passed to InputStick as horizontal and vertical pairs of the same index.
	/// </summary>
	static string[] HorizontalLeft_AxisKey = {"joystick 0 horizontal left", "joystick 1 horizontal left", "joystick 2 horizontal left", "joystick 3 horizontal left"};
	static string[] VerticalLeft_AxisKey = {"joystick 0 vertical left", "joystick 1 vertical left", "joystick 2 vertical left", "joystick 3 vertical left"};
	static string[] HorizontalRight_AxisKey = {"joystick 0 horizontal right", "joystick 1 horizontal right", "joystick 2 horizontal right", "joystick 3 horizontal right"};
	static string[] VerticalRight_AxisKey = {"joystick 0 vertical right", "joystick 1 vertical right", "joystick 2 vertical right", "joystick 3 vertical right"};

	/// <summary>
	/// Trigger names reach Input.GetAxisRaw through InputAxis, so they must be defined in the
	/// project's Input Manager; Unity throws for an unknown axis name.
	/// </summary>
	static string[] LeftTrigger_AxisKey = {"joystick 0 left trigger", "joystick 1 left trigger", "joystick 2 left trigger", "joystick 3 left trigger"};
	static string[] RightTrigger_AxisKey = {"joystick 0 right trigger", "joystick 1 right trigger", "joystick 2 right trigger", "joystick 3 right trigger"};

    /// <summary>
    /// Triggers use the default InputAxis settings: a linear curve and a dead zone of 0 until a
    /// caller changes deadZone.
    /// </summary>
    public InputAxis LeftTrigger;
    public InputAxis RightTrigger;

    public InputStick LeftStick;
    public InputStick RightStick;


    public InputButton AButton;
    public InputButton BButton;
    public InputButton XButton;
    public InputButton YButton;
    public InputButton LeftStickButton;
    public InputButton RightStickButton;
    public InputButton BackButton;
    public InputButton StartButton;
    public InputButton LeftBumperButton;
    public InputButton RightBumperButton;

	/// <summary>
	/// An index outside 0 to 3 throws IndexOutOfRangeException at the first table lookup, before
	/// any control is built.
	/// </summary>
	public Joypad(int index)
	{
		this.AButton = new InputButton(A_ButtonKey[index]);
		this.BButton = new InputButton(B_ButtonKey[index]);
		this.XButton = new InputButton(X_ButtonKey[index]);
		this.YButton = new InputButton(Y_ButtonKey[index]);
		this.LeftStickButton = new InputButton(LeftStick_ButtonKey[index]);
		this.RightStickButton = new InputButton(RightStick_ButtonKey[index]);
		this.BackButton = new InputButton(Back_ButtonKey[index]);
		this.StartButton = new InputButton(Start_ButtonKey[index]);
		this.LeftBumperButton = new InputButton(LeftBumper_ButtonKey[index]);
		this.RightBumperButton = new InputButton(RightBumper_ButtonKey[index]);
		
		this.LeftStick = new InputStick(HorizontalLeft_AxisKey[index], VerticalLeft_AxisKey[index]);
		this.RightStick = new InputStick(HorizontalRight_AxisKey[index], VerticalRight_AxisKey[index]);
		
		this.LeftTrigger = new InputAxis(LeftTrigger_AxisKey[index]);
		this.RightTrigger = new InputAxis(RightTrigger_AxisKey[index]);
	}
	
	/// <summary>
	/// Trigger values stay 0 until the first call; after that they hold the reading from the latest
	/// call.
	/// </summary>
	public void Update()
	{
		this.AButton.Update();
		this.BButton.Update();
		this.XButton.Update();
		this.YButton.Update();
		this.LeftStickButton.Update();
		this.RightStickButton.Update();
		this.BackButton.Update();
		this.StartButton.Update();
		this.LeftBumperButton.Update();
		this.RightBumperButton.Update();
		
		this.LeftStick.Update();
		this.RightStick.Update();
		
		this.LeftTrigger.Update();
		this.RightTrigger.Update();


	}
}
