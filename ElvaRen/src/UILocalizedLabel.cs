/*
 * Keeps a label's text in step with a localized string: the text is refreshed on Awake, on
 * OnEnable, when a NewLanguageLoaded message arrives through MessageSystem, and when the format
 * arguments change. UpdateLabel is the shared refresh path; it applies the localized font and its
 * texture, then writes the localized text, run through string.Format when format arguments are
 * set. Unity_Serialize and Unity_Deserialize stream the inherited widget and label fields followed
 * by the localized string and font in one fixed order, and Unity_RemapPPtrs swaps stored object
 * references for their replacements. The static Invoke, Get and Set methods resolve a handle to
 * the label and call the matching member.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class UILocalizedLabel : UILabel, IUnitySerializable
{
    /// <summary>
    /// Backing store for LocalizedString and ElementID; stays null until a setter or
    /// Unity_Deserialize creates or assigns it.
    /// </summary>
    [SerializeField]
    protected LocalizedString localizedString;

    /// <summary>
    /// Optional localized font; when set, UpdateLabel copies its Font into trueTypeFont and its
    /// texture into the current material.
    /// </summary>
    public LocalizedFont Font;
    /// <summary>
    /// Arguments for string.Format set by SetFormatStrings; null or empty means the localized text
    /// is shown unformatted.
    /// </summary>
    private object[] _formatStrings;

    public UILocalizedLabel()
    {
    }

    protected internal UILocalizedLabel(UIntPtr dummy) : base(dummy)
    {
    }

    public LocalizedString LocalizedString
    {
        get
        {
            return localizedString;
        }

        // Shows the new raw Text at once, without the stored format arguments, which return on the
        // next UpdateLabel; assigning null throws when Text is read.
        set
        {
            localizedString = value;
            text = localizedString.Text;
        }
    }

    public int ElementID
    {
        get
        {
            return localizedString.ElementID;
        }

        // Creates a LocalizedString on first use so an ID can be set on a label that has none; the
        // text then refreshes the same way as the LocalizedString setter.
        set
        {
            if (localizedString == null)
            {
                localizedString = new LocalizedString();
            }
            localizedString.ElementID = value;
            text = localizedString.Text;
        }
    }

    /// <summary>
    /// Refreshes once before subscribing, so the label shows localized text even if no language
    /// change is ever announced; each later NewLanguageLoaded message calls UpdateLabel again.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        UpdateLabel();
        MessageSystem.Register<LocalizationMessages.NewLanguageLoaded>(NewLanguageLoaded, this);
    }

    /// <summary>
    /// UpdateLabel runs before base.OnEnable so the base enable logic works with the current
    /// localized text.
    /// </summary>
    protected override void OnEnable()
    {
        UpdateLabel();
        base.OnEnable();
    }

    /// <summary>
    /// The message content is not used; any newly loaded language triggers a full refresh.
    /// </summary>
    private void NewLanguageLoaded(LocalizationMessages.NewLanguageLoaded message)
    {

        UpdateLabel();
    }

    private void UpdateLabel()
    {
        // Both font steps are skipped when Font is null, leaving the inherited font and material
        // as they are.
        if (Font != null)
        {
            trueTypeFont = Font.Font;
        }
        // When the label's material is a different object from the font's material, the font
        // texture is copied into its _MainTex slot; when they are the same object no copy is made.
        if (Font != null && material != Font.Font.material)
        {
            material.SetTexture("_MainTex", Font.Font.material.mainTexture);
        }

        if (localizedString != null)
        {
            // Example: Text "Score {0}" after SetFormatStrings(120) gives "Score 120"; a
            // placeholder such as {1} with only one argument makes string.Format throw
            // FormatException.
            if (_formatStrings != null && _formatStrings.Length > 0)
            {
                text = string.Format(localizedString.Text, _formatStrings);
            }
            else
            {
                text = localizedString.Text;
            }
        }
    }

    /// <summary>
    /// Stores the arguments and refreshes at once; a call with no arguments passes an empty array,
    /// which restores the unformatted text. An array passed directly is kept by reference, so later
    /// changes to it show on the next refresh.
    /// </summary>
    public void SetFormatStrings(params object[] strings)
    {
        _formatStrings = strings;
        UpdateLabel();
    }

    /// <summary>
    /// Writes a fixed sequence: the four anchors, the widget fields, the label fields, then
    /// localizedString and Font. Unity_Deserialize reads the same sequence, so adding, removing or
    /// reordering a write without the matching read shifts every later value.
    /// </summary>
    public override void Unity_Serialize()
    {
        // Null anchors are replaced with defaults before writing, so the stream always holds all
        // four; serializing can therefore change the object's own fields.
        if (leftAnchor == null)
        {
            leftAnchor = new UIRect.AnchorPoint();
        }
        leftAnchor.Unity_Serialize();
        if (rightAnchor == null)
        {
            rightAnchor = new UIRect.AnchorPoint();
        }
        rightAnchor.Unity_Serialize();
        if (bottomAnchor == null)
        {
            bottomAnchor = new UIRect.AnchorPoint();
        }
        bottomAnchor.Unity_Serialize();
        if (topAnchor == null)
        {
            topAnchor = new UIRect.AnchorPoint();
        }
        topAnchor.Unity_Serialize();

        mColor.Unity_Serialize();
        // Align follows this colour and each later bool or nested struct; the reader aligns at the
        // same points, and an Align missing on either side misreads everything after it.
        SerializedStateWriter.Instance.Align();
        // Enum fields are written as their int values, so stored numbers depend on each enum's
        // member order.
        SerializedStateWriter.Instance.WriteInt32((int)mPivot);
        SerializedStateWriter.Instance.WriteInt32(mWidth);
        SerializedStateWriter.Instance.WriteInt32(mHeight);
        SerializedStateWriter.Instance.WriteInt32(mDepth);
        SerializedStateWriter.Instance.WriteBoolean(autoResizeBoxCollider);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(hideIfOffScreen);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32((int)keepAspectRatio);
        SerializedStateWriter.Instance.WriteSingle(aspectRatio);
        SerializedStateWriter.Instance.WriteInt32((int)keepCrispWhenShrunk);
        // These Font, UIFont and Material references are the same three fields that
        // Unity_RemapPPtrs later replaces.
        SerializedStateWriter.Instance.WriteUnityEngineObject(mTrueTypeFont);
        SerializedStateWriter.Instance.WriteUnityEngineObject(mFont);
        SerializedStateWriter.Instance.WriteString(mText);
        SerializedStateWriter.Instance.WriteInt32(mFontSize);
        SerializedStateWriter.Instance.WriteInt32((int)mFontStyle);
        SerializedStateWriter.Instance.WriteBoolean(mEncoding);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32(mMaxLineCount);
        SerializedStateWriter.Instance.WriteInt32((int)mEffectStyle);
        mEffectColor.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32((int)mSymbols);
        mEffectDistance.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32((int)mOverflow);
        SerializedStateWriter.Instance.WriteUnityEngineObject(mMaterial);
        SerializedStateWriter.Instance.WriteBoolean(mApplyGradient);
        SerializedStateWriter.Instance.Align();
        mGradientTop.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        mGradientBottom.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32(mSpacingX);
        SerializedStateWriter.Instance.WriteInt32(mSpacingY);
        SerializedStateWriter.Instance.WriteBoolean(mShrinkToFit);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32(mMaxLineWidth);
        SerializedStateWriter.Instance.WriteInt32(mMaxLineHeight);
        SerializedStateWriter.Instance.WriteSingle(mLineWidth);
        SerializedStateWriter.Instance.WriteBoolean(mMultiline);
        SerializedStateWriter.Instance.Align();
        // localizedString and Font are created if missing so their data is always present,
        // matching the unconditional reads at the end of Unity_Deserialize.
        if (localizedString == null)
        {
            localizedString = new LocalizedString();
        }
        localizedString.Unity_Serialize();
        if (Font == null)
        {
            Font = new LocalizedFont();
        }
        Font.Unity_Serialize();
    }

    /// <summary>
    /// Reads the exact sequence written by Unity_Serialize; missing nested objects are created
    /// first so each can fill itself from the stream.
    /// </summary>
    public override void Unity_Deserialize()
    {
        if (leftAnchor == null)
        {
            leftAnchor = new UIRect.AnchorPoint();
        }
        leftAnchor.Unity_Deserialize();
        if (rightAnchor == null)
        {
            rightAnchor = new UIRect.AnchorPoint();
        }
        rightAnchor.Unity_Deserialize();
        if (bottomAnchor == null)
        {
            bottomAnchor = new UIRect.AnchorPoint();
        }
        bottomAnchor.Unity_Deserialize();
        if (topAnchor == null)
        {
            topAnchor = new UIRect.AnchorPoint();
        }
        topAnchor.Unity_Deserialize();

        mColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        mPivot = ((UIWidget.Pivot)(SerializedStateReader.Instance.ReadInt32()));
        mWidth = SerializedStateReader.Instance.ReadInt32();
        mHeight = SerializedStateReader.Instance.ReadInt32();
        mDepth = SerializedStateReader.Instance.ReadInt32();
        autoResizeBoxCollider = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        hideIfOffScreen = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        keepAspectRatio = ((UIWidget.AspectRatioSource)(SerializedStateReader.Instance.ReadInt32()));
        aspectRatio = SerializedStateReader.Instance.ReadSingle();
        keepCrispWhenShrunk = ((UILabel.Crispness)(SerializedStateReader.Instance.ReadInt32()));
        // Each as cast leaves the field null when the stored object is not of the expected type.
        mTrueTypeFont = SerializedStateReader.Instance.ReadUnityEngineObject() as Font;
        mFont = SerializedStateReader.Instance.ReadUnityEngineObject() as UIFont;
        // mText is restored as stored; the localized text replaces it only when UpdateLabel next
        // runs, such as on Awake or OnEnable.
        mText = SerializedStateReader.Instance.ReadString() as string;
        mFontSize = SerializedStateReader.Instance.ReadInt32();
        mFontStyle = ((FontStyle)(SerializedStateReader.Instance.ReadInt32()));
        mEncoding = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        mMaxLineCount = SerializedStateReader.Instance.ReadInt32();
        mEffectStyle = ((UILabel.Effect)(SerializedStateReader.Instance.ReadInt32()));
        mEffectColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        mSymbols = ((NGUIText.SymbolStyle)(SerializedStateReader.Instance.ReadInt32()));
        mEffectDistance.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        mOverflow = ((UILabel.Overflow)(SerializedStateReader.Instance.ReadInt32()));
        mMaterial = SerializedStateReader.Instance.ReadUnityEngineObject() as Material;
        mApplyGradient = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        mGradientTop.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        mGradientBottom.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        mSpacingX = SerializedStateReader.Instance.ReadInt32();
        mSpacingY = SerializedStateReader.Instance.ReadInt32();
        mShrinkToFit = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        mMaxLineWidth = SerializedStateReader.Instance.ReadInt32();
        mMaxLineHeight = SerializedStateReader.Instance.ReadInt32();
        mLineWidth = SerializedStateReader.Instance.ReadSingle();
        mMultiline = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        if (localizedString == null)
        {
            localizedString = new LocalizedString();
        }
        localizedString.Unity_Deserialize();
        if (Font == null)
        {
            Font = new LocalizedFont();
        }
        Font.Unity_Deserialize();
    }

    /// <summary>
    /// Nested objects forward the call to their own references, while the three direct object
    /// fields are each replaced with what the remapper returns.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (leftAnchor != null)
        {
            leftAnchor.Unity_RemapPPtrs();
        }
        if (rightAnchor != null)
        {
            rightAnchor.Unity_RemapPPtrs();
        }
        if (bottomAnchor != null)
        {
            bottomAnchor.Unity_RemapPPtrs();
        }
        if (topAnchor != null)
        {
            topAnchor.Unity_RemapPPtrs();
        }

        // ReferenceEquals tests the managed reference itself, bypassing UnityEngine.Object's
        // overloaded equality that treats destroyed objects as null, so such a field is still
        // remapped.
        if (!ReferenceEquals(mTrueTypeFont, null))
        {
            mTrueTypeFont = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(mTrueTypeFont) as Font;
        }
        if (!ReferenceEquals(mFont, null))
        {
            mFont = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(mFont) as UIFont;
        }
        if (!ReferenceEquals(mMaterial, null))
        {
            mMaterial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(mMaterial) as Material;
        }
        if (localizedString != null)
        {
            localizedString.Unity_RemapPPtrs();
        }
        if (Font != null)
        {
            Font.Unity_RemapPPtrs();
        }
    }

    public static unsafe long InvokeAwake(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1L;
    }

    /// <summary>
    /// Boxes the int ElementID and returns a handle to that object, not the number itself.
    /// </summary>
    public static unsafe long GetElementID(long instance, long* args)
    {
        UILocalizedLabel label = (UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(label.ElementID);
    }

    public static unsafe long GetLocalizedString(long instance, long* args)
    {
        UILocalizedLabel label = (UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance);
        return GCHandledObjects.ObjectToGCHandle(label.LocalizedString);
    }

    public static unsafe long InvokeNewLanguageLoaded(long instance, long* args)
    {
        UILocalizedLabel label = (UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance);
        // *args holds a handle that is resolved to the message object before the call.
        label.NewLanguageLoaded((LocalizationMessages.NewLanguageLoaded)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeOnEnable(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).OnEnable();
        return -1L;
    }

    public static unsafe long SetElementID(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).ElementID = *(int*)args;
        return -1L;
    }

    public static unsafe long SetLocalizedString(long instance, long* args)
    {
        UILocalizedLabel label = (UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance);
        label.LocalizedString = (LocalizedString)GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long InvokeSetFormatStrings(long instance, long* args)
    {
        UILocalizedLabel label = (UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance);
        // *args is a handle to an object array, resolved through GCHandleToPinnedArrayObject; a
        // zero-length array leaves the text unformatted.
        label.SetFormatStrings((object[])GCHandledObjects.GCHandleToPinnedArrayObject(*args));
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long InvokeUpdateLabel(long instance, long* args)
    {
        ((UILocalizedLabel)GCHandledObjects.GCHandleToObject(instance)).UpdateLabel();
        return -1L;
    }
}
