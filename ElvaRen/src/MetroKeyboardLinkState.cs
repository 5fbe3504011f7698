/// <summary>
/// State of the system on-screen keyboard as MetroKeyboardLink tracks it.
/// </summary>
public enum MetroKeyboardLinkState
{
	NotVisible,
	Visible,
	LostFocus,
	InputEntered
}
