/*
 * On enable, shows the player's unlocked gamer score, formatted for the current culture, once
 * achievements have loaded.
 */
using System.Globalization;
using ElvaRen.Framework;
using ElvaRen.Messages;
using UnityEngine;

public class GamerScoreToLabel : MonoBehaviour
{
    public GamerScoreToLabel()
    {
    }

    protected internal GamerScoreToLabel(System.UIntPtr dummy) : base(dummy)
    {
    }

    [SerializeField] protected UILabel _label;

    void OnEnable()
    {
        // If achievements are not loaded yet, the label keeps whatever text it had.
        if (AchievementsHandler.IsAchievementsLoaded)
        {
            UpdateLabel();
        }
    }


    void UpdateLabel()
    {
       _label.text = AchievementsHandler.Instance.GetUnlockedGamerScore().ToString(CultureInfo.CurrentCulture);
    }
}
