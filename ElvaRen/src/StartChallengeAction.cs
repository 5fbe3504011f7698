/*
 * Starts the referenced challenge when the action fires and passes the resulting challenge to
 * ChallengeCompletedFlow.Create. Serialization writes the inherited action fields and then the
 * challenge reference. The reader consumes them in the same order, including both Align calls
 * after the booleans.
 */
using System.Collections.Generic;
using UnityEngine.Serialization;

public class StartChallengeAction : BaseAction
{
	public BaseChallenge challenge;

	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		// The challenge is looked up by its challengeID, so the referenced asset supplies only the
		// ID. A null result skips the flow.
		BaseChallenge activatedChallenge = ChallengeHandler.Instance.StartOrGetChallenge(challenge.challengeID);
		if (activatedChallenge != null)
		{
			ChallengeCompletedFlow.Create(null, activatedChallenge);
		}
	}

	public override void Unity_Serialize()
	{
		if (conditions == null)
		{
			// A null list is written as count 0, so after a round trip it comes back as an empty
			// list rather than null.
			SerializedStateWriter.Instance.WriteInt32(0);
		} else
		{
			SerializedStateWriter.Instance.WriteInt32(conditions.Count);
			for (int i = 0; i < conditions.Count; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
			}
		}
		SerializedStateWriter.Instance.WriteInt32((int)logic);
		SerializedStateWriter.Instance.WriteSingle(activationDelay);
		SerializedStateWriter.Instance.WriteSingle(reactivationTime);
		SerializedStateWriter.Instance.WriteBoolean(addAllConditions);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn);
		SerializedStateWriter.Instance.Align();
		// The challenge reference is written last, with no Align after it.
		SerializedStateWriter.Instance.WriteUnityEngineObject(challenge);
	}

	public override void Unity_Deserialize()
	{
		int yLengthOfconditions = SerializedStateReader.Instance.ReadInt32();
		// The capacity is preset from the stored count. An element comes back null when the stored
		// object is not a BaseCondition.
		this.conditions = new List<BaseCondition>(yLengthOfconditions);
		for (int i = 0; i < yLengthOfconditions; i++)
		{
			conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
		}
		logic = (BaseAction.ActivatorBool)SerializedStateReader.Instance.ReadInt32();
		activationDelay = SerializedStateReader.Instance.ReadSingle();
		reactivationTime = SerializedStateReader.Instance.ReadSingle();
		addAllConditions = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		challenge = SerializedStateReader.Instance.ReadUnityEngineObject() as BaseChallenge;
	}

	public override void Unity_RemapPPtrs()
	{
		if (conditions != null)
		{
			for (int i = 0; i < conditions.Count; i++)
			{
				conditions[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(conditions[i]) as BaseCondition;
			}
		}
		if (challenge != null)
		{
			challenge = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(challenge) as BaseChallenge;
		}
	}
}
