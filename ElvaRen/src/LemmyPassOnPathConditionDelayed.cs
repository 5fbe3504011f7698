/*
 * Like the plain path-pass condition, but passing only starts a timer, and the status goes true
 * once the accumulated time reaches activationDelay. UpdateCondition both detects the pass and
 * advances the timer on every call. The pass flag and timer are not part of the serialized state;
 * only the inherited value, the offset and the delay are stored.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

[RequireComponent(typeof(PositionOnMainPath))]
public class LemmyPassOnPathConditionDelayed : BaseCondition {
    public LemmyPassOnPathConditionDelayed()
    {
    }

    protected internal LemmyPassOnPathConditionDelayed(System.UIntPtr dummy) : base(dummy)
    {
    }


    PositionOnMainPath posOnPath;

    /// <summary>
    /// This condition is still checked after passing by anyhow
    /// so this is just a visual/design offset
    /// </summary>
    [SerializeField]
    protected float pathPositionOffset = 0;

    /// <summary>
    /// Once triggered, there is a delay until the condition is active
    /// </summary>
    [SerializeField]
    protected float activationDelay = 0;

    // -- internal variables --

    float lemmyDist = 0;
    /// <summary>
    /// Latches once set; nothing in this class clears it, so the timer keeps running even if the
    /// distance becomes positive again.
    /// </summary>
    bool hasTriggered = false;
    /// <summary>
    /// Sum of deltaTime values since the first call that saw the pass, including that call's own
    /// deltaTime.
    /// </summary>
    float timeAfterTrigger = 0;

    void Awake() {
        posOnPath = GetComponent<PositionOnMainPath>();
    }

    protected override void UpdateCondition(float deltaTime)
    {
        lemmyDist = (posOnPath.pathPosition + pathPositionOffset) - Lemmy.Instance.positionOnMainPath.pathPosition;

        if (lemmyDist <= 0)
        {
            hasTriggered = true;
        }

        if (hasTriggered)
        {
            // Example: activationDelay 0.5 with 0.2 per call gives 0.2, 0.4, then 0.6, so the
            // status goes true on the third call; with a delay of 0 it goes true on the same call
            // that detects the pass.
            timeAfterTrigger += deltaTime;
            if (timeAfterTrigger >= activationDelay)
            {
                SetConditionStatus(true);
            }
        }
    }

    override public void Unity_Serialize()
    {
        // Three values in a fixed order, read back in the same order by Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(pathPositionOffset);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);
    }

    override public void Unity_Deserialize()
    {
        resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        pathPositionOffset = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    override public void Unity_RemapPPtrs()
    {
    }
}
