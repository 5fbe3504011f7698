/*
 * A ScriptableObject naming one achievement id, which checkers pass to the AchievementsHandler
 * singleton through AwardAchievement. Its serialization stores only that id, as an Int32.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementReference : ScriptableObject
{
	//===== public variables =====

	public AchievementId Achievement;
	
	//===== public methods =====

	public void AwardAchievement()
	{
		AchievementsHandler.Instance.AwardAchievement(Achievement);
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteInt32((Int32)Achievement);
	}

	public override void Unity_Deserialize()
	{
		Achievement = (AchievementId)SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
	}
}
