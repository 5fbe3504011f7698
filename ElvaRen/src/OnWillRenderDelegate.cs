using System;
using UnityEngine;

/// <summary>
/// Render callback hook. Only the engine's type table names it; no scene or script here uses it.
/// </summary>
public class OnWillRenderDelegate : MonoBehaviour
{
	public OnWillRenderDelegate()
	{
	}

	protected internal OnWillRenderDelegate(UIntPtr dummy) : base(dummy)
	{
	}
}
