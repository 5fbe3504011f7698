/*
 * Drives the score multiplier display. Each frame it compares the handler's multiplier with the
 * last one seen, updates the label and plays a gain or loss clip on change. It also maps the
 * cooldown fraction through a curve onto an optional scrubbing animation and two optional sliders.
 * Message handlers open the owning panel when the multiplier increases, and hide the daily-double
 * panel when that bonus is turned off, re-laying out the bonus grid.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using System;
using UnityEngine;

public class MultiplierHUD : MonoBehaviour
{
	public MultiplierHUD()
	{
	}

	protected internal MultiplierHUD(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected ScrubbingAnimation coolDownAnimation;

	[SerializeField]
	protected UISlider sliderA;

	[SerializeField]
	protected UISlider sliderB;

	[SerializeField]
	protected UILabel multiplierLabel;

	[SerializeField]
	protected RealTimeAnimation gainAnimator;

	[SerializeField]
	protected AnimationClip gainAnimation;

	[SerializeField]
	protected RealTimeAnimation looseAnimator;

	[SerializeField]
	protected AnimationClip looseAnimation;

	[SerializeField]
	protected AnimationCurve coolDownCurve;

	[SerializeField]
	protected AnimatedPanel owningPanel;

	[SerializeField]
	protected GameObject dailyDoublePanel;

	[SerializeField]
	protected UIGrid boniPanel;

	/// <summary>
	/// Starts at 0, so a positive multiplier on the first frame counts as a gain and plays the gain
	/// clip.
	/// </summary>
	private float lastScoreMultiplier;

	private void Awake()
	{
		MessageSystem.Register<IncreaseMultiplier>(new Action<IncreaseMultiplier>(this.IncreaseMultiplier), base.gameObject);
		MessageSystem.Register<DisableDailyMultilpier>(new Action<DisableDailyMultilpier>(this.DisableDailyDouble), base.gameObject);
		// If the session already has the daily multiplier off, the panel is hidden at once instead
		// of waiting for a message.
		if (!MonoSingleton<SessionHandler>.Instance.DailyMultiplierEnabled)
		{
			this.DisableDailyDouble(default(DisableDailyMultilpier));
		}
		UILocalizedLabel componentInChildren = this.dailyDoublePanel.GetComponentInChildren<UILocalizedLabel>();
		if (componentInChildren)
		{
			// The label gets the bonus as a percent: a multiplier of 2 yields (2 - 1) * 100 = 100.
			componentInChildren.SetFormatStrings(new object[]
			{
				(TweakableData.Instance.DailyMultiplier - 1f) * 100f
			});
		}
	}

	private void OnDestroy()
	{
		MessageSystem.UnRegister<IncreaseMultiplier>(new Action<IncreaseMultiplier>(this.IncreaseMultiplier));
		MessageSystem.UnRegister<DisableDailyMultilpier>(new Action<DisableDailyMultilpier>(this.DisableDailyDouble));
	}

	protected void Update()
	{
		if (this.lastScoreMultiplier != MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier)
		{
			this.multiplierLabel.text = MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier.ToString();
			if (MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier > this.lastScoreMultiplier)
			{
				this.gainAnimator.PlayClip(this.gainAnimation);
			}
			else if (MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier < this.lastScoreMultiplier && this.looseAnimation != null)
			{
				this.looseAnimator.PlayClip(this.looseAnimation);
			}
		}
		this.lastScoreMultiplier = MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier;
		float num = this.coolDownCurve.Evaluate(MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.cooldownFraction);
		if (this.coolDownAnimation != null)
		{
			this.coolDownAnimation.SetFraction(num);
		}
		if (this.sliderA != null)
		{
			// The sliders run opposite to the curve: a curve value of 0.25 sets them to 0.75.
			this.sliderA.value = 1f - num;
		}
		if (this.sliderB != null)
		{
			this.sliderB.value = 1f - num;
		}
	}

	private void DisableDailyDouble(DisableDailyMultilpier obj)
	{
		this.dailyDoublePanel.SetActive(false);
		this.boniPanel.Reposition();
	}

	private void IncreaseMultiplier(IncreaseMultiplier message)
	{
		if (this.owningPanel.IsClosed)
		{
			this.owningPanel.Open();
		}
	}
}
