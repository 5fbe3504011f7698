/*
 * Awards coins on each player death by sending an AddGold message for the configured amount. The
 * score settings are read once in Awake, and the death handler is registered there and
 * unregistered in OnDestroy, so the handler runs only while this object exists.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class UpgradeHandler : MonoRSCSingleton<UpgradeHandler, UpgradeHandler.Creator>
    {
        private ScoreSettings scoreSettings;

        protected override void Awake()
        {
            base.Awake();

            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
            // The handler uses scoreSettings, which is assigned just below, so it is set before
            // any message arrives.
            MessageSystem.Register<LemmyDeath>(LemmyDeath, gameObject);

            // Find the score settings
            scoreSettings = ItemEffectManager.Instance.GetSettings<ScoreSettings>();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            MessageSystem.UnRegister<LemmyDeath>(LemmyDeath);
        }

        /// <summary>
        /// Sends nothing when CoinsOnDeath is zero or negative; for example, 5 sends one AddGold of
        /// 5.
        /// </summary>
        private void LemmyDeath(LemmyDeath message)
        {
            // Handle add coin on death
            if (scoreSettings.CoinsOnDeath > 0)
            {
                MessageSystem.Send(new AddGold(scoreSettings.CoinsOnDeath, false));
            }
        }

        public struct Creator : SingletonCreator
        {
            public string ResourcePath
            {
                get { return "Core/RSC_UpgradeHandler"; }
            }
        }
    }
}
