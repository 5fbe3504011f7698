using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// What ItemEffectManager needs of any effect setting: rebuild the running values from the
	/// initial ones and the effects now active.
	/// </summary>
	public interface IEffectSetting
	{
		void Recalculate(object initialSettings, List<ItemEffect> activeEffects);
	}

	/// <summary>
	/// Running values of one ability: Reset copies InitialSettings, then ApplyMod folds in each
	/// active effect of type TEffect. ItemEffectManager keeps one instance per type and rebuilds it
	/// whenever the set of active effects changes, so a reference from Get stays current.
	/// </summary>
	[Serializable]
	public abstract class EffectSetting<TSettings, TEffect> : IEffectSetting, IUnitySerializable
		where TSettings : EffectSetting<TSettings, TEffect>, new()
		where TEffect : ItemEffect
	{
		/// <summary>
		/// The base values, before any effect.
		/// </summary>
		protected TSettings InitialSettings { get; private set; }

		public EffectSetting()
		{
		}

		public static TSettings Get()
		{
			return ItemEffectManager.Instance.GetSettings<TSettings>();
		}

		protected abstract void Reset();

		protected abstract void ApplyMod(TEffect effect);

		void IEffectSetting.Recalculate(object initialSettings, List<ItemEffect> activeEffects)
		{
			InitialSettings = (TSettings)initialSettings;
			Reset();
			for (int i = 0; i < activeEffects.Count; i++)
			{
				TEffect effect = activeEffects[i] as TEffect;
				if (effect != null)
				{
					ApplyMod(effect);
				}
			}
		}

		public virtual void Unity_Serialize()
		{
		}

		public virtual void Unity_Deserialize()
		{
		}

		public virtual void Unity_RemapPPtrs()
		{
		}

		protected internal EffectSetting(UIntPtr dummy)
		{
		}
	}
}
