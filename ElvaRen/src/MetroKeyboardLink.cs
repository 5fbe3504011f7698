/*
 * Static state linking game code to an on-screen keyboard. EnableKeyboard and SetBounds raise
 * events whose handlers are registered through the native Add and Remove functions. The host
 * reports typed text through LostFocus or InputEntered, which only count while linkState is
 * Visible. Game code then reads the text with ReadAndReset, which returns the state to NotVisible.
 * All state is static, so every instance shares it, and the serialization hooks read and write
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class MetroKeyboardLink : MonoBehaviour, IUnitySerializable
{
    public delegate void BoundHandler(object sender, int[] bounds);

    /// <summary>
    /// Raised with the initial text as sender and null event args.
    /// </summary>
    public static event EventHandler        enableKeyboard;
    public static event BoundHandler setBounds;

    /// <summary>
    /// Cycles Visible, then LostFocus or InputEntered, then NotVisible after ReadAndReset.
    /// </summary>
    public static MetroKeyboardLinkState linkState;
    /// <summary>
    /// Reset by EnableKeyboard and overwritten by the host's report or by Current's setter.
    /// </summary>
    public static string lastStringFromInput = null;

    public MetroKeyboardLink() { }

    public static string Current
    {
        get { return lastStringFromInput; }
        set { lastStringFromInput = value; }
    }

    /// <summary>
    /// Only stored here; its value is set and read through SetOskNative and GetOskNative.
    /// </summary>
    public static bool OSK { get; set; }

    /// <summary>
    /// Does nothing when no handler is attached, so state and text change only when the event is
    /// really raised; a null initialText becomes an empty string.
    /// </summary>
    public static void EnableKeyboard(string initialText)
    {
        if (enableKeyboard != null)
        {
            enableKeyboard(initialText, null);
            linkState = MetroKeyboardLinkState.Visible;

            if (initialText != null)
                lastStringFromInput = initialText;
            else
                lastStringFromInput = string.Empty;
        }
    }

    public static void SetBounds(int x, int y, int w, int h)
    {
        if (setBounds != null) 
        {
            // Passed as x, y, w, h with a null sender, and only when a handler exists.
            var bounds = new int[4] { x, y, w, h };
            setBounds(null, bounds);
        }
    }

    public static void LostFocus(string whatWasTyped)
    {
        // Only the first report after EnableKeyboard is kept, because the state leaves Visible
        // straight away.
        if (linkState == MetroKeyboardLinkState.Visible)
        {
            lastStringFromInput = whatWasTyped;
            linkState = MetroKeyboardLinkState.LostFocus;
        }
    }

    public static void InputEntered(string whatWasTyped)
    {
        if (linkState == MetroKeyboardLinkState.Visible)
        {
            lastStringFromInput = whatWasTyped;
            linkState = MetroKeyboardLinkState.InputEntered;
        }
    }

    /// <summary>
    /// Returns the stored text whatever the state was, for example null if no keyboard has ever
    /// been enabled.
    /// </summary>
    public static string ReadAndReset()
    {
        linkState = MetroKeyboardLinkState.NotVisible;
        return lastStringFromInput;
    }

    public override void Unity_Serialize() { }

    public override void Unity_Deserialize() { }

    public override void Unity_RemapPPtrs() { }


    #region Warp API
    protected internal MetroKeyboardLink(UIntPtr dummy) : base(dummy) { }

    public static unsafe long AddEnableKeyboardHandler(long instance, long* args)
    {
        // Slot 0 is a handle to the delegate; RemoveEnableKeyboardHandler unsubscribes with the
        // same slot layout.
        enableKeyboard += (EventHandler)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long AddSetBoundsHandler(long instance, long* args)
    {
        setBounds += (BoundHandler)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long EnableKeyboardNative(long instance, long* args)
    {
        EnableKeyboard(Marshal.PtrToStringUni(*(IntPtr*)args));
        return -1L;
    }

    public static unsafe long GetCurrentNative(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Current);
    }

    public static unsafe long GetOskNative(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(OSK);
    }

    public static unsafe long InputEnteredNative(long instance, long* args)
    {
        InputEntered(Marshal.PtrToStringUni(*(IntPtr*)args));
        return -1L;
    }

    public static unsafe long LostFocusNative(long instance, long* args)
    {
        LostFocus(Marshal.PtrToStringUni(*(IntPtr*)args));
        return -1L;
    }

    public static unsafe long ReadAndResetNative(long instance, long* args)
    {
        // The text goes back as a handle, taken after the state is reset.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(ReadAndReset());
    }

    public static unsafe long RemoveEnableKeyboardHandler(long instance, long* args)
    {
        enableKeyboard -= (EventHandler)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long RemoveSetBoundsHandler(long instance, long* args)
    {
        setBounds -= (BoundHandler)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long SetCurrentNative(long instance, long* args)
    {
        Current = Marshal.PtrToStringUni(*(IntPtr*)args);
        return -1L;
    }

    public static unsafe long SetOskNative(long instance, long* args)
    {
        // Any nonzero byte at the start of slot 0 means true.
        OSK = *(SByte*)args != 0;
        return -1L;
    }

    public static unsafe long SetBoundsNative(long instance, long* args)
    {
        // Each argument is read from the first four bytes of its 8-byte slot.
        SetBounds(*(Int32*)args, *(Int32*)(args + 1), *(Int32*)(args + 2), *(Int32*)(args + 3));
        return -1L;
    }

    public static unsafe long UnityDeserializeNative(long instance, long* args)
    {
        ((MetroKeyboardLink)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long UnityRemapPPtrsNative(long instance, long* args)
    {
        ((MetroKeyboardLink)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long UnitySerializeNative(long instance, long* args)
    {
        ((MetroKeyboardLink)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
    #endregion
}
