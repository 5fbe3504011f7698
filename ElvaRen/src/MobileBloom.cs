using System;
using UnityEngine;

/// <summary>
/// Bloom camera effect. Only the engine's type table names it; no scene or script here uses it.
/// </summary>
public class MobileBloom : MonoBehaviour
{
	public MobileBloom()
	{
	}

	protected internal MobileBloom(UIntPtr dummy) : base(dummy)
	{
	}
}
