/*
 * Builds a four-row stats table when the object wakes, then fills in the values from the saved
 * player stats each time it is enabled. Awake creates one widget per stat under the grid and sets
 * the localized names by fixed index. OnEnable writes the matching values to the same indices, so
 * both methods rely on the order 0 to 3 and on Awake having run first.
 */
using System;
using System.Collections.Generic;
using ElvaRen.LevelSections;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PlayerStatsController : MonoBehaviour
	{
		protected internal PlayerStatsController(System.UIntPtr dummy) : base(dummy) { }
		const int NumStats = 4;
		[SerializeField] protected UIGrid StatsTable;
		[SerializeField] protected PlayerStatsWidget StatEntryPrefab;
		[SerializeField] protected LocalizedString highestMultiplierText;
		[SerializeField] protected LocalizedString mostEyesInOneRunText;
		[SerializeField] protected LocalizedString mostEyesWhenBerzerkText;
		[SerializeField] protected LocalizedString mostDamageInOneRunText;

		private List<PlayerStatsWidget> statItems = new List<PlayerStatsWidget>(NumStats);

		private void Awake()
		{
			for (int x = 0; x < NumStats; ++x)
			{
				PlayerStatsWidget itm = GameObject.Instantiate(StatEntryPrefab) as PlayerStatsWidget;
				statItems.Add(itm);

				// Setting parent keeps the world position, so the local transform is reset
				// afterwards to place the clone cleanly inside the grid.
				itm.transform.parent = StatsTable.transform;
				itm.transform.localPosition = Vector3.zero;
				itm.transform.localScale = Vector3.one;
				itm.transform.localRotation = Quaternion.identity;
				// Appending the index gives each clone a distinct name, such as the prefab name
				// plus "(Clone)2".
				itm.name += x.ToString();
			}

			statItems[0].StatName = highestMultiplierText.Text;
			statItems[1].StatName = mostEyesInOneRunText.Text;
			statItems[2].StatName = mostEyesWhenBerzerkText.Text;
			statItems[3].StatName = mostDamageInOneRunText.Text;

			// The grid only lays out the new children once it is told to reposition.
			StatsTable.Reposition();
		}

		private void OnEnable()
		{
            // Without a save game the value labels keep whatever text the prefab had.
            if (SessionHandler.Instance.SaveGame != null)
            {
				PlayerStats stats = SessionHandler.Instance.SaveGame.PlayerStats;

				int NumSectionsCompleted = 0;
				for(int i=0; i< LevelSectionDatabase.Instance.activeSections.Count; i++)
				{
					if(stats.SectionsVisited.Contains(LevelSectionDatabase.Instance.activeSections[i].sectionID))
						NumSectionsCompleted++;
				}

            	statItems[0].StatValue =stats.HighestMultiplier.ToString();
            	statItems[1].StatValue =stats.MostEyesEatenInRun.ToString();
            	statItems[2].StatValue =stats.MostEyesRippedInBezerk.ToString();
            	statItems[3].StatValue =stats.MostDamageTakenInOneRun.ToString();
            }
		}
	}
}
