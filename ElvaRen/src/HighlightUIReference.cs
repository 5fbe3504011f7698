/*
 * A ScriptableObject with no fields of its own, so its three serialization hooks are empty and its
 * Native* methods only resolve the instance handle and call them.
 */
using UnityEngine;
using WinRTBridge;

/// <summary>
/// Its instances carry no data. Being UnityEngine.Objects, they can serve as keys for
/// HighlightUIElement's static lookup, which accepts any Object.
/// </summary>
public class HighlightUIReference : ScriptableObject, IUnitySerializable {

    public HighlightUIReference() {
    }

    public override void Unity_Serialize() {
    }

    public override void Unity_Deserialize() {
    }

    public override void Unity_RemapPPtrs() {
    }

    protected internal HighlightUIReference(System.UIntPtr dummy) : base(dummy) {
    }

    public static unsafe long NativeDeserialize(long instance, long* args) {
        ((HighlightUIReference) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long NativeRemapPPtrs(long instance, long* args) {
        ((HighlightUIReference) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long NativeSerialize(long instance, long* args) {
        ((HighlightUIReference) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
