using System;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class ChallengeReachTier : BaseChallenge, IUnitySerializable
{
	// Variables
	
	public Int32 tier = 1;
	
	
	// Methods
	
    private void Start()
    {
        MessageSystem.Register<NewTierReached>(OnReachedTier, gameObject);
    }

    private void OnDestroy()
    {
        MessageSystem.UnRegister<NewTierReached>(OnReachedTier);
    }
    
    private void OnReachedTier(NewTierReached message)
    {
        if(message.Tier.TierNumber >= tier)
        {
            ChallengeCompleted();
        }
    }
    
    #region Unity serialization
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString((String)challengeID);
        SerializedStateWriter.Instance.WriteInt32((Int32)maxProgress);
        if(challengeName == null)
        {
            challengeName = new LocalizedString();
        }
        challengeName.Unity_Serialize();
        if(description == null)
        {
            description = new LocalizedString();
        }
        description.Unity_Serialize();
        if(challengeCompletedText == null)
        {
            challengeCompletedText = new LocalizedString();
        }
        challengeCompletedText.Unity_Serialize();
        if(progress == null)
        {
            progress = new LocalizedString();
        }
        progress.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject((UnityEngine.Object)icon);
        SerializedStateWriter.Instance.WriteInt32((Int32)superCategory);
        SerializedStateWriter.Instance.WriteString((String)subCategory);
        SerializedStateWriter.Instance.WriteSingle((Single)difficultyIndex);
        SerializedStateWriter.Instance.WriteUnityEngineObject((UnityEngine.Object)reward);
        SerializedStateWriter.Instance.WriteBoolean((Boolean)hideChallengeProgress);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteInt32((Int32)tier);
    }

    public override void Unity_Deserialize()
    {
        challengeID = SerializedStateReader.Instance.ReadString() as String;
        maxProgress = (Int32)SerializedStateReader.Instance.ReadInt32();
        if(challengeName == null)
        {
            challengeName = new LocalizedString();
        }
        challengeName.Unity_Deserialize();
        if(description == null)
        {
            description = new LocalizedString();
        }
        description.Unity_Deserialize();
        if(challengeCompletedText == null)
        {
            challengeCompletedText = new LocalizedString();
        }
        challengeCompletedText.Unity_Deserialize();
        if(progress == null)
        {
            progress = new LocalizedString();
        }
        progress.Unity_Deserialize();
        icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
        superCategory = (BaseChallenge.ChallengeSuperCategory)(Int32)SerializedStateReader.Instance.ReadInt32();
        subCategory = SerializedStateReader.Instance.ReadString() as String;
        difficultyIndex = (Single)SerializedStateReader.Instance.ReadSingle();
        reward = SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward;
        hideChallengeProgress = (Boolean)SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        tier = (Int32)SerializedStateReader.Instance.ReadInt32();
    }

    public override void Unity_RemapPPtrs()
    {
        if(challengeName != null)
        {
            challengeName.Unity_RemapPPtrs();
        }
        if(description != null)
        {
            description.Unity_RemapPPtrs();
        }
        if(challengeCompletedText != null)
        {
            challengeCompletedText.Unity_RemapPPtrs();
        }
        if(progress != null)
        {
            progress.Unity_RemapPPtrs();
        }
        if((object)icon != null)
        {
            icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
        }
        if((object)reward != null)
        {
            reward = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward;
        }
    }
    #endregion
#if UNITY_WINRT
    protected internal ChallengeReachTier(UIntPtr dummy) : base(dummy) {}

    public static unsafe long InvokeOnDestroy7(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
        return -1L;
    }

    public static unsafe long InvokeOnReachedTier(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnReachedTier((NewTierReached)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize28(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs28(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize28(long instance, long* args)
    {
        ((ChallengeReachTier)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
#endif
}
