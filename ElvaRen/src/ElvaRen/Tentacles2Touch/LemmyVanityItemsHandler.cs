/*
 * Keeps the Lemmy character's cosmetic gear in step between the save game and the model. Equipped
 * items are stored as keys in SessionHandler.Instance.SaveGame.activeVanityItems per VanityType,
 * while the items actually on screen are cached in shownItems. Showing an item hands this handler
 * to the item's VanityEffect and frees the effect of the item it replaces. The public Apply*Effect
 * methods do the per-slot scene work: swapping eye materials and tentacle tips, or spawning trail
 * and accessory objects on bodyMoverBone. Gear is set up on Start if the first cloud load is
 * already done, otherwise when a save game load arrives.
 */
using System;
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

namespace ElvaRen.Tentacles2Touch
{
	public class LemmyVanityItemsHandler : MonoBehaviour
	{
		protected internal LemmyVanityItemsHandler(System.UIntPtr dummy) : base(dummy) { }
		private static LemmyVanityItemsHandler instance;
		public LemmyMaterialAnimator materialAnimator;
		public LemmyTentacleLogic tentacleLogic;
		public Renderer[] eyeRenderers;
		public Transform bodyMoverBone;
		private bool initialized;

		public static LemmyVanityItemsHandler Instance { get { return instance; } }

		public ItemTypeGear ShownEye { get { return GetShownItem(VanityType.Eye); } }
		public ItemTypeGear ShownTentacle { get { return GetShownItem(VanityType.Tentacle); } }
		public ItemTypeGear ShownTrail { get { return GetShownItem(VanityType.Trail); } }
		public ItemTypeGear ShownAccessory { get { return GetShownItem(VanityType.Body); } }


		private GameObject currentTrail;
		private VanityAccessory currentAccessory;

		/// <summary>
		/// Indexed by the integer value of VanityType, so the enum's values must fall in 0–3; any
		/// other value throws IndexOutOfRangeException.
		/// </summary>
		readonly private ItemTypeGear[] shownItems = new ItemTypeGear[4];

		/// <summary>
		/// Remembered so that trails and accessories spawned later start in the current hidden or
		/// shown state.
		/// </summary>
		private bool _vanityItemsVisible = true;

		void Awake()
		{
			instance = this;
			MessageSystem.Register<SavegameLoadDone>(OnSaveGameLoaded);
			MessageSystem.Register<LemmyRevive>(OnLemmyRevive);
		}

		void Start()
		{
			if (SaveGameHelper.InitialCloudLoadDone)
			{
				InitializeGear();
			}
		}

		void OnLemmyRevive(LemmyRevive message)
		{
			ResetToEquippedItems();
		}

		void OnSaveGameLoaded(SavegameLoadDone message)
		{
			// Re-applies gear when the load brought new data, and also on the first load if Start
			// ran before the cloud load had finished.
			if (message.HasNewData || !initialized)
			{
				InitializeGear();
			}
		}

		void InitializeGear()
		{
			// If any slot's stored key resolves to no item, all four slots are reset to library
			// defaults, not only the missing one. Messages are suppressed per slot, so listeners
			// get the single EquipmentSet sent below.
			if (GearAccessory == null || GearEye == null || GearTentacle == null || GearTrail == null)
			{
				Debug.LogWarning("One or more active vanity items were missing, resetting vanity items");
				SetActiveItem(ItemLibrary.Instance.GetDefaultItem(VanityType.Body), true);
				SetActiveItem(ItemLibrary.Instance.GetDefaultItem(VanityType.Eye), true);
				SetActiveItem(ItemLibrary.Instance.GetDefaultItem(VanityType.Tentacle), true);
				SetActiveItem(ItemLibrary.Instance.GetDefaultItem(VanityType.Trail), true);
			}
			ApplyActiveItems();
			initialized = true;
			MessageSystem.Send<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquipmentSet>(new ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquipmentSet());
		}

		void OnDestroy()
		{
			instance = null;
		}

		public ItemTypeGear GearEye
		{
			get
			{
				return ItemLibrary.Item<ItemTypeGear>(SessionHandler.Instance.SaveGame.activeVanityItems[VanityType.Eye]);
			}
		}

		public ItemTypeGear GearTentacle
		{
			get
			{
				return ItemLibrary.Item<ItemTypeGear>(SessionHandler.Instance.SaveGame.activeVanityItems[VanityType.Tentacle]);
			}
		}

		public ItemTypeGear GearTrail
		{
			get
			{
				return ItemLibrary.Item<ItemTypeGear>(SessionHandler.Instance.SaveGame.activeVanityItems[VanityType.Trail]);
			}
		}

		public ItemTypeGear GearAccessory
		{
			get
			{
				return ItemLibrary.Item<ItemTypeGear>(SessionHandler.Instance.SaveGame.activeVanityItems[VanityType.Body]);
			}
		}

		public ItemTypeGear GetEquippedItem(VanityType vanityType)
		{
			return ItemLibrary.Item<ItemTypeGear>(SessionHandler.Instance.SaveGame.activeVanityItems[vanityType]);
		}

		private void SetEquippedItem(ItemTypeGear item)
		{
			// Overwrites the saved key for the item's own slot; the slot comes from the item's
			// VanityEffect, not from the caller.
			SessionHandler.Instance.SaveGame.activeVanityItems[item.VanityEffect.VanityType] = item.Key;
		}

		ItemTypeGear GetShownItem(VanityType vanityType)
		{
			return shownItems[(int)vanityType];
		}

		void SetShownItem(VanityType vanityType, ItemTypeGear item)
		{
			shownItems[(int) vanityType] = item;
		}

		public void ResetToEquippedItems()
		{
			// Re-shows only the slots whose shown item differs from the equipped one, for example
			// after a preview, so unchanged slots are not rebuilt.
			foreach (VanityType vanityType in Enum.GetValues(typeof (VanityType)))
			{
				ItemTypeGear equippedItem = GetEquippedItem(vanityType);
				if (GetShownItem(vanityType) != equippedItem)
				{
					ShowVanityItem(equippedItem);
				}
			}
		}

		public void ApplyActiveItems()
		{
			// Unlike ResetToEquippedItems, this re-shows every slot that has an equipped item,
			// even if that item is already shown.
			foreach (VanityType vanityType in Enum.GetValues(typeof(VanityType)))
			{
				ItemTypeGear equippedItem = GetEquippedItem(vanityType);
				if (equippedItem != null)
				{
					ShowVanityItem(equippedItem);
				}
			}
		}

		void ShowVanityItem(ItemTypeGear item)
		{
			// The new effect is applied before the old one is freed, so the slot always has an
			// effect in place. The cache is updated last.
			item.VanityEffect.ApplyEffect(this);
			ItemTypeGear oldItem = GetShownItem(item.VanityEffect.VanityType);
			if (oldItem != null)
			{
				oldItem.VanityEffect.Free();
			}
			SetShownItem(item.VanityEffect.VanityType, item);
		}
		
		public ItemTypeGear ApplyItem(ItemTypeGear item)
		{
			if (item == null || item.VanityEffect == null) return null;
			ShowVanityItem(item);
			return item;
		}

		public void SetActiveItem(ItemTypeGear itemType, bool suppresMessages = false)
		{
			if (itemType == null || itemType.VanityEffect == null)
			{
				return;
			}

			// Read before the save game is overwritten so that the change message can carry both
			// the previous and the new item.
			ItemTypeGear oldItem = GetEquippedItem(itemType.VanityEffect.VanityType);
			SetEquippedItem(itemType);
			ApplyItem(itemType);
			if (!suppresMessages)
			{
				MessageGearChanged(itemType, oldItem);
			}
		}

		void MessageGearChanged(ItemTypeGear itemType, ItemTypeGear oldItem)
		{
			// The new item is looked up again from the saved key rather than taken from the
			// argument.
			MessageSystem.Send<EquippedGearChanged>(new EquippedGearChanged(oldItem, GetEquippedItem(itemType.VanityEffect.VanityType)));
			PlayMakerFSM.BroadcastEvent("VanityUpdated");
		}
		

		public void ApplyEyeEffect(Material eyeMaterial)
		{
			for (int i = 0; i < eyeRenderers.Length; i++)
			{
				eyeRenderers[i].material = eyeMaterial;
			}
		}

		public void ApplyTrailEffect(GameObject trailEffect)
		{
			if (currentTrail != null)
			{
				Destroy(currentTrail);
			}
			// The previous trail is destroyed first, so at most one trail instance exists. The new
			// one spawns at the bone's pose and is then attached to follow it.
			currentTrail = (GameObject) Instantiate(trailEffect, bodyMoverBone.transform.position, bodyMoverBone.transform.rotation);
			StickToTransform.StickTo(currentTrail, bodyMoverBone.transform);
			currentTrail.gameObject.SetActive(_vanityItemsVisible);
		}

		public void ApplyTentacleEffect(Tentacle tentacle)
		{
			tentacleLogic.ApplyTentacleToTips(tentacle);
		}

		public void ApplyAccessoryEffect(VanityAccessory accessory)
		{
			if (currentAccessory != null)
			{
				Destroy(currentAccessory.gameObject);
			}
			currentAccessory = (VanityAccessory) Instantiate(accessory, bodyMoverBone.transform.position, bodyMoverBone.transform.rotation);
			for (int i = 0; i < currentAccessory.stickToBodyMoverBone.Length; i++)
			{
				StickToTransform.StickTo(currentAccessory.stickToBodyMoverBone[i], bodyMoverBone.transform);
			}
			for (int i = 0; i < currentAccessory.copyBodyMoverScale.Length; i++)
			{
				// Each listed child gets a scaler that follows the bone's scale, so the accessory
				// scales with the body.
				currentAccessory.copyBodyMoverScale[i].AddComponent<CopyLossyToLocalScale>().scaler = bodyMoverBone.transform;
			}
			var jointResetter = currentAccessory.GetComponent<JointResetter>();
			if(jointResetter)
			{
				// Resets the accessory's joints, if it has a JointResetter, after it has been
				// placed on the bone.
				jointResetter.Reset();
			}
			currentAccessory.gameObject.SetActive(_vanityItemsVisible);
		}

		public void HideVanityItems()
		{
			if (currentAccessory != null)
			currentAccessory.gameObject.SetActive( false);
			if (currentTrail != null)
				currentTrail.gameObject.SetActive( false);
			// Set after the objects are disabled so that any trail or accessory applied later is
			// also created hidden.
			_vanityItemsVisible = false;
		}

		public void ShowVanityItems()
		{
			if (currentAccessory != null)
			currentAccessory.gameObject.SetActive( true);
			if (currentTrail != null)
				currentTrail.gameObject.SetActive( true);
			_vanityItemsVisible = true;
		}
	}
}
