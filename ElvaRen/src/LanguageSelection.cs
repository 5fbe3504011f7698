using System;
using UnityEngine;

/// <summary>
/// Language picker. Only the engine's type table names it; no scene or script here uses it.
/// </summary>
public class LanguageSelection : MonoBehaviour
{
	public LanguageSelection()
	{
	}

	protected internal LanguageSelection(UIntPtr dummy) : base(dummy)
	{
	}
}
