using System;
using UnityEngine;

/// <summary>
/// Vignetting camera effect. Only the engine's type table names it; no scene or script here uses it.
/// </summary>
public class VignettingOnly : MonoBehaviour
{
	public VignettingOnly()
	{
	}

	protected internal VignettingOnly(UIntPtr dummy) : base(dummy)
	{
	}
}
