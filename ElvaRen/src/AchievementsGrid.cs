/*
 * Keeps a fixed set of pre-placed achievement widgets in step with the handler's list. On load and
 * on each unlock it fills the widgets in list order, hides the leftovers, then lays out the grid
 * and resets the scroll view.
 */
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using UnityEngine;
using ElvaRen.Framework;

public class AchievementsGrid : MonoBehaviour
{
    public AchievementWidget[] OriginalWidgets;
    public UIGrid Grid;
    public UIScrollView ScrollView;

    void Awake()
    {
        ElvaRen.Framework.MessageSystem.Register<AchievementWasUnlocked>(AchievementUnlocked, this);
        // If the data is already loaded, the loaded message has been sent before, so the grid
        // fills at once.
        if (!AchievementsHandler.IsAchievementsLoaded)
            ElvaRen.Framework.MessageSystem.Register<AchievementsLoaded>(AchievementsLoaded, this);
        else
            AchievementsLoaded(new AchievementsLoaded());
    }
    void OnEnable()
    {
        Grid.Reposition();
    }

    /// <summary>
    /// An unlock refreshes every widget through the same path as loading.
    /// </summary>
    void AchievementUnlocked(AchievementWasUnlocked message)
    {
        AchievementsLoaded(new AchievementsLoaded());
    }

    void AchievementsLoaded(AchievementsLoaded message)
    {
		int i = 0;
        foreach (AchievementData ach in AchievementsHandler.Instance.Achievements)
        {
            AchievementWidget OriginalWidget = OriginalWidgets[i];
			i++;
            OriginalWidget.UpdateWidget(ach);   
        }
		// Widgets past the number of achievements are hidden.
		for(;i<OriginalWidgets.Length;i++)
		{
			OriginalWidgets[i].gameObject.SetActive(false);
		}
        Grid.Reposition();
        ScrollView.ResetPosition();
    }
}
