/*
 * Keeps a dictionary, shared by every instance, of how many tentacle connections each checker
 * currently holds. The achievement is awarded once three distinct checkers are held at the same
 * time. The tally is cleared when Lemmy dies.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerGrabThreeDucks : AchievementChecker
{

	/// <summary>
	/// Static, so one table spans all instances; each key is a checker and each value is its open
	/// connection count.
	/// </summary>
	[NonSerialized] 
	private static readonly Dictionary<AchievementCheckerGrabThreeDucks, int> GrabbedDucks = new Dictionary<AchievementCheckerGrabThreeDucks, int>();

	private void Start()
	{
		MessageSystem.Register<LemmyDeath>(OnLemmyDeath, this);
	}

	private void OnLemmyDeath(LemmyDeath message)
	{
		GrabbedDucks.Clear();
	}

	private void OnTentacleConnect(TentacleTip tip)
	{
		if (!GrabbedDucks.ContainsKey(this))
		{
			GrabbedDucks.Add(this, 1);
		}
		else
		{
			GrabbedDucks[this]++;
		}

		// Count is the number of distinct checkers, not the total of connections: one checker
		// connected three times still counts as one.
		if (GrabbedDucks.Count >= 3)
		{
			AchievementReference.AwardAchievement();
		}
	}

	private void OnTentacleDisconnect(TentacleTip tip)
	{
		if (GrabbedDucks.ContainsKey(this))
		{
			GrabbedDucks[this]--;
			// Removing at zero keeps Count equal to the number of checkers with at least one live
			// connection.
			if (GrabbedDucks[this] == 0)
			{
				GrabbedDucks.Remove(this);
			}
		}
	}

}
