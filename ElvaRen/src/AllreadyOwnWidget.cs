/*
 * Shows an item the player already owns: given an item key, it looks the item up and fills in an
 * egg or hammer badge, the item's sprite and its name label. Each of the four serialized view
 * references is checked before use, so a prefab can leave any of them unassigned. The Unity_*
 * methods write, read and remap those same four references in a fixed order. The static Invoke*
 * entry points let native callers reach each method through a GC handle.
 */
using System;

public class AllreadyOwnWidget : UnityEngine.MonoBehaviour, UnityEngine.IUnitySerializable
{
    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject hammerIcon;
    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject eggIcon;
    [UnityEngine.SerializeField]
    protected UISprite itemIcon;

    [UnityEngine.SerializeField]
    protected UILabel itemNameLabel;

    public AllreadyOwnWidget() { }

    /// <summary>
    /// Egg is checked before Hammer, so an item in both categories shows only the egg badge, and an
    /// item in neither category hides both badges.
    /// </summary>
    public void UpdateWidget(string itemKey)
    {
        var item = ItemLibrary.Item<ItemType>(itemKey);

        // Badges are toggled only when both icon objects are assigned; if either one is missing,
        // neither is touched.
        if (this.hammerIcon != null && this.eggIcon != null)
        {
            if (item.IsCategory(ItemCategory.Egg))
            {
                hammerIcon.SetActive(false);
                eggIcon.SetActive(true);
            }
            else if (item.IsCategory(ItemCategory.Hammer))
            {
                eggIcon.SetActive(false);
                hammerIcon.SetActive(true);
            }
            else 
            {
                hammerIcon.SetActive(false);
                eggIcon.SetActive(false);
            }
        }

        
        // Atlas, colour and sprite name are copied together, then MakePixelPerfect resizes the
        // sprite to its native pixel size so icons of differing sizes are not stretched.
        if (this.itemIcon != null && item.icon != null)
        {
            itemIcon.atlas = item.icon.Atlas;
            itemIcon.color = item.icon.Color;
            itemIcon.spriteName = item.icon.SpriteName;

            itemIcon.MakePixelPerfect();
        }

        // The label is only updated when assigned; the item name is taken as is.
        if (this.itemNameLabel != null)
        {
            itemNameLabel.text = item.Name;
        }
    }

    /// <summary>
    /// Write order must match the read order in Unity_Deserialize, because the reader hands values
    /// back by position.
    /// </summary>
    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.hammerIcon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.eggIcon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.itemIcon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)this.itemNameLabel);
    }

    public override void Unity_Deserialize()
    {
        this.hammerIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
        this.eggIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
        this.itemIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
        this.itemNameLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
    }

    public override void Unity_RemapPPtrs()
    {
        // Casting to System.Object makes this a plain reference check that bypasses
        // UnityEngine.Object's overloaded equality, so a reference to a destroyed object is still
        // passed to the remapper.
        if ((System.Object)this.hammerIcon != null)
        {
            this.hammerIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.hammerIcon) as UnityEngine.GameObject;
        }
        if ((System.Object)this.eggIcon != null)
        {
            this.eggIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.eggIcon) as UnityEngine.GameObject;
        }
        if ((System.Object)this.itemIcon != null)
        {
            this.itemIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.itemIcon) as UISprite;
        }
        if ((System.Object)this.itemNameLabel != null)
        {
            this.itemNameLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)this.itemNameLabel) as UILabel;
        }
    }

    protected internal AllreadyOwnWidget(System.UIntPtr dummy) : base(dummy) { }

    /// <summary>
    /// Bridge entry points take the instance as a GC handle, call the matching method and return -1
    /// because that method returns nothing.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((AllreadyOwnWidget)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((AllreadyOwnWidget)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((AllreadyOwnWidget)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }

    /// <summary>
    /// The first argument slot holds a pointer to a UTF-16 string, which is marshalled into the
    /// item key.
    /// </summary>
    public static unsafe long InvokeUpdateWidget(long instance, long* args)
    {
        ((AllreadyOwnWidget)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdateWidget(System.Runtime.InteropServices.Marshal.PtrToStringUni(*(System.IntPtr*)args));
        return -1;
    }

}
