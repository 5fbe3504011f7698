/*
 * Holds one shopkeeper message: a localized text, a reaction string, a flag for showing it in the
 * shop, and an object reference named HighlightUIReference. It is a plain serializable class
 * rather than a component. Its virtual serialization methods write and read these fields in a
 * fixed order and remap both the object reference and the nested LocalizedString.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using WinRTBridge;

[System.Serializable()]
public class ShopkeeperMessage : IUnitySerializable {
    public Object			HighlightUIReference;
    public LocalizedString	Message;
    public string           ShopkeeperReaction;
    /// <summary>
    /// Defaults to true. Field initializers also run in the dummy-pointer constructor.
    /// </summary>
    public bool             ShowInShop = true;

    public ShopkeeperMessage() {
    }

    public virtual void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteBoolean(ShowInShop);
        // ShowInShop is written first even though it is declared last, and Align pads the stream
        // after the boolean. Unity_Deserialize must read the fields in this same order.
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.HighlightUIReference);
        if ((object) this.Message == null) {
            // A null Message is replaced by an empty LocalizedString, so the stream always
            // contains one.
            this.Message = new ElvaRen.Framework.Localization.LocalizedString();
        }
        this.Message.Unity_Serialize();
        SerializedStateWriter.Instance.WriteString(this.ShopkeeperReaction);
    }
    
    public virtual void Unity_Deserialize()
    {
        this.ShowInShop = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        this.HighlightUIReference = SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Object;
        // Message deserializes in place, so it is created first when it is missing.
        if ((object) this.Message == null) {
            this.Message = new ElvaRen.Framework.Localization.LocalizedString();
        }
        this.Message.Unity_Deserialize();
        this.ShopkeeperReaction = SerializedStateReader.Instance.ReadString() as System.String;
    }
    
    public virtual void Unity_RemapPPtrs()
    {
        if ((object) this.HighlightUIReference != null) {
            this.HighlightUIReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.HighlightUIReference) as UnityEngine.Object;
        }
        if (this.Message != null) {
            this.Message.Unity_RemapPPtrs();
        }
    }

    protected internal ShopkeeperMessage(System.UIntPtr dummy) {
    }

    public static unsafe long NativeDeserialize(long instance, long* args) {
        ((ShopkeeperMessage) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long NativeRemapPPtrs(long instance, long* args) {
        ((ShopkeeperMessage) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long NativeSerialize(long instance, long* args) {
        ((ShopkeeperMessage) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
