/*
 * Connects the game to Xbox Live as a social provider, covering sign-in, achievements and two
 * leaderboards. Initialize creates the leaderboard loaders, registers message handlers on
 * MessageSystemWP and starts sign-in without waiting for it. Sign-in fills the identity, user,
 * profile and Person fields and starts loading achievements; a failure becomes a ConnectionFailed
 * message, in some cases with a localized message box or an update prompt. Requests come in as
 * messages and answers go out as messages. A request that arrives before its data is ready is
 * recorded and replayed once the data is loaded.
 */
using Assets.Code.Framework.Social;
using Microsoft.ElvaRen.Tentacles2.Win8;
using Microsoft.Xbox;
using Microsoft.Xbox.Foundation;
using Microsoft.Xbox.Leaderboards;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using ElvaRen.Tentacles2Touch;
using Lift.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using UnityEngine;
using Windows.ApplicationModel.Store;
using Windows.System;
using UnityPlayer;
using Application = UnityEngine.Application;

namespace Microsoft.ElvaRen.Tentacles2.Win8 {
	public class XboxLiveIntegration : ISocialProvider {
		uint _campaignLeaderboard = uint.MaxValue;
		uint _endlessLeaderboard = uint.MaxValue;
		LeaderboardLoader EndlessLeaderboard;
		LeaderboardLoader CampaignLeaderboard;
		private UserIdentity _identity;
		private User _user;
		private Microsoft.Xbox.UserProfile _profile;
		private AchievementCollection _allAchievements;
		private LeaderboardService _leaderboardService;
		/// <summary>
		/// Holds only one callback, so a second ConnectedPerson call made before the first sign-in
		/// finishes replaces the earlier one.
		/// </summary>
		private Action<Person> _isConnectedCallback = null;
		
		private bool _initialAuthDone = false;
		/// <summary>
		/// Set when achievements are requested before they are loaded, so that DoLoadAchievements
		/// sends them once they arrive.
		/// </summary>
		private bool _loadAcheivementsReceived = false;

		private Person _person;
		
		/// <summary>
		/// Finds one leaderboard by its suggested ID, then loads its rows and posts scores to it. A
		/// null Service means the leaderboard has not been found yet or the lookup failed, and each
		/// caller checks for this first.
		/// </summary>
		private class LeaderboardLoader {
			public readonly uint SuggestedId;
			public uint LeaderboardId;
			public LeaderboardService Service;
			public int? UnpostedScore;

			public LeaderboardLoader(uint suggestedId) {
				SuggestedId = suggestedId;
			}

			/// <summary>
			/// Declared async void, so callers cannot wait for it; the rows are sent back as
			/// ReceivedLeaderboard, tagged with the mode that was asked for.
			/// </summary>
			public async void LoadLeaderboard(GameMode mode) {
				var rows = await DoLoadLeaderboard();
				MessageSystemWP.Send(new ReceivedLeaderboard(rows, mode));
			}

			/// <summary>
			/// Runs the lookup on demand. It returns an empty array if the board is not found or
			/// the request throws, including when int.Parse rejects a score attribute.
			/// </summary>
			public async Task<LeaderboardRow[]> DoLoadLeaderboard() {
				if(Service == null) await DoGetLeaderboard();
				if(Service == null) return new LeaderboardRow[]{};
				try {
					List<uint> readProperties = new List<uint>();
					readProperties.Add(65534);	//playerSkillRating
					var result = await Service.GetLeaderboardAsync(0, 100, LeaderboardId, true, new ReadOnlyCollection<uint>(readProperties));
					var rows = new LeaderboardRow[result.UserList.Count];
					for(int i = 0; i < rows.Length; i++) {
						var row = result.UserList[i];
						rows[i] = new LeaderboardRow() {
							Person = Person.CreateXBoxLive(
								row.Xuid.ToString(), row.Gamertag, "", null
							),
							Position = (int)row.Rank, Score = int.Parse(row.Attributes[0].Value)
						};
					}
					return rows;
				} catch (Exception e) {
					// The lambda runs later through UnityApp.BeginInvoke, so the instance is
					// captured here so that it can still read SuggestedId.
					var th = this;
					UnityApp.BeginInvoke(() => Debug.Log("Could not get leaderboard data " + th.SuggestedId + ". " + e.Message));
					return new LeaderboardRow[] { };
				}
			}

			/// <summary>
			/// Only one held score is kept, so a second call made before the lookup finishes
			/// overwrites the first. The post uses Sum aggregation, and its task is not awaited.
			/// </summary>
			public void PostScore(int score) {
				if (Service == null) {
					// Held until the lookup started here finds the leaderboard's ID.
					UnpostedScore = score;
					DoGetLeaderboard();
				} else {
					Service.PostResultAsync(LeaderboardId, LeaderboardAggregation.Sum, score);
				}
			}

			private async Task DoGetLeaderboard() {
				Service = new LeaderboardService();
				try {
					LeaderboardMetadataCollection leaderBoardInfo = await Service.GetLeaderboardsAsync();
					foreach (LeaderboardMetadata metadata in leaderBoardInfo.Items) {
						if (metadata.LeaderboardId == SuggestedId) {
							LeaderboardId = metadata.LeaderboardId;
							break;
						}
					}
					// LeaderboardId keeps its default of 0 when no metadata matches, so 0 means
					// not found. Resetting Service to null makes the next call retry the lookup.
					if (LeaderboardId == 0) {
						UnityApp.BeginInvoke(LogMissingLeaderboard);
						Service = null;
					} else {
						// Service is now set, so PostScore takes its direct-post branch and the
						// held score is sent.
						if (UnpostedScore.HasValue) {
							PostScore(UnpostedScore.Value);
							UnpostedScore = null;
						}
					}
				} catch (Exception e) {
					var ex = e;
					var th = this;
					UnityApp.BeginInvoke(() => Debug.Log("Could not get leaderboard ID " + th.SuggestedId + ". " + ex.Message));
					Service = null;
				}
			}

			void LogMissingLeaderboard() {
				Debug.Log("Could not get leaderboard ID " + SuggestedId + ".");
			}
		}

		/// <summary>
		/// The loaders are created before any handler is registered, so leaderboard messages never
		/// reach null loaders. DoInitialize is not awaited: the rest of this method runs as soon as
		/// it reaches its first pending await.
		/// </summary>
		public void Initialize() {
			CampaignLeaderboard = new LeaderboardLoader(3);
			EndlessLeaderboard = new LeaderboardLoader(4);
			MessageSystemWP.Register<LoadAchievements>(LoadAchievements);
			MessageSystemWP.Register<LogOff>(LogOff);
			DoInitialize();
			MessageSystemWP.Register<UnlockAchievement>(UnlockAchievement);
			MessageSystemWP.Register<PostHighscore>(PostHighscore);
			MessageSystemWP.Register<LoadLeaderboard>(LoadLeaderboard);
			MessageSystemWP.Register<ShowXboxLiveGames>(ShowXboxLiveGames);
		}

		/// <summary>
		/// The callback runs whether sign-in succeeded or failed; after a failure it receives a
		/// null Person.
		/// </summary>
		private async Task DoInitialize() {
			IdentityHandler.AddSocialProvider(this);
			MessageSystemWP.Register<Connect>(Connect);
			await AuthenticateAsync();
			_initialAuthDone = true;
			if (_isConnectedCallback != null) {
				_isConnectedCallback(this._person);
			}
		}

		/// <summary>
		/// If the first sign-in has finished, the callback runs at once; otherwise it is stored
		/// until DoInitialize finishes.
		/// </summary>
		public void ConnectedPerson(Action<Person> isConnectedCallback)
		{
			if(_initialAuthDone) {
				isConnectedCallback(this._person);
				return;
			}
			_isConnectedCallback = isConnectedCallback;
		}
		
		/// <summary>
		/// Only the Xbl network is handled, and it is always answered with an Unknown failure;
		/// requests for other networks are ignored.
		/// </summary>
		public void Connect(Connect message) {
			if(message.Network == SocialAccount.Xbl) {
				MessageSystemWP.Send(new ConnectionFailed(ConnectionFailed.Reasons.Unknown, SocialAccount.Xbl));
			}
		}

		/// <summary>
		/// Reports success to IdentityHandler only when the sign-in produced a Person.
		/// </summary>
		private async void DoConnect() {
			await AuthenticateAsync();
			if(this._person != null)  {
				MonoSingleton<IdentityHandler>.Instance.ConnectionSucceeded(this._person, false);
			}
		}

		/// <summary>
		/// Asks for sign-out only while a Person exists; OnSignedOut then clears it.
		/// </summary>
		private void LogOff(LogOff message) {
			if(message.Network == SocialAccount.Xbl && _person != null) {
				XboxLIVEService.SignOutAsync();
			}
		}

		/// <summary>
		/// Only exceptions thrown synchronously are swallowed, because the returned task is not
		/// awaited.
		/// </summary>
		private void ShowXboxLiveGames(ShowXboxLiveGames message) {
			try {
				XboxLIVEService.ShowGamesApplicationAsync(LaunchAction.None);
			}
			catch (Exception) {}
		}

		/// <summary>
		/// Does nothing once a Person exists, so repeated calls do not sign in again.
		/// </summary>
		private async Task AuthenticateAsync() {
			if(_person == null) {
				try {
					XboxLIVEService.SignedOut += OnSignedOut;
					_identity = await XboxLIVEService.SignInAsync();
					_user = new User();
					// Started without await so that it runs alongside the profile request;
					// _identity is already set, so its guard passes.
					DoLoadAchievements();
					_profile = await _user.GetProfileAsync();
					string xuid = _identity.Xuid.ToString();
					_person = Person.CreateXBoxLive(xuid, _identity.Gamertag, XboxLIVEService.ServiceClient.Token, _profile.GamerPictureUrl);
				}
				catch (Exception e) {
					// Formats the HResult as uppercase hex without a prefix, so 0x82BC0012 becomes
					// "82BC0012" to match the cases below.
					var hr = e.HResult.ToString("X");
					string customError = string.Empty;
					ConnectionFailed.Reasons reason = ConnectionFailed.Reasons.Unknown;
					// Codes not listed here leave the reason as Unknown and show no message. The
					// update case returns without sending ConnectionFailed, because
					// ShowUpdateDialog sends its own.
					switch (hr) {
						case "800704C7":
							reason = ConnectionFailed.Reasons.UserCancelled;
							break;
						case "82BC0012":
							ShowUpdateDialog();
							return;
						case "82BC0004":
						case "82BC0005":
						case "82BC0006":
							customError = ResourceLoader.GetStringById(StringId.SignUp_InvalidEmail);
							break;
						case "82BC0003":
						case "82BC0007":
							customError = ResourceLoader.GetStringById(StringId.Partition_AgeGroupRegionUpgrade);
							break;
						case "82BC000E":
							customError = ResourceLoader.GetStringById(StringId.Partition_CountryUnavailable);
							break;
						case "82BC000B":
						case "82BC000D":
							customError = ResourceLoader.GetStringById(StringId.FirstSignIn_GamertagPendingVerificationMessage);
							break;
						case "82BC000A":
						case "82BC000C":
							customError = ResourceLoader.GetStringById(StringId.Partition_Unavailable);
							break;
					}
					// The title is read here, and the box is shown through
					// PluginBootstrapper.Dispatcher.
					if (!string.IsNullOrEmpty(customError)) {
						string title = GlobalLocalizationsManager.Instance.XBLErrorTitle.Text;
						PluginBootstrapper.Dispatcher.BeginInvoke(() => MessageBox.Show(customError, title, MessageBoxButton.OK));
					}
					MessageSystemWP.Send(new ConnectionFailed(reason, SocialAccount.Xbl));
				}
			}
		}

		/// <summary>
		/// On OK it opens the app's store page via a zune: URI and quits. Any other result reports
		/// the network as offline and the connection as failed with NoInternet.
		/// </summary>
		private void ShowUpdateDialog() {
			var title = GlobalLocalizationsManager.Instance.XBLAppNeedsUpdateWPTitle.Text;
			var description = GlobalLocalizationsManager.Instance.XBLAppNeedsUpdateWPText.Text;
			PluginBootstrapper.Dispatcher.BeginInvoke(() => {
				var result =  MessageBox.Show(description, title, MessageBoxButton.OK);
				if(result == MessageBoxResult.OK) {
					var gameUpdate = CurrentApp.AppId.ToString();
					Launcher.LaunchUriAsync(new Uri(@"zune:navigate?appid=" + gameUpdate));
					Application.Quit();
				} else {
					MessageSystemWP.Send(new NetworkStatusChanged(false));
					MessageSystemWP.Send(new ConnectionFailed(ConnectionFailed.Reasons.NoInternet, SocialAccount.Xbl));
				}
			}
			);
		}

		private void OnSignedOut(object sender, SignedOutEventArgs e) {
			_person = null;
		}

		private void LoadAchievements(LoadAchievements message) {
			if(_allAchievements == null) {
				_loadAcheivementsReceived = true;
				return;
			}
			var achievements = _allAchievements.Items.Select(a => {
				var imgUrl = a.PictureUrl.Replace("ms-appdata:///local", "file:///" + Application.persistentDataPath);
				return new AchievementData((AchievementId)((int)a.Id), a.IsEarned, a.Gamerscore, imgUrl, a.Name, a.LockedDescription, a.Description, a.TimeUnlocked);
			}).ToArray();
			MessageSystemWP.Send(new ReceiveAchievements(achievements));
		}

		/// <summary>
		/// Fetches achievements only once and only after sign-in, then answers any request that
		/// arrived earlier.
		/// </summary>
		private async Task DoLoadAchievements() {
			if(_identity != null) {
				if(_allAchievements == null) {
					var ach = await DoGetAchievements();
					_allAchievements = ach;
				}
				if(_loadAcheivementsReceived) LoadAchievements(new LoadAchievements());
			}
		}

		/// <summary>
		/// A null result leaves _allAchievements null, so later LoadAchievements calls keep being
		/// deferred.
		/// </summary>
		private async Task<AchievementCollection> DoGetAchievements() { //We don't always get a valid result.
			try {
				var result = await _user.GetAchievementsAsync(0, 100);
				return result;
			}
			catch (Exception) {}
			return null;
		}

		private void UnlockAchievement(UnlockAchievement message) {
			DoUnlockAchievement(message.Achievement);
		}

		/// <summary>
		/// Steps run in order: unlock, mark locally, ReloadAchievements, refetch, resend the list,
		/// AchievementWasUnlocked. An exception at any await stops the remaining steps.
		/// </summary>
		private async Task DoUnlockAchievement(AchievementData achievement) {
			await _user.UnlockAchievementAsync((uint)achievement.Achievement);
			achievement.Unlocked = true;
			MessageSystemWP.Send(new ReloadAchievements());

			_allAchievements = await _user.GetAchievementsAsync(0, 100);
			LoadAchievements(new LoadAchievements());
			MessageSystemWP.Send(new AchievementWasUnlocked(achievement));
		}

		/// <summary>
		/// Any mode other than Campaign goes to the endless board.
		/// </summary>
		private void LoadLeaderboard(LoadLeaderboard message) {
			if(message.Leaderboard == GameMode.Campaign)
				CampaignLeaderboard.LoadLeaderboard(message.Leaderboard);
			else 
				EndlessLeaderboard.LoadLeaderboard(message.Leaderboard);
		}

		private void PostHighscore(PostHighscore message) {
			if (message.Leaderboard == GameMode.Campaign)
				CampaignLeaderboard.PostScore(message.Score);
			else
				EndlessLeaderboard.PostScore(message.Score);
		}

		/// <summary>
		/// Returns the matching loader's fetch method, or null for any mode other than Campaign and
		/// Endless.
		/// </summary>
		private Func<Task<LeaderboardRow[]>> SelectLeaderboardLoader(GameMode arg) {
			switch (arg) {
				case GameMode.Campaign:
					return CampaignLeaderboard.DoLoadLeaderboard;
				case GameMode.Endless:
					return EndlessLeaderboard.DoLoadLeaderboard;
			}
			return null;
		}
	}
}
