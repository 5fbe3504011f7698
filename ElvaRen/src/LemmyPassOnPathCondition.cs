/*
 * Sets itself true once the tracked position on the main path reaches this object's own path
 * position plus a design offset. It compares the two positions every time UpdateCondition runs,
 * reading the object's position from its required PositionOnMainPath component.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

[RequireComponent(typeof(PositionOnMainPath))]
public class LemmyPassOnPathCondition : BaseCondition {
    public LemmyPassOnPathCondition()
    {
    }

    protected internal LemmyPassOnPathCondition(System.UIntPtr dummy) : base(dummy)
    {
    }

    PositionOnMainPath posOnPath;

    /// <summary>
    /// This condition is still checked after passing by anyhow
    /// so this is just a visual/design offset
    /// </summary>
    [SerializeField]
    protected float pathPositionOffset = 0;

    float lemmyDist = 0;

    void Awake() {
        // RequireComponent ensures the component exists, so the cached reference is filled before
        // UpdateCondition first reads it.
        posOnPath = GetComponent<PositionOnMainPath>();
    }
    protected override void UpdateCondition(float deltaTime)
    {
        // Distance left before passing: with pathPosition 10, offset 2 and Lemmy at 13, the result
        // is (10 + 2) - 13 = -1, which counts as passed.
        lemmyDist = (posOnPath.pathPosition + pathPositionOffset) - Lemmy.Instance.positionOnMainPath.pathPosition;
        
        // Only ever sets true here; if the distance turns positive again, this method does not set
        // the status back to false.
        if(lemmyDist <= 0)
        {
            SetConditionStatus(true);
        }
    }

    override public void Unity_Serialize()
    {
        // Write order must match the read order in Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(pathPositionOffset);
    }

    override public void Unity_Deserialize()
    {
        resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        pathPositionOffset = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    override public void Unity_RemapPPtrs()
    {        
    }
}
