using System;
using UnityEngine;

/// <summary>
/// Queue of in-game info messages. Only the engine's type table names it; the queues in use are InPitstopInfoQueue and PrePitstopInfoQueue.
/// </summary>
public class InGameInfoQueue : MonoBehaviour
{
	public InGameInfoQueue()
	{
	}

	protected internal InGameInfoQueue(UIntPtr dummy) : base(dummy)
	{
	}
}
