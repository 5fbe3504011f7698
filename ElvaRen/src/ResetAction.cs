/*
 * Resets a set of other actions when this one activates, so one trigger can return others to their
 * unactivated state. DoOnActivate calls Reset on each entry of actions, which only affects entries
 * that are activated at that moment. Serialization writes the same block as BaseAction, then the
 * actions array as a count followed by references. Unity_Deserialize reads them back in that
 * order, so both sides must change together.
 */
using System;
using UnityEngine;

public class ResetAction : BaseAction {

    /// <summary>
    /// These are the targets for Reset. If reactivationTime is above zero, they are reset again on
    /// each reactivation.
    /// </summary>
    public BaseAction[] actions;

    protected override void DoOnActivate() {
        base.DoOnActivate();

        // An activated target runs its DoOnReset and leaves the shared registry; targets that are
        // not activated are left as they are.
        for (int i = 0; i < actions.Length; i++) {
            actions[i].Reset();
        }
    }

    /* Unity Serialization doesn't do inheritance well so I've had to implement it for subclasses as well */
    public override void Unity_Serialize()
    {
        // The base fields come first, in the same order BaseAction writes them.
        if (conditions == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(conditions.Count);

            for (int i = 0; i < conditions.Count; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
            }
        }
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)logic);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(activationDelay);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(reactivationTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(addAllConditions);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.resetOnRespawn);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

        // A null array is written as a count of zero and reads back as an empty array.
        if (actions == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(actions.Length);

            for (int i = 0; i < actions.Length; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(actions[i]);
            }
        }
    }

    public override void Unity_Deserialize()
    {
        // Mirrors the write order: the base block first, then the actions.
        int conditionCount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.conditions = new System.Collections.Generic.List<BaseCondition>(conditionCount);
        for (int i = 0; i < conditionCount; i++)
        {
            this.conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
        }
        this.logic = (ActivatorBool)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();

        // Read after the base block's final padding, matching where Unity_Serialize writes the
        // count.
        int actionCount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.actions = new BaseAction[actionCount];
        for (int i = 0; i < actionCount; i++)
        {
            // A referenced object that is not a BaseAction becomes null here.
            this.actions[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseAction;
        }
    }

    public override void Unity_RemapPPtrs()
    {
        if (this.conditions != null)
        {
            for (int i = 0; i < this.conditions.Count; i++)
            {
                this.conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.conditions[i]) as BaseCondition;
            }
        }
        // Target actions are remapped the same way as conditions, so both lists of references
        // follow replaced instances.
        if (this.actions != null)
        {
            for (int i = 0; i < this.actions.Length; i++)
            {
                this.actions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.actions[i]) as BaseAction;
            }
        }
    }
}
