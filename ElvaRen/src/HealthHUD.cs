using System;
using UnityEngine;

/// <summary>
/// Health display of the HUD. Only the engine's type table names it; the HUD in use is SimpleHealthHUD.
/// </summary>
public class HealthHUD : MonoBehaviour
{
	public HealthHUD()
	{
	}

	protected internal HealthHUD(UIntPtr dummy) : base(dummy)
	{
	}
}
