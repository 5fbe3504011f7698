/*
 * Gathers the effects of upgrades owned in the vault (shield, bomb and bezerk categories), of
 * equipped vanity gear from the save game, and of the temporary item into one list. Each setting
 * type is created on its first GetSettings call and computed at once from its initial values and
 * that list. Vault and gear messages, and any change of the temporary item, run RecalculateAll
 * over every setting created so far. Settings never requested are not computed.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Keeps one running instance of each effect setting and rebuilds them all whenever the active
	/// effects change. Active are the effects of owned upgrades, of the equipped gear and of the
	/// one temporary item.
	/// </summary>
	public class ItemEffectManager : MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>
	{
		/// <summary>
		/// Only items of these categories count as owned upgrades; each is tested against the vault
		/// by its key.
		/// </summary>
		private static readonly ItemCategory[] UpgradeCategories = { ItemCategory.ShieldUpgrade, ItemCategory.BombUpgrade, ItemCategory.BezerkUpgrade };

		[SerializeField]
		protected InitialEffectSettings initialSettings;

		/// <summary>
		/// Keyed by the requested type, so GetSettings always hands the same instance to every
		/// caller.
		/// </summary>
		private readonly Dictionary<Type, IEffectSetting> settings = new Dictionary<Type, IEffectSetting>();
		/// <summary>
		/// Filled once per type and then reused, so each recalculation is given the same initial
		/// object.
		/// </summary>
		private readonly Dictionary<Type, object> initialCopies = new Dictionary<Type, object>();

		private ItemTypeTemporary temporaryItem;

		public ItemTypeTemporary TemporaryItem
		{
			get { return temporaryItem; }
		}

		protected override void Awake()
		{
			base.Awake();
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
			// Registered with this object as owner; OnDestroy unregisters both handlers.
			MessageSystem.Register<ElvaRen.Messages.CommerceMessages.VaultChanged>(OnVaultChanged, this);
			MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged>(OnEquippedGearChanged, this);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			MessageSystem.UnRegister<ElvaRen.Messages.CommerceMessages.VaultChanged>(OnVaultChanged);
			MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged>(OnEquippedGearChanged);
		}

		/// <summary>
		/// The running settings of type T. The same instance is returned every time; it is rebuilt
		/// in place when effects change.
		/// </summary>
		public T GetSettings<T>() where T : class, IEffectSetting, new()
		{
			IEffectSetting current;
			if (!settings.TryGetValue(typeof(T), out current))
			{
				current = new T();
				settings.Add(typeof(T), current);
				// Computed as soon as it is created, so the first caller already sees the active
				// effects.
				current.Recalculate(GetInitial<T>(), CollectActiveEffects());
			}
			return (T)current;
		}

		/// <summary>
		/// Makes the item the temporary item; its effects replace those of the previous one.
		/// </summary>
		public void ActivateTemporaryItem(ItemTypeTemporary item)
		{
			temporaryItem = item;
			RecalculateAll();
		}

		public void ResetTemporaryItem()
		{
			temporaryItem = null;
			RecalculateAll();
		}

		private void OnVaultChanged(ElvaRen.Messages.CommerceMessages.VaultChanged message)
		{
			RecalculateAll();
		}

		private void OnEquippedGearChanged(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged message)
		{
			RecalculateAll();
		}

		private object GetInitial<T>() where T : class, new()
		{
			object initial;
			if (!initialCopies.TryGetValue(typeof(T), out initial))
			{
				// Falls back to a default T when no initial-settings asset is set or it returns
				// null for T.
				initial = (initialSettings != null ? initialSettings.Get<T>() : null) ?? new T();
				initialCopies.Add(typeof(T), initial);
			}
			return initial;
		}

		private void RecalculateAll()
		{
			List<ItemEffect> effects = CollectActiveEffects();
			foreach (KeyValuePair<Type, IEffectSetting> entry in settings)
			{
				// GetSettings adds the initial copy whenever it adds a setting, so every key here
				// has one.
				entry.Value.Recalculate(initialCopies[entry.Key], effects);
			}
		}

		private List<ItemEffect> CollectActiveEffects()
		{
			List<ItemEffect> effects = new List<ItemEffect>();
			// While the item library is not loaded, only the temporary item contributes effects.
			if (MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.IsLoaded)
			{
				for (int c = 0; c < UpgradeCategories.Length; c++)
				{
					List<ItemType> upgrades = ItemLibrary.Items(UpgradeCategories[c]);
					for (int i = 0; i < upgrades.Count; i++)
					{
						if (IdentityHandler.Vault.Has(upgrades[i].Key))
						{
							// The as-cast yields null for upgrades without effects, and AddEffects
							// skips null.
							AddEffects(upgrades[i] as ItemTypeWithEffects, effects);
						}
					}
				}
				if (MonoSingleton<SessionHandler>.IsLoaded)
				{
					// Each value is a gear item key; a lookup result that is null is skipped by
					// AddEffects.
					foreach (string key in SessionHandler.Instance.SaveGame.activeVanityItems.Values)
					{
						AddEffects(ItemLibrary.Item<ItemTypeGear>(key), effects);
					}
				}
			}
			// Added whether or not the library is loaded.
			AddEffects(temporaryItem, effects);
			return effects;
		}

		private static void AddEffects(ItemTypeWithEffects item, List<ItemEffect> effects)
		{
			if (item == null)
			{
				return;
			}
			for (int i = 0; i < item.ItemEffects.Length; i++)
			{
				// Empty slots in an item's effect array are skipped.
				if (item.ItemEffects[i] != null)
				{
					effects.Add(item.ItemEffects[i]);
				}
			}
		}

		public struct Creator : SingletonCreator
		{
			public string ResourcePath
			{
				get { return "Core/RSC_ItemEffectManager"; }
			}
		}

		protected internal ItemEffectManager(UIntPtr dummy) : base(dummy)
		{
		}
	}
}
