using UnityEngine;

using System;
using System.Collections.Generic;
#if !(UNITY_3_5 || UNITY_3_4 || UNITY_3_3)
using Hashtable = System.Collections.Generic.Dictionary<object,object>;
#endif


public class MoveToRelativePositionAction : BaseAction, UnityEngine.IUnitySerializable
{
    public Transform objectToMove;
    public Vector3 relativeEndPosition;
    public float timeToMove = 1.0f;	

    private Vector3 startPOS;
    private Vector3 endPOS;
    private bool move;
    private float moveTime;
    private float startTime;						

    public MoveToRelativePositionAction()
    {
    }
    protected override void Start()
    {
        base.Start();
        startPOS = objectToMove.localPosition;
        endPOS = objectToMove.localPosition + relativeEndPosition;
    }
	
    protected override void DoOnActivate()
    {
        base.DoOnActivate();
        startTime = Time.time;	
        move = true;					
    }
    
    protected override void UpdateAction(float deltaTime)
    {
        if(move)
        {
            moveTime = (Time.time - startTime) / timeToMove;
            objectToMove.localPosition = Vector3.Lerp(startPOS,endPOS,moveTime);
            if(moveTime >= 1)
            {
                move = false;
            }			
        }		
    }
    public override void Unity_Serialize()
    {
        if(conditions == null)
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
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(objectToMove);
        relativeEndPosition.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(timeToMove);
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
        this.objectToMove = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
        this.relativeEndPosition.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.timeToMove = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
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
        if((object)this.objectToMove != null )
        {
            this.objectToMove = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.objectToMove) as UnityEngine.Transform;
        }

    }


    protected internal MoveToRelativePositionAction(UIntPtr dummy) : base(dummy)
    {
    }
    public static float GetRelativeEndPositionComponent(object instance, int index)
    {
        ref Vector3 position = ref ((MoveToRelativePositionAction)instance).relativeEndPosition;
        switch (index)
        {
        case 0:
            return position.x;
        case 1:
            return position.y;
        case 2:
            return position.z;
        default:
            throw new ArgumentOutOfRangeException("index");
        }
    }
    public static void SetRelativeEndPositionComponent(object instance, float value, int index)
    {
        ref Vector3 position = ref ((MoveToRelativePositionAction)instance).relativeEndPosition;
        float component = value;
        switch (index)
        {
        case 0:
            position.x = component;
            return;
        case 1:
            position.y = component;
            return;
        case 2:
            position.z = component;
            return;
        default:
            throw new ArgumentOutOfRangeException("index");
        }
    }
    public static float GetTimeToMove(object instance)
    {
        return ((MoveToRelativePositionAction)instance).timeToMove;
    }
    public static void SetTimeToMove(object instance, float value)
    {
        ((MoveToRelativePositionAction)instance).timeToMove = value;
    }
    public static unsafe long InvokeDoOnActivate(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DoOnActivate();
        return -1;
    }
    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Start();
        return -1;
    }
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
        return -1;
    }
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
        return -1;
    }
    public static unsafe long InvokeUpdateAction(long instance, long* args)
    {
        ((MoveToRelativePositionAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateAction(*(float*)args);
        return -1;
    }
}
