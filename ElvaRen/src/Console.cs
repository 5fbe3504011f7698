/*
 * An on-screen log viewer. Once the infrastructure manager exists, its in-game error and log
 * events feed ErrorHandler and MessageHandler, which append colored rows to a capped list and move
 * the scroll view to its end. OnGUI draws a toggle in a chosen screen corner and, while the toggle
 * is on, a full-width scrolling list of those rows. Update watches the toggle; while the console
 * is open it turns off UICamera touch and mouse input and marks InputManager gestures as used.
 * LayoutWidgets sizes everything from the screen height at Start and on OnScreenResized, and the
 * serialization callbacks store the four inspector settings in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;


public class Console : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// Width reserved beside the toggle label and the minimum toggle height, in pixels;
    /// LayoutWidgets adds it to the measured label size.
    /// </summary>
    private const float UnityToggleSize = 20;
    private const string ConsoleToggleTitle = "Console";

    /// <summary>
    /// Upper bound on stored rows and the initial list capacity; both handlers trim the oldest rows
    /// against it before adding.
    /// </summary>
    public int MaxLines = 1000;
    public Font ConsoleFont;
    /// <summary>
    /// Font size as a percentage of screen height: 2 on a 1080-pixel screen gives 21.
    /// </summary>
    public float ToggleFontScaleFactor = 2;
    public ToggleButtonPositionEnum ToggleButtonPosition;

    /// <summary>
    /// Each row pairs its display text with the color it is drawn in; the list is null until Start
    /// creates it.
    /// </summary>
    private List<KeyValuePair<string, Color>> Messages;
    private Vector2 ScrollPos = Vector2.zero;
    /// <summary>
    /// Written by OnGUI from the toggle widget and read by Update; LastToggle keeps the previous
    /// Update's value so input is switched only when the state changes.
    /// </summary>
    private bool Toggle;
    /// <summary>
    /// Set by ErrorHandler and cleared once the open console has drawn its rows; while set, the
    /// toggle label is red.
    /// </summary>
    private bool UnseenError;
    private bool LastToggle;
    /// <summary>
    /// Guards TryHookInfrastructure so each handler is subscribed once.
    /// </summary>
    private bool HookedInfrastructure;
    private int ConsoleFontSize;
    private Rect ConsoleToggleRect;
    private Rect ConsoleTextRect;


    public enum ToggleButtonPositionEnum
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }


    public Console()
    {
    }

    private void Start()
    {
        // The list must exist before the handlers are subscribed, since they append to it; Start
        // runs before the first Update, which also tries to hook.
        Messages = new List<KeyValuePair<string, Color>>(MaxLines);

        TryHookInfrastructure();

        LayoutWidgets();
    }

    private void Update()
    {
        // Retried every frame because the infrastructure manager may only appear after Start.
        TryHookInfrastructure();

        // Runs only when the state changes: opening the console disables touch and mouse on every
        // UICamera found, and closing it enables them again.
        if (Toggle != LastToggle)
        {
            UICamera[] uiCameras = FindObjectsOfType(typeof(UICamera)) as UICamera[];
            foreach (UICamera uiCamera in uiCameras)
            {
                uiCamera.useTouch = !Toggle;
                uiCamera.useMouse = !Toggle;
            }
        }

        // While the console is open, the three gesture flags are set each frame so they read as
        // already used.
        if (Toggle && InputManager.Instance != null)
        {
            InputManager.Instance.UsedOneTouch = true;
            InputManager.Instance.UsedTwoTouch = true;
            InputManager.Instance.UsedDoubleTap = true;
        }

        LastToggle = Toggle;
    }

    private void OnGUI ()
    {
        // Only contentColor is put back at the end; the font and font sizes stay set on the shared
        // GUI.skin.
        Color origColor = GUI.contentColor;

        // The toggle label turns red when an error has arrived that the open console has not yet
        // shown.
        GUI.contentColor = UnseenError ? Color.red : Color.white;
        GUI.skin.font = ConsoleFont;
        GUI.skin.toggle.fontSize = ConsoleFontSize;
        GUI.skin.label.fontSize = ConsoleFontSize;

        // GUI.Toggle returns the state after this event's click, so Toggle flips here and Update
        // reacts on its next run.
        Toggle = GUI.Toggle(ConsoleToggleRect, Toggle, ConsoleToggleTitle);

        if (Toggle)
        {
            GUI.Box(ConsoleTextRect, string.Empty);
            GUI.Box(ConsoleTextRect, string.Empty);
            GUILayout.BeginArea(ConsoleTextRect);
            // The minimum and maximum sizes both equal the text area, which pins the scroll view
            // to it; rows beyond its height scroll.
            ScrollPos = GUILayout.BeginScrollView(
                ScrollPos,
                GUILayout.MinWidth(ConsoleTextRect.width),
                GUILayout.MaxWidth(ConsoleTextRect.width),
                GUILayout.MinHeight(ConsoleTextRect.height),
                GUILayout.MaxHeight(ConsoleTextRect.height)
            );

            GUILayout.BeginVertical();
            foreach (KeyValuePair<string, Color> message in Messages)
            {
                // Each row sets its own color; the original color is restored after the loop.
                GUI.contentColor = message.Value;
                GUILayout.Label(message.Key);
            }
            GUILayout.EndVertical();

            GUILayout.EndScrollView();
            GUILayout.EndArea();

            // An error counts as seen once the open console has drawn it.
            UnseenError = false;
        }

        GUI.contentColor = origColor;
    }

    public void OnScreenResized()
    {
        // Recomputes the font size and both rectangles for the new Screen dimensions.
        LayoutWidgets();
    }

    private void ErrorHandler(string condition, string callstack)
    {
        // The three oldest rows are dropped once the count exceeds MaxLines - 3. With MaxLines
        // 1000, a list of 998 drops to 995 and then grows to 996.
        int overFlow = 3;
        if (Messages.Count > this.MaxLines - overFlow)
        {
            Messages.RemoveRange(0, overFlow);
        }

        Color messageColor = Color.red;
        KeyValuePair<string, Color> messageRow =
            new KeyValuePair<string, Color>("Error!:\n" + condition + "\n" + callstack, messageColor);
        Messages.Add(messageRow);

        UnseenError = true;
        // A y far past the content height moves the scroll view to its end, so the newest row is
        // visible.
        ScrollPos = new Vector2(0, 10000);
    }

    private void MessageHandler(string message, LogType messageType)
    {
        // With an overflow of 1 the list holds at MaxLines: at 1000 rows, one is removed before
        // the new one is added.
        int overFlow = 1;
        if (Messages.Count > this.MaxLines - overFlow)
        {
            Messages.RemoveRange(0, overFlow);
        }

        Color messageColor;
        if (messageType == LogType.Log)
        {
            // Plain logs take whatever GUI.contentColor is when the event fires; warnings are
            // yellow, and every other LogType is red.
            messageColor = GUI.contentColor;
        }
        else if (messageType == LogType.Warning)
        {
            messageColor = Color.yellow;
        }
        else
        {
            messageColor = Color.red;
        }

        KeyValuePair<string, Color> messageRow = new KeyValuePair<string, Color>(message, messageColor);
        Messages.Add(messageRow);

        ScrollPos = new Vector2(0, 10000);
    }

    private void TryHookInfrastructure()
    {
        // Subscribes both handlers once, and only after InfrastructureManager.Instance is
        // non-null.
        if (HookedInfrastructure == false && Lift.Infrastructure.InfrastructureManager.Instance != null)
        {
            Lift.Infrastructure.InfrastructureManager.Instance.ApplicationEvents.InGameErrorHandler += ErrorHandler;
            Lift.Infrastructure.InfrastructureManager.Instance.ApplicationEvents.InGameLogMessage += MessageHandler;

            HookedInfrastructure = true;
        }
    }

    private void LayoutWidgets()
    {
        // Font size is a truncated percentage of screen height: a height of 1080 with a factor of
        // 2 gives 21.6, stored as 21.
        ConsoleFontSize = (int)(Screen.height * ToggleFontScaleFactor / 100);

        // Measures the toggle title in the console font at that size.
        Vector2 toggleDimensions = new GUIStyle
        {
            font = this.ConsoleFont,
            fontSize = ConsoleFontSize
        }.CalcSize(new GUIContent(ConsoleToggleTitle));

        // The toggle row is at least UnityToggleSize high and UnityToggleSize wider than the
        // label; the text area takes the rest of the screen height.
        float yToggleSpace = Mathf.Max(UnityToggleSize, toggleDimensions.y);
        float xToggleSpace = UnityToggleSize + toggleDimensions.x;
        ConsoleToggleRect = new Rect(0, 0, xToggleSpace, yToggleSpace);
        ConsoleTextRect = new Rect(0, 0, Screen.width, Screen.height - yToggleSpace);

        // Top positions push the text area below the toggle. Bottom positions leave the text area
        // at y = 0 and move the toggle to the bottom row. Any value outside the enum, such as one
        // read back from an out-of-range int, falls into TopLeft.
        switch (this.ToggleButtonPosition)
        {
            default:
            case ToggleButtonPositionEnum.TopLeft:
                ConsoleTextRect.y = yToggleSpace;
                break;
            case ToggleButtonPositionEnum.TopRight:
                ConsoleToggleRect.x = Screen.width - xToggleSpace;
                ConsoleTextRect.y = yToggleSpace;
                break;
            case ToggleButtonPositionEnum.BottomLeft:
                ConsoleToggleRect.y = Screen.height - yToggleSpace;
                break;
            case ToggleButtonPositionEnum.BottomRight:
                ConsoleToggleRect.x = Screen.width - xToggleSpace;
                ConsoleToggleRect.y = Screen.height - yToggleSpace;
                break;
        }
    }


    #region IUnitySerializable Callbacks

    /// <summary>
    /// Writes the four inspector fields in a fixed order; Unity_Deserialize reads them back in the
    /// same order and types.
    /// </summary>
    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.MaxLines);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.ConsoleFont);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.ToggleFontScaleFactor);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.ToggleButtonPosition);
    }

    public override void Unity_Deserialize()
    {
        this.MaxLines = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        // A stored object that is not a Font becomes null through the as cast.
        this.ConsoleFont = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Font;
        this.ToggleFontScaleFactor = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.ToggleButtonPosition = (ToggleButtonPositionEnum)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }

    public override void Unity_RemapPPtrs()
    {
        // Swaps the font reference for the instance mapped to it, and only when a font is set.
        if (this.ConsoleFont != null) this.ConsoleFont = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.ConsoleFont) as Font);
    }

    #endregion

    #region WinRTBridge Callbacks

    /// <summary>
    /// Passes the pointer-sized value straight to the base class.
    /// </summary>
    protected internal Console(global::System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Static accessors for ToggleFontScaleFactor on an instance passed as object; an object that
    /// is not a Console throws InvalidCastException at the cast.
    /// </summary>
    public static float GetToggleFontScaleFactor(global::System.Object instance)
    {
        return ((global::Console)instance).ToggleFontScaleFactor;
    }

    public static void SetToggleFontScaleFactor(global::System.Object instance, float value)
    {
        ((global::Console)instance).ToggleFontScaleFactor = value;
    }

    /// <summary>
    /// Each Invoke stub resolves the GC handle in instance to the Console, unpacks args slot by
    /// slot (C strings to String, an int to LogType) and calls the private method; every stub
    /// returns -1.
    /// </summary>
    public static unsafe long InvokeErrorHandler(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ErrorHandler((global::System.String)global::System.Runtime.InteropServices.PInvokeUtility.Out_CSCharStringToCString_Onetime(*(sbyte**)&args[0]), (global::System.String)global::System.Runtime.InteropServices.PInvokeUtility.Out_CSCharStringToCString_Onetime(*(sbyte**)&args[1]));
        return -1;
    }

    public static unsafe long InvokeLayoutWidgets(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).LayoutWidgets();
        return -1;
    }

    public static unsafe long InvokeMessageHandler(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).MessageHandler((global::System.String)global::System.Runtime.InteropServices.PInvokeUtility.Out_CSCharStringToCString_Onetime(*(sbyte**)&args[0]), (global::UnityEngine.LogType)(*(int*)&args[1]));
        return -1;
    }

    public static unsafe long InvokeOnGUI(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnGUI();
        return -1;
    }

    public static unsafe long InvokeOnScreenResized(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnScreenResized();
        return -1;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Start();
        return -1;
    }

    public static unsafe long InvokeTryHookInfrastructure(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).TryHookInfrastructure();
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
        return -1;
    }

    public static unsafe long InvokeUpdate(long instance, long* args)
    {
        ((global::Console)((global::System.Object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Update();
        return -1;
    }

    #endregion
}
