using System;
using Assets.Code.Framework.Social;

/// <summary>
/// One entry of a leaderboard: who, at which place (1 is first) and with which score.
/// </summary>
public class LeaderboardRow
{
	public Person Person;
	public int Position;
	public long Score;

	public LeaderboardRow()
	{
	}

	protected internal LeaderboardRow(UIntPtr dummy)
	{
	}
}
