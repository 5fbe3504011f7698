using System;
using UnityEngine;

/// <summary>
/// Power-up display of the HUD. Only the engine's type table names it; the HUD in use is PowerHUD.
/// </summary>
public class HUDPowerupController : MonoBehaviour
{
	public HUDPowerupController()
	{
	}

	protected internal HUDPowerupController(UIntPtr dummy) : base(dummy)
	{
	}
}
