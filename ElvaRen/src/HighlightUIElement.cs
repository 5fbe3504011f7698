/*
 * Shows, animates and plays audio for a UI highlight, driven by a shared key object rather than by
 * direct references to each element. A static dictionary maps each key to the enabled elements
 * registered under it. OnEnable adds an element under _highlightReference, OnDisable removes it,
 * and UpdateHighlightReference moves it to a new key. The static StartHighlight and StopHighlight
 * reach every element listed for a key, and Update ends a timed highlight once its duration has
 * passed. The serialization methods write and read the references and both audio triggers in a
 * fixed order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;
using WinRTBridge;

public class HighlightUIElement : MonoBehaviour, IUnitySerializable {

    [SerializeField] protected RealTimeAnimation	_highlightAnimation;
    [SerializeField] protected Object				_highlightReference;
    
    public FabricAudioEventTrigger StartHighlightAudio;
    public FabricAudioEventTrigger StopHighlightAudio;

    private bool _isHighlighted;
    public bool IsHighlighted { get { return _isHighlighted; } }
    
    float _highlightTime;
    /// <summary>
    /// -1 means no time limit; Update compares against exactly -1.
    /// </summary>
    float _highlightDuration = -1;
    public float HighlightDuration { get { return _highlightDuration; } }

    [SerializeField] protected GameObject _highlightObject;

    /// <summary>
    /// Shared by every instance: maps a key object to the elements currently enabled under it. Keys
    /// are never removed, so a key whose elements are all disabled maps to an empty list.
    /// </summary>
    private static readonly Dictionary<Object, List<HighlightUIElement>> _highlightsDict = new Dictionary<Object, List<HighlightUIElement>>();

    public HighlightUIElement() {
    }

    public void UpdateHighlightReference(UnityEngine.Object newReference)
    {
        // A null reference is ignored, and the element stays registered under its old key.
        if(newReference == null)
        {
            return;
        }
        
        // Remove from old reference if needed
        if(_highlightReference != null && _highlightsDict.ContainsKey(_highlightReference))
            _highlightsDict[_highlightReference].Remove(this);
        
        // If the object is inactive, the element is not registered now; OnEnable adds it under the
        // new key once the object is enabled.
        _highlightReference = newReference;
        
        // Re-add for new reference
        if(gameObject.activeInHierarchy)
            OnEnable();
    }

    void OnEnable()
    {
        // Ignore cases where we don't have a reference
        if(_highlightReference == null)
        {
            return;
        }
        
        // Add ourself to the dictionary
        if(!_highlightsDict.ContainsKey(_highlightReference))
            _highlightsDict.Add(_highlightReference, new List<HighlightUIElement>());
        
        // Calling this again while the element is already listed under the same key adds a second
        // entry. UpdateHighlightReference avoids that by removing the old entry first.
        _highlightsDict[_highlightReference].Add(this);
    }
    void OnDisable()
    {
        // Ignore cases where we don't have a reference
        if(_highlightReference != null && _highlightsDict.ContainsKey(_highlightReference))
            _highlightsDict[_highlightReference].Remove(this);
    }

    public static void StartHighlight(UnityEngine.Object reference, float duration = -1)
    {
        // reference must not be null, because Dictionary.ContainsKey throws on a null key. A key
        // that was never registered logs an error; a registered key with an empty list does
        // nothing.
        if (_highlightsDict.ContainsKey(reference))
        {
            for (int i = 0; i < _highlightsDict[reference].Count; ++i)
            {
                // Every listed element gets the same duration; -1 leaves it running until it is
                // stopped.
                _highlightsDict[reference][i].StartHighlight(duration);
            }
        }
        else
        {
            Log.Error("Missing ui highlight ref: " + reference.ToString(), reference);
        }
    }

    public static void StopHighlight(UnityEngine.Object reference)
    {
        // Uses the same lookup and error path as the static StartHighlight.
        if (_highlightsDict.ContainsKey(reference))
        {
            for (int i = 0; i < _highlightsDict[reference].Count; ++i)
            {
                _highlightsDict[reference][i].StopHighlight();
            }
        }
        else
        {
            Log.Error("Missing ui highlight ref: " + reference.ToString(), reference);
        }
    }
    
    
    void Update()
    {
        if (_isHighlighted)
        {
            // Time is accumulated with TimeUtils.deltaTimeIgnoreTimescale. Example: duration 2
            // stops on the first Update where the total reaches 2. Duration 0, or any negative
            // value other than -1, stops on the next Update.
            _highlightTime += TimeUtils.deltaTimeIgnoreTimescale;
            if (_highlightDuration != -1 && _highlightTime >= _highlightDuration)
            {
                StopHighlight();
            }
        }
    }

    public void StartHighlight(float duration)
    {
        _isHighlighted = true;
        // Calling this while already highlighted restarts the timer and replaces the duration.
        _highlightTime = 0;
        _highlightDuration = duration;
        
        // Assumes StartHighlightAudio is set; both serialization methods create one when it is
        // null.
        StartHighlightAudio.PostEvent();
        
        // _highlightObject is optional. A missing animation is logged on every call.
        if (_highlightObject != null)
        {
            _highlightObject.SetActive(true);
        }
        
        if (_highlightAnimation != null)
        {
            _highlightAnimation.PlayClip();
        }
        else
        {
            Log.Error("Missing highlight animation: " + name, this);
        }
    }

    public void StopHighlight()
    {
        // Does not reset _highlightTime; StartHighlight does that.
        _isHighlighted = false;
        StopHighlightAudio.PostEvent();

        if (_highlightObject != null)
        {
            _highlightObject.SetActive(false);
        }
        
        if (_highlightAnimation != null)
        {
            _highlightAnimation.Stop();
        }
        else
        {
            Log.Error("Missing highlight animation: " + name, this);
        }
    }

    public override void Unity_Serialize() {
        SerializedStateWriter.Instance.WriteUnityEngineObject(this._highlightAnimation);
        SerializedStateWriter.Instance.WriteUnityEngineObject(this._highlightReference);
        SerializedStateWriter.Instance.WriteUnityEngineObject(this._highlightObject);
        // A null trigger is replaced by an empty one before writing. This way the stream always
        // holds both triggers, and Unity_Deserialize can read them in the same order.
        if ((object) this.StartHighlightAudio == null) {
            this.StartHighlightAudio = new FabricAudioEventTrigger(null);
        }
        this.StartHighlightAudio.Unity_Serialize();
        if ((object) this.StopHighlightAudio == null) {
            this.StopHighlightAudio = new FabricAudioEventTrigger(null);
        }
        this.StopHighlightAudio.Unity_Serialize();
    }
    
    public override void Unity_Deserialize() {
        this._highlightAnimation = SerializedStateReader.Instance.ReadUnityEngineObject() as RealTimeAnimation;
        this._highlightReference = SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Object;
        this._highlightObject = SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
        // The nested triggers deserialize in place, so one is created first if it is missing.
        if ((object) this.StartHighlightAudio == null) {
            this.StartHighlightAudio = new FabricAudioEventTrigger(null);
        }
        this.StartHighlightAudio.Unity_Deserialize();
        if ((object) this.StopHighlightAudio == null) {
            this.StopHighlightAudio = new FabricAudioEventTrigger(null);
        }
        this.StopHighlightAudio.Unity_Deserialize();
    }
    
    public override void Unity_RemapPPtrs() {
        // Each object reference is swapped for its remapped instance; the audio triggers remap
        // their own references.
        if ((object) this._highlightAnimation != null) {
            this._highlightAnimation = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._highlightAnimation) as RealTimeAnimation;
        }
        if ((object) this._highlightReference != null) {
            this._highlightReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._highlightReference) as UnityEngine.Object;
        }
        if ((object) this._highlightObject != null) {
            this._highlightObject = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._highlightObject) as UnityEngine.GameObject;
        }
        if (this.StartHighlightAudio != null) {
            this.StartHighlightAudio.Unity_RemapPPtrs();
        }
        if (this.StopHighlightAudio != null) {
            this.StopHighlightAudio.Unity_RemapPPtrs();
        }
    }

    protected internal HighlightUIElement(System.UIntPtr dummy) : base(dummy) {
    }

    /// <summary>
    /// The property value is returned to the caller as a GC handle made by ObjectToGCHandle.
    /// </summary>
    public static unsafe long NativeGetHighlightDuration(long instance, long* args) {
        return GCHandledObjects.ObjectToGCHandle(((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).HighlightDuration);
    }

    public static unsafe long NativeGetIsHighlighted(long instance, long* args) {
        return GCHandledObjects.ObjectToGCHandle(((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).IsHighlighted);
    }

    /// <summary>
    /// Each Native* method resolves the instance handle with GCHandleToObject, calls one method and
    /// returns -1L.
    /// </summary>
    public static unsafe long NativeOnDisable(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).OnDisable();
        return -1L;
    }

    public static unsafe long NativeOnEnable(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).OnEnable();
        return -1L;
    }

    public static unsafe long NativeStartHighlightByReference(long instance, long* args) {
        // args[0] holds a handle to the key object, and the next slot holds the duration, read as
        // a float. instance is not used because the target method is static.
        StartHighlight((Object) GCHandledObjects.GCHandleToObject(args[0]), *(float*)(args + 1));
        return -1L;
    }

    public static unsafe long NativeStartHighlight(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).StartHighlight(*(float*)args);
        return -1L;
    }

    public static unsafe long NativeStopHighlightByReference(long instance, long* args) {
        StopHighlight((Object) GCHandledObjects.GCHandleToObject(args[0]));
        return -1L;
    }

    public static unsafe long NativeStopHighlight(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).StopHighlight();
        return -1L;
    }

    public static unsafe long NativeDeserialize(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long NativeRemapPPtrs(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long NativeSerialize(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long NativeUpdate(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }

    public static unsafe long NativeUpdateHighlightReference(long instance, long* args) {
        ((HighlightUIElement) GCHandledObjects.GCHandleToObject(instance)).UpdateHighlightReference((Object) GCHandledObjects.GCHandleToObject(args[0]));
        return -1L;
    }
}
