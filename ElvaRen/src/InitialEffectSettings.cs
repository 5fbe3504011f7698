using System;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// The base values of every effect setting, before any item effect. ItemEffectManager hands
	/// each setting its initial copy from here; a setting not held here starts from its defaults.
	/// </summary>
	public class InitialEffectSettings : ScriptableObject
	{
		public BezerkSettings bezerk;
		public ClawSettings claw;
		public HealthSettings health;
		public PowerBombSettings powerBomb;
		public PowerShieldSettings powerShield;
		public PowersSettings powers;
		public ScoreSettings score;

		public InitialEffectSettings()
		{
		}

		/// <summary>
		/// The held settings of type T, or null.
		/// </summary>
		public T Get<T>() where T : class
		{
			object[] all = { bezerk, claw, health, powerBomb, powerShield, powers, score };
			for (int i = 0; i < all.Length; i++)
			{
				T settings = all[i] as T;
				if (settings != null)
				{
					return settings;
				}
			}
			return null;
		}

		protected internal InitialEffectSettings(UIntPtr dummy) : base(dummy)
		{
		}
	}
}
