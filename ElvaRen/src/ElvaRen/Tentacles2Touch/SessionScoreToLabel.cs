/*
 * Keeps the current session's eye count on screen and reflects the current tier's progress.
 * SetLabel does all the refreshing: it runs on enable, on panel update, on three registered
 * messages, and each frame that the count changes while updateEveryFrame is set. With no current
 * tier, or an infinite one, only the centered label shows the count. Otherwise the count, a slash
 * and the tier target show side by side. It also opens or closes the reach-the-shop and
 * personal-best panels from the count.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class SessionScoreToLabel : MonoBehaviour
	{
		protected internal SessionScoreToLabel(System.UIntPtr dummy) : base(dummy) { }
		[SerializeField]
		protected GameObject slash;

		[SerializeField]
		protected UILabel scoreLabel;

		[SerializeField]
		protected UILabel scoreLabelCenter;

		[SerializeField]
		protected UILabel scoreToReachLabel;

		[SerializeField]
		protected bool updateEveryFrame;

		[SerializeField]
		protected UISlider tierProgress;

		[SerializeField]
		protected AnimatedPanel NewPersonalBestPanel;

		[SerializeField]
		protected AnimatedPanel reachTheShopPanel;

		[SerializeField]
		protected AnimatedPanel ScorePanel;

		[SerializeField]
		protected RealTimeAnimation gainAnimator;

		[SerializeField]
		protected AnimationClip gainAnimation;

		[SerializeField]
		protected UISprite tierMainColorSprite;

		[SerializeField]
		protected UISprite tierSecondaryColorSprite;

		private int lastScore;

		private void Start()
		{
			// Each of these messages refreshes through SetLabel. Pit-stop exit and spawn also snap
			// the shop panel shut without animation.
			MessageSystem.Register<ExitPitStop>(OnExitPitstop);
			MessageSystem.Register<NewTierReached>(NewTierReached);
			MessageSystem.Register<LemmySpawned>(OnLemmySpawned);
			if (reachTheShopPanel != null)
			{
				// Both panels start closed, and SetLabel opens them later when their conditions
				// hold.
				reachTheShopPanel.CloseImmidiate();
			}
			if (NewPersonalBestPanel != null)
			{
				NewPersonalBestPanel.CloseImmidiate();
			}
		}

		private void OnEnable()
		{
			SetLabel();
		}

		private void OnPanelUpdate()
		{
			SetLabel();
		}

		private void NewTierReached(NewTierReached message)
		{
			SetLabel();
			if (reachTheShopPanel != null)
			{
				// A new tier closes the shop prompt with its animation, unlike the other two
				// handlers.
				reachTheShopPanel.Close();
			}
		}

		private void OnExitPitstop(ExitPitStop message)
		{
			SetLabel();
			if (reachTheShopPanel != null)
			{
				reachTheShopPanel.CloseImmidiate();
			}
		}

		private void OnLemmySpawned(LemmySpawned message)
		{
			SetLabel();
			if (reachTheShopPanel != null)
			{
				reachTheShopPanel.CloseImmidiate();
			}
		}

		private void SetLabel()
		{
			SprintTier currentTier = SprintTier.CurrentTier;
			if (currentTier == null)
			{
				// With no tier, the shop prompt closes and only the centered count stays visible.
				if (reachTheShopPanel.IsOpen)
				{
					reachTheShopPanel.Close();
				}
				slash.gameObject.SetActive(false);
				scoreToReachLabel.gameObject.SetActive(false);
				scoreLabel.gameObject.SetActive(false);
				scoreLabelCenter.gameObject.SetActive(true);
				scoreLabelCenter.text = SessionHandler.GameSession.RippedEyes.ToString();
			}
			else
			{
				if (NewPersonalBestPanel != null)
				{
					// Needs a count strictly above the saved highscore and at least one recorded
					// death. With highscore 50 and count 51, one death opens the panel, while zero
					// deaths deactivate its GameObject instead.
					if (SessionHandler.GameSession.RippedEyes > MonoSingleton<SessionHandler>.Instance.SaveGame.Highscore && MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.TotalDeaths > 0)
					{
						NewPersonalBestPanel.Open();
					}
					else
					{
						NewPersonalBestPanel.gameObject.SetActive(false);
					}
				}
				if (reachTheShopPanel != null)
				{
					// Infinite tiers never prompt. With a requirement of 100, a count of exactly
					// 100 already opens the panel.
					if (!SprintTier.CurrentTier.IsInfinite && SessionHandler.GameSession.RippedEyes >= SprintTier.CurrentTier.RequiredEyesToComplete)
					{
						// The open-or-opening check keeps repeated refreshes from restarting the
						// animation, so the tier colors are applied once per opening.
						if (!reachTheShopPanel.IsOpen && !reachTheShopPanel.IsOpening)
						{
							reachTheShopPanel.Open();
							if (tierMainColorSprite != null)
							{
								tierMainColorSprite.color = currentTier.MainColor;
							}
							if (tierSecondaryColorSprite != null)
							{
								tierSecondaryColorSprite.color = currentTier.SecondaryColor;
							}
						}
					}
					else if (!reachTheShopPanel.IsClosed && !reachTheShopPanel.IsClosing)
					{
						// The prompt only closes when it is not already closed or closing.
						reachTheShopPanel.Close();
					}
				}
				if (tierProgress != null)
				{
					tierProgress.value = currentTier.TierProgress;
				}
				// An infinite tier has no target to show, so it uses the same layout as having no
				// tier.
				if (currentTier.IsInfinite)
				{
					slash.gameObject.SetActive(false);
					scoreToReachLabel.gameObject.SetActive(false);
					scoreLabel.gameObject.SetActive(false);
					scoreLabelCenter.gameObject.SetActive(true);
					scoreLabelCenter.text = SessionHandler.GameSession.RippedEyes.ToString();
				}
				else
				{
					slash.gameObject.SetActive(true);
					scoreToReachLabel.gameObject.SetActive(true);
					scoreLabel.gameObject.SetActive(true);
					scoreLabelCenter.gameObject.SetActive(false);
					scoreToReachLabel.text = currentTier.RequiredEyesToCompleteString;
					scoreLabel.text = SessionHandler.GameSession.RippedEyes.ToString();
				}
			}
		}

		private void Update()
		{
			if (updateEveryFrame)
			{
				int rippedEyes = SessionHandler.GameSession.RippedEyes;
				// lastScore starts at 0, so a count of 0 on the first frame causes no refresh
				// here; OnEnable has already drawn it.
				if (lastScore != rippedEyes)
				{
					SetLabel();
					// An open score panel plays the gain clip, and a closed one is opened instead.
					if (ScorePanel.IsOpen && (bool)gainAnimator)
					{
						gainAnimator.PlayClip(gainAnimation);
					}
					if (ScorePanel.IsClosed)
					{
						ScorePanel.Open();
					}
				}
				lastScore = rippedEyes;
			}
		}
	}
}
