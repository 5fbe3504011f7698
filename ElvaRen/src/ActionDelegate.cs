/*
 * Runs a callback supplied from code whenever the action is reset, on top of the activation and
 * reset logic it inherits. DoOnReset runs the base step first and then onReset, so the callback
 * fires only when an activated action is reset. The serialization methods write and read exactly
 * the fields the base class writes, in the same order. onReset itself is never stored, so it must
 * be assigned in code after loading.
 */
using System;
using UnityEngine;

public class ActionDelegate : BaseAction {

    /// <summary>
    /// Assigned from code; if it is left null, a reset does nothing beyond the base step.
    /// </summary>
    public Action onReset;


    protected override void DoOnReset()
    {
        base.DoOnReset();
        // This runs while isActivated is still true, because the base Reset clears the flag only
        // after DoOnReset returns.
        if (onReset != null) onReset();
    }

    /* Unity Serialization doesn't do inheritance well so I've had to implement it for subclasses as well */
    public override void Unity_Serialize()
    {
        // A null list is written as a count of zero, so it reads back as an empty list rather than
        // null.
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
    }

    public override void Unity_Deserialize()
    {
        // Reads in the exact order Unity_Serialize writes, so any change to one side must be made
        // to the other.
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
    }
}
