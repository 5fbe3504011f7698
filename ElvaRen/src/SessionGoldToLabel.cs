/*
 * Shows a session count in a label and refreshes it on enable, on panel update, on VaultChanged
 * messages for this GameObject, and optionally every frame.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

public class SessionGoldToLabel : MonoBehaviour
{
	public UILabel label;

	public bool updateEveryFrame;

	/// <summary>
	/// Starting at -1 makes the first SetText refresh for any non-negative gold.
	/// </summary>
	private int lastScore = -1;

	private void Start()
	{
		MessageSystem.Register<VaultChanged>(VaultChanged, base.gameObject);
	}

	private void VaultChanged(VaultChanged message)
	{
		SetText();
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
		label.text = SessionHandler.GameSession.RippedEyes.ToString();
	}

	private void Update()
	{
		if (updateEveryFrame)
		{
			SetText();
		}
	}

	private void SetText()
	{
		int num = SessionHandler.SprintSession.Gold;
		if (lastScore != num)
		{
			SetLabel();
		}
		lastScore = num;
	}
}
