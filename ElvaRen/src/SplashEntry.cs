/*
 * Serializable pairing of a localized splash texture with its display time.
 */
using System;

using UnityEngine;

using ElvaRen.Framework.Localization;

[System.Serializable]
public class SplashEntry
{
		public LocalizedTexture texture;
	
		public float duration;
}
