using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.LevelSections;
using ElvaRen.Messages.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Tentacles2Touch;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Responsible for all aspects of collecting and using hammers and eggs
	/// </summary>
	public class EggsAndHammers : MonoSingleton<EggsAndHammers>
	{

		/// <summary>
		/// Only the latest placed pickup is tracked. Each placement overwrites it, and it is
		/// destroyed on the next randomize or level load.
		/// </summary>
		private ItemPickup spawnedEggOrHammer = null;

		private readonly List<PickupLocaltion> _pickupLocations = new List<PickupLocaltion>(100);

		protected override void Awake()
		{	
			base.Awake();
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
			MessageSystem.Register<SessionMessages.AwardEgg>(AwardEgg, gameObject);
			MessageSystem.Register<SessionMessages.AwardHammer>(AwardHammer, gameObject);
		}

		/// <summary>
		/// Both egg and matching hammer must be held before either is consumed, so neither is used
		/// up alone. Returns null when the egg is null or either is missing.
		/// </summary>
		public BaseReward CrackEgg(ItemTypeEgg egg)
		{
			if (egg == null) return null;

			Log.Info("Crack egg {0} with {1}", egg.Key, egg.HammerKey);
			if (IdentityHandler.Vault.Has(egg.Key) && IdentityHandler.Vault.Has(egg.HammerKey))
			{
				IdentityHandler.Vault.Consume(egg.Key, 1);
				IdentityHandler.Vault.Consume(egg.HammerKey, 1);

				var reward = egg.GenerateReward();
				MessageSystem.Send(new SessionMessages.CrackEgg(egg.Key));
				return reward;
			}

			//no eggs or hammers of this variant
			return null;
		}

		private void AwardEgg(SessionMessages.AwardEgg message)
		{
			// A second award while one is held gives nothing, so these awards never stack.
			if (!IdentityHandler.Vault.Has(message.EggItemKey))
			{
				IdentityHandler.Vault.Give(message.EggItemKey, 1);
			}
		}

		private void AwardHammer(SessionMessages.AwardHammer message)
		{
			if (!IdentityHandler.Vault.Has(message.HammerItemKey))
			{
				IdentityHandler.Vault.Give(message.HammerItemKey, 1);
			}
		}

		public void RandomizePickupsInSections(List<LevelSection> sections)
		{
			var saveGame = SessionHandler.Instance.SaveGame;

			// Removes the pickup from the previous call so only one is out at a time.
			if (spawnedEggOrHammer)
			{
				Destroy(spawnedEggOrHammer.gameObject);
				spawnedEggOrHammer = null;
			}

			SaveGame.EggSpawnType eggSpawnType = GetRandomPickupType();
            // In kiosk mode about half of all rolls become no spawn.
            if (Core.ConfigurationOverride.KioskMode && Random.Range(0f, 100f) > 50) eggSpawnType = SaveGame.EggSpawnType.NoSpawn; 

            //if the recent history has neither egg nor hammer, you get one of them for sure now
            if (eggSpawnType == SaveGame.EggSpawnType.NoSpawn && !saveGame.eggSpawnHistory.Contains(SaveGame.EggSpawnType.Egg) && !saveGame.eggSpawnHistory.Contains(SaveGame.EggSpawnType.Hammer))
			{
				// Even odds between egg and hammer.
				var rndPropabilityEgg = Random.Range(0, 2) == 0;
				if (rndPropabilityEgg) eggSpawnType = SaveGame.EggSpawnType.Egg;
				else eggSpawnType = SaveGame.EggSpawnType.Hammer;
			}
            
			//Make sure that either an egg or a hammer spawns if we have had two runs with either nothing or only revive token.
			//SaveGame.EggSpawnType.Revive is not of any interest in this context 
			if ((eggSpawnType == SaveGame.EggSpawnType.NoSpawn || eggSpawnType == SaveGame.EggSpawnType.ReviveToken) && saveGame.eggSpawnHistory.Count >=2 && !saveGame.eggSpawnHistory.Contains(SaveGame.EggSpawnType.NoSpawn))
			{
				// Egg is checked last, so it wins when neither is in history. With history [Egg,
				// ReviveToken] and a ReviveToken roll, a hammer is forced.
				if (!saveGame.eggSpawnHistory.Contains(SaveGame.EggSpawnType.Hammer))
					eggSpawnType = SaveGame.EggSpawnType.Hammer;
				if (!saveGame.eggSpawnHistory.Contains(SaveGame.EggSpawnType.Egg))
					eggSpawnType = SaveGame.EggSpawnType.Egg;
			}

			// A forced position or an empty level has already recorded its own entry, so only
			// trimming is left.
			if (FillPickupLocations(sections, saveGame))
			{
				//true if the pooling itself decided to spawn something. In that case it will have been added to the history already
				if (saveGame.eggSpawnHistory.Count > 2)
				{
					//Remove the oldest entry to make normal counting work
					saveGame.eggSpawnHistory.RemoveAt(0);
				}
				return;
			}

			//Get Random location from our found locations
			var randomLocationIndex = Random.Range(0, _pickupLocations.Count);
			// Locations are never empty here, because an empty list makes FillPickupLocations
			// return true.
			switch (eggSpawnType)
			{
				case SaveGame.EggSpawnType.Egg:
					PlaceItem(_pickupLocations[randomLocationIndex].Location, ItemCategory.Egg, _pickupLocations[randomLocationIndex].Section.difficulty);
					saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.Egg);
					break;
				case SaveGame.EggSpawnType.Hammer:
					PlaceItem(_pickupLocations[randomLocationIndex].Location, ItemCategory.Hammer, _pickupLocations[randomLocationIndex].Section.difficulty);
					saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.Hammer);
					break;
				case SaveGame.EggSpawnType.ReviveToken:
					PlaceReviveToken(_pickupLocations[randomLocationIndex].Location);
					saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.ReviveToken);
					break;
				case SaveGame.EggSpawnType.NoSpawn:
					saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.NoSpawn);
					break;
			}
			// Keeps history at two entries: [Egg, NoSpawn] plus Hammer becomes [NoSpawn, Hammer].
			if (saveGame.eggSpawnHistory.Count > 2)
			{
				//Remove the oldest entry to make normal counting work
				saveGame.eggSpawnHistory.RemoveAt(0);
			}
		}

		/// <summary>
		/// Weighted roll. With weights egg 1, hammer 1, revive 2, nothing 4 the total is 8, and a
		/// roll of 1.5 gives Hammer.
		/// </summary>
		private SaveGame.EggSpawnType GetRandomPickupType()
		{
			var combinedPropabilities = TweakableData.Instance.spawnEggBetweenPitstopsWeight +
			                            TweakableData.Instance.spawnHammerBetweenPitstopsWeight +
			                            GetReviveTokenSpawnPropability() +
			                            TweakableData.Instance.spawnNothingBetweenPistopsWeight;
			var rndPropability = Random.Range(0f, combinedPropabilities);

			float rollSum = TweakableData.Instance.spawnEggBetweenPitstopsWeight;
			if (rndPropability < rollSum)
			{
				return SaveGame.EggSpawnType.Egg;
			}

			rollSum += TweakableData.Instance.spawnHammerBetweenPitstopsWeight;
			if (rndPropability < rollSum)
			{
				return SaveGame.EggSpawnType.Hammer;
			}


			rollSum += GetReviveTokenSpawnPropability();
			if (rndPropability < rollSum)
			{
				return SaveGame.EggSpawnType.ReviveToken;
			}


			return SaveGame.EggSpawnType.NoSpawn;
		}

		/// <summary>
		/// Returns true if spawning decision has been made, as well as the decision remarked in hitsory of the savegame, so it doesshows up in histroy
		/// </summary>
		private bool FillPickupLocations(List<LevelSection> sections, SaveGame saveGame)
		{
			// The list is reused across calls, so old locations must go first.
			_pickupLocations.Clear();

			//Get possible pickup locations for selected difficulty
			for (int index = 0; index < sections.Count; index++)
			{
				var section = sections[index];
				for (int i = 0; i < sections[index].eggAndHammerPositions.Count; i++)
				{
					var eggAndHammerPickupPosition = section.eggAndHammerPositions[i];

					_pickupLocations.Add(new PickupLocaltion(eggAndHammerPickupPosition, section));

                    //Override single egg spawn if this location was marked as required
                    if (eggAndHammerPickupPosition.forceEggHere)
					{
						// The first forced position in section order wins. Scanning stops there,
						// so later positions are never collected.
						saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.Egg);
						PlaceItem(eggAndHammerPickupPosition, ItemCategory.Egg, section.difficulty);
						return true;
					}
					if (eggAndHammerPickupPosition.forceHammerHere)
					{
						saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.Hammer);
						PlaceItem(eggAndHammerPickupPosition, ItemCategory.Hammer, section.difficulty);
						return true;
					}
					if (eggAndHammerPickupPosition.forceReviveTokenHere)
					{
						saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.ReviveToken);
						PlaceReviveToken(eggAndHammerPickupPosition);
						return true;
					}

				}
			}

			// No positions at all still records NoSpawn, so the history keeps moving.
			if (_pickupLocations.Count == 0)
			{
				//No pickups can exist
				saveGame.eggSpawnHistory.Add(SaveGame.EggSpawnType.NoSpawn);
				return true;
			}

			return false;
		}

		private float GetReviveTokenSpawnPropability()
		{
			// Scales the revive weight by a curve over how many revive tokens the player already
			// holds.
			var stockPileCurveValue = TweakableData.Instance.spawnReviveTokenStockpileModifier.Evaluate(IdentityHandler.Vault.Count(ItemLibrary.Instance.ReviveToken.Key));
			var effectiveSpawnRevivePropability = TweakableData.Instance.spawnReviveTokenBetweenPistopsWeight * stockPileCurveValue;
			return effectiveSpawnRevivePropability;
		}

		/// <summary>
		/// Destroy useless things as soon as we lead a new level
		/// </summary>
		private void OnLevelWasLoaded(int i)
		{
			if (spawnedEggOrHammer)
			{
				Destroy(spawnedEggOrHammer.gameObject);
				spawnedEggOrHammer = null;
			}
		}

		private void PlaceReviveToken(EggAndHammerPickupPosition position)
		{
			PlacePickup(ItemLibrary.Instance.ReviveToken, position);
		}


		private void PlaceItem(EggAndHammerPickupPosition position, ItemCategory category, float difficulty)
		{	
			// On null only an error is logged and nothing is placed.
			var itemType = ItemLibrary.GetRandomItemFromDifficulty(category, 0, difficulty);
			if (itemType == null)
			{
                Debug.LogError("Hammer GetRandomItemFromRarity is null. difficulty: " +difficulty, position);
				return;
			}
			else
			{
				PlacePickup(itemType, position);
			}
		}

		private void PlacePickup(ItemType item, EggAndHammerPickupPosition position)
        {
			var go = ((GameObject)Instantiate(item.pickupPrefab, position.transform.position, position.transform.rotation)).transform;
			// Parented to the marker, then zeroed locally, so the pickup sits exactly on it and
			// moves with it.
			go.parent = position.transform;
			spawnedEggOrHammer = go.GetComponent<ItemPickup>();
			spawnedEggOrHammer.transform.localPosition = Vector3.zero;
			spawnedEggOrHammer.transform.localRotation = Quaternion.identity;
			// Toggling makes the pickup run its OnDisable and OnEnable once more, after it sits in
			// place.
			spawnedEggOrHammer.gameObject.SetActive(false);
			spawnedEggOrHammer.gameObject.SetActive(true);
		}


        /// <summary>
        /// Just data, yo
        /// </summary>
        private struct PickupLocaltion
		{
			public readonly EggAndHammerPickupPosition Location;
            public readonly LevelSection Section;

			public PickupLocaltion(EggAndHammerPickupPosition localtion, LevelSection section)
			{
				this.Location = localtion;
				this.Section = section;
			}
		}

	}

}
