// Stands in for the NGUI user-interface plug-in's helpers and services: NGUITools, NGUIMath, NGUIText, NGUIDebug and
// the plug-in's Localization (key to text in the current language). The game's type descriptors name the helpers;
// the game's scripts call only Localization.
using System;
using UnityEngine;

public static class NGUITools
{
}

public static class NGUIMath
{
}

public static class NGUIText
{
	/// <summary>How [emoticon] symbols in a label's text are shown; the values come from serialized data.</summary>
	public enum SymbolStyle { }

	/// <summary>The placement of one printed character.</summary>
	public class GlyphInfo
	{
		protected internal GlyphInfo(UIntPtr dummy)
		{
		}
	}
}

/// <summary>Shows debug lines on screen in the plug-in; nothing is drawn here.</summary>
public class NGUIDebug : MonoBehaviour
{
	public NGUIDebug()
	{
	}

	protected internal NGUIDebug(UIntPtr dummy) : base(dummy)
	{
	}
}

/// <summary>
/// Texts by key in the current language. The plug-in reads its languages from files set up in the
/// scene; none is set up here, so no language is current and every key is missing: Get gives back the
/// key itself, as the plug-in does for a key its language lacks.
/// </summary>
public class Localization : MonoBehaviour
{
	private static Localization mInstance;

	public Localization()
	{
	}

	protected internal Localization(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>The one in the scene, or a new one when there is none.</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = UnityEngine.Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					mInstance = new GameObject("_Localization").AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get { return null; }
	}

	public string Get(string key)
	{
		return key;
	}
}
