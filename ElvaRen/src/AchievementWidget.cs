/*
 * Fills one achievement entry's name, score, description, icon and locked or unlocked background
 * from an AchievementData. The data comes either from the handler when the widget is enabled, or
 * from a caller that passes it to UpdateWidget.
 */
using System;
using System.Globalization;
using UnityEngine;

using ElvaRen.Messages.Tentacles2Touch.SocialMessages;

[RequireComponent(typeof(Collider2D))]
public class AchievementWidget : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public UILabel GamerScoreLabel;
    public UITexture Icon;
    public GameObject LockedBG;
    public GameObject UnlockedBG;
    public AchievementReference AchievementReference;

    public void OnEnable()
    {
        // The widget is filled here only when the handler already holds data and a reference is
        // assigned; otherwise it keeps its contents until UpdateWidget is called from outside.
        if (AchievementsHandler.IsAchievementsLoaded && AchievementReference != null)
        {
            UpdateWidget(AchievementsHandler.Instance.GetAchievementData(AchievementReference.Achievement));
        }
    }

    public void UpdateWidget(AchievementData achievement)
    {
        // A null entry, such as an id that the loaded list does not contain, leaves the widget
        // unchanged.
        if (achievement == null)
            return;
        // The icon is set through the callback, so it may arrive after the labels.
        achievement.GetPicture(GetPictureCallback);
        // For an unlocked achievement with id 7 named "Win" this gives "0_07_Win", and a locked
        // one gives "1_07_Win". Ordering by name therefore puts unlocked entries first, then
        // orders by id.
        this.gameObject.name = String.Format("{0}_{1}_{2}", achievement.Unlocked ? 0 : 1, ((int) achievement.Achievement).ToString("00"), achievement.Name);
        if (NameLabel != null)
            NameLabel.text = achievement.Name;
        if (GamerScoreLabel != null)
            GamerScoreLabel.text = achievement.Gamerscore.ToString(CultureInfo.CurrentCulture);
        // The backgrounds are toggled only when a description label is assigned.
        if (DescriptionLabel != null)
        {
            if (achievement.Unlocked)
            {
                LockedBG.SetActive(false);
                UnlockedBG.SetActive(true);
                DescriptionLabel.text = achievement.UnlockedDescription;
            }
            else
            {
                LockedBG.SetActive(true);
                UnlockedBG.SetActive(false);
                DescriptionLabel.text = achievement.LockedDescription;
            }
        }
    }

    void GetPictureCallback(Texture picture)
    {
        Icon.mainTexture = picture;
    }
}
