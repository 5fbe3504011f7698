/*
 * Keeps a label showing how many of one item type the vault holds. It refreshes on enable, on
 * vault-change messages, on OnPanelUpdate calls and, when updateEveryFrame is set, every frame.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using System.Globalization;
using UnityEngine;

public class ItemTypeCountToLabel : MonoBehaviour
{
	public ItemTypeCountToLabel()
	{
	}

	protected internal ItemTypeCountToLabel(System.UIntPtr dummy) : base(dummy)
	{
	}

	public UILabel label;
	public bool updateEveryFrame = false;

	public ItemType ItemType;

	void Start()
	{
		MessageSystem.Register<VaultChanged>( VaultChanged, gameObject );
	}

	void VaultChanged( VaultChanged message )
	{
		SetLabel();
	}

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
		// The invariant culture keeps the digits the same whatever the device locale is.
		label.text = IdentityHandler.Vault.Count( ItemType.Key ).ToString( CultureInfo.InvariantCulture );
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
