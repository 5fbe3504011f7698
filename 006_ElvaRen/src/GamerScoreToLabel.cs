using System.Globalization;
using ElvaRen.Framework;
using ElvaRen.Framework.Messages;
using ElvaRen.Messages.Tentacles2Touch.AchievementMessages;
using UnityEngine;

public class GamerScoreToLabel : MonoBehaviour
{
    [SerializeField] protected UILabel _label;

    /// <summary>
    /// Without loaded achievements the label keeps whatever text it had.
    /// </summary>
    void OnEnable()
    {
        if (AchievementsHandler.IsAchievementsLoaded)
        {
            UpdateLabel();
        }
    }


    void UpdateLabel()
    {
       // Formatted with the current culture, so digit grouping follows the user's locale.
       _label.text = AchievementsHandler.Instance.GetUnlockedGamerScore().ToString(CultureInfo.CurrentCulture);
    }
}
