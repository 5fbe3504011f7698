using UnityEngine;
/// <summary>
/// Checks if an achievement has been completed and if so, awards the playser with the specified
/// achievement.
/// </summary>
public class AchievementChecker : MonoBehaviour
{
	/// <summary>
	/// Each subclass awards this achievement when its own condition is met.
	/// </summary>
	public AchievementReference AchievementReference;
}
