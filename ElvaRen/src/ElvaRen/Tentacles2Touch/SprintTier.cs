/*
 * Describes one tier of the sprint progression: its difficulty tuning, colors, localized texts and
 * the cumulative eye count that ends it, with the JSON-ignored fields filled outside
 * serialization. Static members pick tiers from TweakableData.Instance.SprintTiers based on the
 * session's game mode and save game. Instance members derive a tier's eye range from the previous
 * tier's closing threshold. FreezeShownTier and ReleaseShownTier bracket a span in which
 * CurrentTier keeps reporting the tier that was active at freeze time.
 */
using System;
using ElvaRen.LevelSections;
using UnityEngine;
using JsonFx.Json;
using ElvaRen.Framework.Localization;
using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch {
	[Serializable]
	public class SprintTier {
		public SprintTier() { }
		protected internal SprintTier(System.UIntPtr dummy) { }
		[JsonIgnore]
		public LevelSectionDatabaseEntry signatureSection;

		public int RequiredEyesToComplete;         // -1 = infinite
		public int StartDifficulty;
		public int MaxDifficulty = int.MaxValue;
		public int PerSprintAddedDifficulty;
		public float PerSectionDifficultyModifier = 1f;
		public int PerEyeAddedDifficulty = 25;
		public int PerDeathAddedDifficulty;
		
		[JsonIgnore]
		public Color MainColor;
		[JsonIgnore]
		public Color SecondaryColor;
		[JsonIgnore]
		public Color SliderColor;
		public int MinimumDurationBetweenPitstops;

		public BaseReward CompletionReward;

		[JsonIgnore]
		public LocalizedString tierDescription;
		[JsonIgnore]
		public LocalizedString tierName;
		[JsonIgnore]
		public LocalizedString tierFeature;
		[JsonIgnore]
		public LocalizedString tierCompleted;

		public string Name {
			get { return tierName.Text; }
		}
		public bool IsInfinite {
			get { return RequiredEyesToComplete == -1; }
		}
		public bool IsEndless {
			// A tier that is not an element of SprintTiers never gets an index assigned, so it
			// keeps -1 and counts as endless.
			get { return TierIndex == -1; }
		}
		public string RequiredEyesToCompleteString {
			get {	
				if (RequiredEyesToComplete == -1) {
					return GlobalLocalizationsManager.Instance.TierInfinifiteScore.Text;
				}
				return RequiredEyesToComplete.ToString();
			}
		}
		
		private int _tierIndex = -1;
		public int TierIndex {
			get { 
				// A value of -1 means no index has been assigned yet. The first read on any tier
				// assigns its position to every element of SprintTiers, so later reads on those
				// tiers skip the loop.
				if (_tierIndex == -1) {
					for (int i = 0; i < TweakableData.Instance.SprintTiers.Length; ++i) {
						TweakableData.Instance.SprintTiers[i]._tierIndex = i;
					}
				}
				return _tierIndex;
			}
		}
		
		public int TierNumber {
			get { return TierIndex + 1; }
		}
		
		private static int _currentShownTier = -1;
		public static void FreezeShownTier() {
			// Captures ActiveTier now, so later changes to the save do not move CurrentTier until
			// ReleaseShownTier resets the value to -1.
			_currentShownTier = SessionHandler.Instance.SaveGame.ActiveTier;
		}
		public static void ReleaseShownTier() {
			_currentShownTier = -1;
		}
		
		public static SprintTier CurrentTier {
			get {
				// Checks are made in priority order: endless mode, then no save (first tier), then
				// a frozen tier, then the saved ActiveTier. Saved indexes are clamped to the last
				// tier, so ActiveTier 7 with 5 tiers gives index 4.
				if (SessionHandler.Instance.GameMode == GameMode.EndlessRunner) {
					return TweakableData.Instance.EndlessTier;	
				} else if (SessionHandler.Instance.SaveGame == null) {
					return TweakableData.Instance.SprintTiers[0];
				} else if (_currentShownTier >= 0) {
					return TweakableData.Instance.SprintTiers[Mathf.Min(_currentShownTier, TweakableData.Instance.SprintTiers.Length - 1)];
				}
				return TweakableData.Instance.SprintTiers[Mathf.Min(SessionHandler.Instance.SaveGame.ActiveTier, TweakableData.Instance.SprintTiers.Length - 1)];
			}
		}

		public static SprintTier HighestTierReached {
			get {
				if (SessionHandler.Instance.SaveGame == null) {
					return TweakableData.Instance.SprintTiers[0];
				}
				// The clamp makes a saved index past the end of the array resolve to the last
				// tier.
				return TweakableData.Instance.SprintTiers[Mathf.Min(SessionHandler.Instance.SaveGame.HighestTierReached, TweakableData.Instance.SprintTiers.Length - 1)];
			}
		}

		public static SprintTier GetTierFromIndex(int index) {
			// An index of -1 maps to EndlessTier, matching the IsEndless convention; other indexes
			// are used without a range check.
			if (index == -1) {
				return TweakableData.Instance.EndlessTier;
			}
			return TweakableData.Instance.SprintTiers[index];
		}

		public static SprintTier GetTierFromScore(long score) {
			// Scanning downward returns the highest tier whose starting threshold the score
			// reaches. Because the first tier starts at 0, null is returned only for a negative
			// score.
			for (int i = TweakableData.Instance.SprintTiers.Length - 1; i >= 0; --i) {
				if (score >= TweakableData.Instance.SprintTiers[i].EyesRequiredToGetToThisTier) {
					return TweakableData.Instance.SprintTiers[i];
				}
			}
			return null;
		}
		
		public int GetStartEyes() {
			var prevTier = PreviousTier();
			if (prevTier != null) {
				return prevTier.RequiredEyesToComplete;
			}
			else {
				return 0;
			}
		}
		
		public SprintTier PreviousTier() {
			int previousIndex = TierIndex - 1;
			if (previousIndex >= 0) {
				return TweakableData.Instance.SprintTiers[previousIndex];
			}
			return null;
		}
		
		public SprintTier NextTier() {
			// Outside Sprint mode, and after the last tier, there is no next tier.
			if (SessionHandler.Instance.GameMode == GameMode.Sprint) {
				int nextIndex = TierIndex + 1;
				if (nextIndex < TweakableData.Instance.SprintTiers.Length) {
					return TweakableData.Instance.SprintTiers[nextIndex];
				}
			}
			return null;
		}

		public bool IsInTier(int score) {
			// The range is half-open. If the previous tier ends at 50 and this one at 120, a score
			// of 50 is in this tier but 120 is not.
			if (score >= EyesRequiredToGetToThisTier && (score < RequiredEyesToComplete || RequiredEyesToComplete == -1)) {
				return true;
			}
			return false;
		}
		
		public int EyesRequiredToGetToThisTier {
			get { 
				SprintTier prevTier = PreviousTier();
				return prevTier != null ? prevTier.RequiredEyesToComplete : 0;
			}
		}

		public int EyesInTier {
			get { return RequiredEyesToComplete - EyesRequiredToGetToThisTier; }
		}

		public int EyesGottenInTier {
			get { return SessionHandler.GameSession.RippedEyes - EyesRequiredToGetToThisTier; }
		}

		public int EyesLeftInTier {
			get { return RequiredEyesToComplete - SessionHandler.GameSession.RippedEyes; }
		}

		public float TierProgress {
			get { 
				// For example, a tier starting at 50 and ending at 150 with 100 ripped eyes gives
				// 50 / 100 = 0.5. Infinite tiers (-1) return 0.
				if (RequiredEyesToComplete > 0) {
					return (float)EyesGottenInTier / (float)EyesInTier;
				}
				return 0f;
			}
		}
		public static int NumberOfTiers {
			get { return TweakableData.Instance.SprintTiers.Length; }
		}
		public string TierNameAndNumber {
			get { return GlobalLocalizationsManager.Instance.TierName.Text + ' ' + TierNumber; }
		}
		public static SprintTier ReachedTier {
			get {
				// Indexes SprintTiers directly with the saved value, without the clamp or the
				// null-save fallback used by HighestTierReached.
				return TweakableData.Instance.SprintTiers[SessionHandler.Instance.SaveGame.HighestTierReached];
			}
		}
	}
}
