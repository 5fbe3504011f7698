using System;
using UnityEngine;

/// <summary>
/// Health bar of the HUD. Only the engine's type table names it; no scene or script here uses it.
/// </summary>
public class HealthBarController : MonoBehaviour
{
	public HealthBarController()
	{
	}

	protected internal HealthBarController(UIntPtr dummy) : base(dummy)
	{
	}
}
