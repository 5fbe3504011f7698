using System;
using UnityEngine;

/// <summary>
/// Render queue tweak. Only the engine's type table names it; RenderQueue is the one in use.
/// </summary>
public class IncrementRenderQueue : MonoBehaviour
{
	public IncrementRenderQueue()
	{
	}

	protected internal IncrementRenderQueue(UIntPtr dummy) : base(dummy)
	{
	}
}
