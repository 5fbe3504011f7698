/*
 * Writes one item type's price into a label on enable, on OnPanelUpdate and, when updateEveryFrame
 * is set, every frame; unlike the count label, it listens to no bus messages.
 */
using System.Globalization;
using UnityEngine;
using ElvaRen.Framework;

public class ItemTypePriceToLabel : MonoBehaviour
{
	public ItemTypePriceToLabel()
	{
	}

	protected internal ItemTypePriceToLabel(System.UIntPtr dummy) : base(dummy)
	{
	}

	public UILabel label;
	public bool updateEveryFrame = false;

	public ItemType ItemType;

	void OnEnable()
	{
		SetLabel();
	}

	void OnPanelUpdate()
	{
		SetLabel();
	}

	void SetLabel()
	{
		label.text = ItemType.Price.ToString( CultureInfo.InvariantCulture );
	}


	// Update is called once per frame
	void Update()
	{
		if ( updateEveryFrame )
		{
			SetLabel();
		}
	}
}
