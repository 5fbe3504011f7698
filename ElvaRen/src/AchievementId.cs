/// <summary>
/// Xbox Live achievement ids. Zero means no achievement and is never awarded; the achievement
/// assets keep their ids as numbers, so only the id the code names is listed, after zero.
/// </summary>
public enum AchievementId
{
	ACHIEVEMENT_UNDERTAKER = 1
}
