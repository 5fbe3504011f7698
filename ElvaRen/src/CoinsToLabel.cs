/*
 * Animates a coin counter toward a target total. Message handlers and OnEnable call SetLabel,
 * which recomputes the target and may start a gain animation. The target is either sprint gold
 * alone or vault coins plus sprint gold. Update then moves the shown number toward it each frame
 * at a curve-driven rate, carrying fractions between frames. Coin and gold messages can open the
 * owning panel, and a sprint reset clears the counter and hides the panel.
 */
using UnityEngine;
using ElvaRen.Framework;

public class CoinsToLabel : MonoBehaviour
{
	[SerializeField]
	protected AnimationCurve countPerSecondCurve = AnimationCurve.Linear(0f, 0.2f, 1f, 1f);
	[SerializeField]
	protected float countCurveX = 100f;
	[SerializeField]
	protected float countCurveY = 50f;

	[SerializeField]
	protected UILabel label = null;
	[SerializeField]
	protected UILabel vipBonusLabel = null;
	[SerializeField]
	protected GameObject vipBonusParent = null;
	
	[SerializeField]
	protected bool onlySprintGold = false;

	[SerializeField]
	protected RealTimeAnimation animation;
	[SerializeField]
	protected AnimationClip coinsGainedAnimation;

	[SerializeField]
	protected AnimatedPanel owningPanel = null;

	/// <summary>
	/// A value of -1 means nothing has been counted yet. OnCoinsChanged moves it to 0 before the
	/// first count.
	/// </summary>
	private int currentShown = -1;
	private int showThis = 0;
	/// <summary>
	/// Holds the fractional count left over, so slow rates still advance over several frames.
	/// </summary>
	private float countUp = 0f;

	/// <summary>
	/// Static, so all instances share it; only the first Awake fetches it.
	/// </summary>
	private static ScoreSettings scoreSettings;

	private void Awake()
	{
		if(scoreSettings == null)
		{
			scoreSettings = ScoreSettings.Get();
		}
		MessageSystem.Register<ElvaRen.Messages.CommerceMessages.VaultChanged>(OnVaultChanged, this.gameObject);
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SessionMessages.CoinsChanged>(OnCoinsChanged, this.gameObject);
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SessionMessages.AddGold>(OnAddGold, this.gameObject);
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SprintFlow.ResetSprintFlow>(OnResetSprintFlow, this.gameObject);
		
		if(owningPanel != null)
			owningPanel.gameObject.SetActive(false);
	}
	
	private void OnResetSprintFlow(ElvaRen.Messages.Tentacles2Touch.SprintFlow.ResetSprintFlow message)
	{
		// The counter restarts from scratch and its target is recomputed at once.
		currentShown = -1;
		showThis = 0;
		countUp = 0f;
		label.text = string.Empty;
		SetLabel();
		
		if(owningPanel != null)
			owningPanel.gameObject.SetActive(false);
	}
	
	private void OnEnable()
	{
		SetLabel();
	}
	
	private void OnPanelUpdate()
	{
		SetLabel();
	}
	
	private void SetLabel()
	{
		if(onlySprintGold)
		{
			showThis = SessionHandler.SprintSession.TotalGoldThisSprint;
		}
		else
		{
			showThis = IdentityHandler.Vault.Coins + SessionHandler.SprintSession.Gold;
		}
		
		// The clip starts only on a real change and only when no clip is playing, so repeated
		// updates don't restart it.
		if(animation != null && showThis != currentShown && !animation.HasClip)
		{
			animation.PlayClip(coinsGainedAnimation);
		}
		
		if(vipBonusLabel != null && vipBonusParent != null)
		{
			if(MonoSingleton<SessionHandler>.Instance.SaveGame.VIPMultiplier != 0)
			{
				vipBonusParent.SetActive(true);
				// A multiplier of 0.25 shows as "+25%".
				vipBonusLabel.text = '+' + (MonoSingleton<SessionHandler>.Instance.SaveGame.VIPMultiplier * 100f).ToString() + '%';
			}
			else
			{
				vipBonusParent.SetActive(false);
				vipBonusLabel.text = string.Empty;
			}
		}
	}
	
	private void Update()
	{
		int diff = showThis - currentShown;
		if(diff != 0)
		{
			// With diff 50 and countCurveX 100, the curve is read at 0.5.
			float countPerSecond = countCurveY * MathUtils.MirroredCurveEvaluation(countPerSecondCurve, diff / countCurveX);
			// A rising count cannot step past the target. With rate 50, frame time 0.02 and diff
			// 3, the step is min(1, 3) = 1.
			countUp += Mathf.Min(countPerSecond * TimeUtils.deltaTimeIgnoreTimescale, diff);
			// Only whole units are applied; the remainder stays in countUp.
			int countUpInt = (int)countUp;
			countUp -= countUpInt;
			currentShown += countUpInt;
			label.text = currentShown.ToString();
		}
	}
	
	private void OnAddGold(ElvaRen.Messages.Tentacles2Touch.SessionMessages.AddGold message)
	{
		// Gold only opens a closed panel during gameplay.
		if(owningPanel != null && owningPanel.IsClosed && Core.GlobalState == Core.State.InGameplay)
		{
			owningPanel.Open();
		}
	}
	
	private void OnVaultChanged(ElvaRen.Messages.CommerceMessages.VaultChanged message)
	{
		SetLabel();
	}
	
	private void OnCoinsChanged(ElvaRen.Messages.Tentacles2Touch.SessionMessages.CoinsChanged message)
	{
		if(owningPanel != null && owningPanel.IsClosed)
		{
			// When the panel opens for the first time, the count starts at 0 instead of climbing
			// from -1.
			if(currentShown == -1)
			{
				currentShown = 0;
				label.text = currentShown.ToString();
			}
			owningPanel.Open();
		}
		SetLabel();
	}
}
