/*
 * Shows a consumable item's name, description, price and owned count in labels that are each
 * optional. The item id comes from keyName in Awake when that is non-empty, or from a later
 * Initialize call. OnPanelUpdate looks the id up in ItemLibrary and fills each assigned label.
 * After initialisation, OnEnable repeats that refresh so the owned count is read again from the
 * vault each time the panel is shown.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Tentacles2Touch;

public class ShowPowerup : MonoBehaviour, IUnitySerializable {

#region fields (6) 

public string keyName;

public UILabel amount;
public UILabel powerName;
public UILabel desc;
public UILabel price;
public UISprite icon;

/// <summary>
/// Set only by Initialize; until then OnEnable does no refresh.
/// </summary>
private bool isInit;
private string _consumableId;

#endregion 

#region properties (1) 

    /// <summary>
    /// Assigning here does not refresh the labels or set isInit, unlike Initialize.
    /// </summary>
    public string consumableId {
        get { return _consumableId; }
        set { _consumableId = value; }
    }

    #endregion 

#region methods (5) 

    void Awake()
    {
        if(!string.IsNullOrEmpty(this.keyName)) {
            this.Initialize(keyName);
        }
    }

    public void Initialize(string consumableKey) {

        _consumableId = consumableKey;
        
        // Refreshes before isInit is set, so the first fill comes from here and not from OnEnable.
        this.OnPanelUpdate();
        
        this.isInit = true;
    }
    
    void OnEnable() {
        if (this.isInit) {
            this.OnPanelUpdate();
        }
    }

    void OnPanelUpdate()
    {
		// With no id, or an id ItemLibrary does not know, the labels keep whatever text they
		// already had.
		if(_consumableId == null)
		{
			return;
		}

        ItemType item = ItemLibrary.Item<ItemType>(_consumableId);
        if (item == null) {
            return;
        }

        if (this.powerName != null) {
            this.powerName.text = item.name;
        }

        if (this.desc != null) {
            this.desc.text = item.Description;
        }

        if (this.price != null) {
            this.price.text = item.Price.ToString();
        }

		if (this.amount != null) {
			// The owned count is read live from IdentityHandler.Vault and is not cached, so each
			// refresh shows the current amount.
			this.amount.text = IdentityHandler.Vault.Count(_consumableId).ToString();
		}
    }


    #endregion 

    #region Serialization (3) 

    
    public override void Unity_Serialize() {
        // The write order is keyName, amount, powerName, desc, price, icon, and Unity_Deserialize
        // must read in exactly this order.
        SerializedStateWriter.Instance.WriteString(keyName);

        SerializedStateWriter.Instance.WriteUnityEngineObject(amount);
        SerializedStateWriter.Instance.WriteUnityEngineObject(powerName);
        SerializedStateWriter.Instance.WriteUnityEngineObject(desc);
        SerializedStateWriter.Instance.WriteUnityEngineObject(price);
        SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
    }

    public override void Unity_Deserialize() {
        keyName = SerializedStateReader.Instance.ReadString() as string;

        amount = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        powerName = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        desc = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        price = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        icon = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
    }


        
    public override void Unity_RemapPPtrs()
    {
        // Each reference is remapped only when set, so unassigned labels stay null.
        if(amount != null)
            amount = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(amount) as UILabel;
        if(powerName != null)
            powerName = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(powerName) as UILabel;
        if(desc != null)
            desc = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(desc) as UILabel;
        if(price != null)
            price = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(price) as UILabel;
        if(icon != null)
            icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as UISprite;
    }

        #endregion 
} // class ShowPowerup 
