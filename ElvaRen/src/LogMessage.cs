using System;

/// <summary>
/// One entry of the game's log. Only the engine's type table names it; Log writes its messages straight out.
/// </summary>
public class LogMessage
{
	public LogMessage()
	{
	}

	protected internal LogMessage(UIntPtr dummy)
	{
	}
}
