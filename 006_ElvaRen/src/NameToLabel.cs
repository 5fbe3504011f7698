using ElvaRen.Framework;
using UnityEngine;

public class NameToLabel : MonoBehaviour
{
	public UILabel label;

	private void OnEnable()
	{
		this.SetLabel();
	}

	/// <summary>
	/// Also refreshes the name when the panel sends this update.
	/// </summary>
	private void OnPanelUpdate()
	{
		this.SetLabel();
	}

	private void SetLabel()
	{
		this.label.text = MonoSingleton<IdentityHandler>.Instance.Me.Name;
	}
}
