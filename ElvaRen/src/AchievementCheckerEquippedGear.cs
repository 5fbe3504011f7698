/*
 * Awards the referenced achievement whenever an equipped-gear change arrives and every item in
 * Gear reports IsEquipped.
 */
using UnityEngine;
using ElvaRen.Framework;

using UnityEngine.Serialization;

public class AchievementCheckerEquippedGear : AchievementChecker
{

	void Start()
	{
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged>(OnEquippedGearChanged);
	}

	private void OnEquippedGearChanged(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged message)
	{
		bool completed = true;

		// Stops at the first unequipped item; an empty Gear array leaves completed true, so any
		// gear change awards.
		for( int i=0; i<Gear.Length; i++ )
		{
			if( !Gear[i].IsEquipped() )
			{
				completed = false;
				break;
			}
		}

		if( completed )
		{
			AchievementReference.AwardAchievement();
		}
	}

	public ItemTypeGear[] Gear;
}
