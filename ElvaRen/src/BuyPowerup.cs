/*
 * Drives one power-up shop button: it keeps the locked and unlocked views of one power in step
 * with its unlock state, shows the owned count and the price, and turns a click into a coin
 * purchase or a request to open the gold shop. Awake wires up the click and three message handlers
 * and fills the labels. OnEnable then either shows the locked view or sends an unlock request once
 * the session's ripped eyes reach the power's requirement. The unlock finishes in two handler
 * steps, and UpdateButtonState is the shared refresh that several paths end in. The serialization
 * methods and the static Invoke wrappers let the engine and a handle-based bridge reach these
 * members.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using UnityEngine;

/// <summary>
/// Shop button for a power-up: shows the owned count and price, buys with coins, and switches
/// between locked and unlocked views.
/// </summary>
public class BuyPowerup : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// Its UIButtonDelegate supplies the clicks, and its collider's enabled state decides the
    /// button's colour in UpdateButtonState.
    /// </summary>
    [SerializeField]
    protected UIButton button;

    /// <summary>
    /// Supplies the key, the eye requirement and the unlock state, and is the value compared
    /// against the Power of incoming unlock messages.
    /// </summary>
    [SerializeField]
    protected ItemTypePowerResource powerResource;

    [SerializeField]
    protected UILabel countLabel;

    [SerializeField]
    protected UILabel priceLabel;

    /// <summary>
    /// Written once in Awake and never refreshed afterwards.
    /// </summary>
    [SerializeField]
    protected UILabel unlockLabel;

    /// <summary>
    /// Toggled as a pair with locked wherever the code sets both views.
    /// </summary>
    [SerializeField]
    protected GameObject unlocked;

    [SerializeField]
    protected GameObject locked;

    public BuyPowerup() { }

    /// <summary>
    /// Used as the lookup key into both ItemLibrary and the vault, so price and owned count come
    /// from the same key.
    /// </summary>
    public string ItemKey
    {
        // powerResource is used without a null check, so it must be assigned before any lookup or
        // message handler runs.
        get { return powerResource.Key;}
    }

    /// <summary>
    /// Message handlers are registered with gameObject, which ties their registration to this
    /// object.
    /// </summary>
    void Awake()
    {
        // GetComponent gives null if the button object has no UIButtonDelegate, and this line
        // would then throw.
        button.GetComponent<UIButtonDelegate>().onClick += OnClick;

        // Fills count and price before any message can arrive, so the labels are not blank on
        // first display.
        UpdateButtonState();

        MessageSystem.Register<VaultChanged>(OnVaultChanged, gameObject);
        MessageSystem.Register<UnlockPower>(UnlockPower, gameObject);
        MessageSystem.Register<PowerUnlocked>(OnPowerUnlocked, gameObject);

        // The label shows the number of eyes required to unlock the power.
        unlockLabel.text = powerResource.RequiresEyes.ToString();
    }

    /// <summary>
    /// Unity calls this on every enable, not only the first, so the views are recomputed each time
    /// the button becomes active again.
    /// </summary>
    void OnEnable()
    {
        // Does nothing until a save game exists and all panels have loaded, so early enables leave
        // the views unchanged.
        if (MonoSingleton<SessionHandler>.Instance.SaveGame != null && UIController.AllPanelsLoaded)
        {
            //if powerResource is not displayed as unlocked and it can be, unlock it 
            if (!powerResource.IsUnlocked())
            {
                // Once the requirement is met, it only sends an UnlockPower message. The views are
                // updated by the UnlockPower and OnPowerUnlocked handlers.
                if (SessionHandler.GameSession.RippedEyes >= powerResource.RequiresEyes)
                {
                    // Awake runs before the first OnEnable, so this object's own UnlockPower
                    // handler is already registered when this message is sent.
                    MessageSystem.Send(new UnlockPower(powerResource));
                }
                else
                {
                    // Below the requirement the locked view is shown and the count and price are
                    // left as they were.
                    unlocked.SetActive(false);
                    locked.SetActive(true);
                }
            }
            else
            {
                unlocked.SetActive(true);
                locked.SetActive(false);

                // Refreshes count and price on each enable of an already unlocked power.
                UpdateButtonState();
            }
        }
	}

    /// <summary>
    /// Hides the locked view. The unlocked view stays hidden until PowerUnlocked arrives for this
    /// power.
    /// </summary>
    void UnlockPower(UnlockPower message)
    {
        // Every BuyPowerup registers for the same message type, so this comparison keeps a button
        // from reacting to another power's unlock.
        if( message.Power == powerResource)
        {
            locked.SetActive(false);
        }
    }

    void OnPowerUnlocked(PowerUnlocked message)
    {
        // Completes the unlock that UnlockPower started, by showing the unlocked view and then
        // refreshing the labels.
        if (message.Power == powerResource)
        {
            unlocked.SetActive(true);
            UpdateButtonState();
        }
    }

    /// <summary>
    /// Too few coins opens the gold purchase UI instead of buying. Price equal to coins counts as
    /// affordable.
    /// </summary>
    void OnClick(UIButtonDelegate buttonDelegate)
    {
        // The item is looked up again on every click, so a key missing from the library makes the
        // click do nothing.
        var item = ItemLibrary.Item<ItemType>(ItemKey);
        if (item != null)
        {
            // For example, a price of 150 with 120 coins fails this test and opens the gold
            // purchase UI instead.
            if (item.Price <= IdentityHandler.Vault.Coins)
            {
                // No label is updated here. The count and price change on screen only through
                // UpdateButtonState callers such as OnVaultChanged.
                IdentityHandler.Vault.Buy(item);
            }
            else
            {
                MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.UIMessages.OpenBuyGold());
            }
        }
    }

    /// <summary>
    /// The message content is not read, so any vault change, for any item, refreshes this button.
    /// </summary>
    void OnVaultChanged(VaultChanged message)
    {
        UpdateButtonState();
    }

    /// <summary>
    /// No caller is visible in this class. Keep the name, because it is invoked by name through
    /// InvokeOnPanelUpdate.
    /// </summary>
    void OnPanelUpdate()
    {
        UpdateButtonState();
    }

    /// <summary>
    /// A missing item disables the button's collider and shows zeros. Nothing here turns the
    /// collider back on.
    /// </summary>
    void UpdateButtonState()
    {
        var item = ItemLibrary.Item<ItemType>(ItemKey);
        if (item != null)
        {
            // Uses Unity's object-to-bool test, so labels that are unassigned or destroyed are
            // skipped rather than throwing.
            if (countLabel)
            {
                // The count is the vault's holding for this key. Owning 3 shows "3".
                countLabel.text = IdentityHandler.Vault.Count(ItemKey).ToString();
            }
            if (priceLabel)
            {
                priceLabel.text = item.Price.ToString();
            }
        }
        else
        {
            // Unlike the labels, button is used without a check here, so it must be assigned.
            button.collider.enabled = false;

            if (countLabel)
            {
                countLabel.text = "0";
            }
            if (priceLabel)
            {
                priceLabel.text = "0";
            }
        }
        // The button colour follows the collider state, so a button disabled above also looks
        // disabled.
        button.UpdateColor(button.collider.enabled, true);
    }

    /// <summary>
    /// Writes the seven references in field declaration order.
    /// </summary>
    public override void Unity_Serialize()
    {
        // The field order here must match Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.button);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.powerResource);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.countLabel);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.priceLabel);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.unlockLabel);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.unlocked);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.locked);
    }

    /// <summary>
    /// Each read uses an as cast, so a stored reference of another type becomes null instead of
    /// throwing.
    /// </summary>
    public override void Unity_Deserialize()
    {
        this.button = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UIButton;
        this.powerResource = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypePowerResource;
        this.countLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        this.priceLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        this.unlockLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        this.unlocked = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        this.locked = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
    }

    /// <summary>
    /// The cast to System.Object makes each check a plain reference test that bypasses Unity's
    /// overloaded equality, so any non-null reference is passed to the remapper.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if ((System.Object)this.button != null)
        {
            this.button = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.button) as UIButton;
        }
        if ((System.Object)this.powerResource != null)
        {
            this.powerResource = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.powerResource) as ItemTypePowerResource;
        }
        if ((System.Object)this.countLabel != null)
        {
            this.countLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.countLabel) as UILabel;
        }
        if ((System.Object)this.priceLabel != null)
        {
            this.priceLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.priceLabel) as UILabel;
        }
        if ((System.Object)this.unlockLabel != null)
        {
            this.unlockLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.unlockLabel) as UILabel;
        }
        if ((System.Object)this.unlocked != null)
        {
            this.unlocked = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.unlocked) as GameObject;
        }
        if ((System.Object)this.locked != null)
        {
            this.locked = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.locked) as GameObject;
        }
    }

    /// <summary>
    /// Passes the native pointer straight to the base constructor and sets no fields.
    /// </summary>
    protected internal BuyPowerup(System.UIntPtr dummy) : base(dummy) { }

    /// <summary>
    /// instance is a GC handle to the component. Void methods return -1 as their result.
    /// </summary>
    public static unsafe long InvokeAwake(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1;
    }

    /// <summary>
    /// The string result is handed back as a new GC handle, not as a raw value.
    /// </summary>
    public static unsafe long InvokeGetItemKey(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ItemKey);
    }

    /// <summary>
    /// The first args slot holds a handle to the UIButtonDelegate that raised the click.
    /// </summary>
    public static unsafe long InvokeOnClick(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnClick((UIButtonDelegate)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    public static unsafe long InvokeOnEnable(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
        return -1;
    }

    /// <summary>
    /// Passes no arguments, so args is not read.
    /// </summary>
    public static unsafe long InvokeOnPanelUpdate(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnPanelUpdate();
        return -1;
    }

    /// <summary>
    /// The first args slot holds a handle to the PowerUnlocked message.
    /// </summary>
    public static unsafe long InvokeOnPowerUnlocked(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnPowerUnlocked((PowerUnlocked)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    /// <summary>
    /// The first args slot holds a handle to the VaultChanged message.
    /// </summary>
    public static unsafe long InvokeOnVaultChanged(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnVaultChanged((VaultChanged)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    /// <summary>
    /// Resolves the handle and runs Unity_RemapPPtrs on that instance.
    /// </summary>
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }

    /// <summary>
    /// The first args slot holds a handle to the UnlockPower message, which is cast before the
    /// handler runs.
    /// </summary>
    public static unsafe long InvokeUnlockPower(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UnlockPower((UnlockPower)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    /// <summary>
    /// Lets the bridge trigger the same label and colour refresh that Awake and the message
    /// handlers use.
    /// </summary>
    public static unsafe long InvokeUpdateButtonState(long instance, long* args)
    {
        ((BuyPowerup)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdateButtonState();
        return -1;
    }
}
