/*
 * Holds one item's score modifiers and moves them through Unity's serialized state, base fields
 * first. Unity_Serialize writes the fields in a fixed order and Unity_Deserialize reads them back
 * in that same order, so both methods must change together. GetDefaultEffectValue picks which
 * single number the item shows.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// One score modifier; ScoreSettings.ApplyMod folds it in. VIPMultiplier is read from gold packs
/// when they are bought and kept in the save game.
/// </summary>
[Serializable]
public class ScoreEffect : ItemEffect, IUnitySerializable
{
	public float ExtraCoinGrabRange;
	public int ExtraBaseMultiplier;
	public int CoinsOnDeath;
	/// <summary>
	/// Multiplies into the settings' factor, so 1 means no change.
	/// </summary>
	public float MultiplierDegenerationFactor = 1f;
	public bool RollForEggAgain;
	public bool RollForHammerAgain;
	public int ExtraEggRewardChances;
	public bool DoubleCoins;
	public float VIPMultiplier;

	public ScoreEffect()
	{
	}

	/// <summary>
	/// A positive VIPMultiplier takes precedence; otherwise the base multiplier is shown. For
	/// example, VIPMultiplier 0 and ExtraBaseMultiplier 3 give "3".
	/// </summary>
	public override string GetDefaultEffectValue()
	{
		if (VIPMultiplier > 0f)
		{
			return VIPMultiplier.ToString();
		}
		return ExtraBaseMultiplier.ToString();
	}

	/// <summary>
	/// The write order here is the stream layout: adding, removing or reordering a field without
	/// the same change in Unity_Deserialize shifts every later read.
	/// </summary>
	public override void Unity_Serialize()
	{
		base.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(ExtraCoinGrabRange);
		SerializedStateWriter.Instance.WriteInt32(ExtraBaseMultiplier);
		SerializedStateWriter.Instance.WriteInt32(CoinsOnDeath);
		SerializedStateWriter.Instance.WriteSingle(MultiplierDegenerationFactor);
		SerializedStateWriter.Instance.WriteBoolean(RollForEggAgain);
		// A boolean takes one byte, so Align pads the stream before the next value. The reader
		// calls Align at the same three points.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(RollForHammerAgain);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteInt32(ExtraEggRewardChances);
		SerializedStateWriter.Instance.WriteBoolean(DoubleCoins);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteSingle(VIPMultiplier);
	}

	/// <summary>
	/// Reads mirror the writes exactly, Align calls included; a mismatch makes every field after it
	/// read the wrong bytes.
	/// </summary>
	public override void Unity_Deserialize()
	{
		base.Unity_Deserialize();
		ExtraCoinGrabRange = SerializedStateReader.Instance.ReadSingle();
		ExtraBaseMultiplier = SerializedStateReader.Instance.ReadInt32();
		CoinsOnDeath = SerializedStateReader.Instance.ReadInt32();
		MultiplierDegenerationFactor = SerializedStateReader.Instance.ReadSingle();
		RollForEggAgain = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		RollForHammerAgain = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		ExtraEggRewardChances = SerializedStateReader.Instance.ReadInt32();
		DoubleCoins = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		VIPMultiplier = SerializedStateReader.Instance.ReadSingle();
	}

	protected internal ScoreEffect(UIntPtr dummy) : base(dummy)
	{
	}
}
