/*
 * Holds a text string and a colour for a TextMesh on the same GameObject, pushes the string into
 * it on Start, and streams both fields through the shared serialized-state writer and reader.
 * Static helpers give object-typed access to colour channels by index, and run Start or the
 * serialization methods on a component resolved from a handle.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class CustomizableText : MonoBehaviour, IUnitySerializable
{
    public Color textColor;
    public string textString;

    public CustomizableText()
    {
    }

    protected internal CustomizableText(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Requires a TextMesh on this GameObject; without one GetComponent returns null and the
    /// assignment throws NullReferenceException.
    /// </summary>
    private void Start()
    {
        this.gameObject.GetComponent<TextMesh>().text = this.textString;
    }

    /// <summary>
    /// Colour first, then Align, then the string; Unity_Deserialize reads in this same order, and a
    /// change on one side alone misreads everything after it.
    /// </summary>
    public override void Unity_Serialize()
    {
        textColor.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteString(textString);
    }

    public override void Unity_Deserialize()
    {
        textColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        textString = SerializedStateReader.Instance.ReadString() as string;
    }

    public override void Unity_RemapPPtrs()
    {
    }

    /// <summary>
    /// Index 0 to 3 selects r, g, b, a: index 2 on (1, 0.5, 0.25, 1) returns 0.25; any other index
    /// throws ArgumentOutOfRangeException, and a non-CustomizableText instance throws
    /// InvalidCastException.
    /// </summary>
    public static float GetTextColorChannel(object instance, int index)
    {
        CustomizableText customizableText = (CustomizableText)instance;
        switch (index)
        {
            case 0:
                return customizableText.textColor.r;
            case 1:
                return customizableText.textColor.g;
            case 2:
                return customizableText.textColor.b;
            case 3:
                return customizableText.textColor.a;
            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    /// <summary>
    /// Color is a struct, so writing a channel through the field updates the stored colour in
    /// place.
    /// </summary>
    public static void SetTextColorChannel(object instance, float value, int index)
    {
        CustomizableText customizableText = (CustomizableText)instance;
        switch (index)
        {
            case 0:
                customizableText.textColor.r = value;
                return;
            case 1:
                customizableText.textColor.g = value;
                return;
            case 2:
                customizableText.textColor.b = value;
                return;
            case 3:
                customizableText.textColor.a = value;
                return;
            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((CustomizableText)GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((CustomizableText)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((CustomizableText)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((CustomizableText)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
