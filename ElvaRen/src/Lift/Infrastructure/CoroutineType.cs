namespace Lift.Infrastructure
{
	/// <summary>
	/// What a coroutine run by Coroutiness waits for before its next step.
	/// </summary>
	public enum CoroutineType
	{
		Default,
		WaitForNextUpdate,
		WaitForTime,
		WaitForCoroutine
	}
}
