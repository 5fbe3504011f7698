/*
 * Lets a state machine react to social and cloud-save messages. On entering, it registers with
 * MessageSystem a single handler for the message type chosen in ReadOnly, tied to the FSM's game
 * object, and finishes straight away. Each handler later sends an FSM event named like the
 * matching enum member, so the state machine needs transitions with those names. Both connection
 * choices share the ConnectionSucceeded message, and both cloud-save result choices share
 * CloudSaveResult; their handlers filter on the message content.
 */
using System;
using Lift.Infrastructure;
using HutongGames.PlayMaker;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;

namespace ElvaRen.Framework.PlayMaker
{
    /// <summary>
    /// Action to transition state when receiving messages related to some social events
    /// </summary>
    public class RegisterForSocialMessages : FsmStateAction
    {
        /// <summary>
        /// Messages that the action can wait for
        /// </summary>
        public enum Messages
        {
            /// <summary>
            /// Check the ConnectedToFacebook event
            /// </summary>
            ConnectedToFacebook,

            /// <summary>
            /// Check the ConnectedToXBoxLive event
            /// </summary>
            ConnectedToXBoxLive,

            /// <summary>
            /// Check the Disconnected event
            /// </summary>
            Disconnected,

            /// <summary>
            /// Check the AchievementsLoaded event
            /// </summary>
            AchievementsLoaded,

            /// <summary>
            /// Check the ReloadAchievements event
            /// </summary>
            ReloadAchievements,


            FetchCloudSaveDone,

            CloudSaveBegin,

            /// <summary>
            /// The succeed and fail members both listen to CloudSaveResult and are told apart by
            /// its Success flag.
            /// </summary>
            CloudSaveResult_Succeed,

            CloudSaveResult_Fail,
        }

        /// <summary>
        /// Which message is the action waiting for
        /// </summary>
        public Messages ReadOnly;

        /// <summary>
        /// On entering the state, register for the messages
        /// </summary>
        public override void OnEnter()
        {
            // A value outside the declared members throws ArgumentOutOfRangeException.
            switch (ReadOnly)
            {
                case Messages.ConnectedToFacebook:
                    MessageSystem.Register<ConnectionSucceeded>(Connected, Fsm.GameObject);
                    break;
                // Registers the same handler as the Facebook case; Connected reads ReadOnly to
                // choose the event.
                case Messages.ConnectedToXBoxLive:
                    MessageSystem.Register<ConnectionSucceeded>(Connected, Fsm.GameObject);
                    break;
                case Messages.Disconnected:
                    MessageSystem.Register<Disconnected>(Disconnected, Fsm.GameObject);
                    break;
                case Messages.AchievementsLoaded:
                    MessageSystem.Register<AchievementsLoaded>(AchievementsLoaded, Fsm.GameObject);
                    break;
                case Messages.ReloadAchievements:
                    MessageSystem.Register<OnReloadAchievements>(ReloadAchievements, Fsm.GameObject);
                    break;
                case Messages.FetchCloudSaveDone:
                    MessageSystem.Register<FetchCloudSaveFlowComplete>(FetchCloudSaveDone, Fsm.GameObject);
                    break;
                case Messages.CloudSaveBegin:
                    MessageSystem.Register<CloudSaveBegin>(OnCloudSaveBegin, Fsm.GameObject);
                    break;
                case Messages.CloudSaveResult_Succeed:
                    MessageSystem.Register<CloudSaveResult>(OnCloudSaveResult_Succeed, Fsm.GameObject);
                    break;
                case Messages.CloudSaveResult_Fail:
                    MessageSystem.Register<CloudSaveResult>(OnCloudSaveResult_Fail, Fsm.GameObject);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The action does not wait for the message; the registered handler sends the event
            // whenever the message arrives.
            Finish();
        }

        void OnCloudSaveResult_Succeed(CloudSaveResult message)
        {
            // A failed save is ignored here; only the Fail handler reacts to it.
            if (message.Success)
            {
                Fsm.Event("CloudSaveResult_Succeed");
            }
        }

        void OnCloudSaveResult_Fail(CloudSaveResult message)
        {
            if (!message.Success)
            {
                Fsm.Event("CloudSaveResult_Fail");
            }
        }

        void OnCloudSaveBegin(CloudSaveBegin message)
        {
            // Sent for every CloudSaveBegin message, with no check on its content.
            Fsm.Event("CloudSaveBegin");
        }
        void FetchCloudSaveDone(FetchCloudSaveFlowComplete message)
        {
            Fsm.Event("FetchCloudSaveDone");
        }

        void ReloadAchievements(OnReloadAchievements message)
        {
            Fsm.Event("ReloadAchievements");
        }

        void Disconnected(Disconnected message)
        {
            Fsm.Event("Disconnected");
        }

        void AchievementsLoaded(AchievementsLoaded message)
        {
            Fsm.Event("AchievementsLoaded");
        }

        /// <summary>
        /// With ConnectedToFacebook, an event is sent only when the connected account's network is
        /// Facebook. With ConnectedToXBoxLive, this branch does not check the network, so any
        /// successful connection sends the event.
        /// </summary>
        void Connected(ConnectionSucceeded message)
        {
            if (message.Me.Network == SocialAccount.Facebook && ReadOnly == Messages.ConnectedToFacebook)
            {
                Fsm.Event("ConnectedToFacebook");
            }
            else if (ReadOnly == Messages.ConnectedToXBoxLive)
            {
                Fsm.Event("ConnectedToXBoxLive");
            }
        }
    }
}
