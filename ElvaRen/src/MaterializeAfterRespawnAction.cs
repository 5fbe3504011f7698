using System;
using System.Collections.Generic;
#if !(UNITY_3_5 || UNITY_3_4 || UNITY_3_3)
using Hashtable = System.Collections.Generic.Dictionary<object,object>;
#endif

using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Framework;

public class MaterializeAfterRespawnAction : BaseAction, UnityEngine.IUnitySerializable
{
    public MaterializeAfterRespawnAction()
    {
    }
    protected override void DoOnActivate()
    {
        base.DoOnActivate();
        MessageSystem.Send(new MaterializeAfterRespawn(), null);
    }
    public override void Unity_Serialize()
    {
        if (conditions == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0); // NULL Array Length
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(conditions.Count); // NON-NULL Array Length
            for (int i = 0; (i < conditions.Count); i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
            }
        }
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.logic);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.activationDelay);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.reactivationTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.addAllConditions);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.resetOnRespawn);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        {
            int length_conditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
            this.conditions = new System.Collections.Generic.List<BaseCondition>(length_conditions);
            for (int i = 0; (i < length_conditions); i++)
            {
                this.conditions.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
            }
        }
        this.logic = ((BaseAction.ActivatorBool)(UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()));
        this.activationDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.reactivationTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.addAllConditions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.resetOnRespawn = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
        if(conditions != null)
        {
            for (int i = 0; (i < conditions.Count); i++)
            {
                conditions[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(conditions[i]) as BaseCondition;
            }
        }
    }
    protected internal MaterializeAfterRespawnAction(UIntPtr dummy) : base(dummy)
    {
    }
    public static unsafe long InvokeDoOnActivate(long instance, long* args)
    {
        ((MaterializeAfterRespawnAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DoOnActivate();
        return -1;
    }
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((MaterializeAfterRespawnAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
        return -1;
    }
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((MaterializeAfterRespawnAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((MaterializeAfterRespawnAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
        return -1;
    }
}
