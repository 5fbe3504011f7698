/*
 * Singleton that holds the achievement list and keeps requesting it until a reply supplies one.
 * Awake starts a coroutine that sends LoadAchievements every five seconds while the list is null.
 * It also registers two handlers: ReceiveAchievements, which stores a non-null list and announces
 * AchievementsLoaded, and ReloadAchievements, which clears the list and sends
 * OnReloadAchievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;


/// <summary>
/// Handles the achievements of the game, requesting them until they are loaded
/// </summary>
public class AchievementsHandler : MonoRSCSingleton<AchievementsHandler, AchievementsHandler.Creator>
{
    public struct Creator : SingletonCreator
    {
        string SingletonCreator.ResourcePath
        {
            get { return "Core/RSC_AchievementsHandler"; }
        }
    }

    #region Member Variables
    private IEnumerable<AchievementData> _achievements;

    int frameCounter;
    #endregion

    public static bool IsAchievementsLoaded
    {
        get
        {
            return !(Instance._achievements == null);
        }
    }

    public IEnumerable<AchievementData> Achievements
    {
        get
        {
            return _achievements;
        }
    }
    #region Monobehaviour Functions
    protected override void Awake()
    {
        base.Awake();
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
        Instance.StartCoroutine(WaitForAchievements());
        ElvaRen.Framework.MessageSystem.Register<ReceiveAchievements>(Instance.ReceiveAchievements, Instance.gameObject);
        ElvaRen.Framework.MessageSystem.Register<ReloadAchievements>(Instance.ReloadAchievements, Instance.gameObject);
    }

    void ReloadAchievements(ReloadAchievements message)
    {
        _achievements = null;
        MessageSystem.Send(new OnReloadAchievements());
    }

    static IEnumerator WaitForAchievements()
    {
        // The loop stops once a non-null list is stored, waiting five seconds between requests.
        while (Instance._achievements == null)
        {
            MessageSystem.Send(new LoadAchievements());
            yield return new WaitForSeconds(5);
        }
    }

    private void ReceiveAchievements(ReceiveAchievements signal)
    {
        // A reply with a null list is ignored, so the list stays unloaded.
        if (signal.Achievements != null)
        {
            _achievements = signal.Achievements;
            MessageSystem.Send(new AchievementsLoaded());
        }
    }
    #endregion

    public void AwardAchievement(AchievementId id)
    {
        // Ids of zero or below are ignored.
        if (id > 0)
        {
            AchievementData achievement = GetAchievementData(id);
            if (_achievements == null)
                return;
            if (achievement==null)
                return;

            // Only locked achievements get an unlock request, and the local Unlocked flag is not
            // changed here.
            if (!achievement.Unlocked)
            {
                MessageSystem.Send(new UnlockAchievement(achievement));
            }
        }
    }

    public AchievementData GetAchievementData(AchievementId achievementId)
    {
        if (_achievements != null)
        {
            // Linear search where the first matching id wins. It returns null before loading or
            // when no entry matches.
            foreach (var a in _achievements)
            {
                if (a.Achievement == achievementId)
                {
                    return a;
                }
            }
        }
        return null;
    }

    public int GetUnlockedGamerScore()
    {
        int num = 0;
        // Sums the scores of unlocked entries, so unlocked 10 and 20 plus a locked 30 gives 30.
        // The list must already be loaded.
        foreach (var item in _achievements)
        {
            if (item.Unlocked)
                num += item.Gamerscore;
        }
        return num;
    }
}
