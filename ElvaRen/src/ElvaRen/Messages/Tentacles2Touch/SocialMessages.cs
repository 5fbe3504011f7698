/*
 * Groups the social-network messages into request and result pairs: connect, log off, fetching and
 * storing cloud saves, loading and posting to leaderboards, unlocking and loading achievements,
 * and a question about overwriting a save together with its reply. Requests name a SocialAccount
 * or a GameMode. Results carry a Person, leaderboard rows or AchievementData. The empty structs
 * are pure signals whose type alone says what happened. Every payload field is readonly and is set
 * only through a constructor.
 */
using System.Collections.Generic;

using Assets.Code.Framework.Social;

using Lift.Infrastructure;

using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	namespace SocialMessages
	{
		public struct LoadLeaderboard : Message
		{
			public readonly GameMode Leaderboard;
			public LoadLeaderboard(GameMode leaderboard)
			{
				Leaderboard = leaderboard;
			}
		}
		/// <summary>
		/// AskLogOff and LogOff have the same payload shape. Only the type tells a confirmation
		/// request apart from the log-off itself.
		/// </summary>
		public struct AskLogOff : Message
		{
			public readonly SocialAccount Network;
			public AskLogOff(SocialAccount network)
			{
				Network = network;
			}
		}
		public struct LogOff : Message
		{
			public readonly SocialAccount Network;
			public LogOff(SocialAccount network)
			{
				Network = network;
			}
		}

        public struct Connect : Message
		{
			public readonly SocialAccount Network;
			public Connect(SocialAccount network)
			{
				Network = network;
			}
		}
        public struct ConnectionSucceeded : Message
		{
			public readonly Person Me;
			public ConnectionSucceeded(Person me)
			{
				Me = me;
			}
		}
        public struct Disconnected : Message
		{
			public readonly SocialAccount Network;
			public Disconnected(SocialAccount network)
			{
				Network = network;
			}
		}
        public struct ConnectionFailed : Message
		{
			/// <summary>
			/// Reasons take the implicit values 0 to 6 in the order listed, so a default
			/// ConnectionFailed reports UserCancelled. Adding a reason anywhere but at the end
			/// changes the numbers of the reasons after it.
			/// </summary>
			public enum Reasons { UserCancelled, SocialConflict, ServiceFail, LiftFail, UpdateNeeded, Unknown, NoInternet}
			public readonly Reasons Reason;
			public readonly SocialAccount Network;
			public ConnectionFailed(Reasons reason, SocialAccount network)
			{
				Reason = reason;
				Network = network;
			}
		}

        public struct CloudSaveResult : Message
		{
			public readonly bool Success;
			public CloudSaveResult(bool success)
			{
				Success = success;
			}
		}
        public struct FetchCloudSaveDone : Message
		{
			public readonly bool WasSaveMerged;
			public FetchCloudSaveDone(bool wasSaveMerged)
			{
				WasSaveMerged = wasSaveMerged;
			}
		}

        /// <summary>
        /// Score is an int paired with the GameMode board it belongs to, which is the same key that
        /// LoadLeaderboard and ReceivedLeaderboard use.
        /// </summary>
        public struct PostHighscore : Message
		{
			public readonly int Score;
			public readonly GameMode Leaderboard;
			public PostHighscore(int score, GameMode leaderboard)
			{
				Score = score;
				Leaderboard = leaderboard;
			}
		}
		public struct ReceivedLeaderboard : Message
		{
			/// <summary>
			/// Rows holds the reference that was passed in, not a copy. A lazy sequence is
			/// therefore only run when a receiver enumerates it, and it runs again on each
			/// enumeration.
			/// </summary>
			public readonly IEnumerable<LeaderboardRow> Rows;
			public readonly GameMode Leaderboard;
			public ReceivedLeaderboard(IEnumerable<LeaderboardRow> rows, GameMode leaderboard)
			{
				Rows = rows;
				Leaderboard = leaderboard;
			}
		}
		public struct ReceivedFriends : Message
		{
			public readonly IEnumerable<Person> Friends;
			public ReceivedFriends(IEnumerable<Person> friends)
			{
				Friends = friends;
			}
		}

        public struct UnlockAchievement : Message
		{
			public readonly AchievementData Achievement;
			public UnlockAchievement(AchievementData achievement)
			{
				Achievement = achievement;
			}
		}
		public struct AchievementWasUnlocked : Message
		{
			public readonly AchievementData Achievement;
			public AchievementWasUnlocked(AchievementData achievement)
			{
				Achievement = achievement;
			}
		}
		public struct ReceiveAchievements : Message
		{
			public readonly IEnumerable<AchievementData> Achievements;
			public ReceiveAchievements(IEnumerable<AchievementData> achievements)
			{
				Achievements = achievements;
			}
		}

        public struct AskOverwriteSaveGame : Message
        {
			public readonly Person Me;
            public AskOverwriteSaveGame(Person me)
            {
                Me = me;
            }
        }
        /// <summary>
        /// The reply carries Me together with OverwriteSave, so the answer holds both the account
        /// it concerns and the decision.
        /// </summary>
        public struct ReplyOverwriteSaveGame : Message
        {
			public readonly Person Me;
			public readonly bool OverwriteSave;
            public ReplyOverwriteSaveGame(Person me, bool overwriteSave)
            {
                Me = me;
                OverwriteSave = overwriteSave;
            }
        }
        public struct OpenWebsite : Message
        {
			public readonly string URL;

			public OpenWebsite(string url)
            {
                URL = url;
            }
        }
		/// <summary>
		/// The structs from here on have no fields, so all instances of one type are identical and
		/// only the arrival of the message carries meaning.
		/// </summary>
		public struct AchievementsLoaded : Message
		{
		}
		public struct CloudSaveBegin : Message
		{
		}
		public struct FetchCloudSaveFlowComplete : Message
		{
		}
		public struct FetchCloudsave : Message
		{
		}
		public struct LoadAchievements : Message
		{
		}
		public struct OnReloadAchievements : Message
		{
		}
		public struct RateGame : Message
		{
		}
		public struct ReloadAchievements : Message
		{
		}
		public struct ShowXboxLiveGames : Message
		{
		}
	}
}
