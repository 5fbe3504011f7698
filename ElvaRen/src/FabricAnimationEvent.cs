/*
 * Posts Fabric audio events at set points of animation clips by checking, each frame, how far
 * through its clip every configured entry's AnimationState has played. Initialize maps each entry
 * to its AnimationState once, guarded by a flag, and is called from both Start and Update. Update
 * then compares the played percentage with the entry's eventTime and with the previous frame's
 * percentage. Serialization writes the entry count and then hands each entry's fields to the entry
 * itself.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;
using UnityEngine.Serialization;
using WinRTBridge;

[RequireComponent(typeof(Animation))]
public class FabricAnimationEvent : MonoBehaviour, IUnitySerializable
{
    protected Animation animation;
    public FabricAnimationEventEntry[] audioEvents;
    private AnimationState[] animationStates;
    private bool _isInitialized;

    private void Awake()
    {
        // Cached once; RequireComponent(Animation) means an Animation is expected on this object.
        animation = base.animation;
    }

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        // Start and Update both call this, so the flag limits the lookup to a single pass;
        // animationStates is indexed in step with audioEvents.
        if (_isInitialized) {
            return;
        }
        _isInitialized = true;
        animationStates = new AnimationState[audioEvents.Length];
        for (int i = 0; i < audioEvents.Length; i++)
        {
            FabricAnimationEventEntry t = audioEvents[i];
            // States are looked up by clip name, and a null slot is skipped by Update.
            animationStates[i] = animation[t.clip.name];
        }
    }

    private void Update()
    {
        Initialize();
        for (int t = 0; t < audioEvents.Length; t++)
        {
            if (animationStates[t] == null)
            {
                continue;
            }
            AnimationState currentState = animationStates[t];
            FabricAnimationEventEntry currentEventEntry = audioEvents[t];

            // Progress as a percentage, e.g. time 1.5 of length 3 gives 0.5, then 50 after
            // scaling.
            float currentPercentage = (currentState.time) / (currentState.length);
            currentPercentage *= 100.0f;

            // Progress went backwards, as on a rewind or restart, so the marker resets to 0 and an
            // event earlier in the clip can fire again.
            if (currentEventEntry.lastPlayback > currentPercentage)
            {
                currentEventEntry.lastPlayback = 0;
            }

            // regular, forward playback
            if (currentPercentage >= currentEventEntry.eventTime && currentEventEntry.eventTime >= currentEventEntry.lastPlayback && currentEventEntry.eventTime < currentPercentage)
            {
                // Fires when eventTime lies in [lastPlayback, current). E.g. eventTime 40, last
                // frame 30, now 50 posts once; on the next frame lastPlayback is 50, so 40 no
                // longer qualifies.
                currentEventEntry.audioEvent.PostEvent();
            }

            // Stored for the next frame's firing window and rewind check.
            currentEventEntry.lastPlayback = currentPercentage;
        }
    }

    public override void Unity_Serialize()
    {
        // A null array is written as count 0 and comes back as an empty array.
        if (audioEvents == null)
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(audioEvents.Length);
            for (int i = 0; i < audioEvents.Length; i++)
            {
                FabricAnimationEventEntry item;
                if (audioEvents[i] == null)
                {
                    // A null entry is written as a default entry, so the number of entries written
                    // matches the count.
                    item = new FabricAnimationEventEntry();
                }
                else
                {
                    item = audioEvents[i];
                }
                item.Unity_Serialize();
            }
        }
    }

    public override void Unity_Deserialize()
    {
        int length = SerializedStateReader.Instance.ReadInt32();
        this.audioEvents = new FabricAnimationEventEntry[length];
        for (int i = 0; i < length; i++)
        {
            // Every slot gets a fresh entry, so the array holds no nulls after deserializing.
            this.audioEvents[i] = new FabricAnimationEventEntry();
            this.audioEvents[i].Unity_Deserialize();
        }
    }

    public override void Unity_RemapPPtrs()
    {
        if (this.audioEvents != null)
        {
            for (int i = 0; i < this.audioEvents.Length; i++)
            {
                if (this.audioEvents[i] != null)
                {
                    this.audioEvents[i].Unity_RemapPPtrs();
                }
            }
        }
    }

    protected internal FabricAnimationEvent(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Each Dispatch method turns the instance handle back into the component, calls one method,
    /// ignores args and returns -1.
    /// </summary>
    public static unsafe long DispatchAwake(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1L;
    }

    public static unsafe long DispatchInitialize(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Initialize();
        return -1L;
    }

    public static unsafe long DispatchStart(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long DispatchUnityDeserialize(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long DispatchUnityRemapPPtrs(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long DispatchUnitySerialize(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long DispatchUpdate(long instance, long* args)
    {
        ((FabricAnimationEvent)GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }
}
