/*
 * Puts the local player's name from the identity handler into the label when enabled and again
 * whenever OnPanelUpdate is called.
 */
using ElvaRen.Framework;
using UnityEngine;

public class NameToLabel : MonoBehaviour
{
	public NameToLabel()
	{
	}

	protected internal NameToLabel(System.UIntPtr dummy) : base(dummy)
	{
	}

	public UILabel label;

	private void OnEnable()
	{
		this.SetLabel();
	}

	private void OnPanelUpdate()
	{
		this.SetLabel();
	}

	private void SetLabel()
	{
		this.label.text = MonoSingleton<IdentityHandler>.Instance.Me.Name;
	}
}
