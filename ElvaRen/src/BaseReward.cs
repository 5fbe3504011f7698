using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

/// <summary>
/// Abstract class that defines a reward that can be received when gifting to NPCS
/// </summary>
[System.Serializable]
public abstract class BaseReward : ReferencedObject
{
    public BaseReward()
    {
    }

    protected internal BaseReward(System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Per-asset rarity, stored by serialization. RandomRewardGiver compares this field, not
    /// Rarity.
    /// </summary>
    public float rarity = 1;
    public abstract ItemCategory AwardCategory { get; }
    public string RewardNameL { get; protected set; }
    public string ShortDescriptionL { get; protected set; }
    public string LongDescriptionL { get; protected set; }
	public AtlasIcon Icon { get; protected set; }
	/// <summary>
	/// Computed by each subclass and may differ from the rarity field.
	/// </summary>
	public abstract float Rarity { get; }

	/// <summary>
	/// Use this to set up the reward based on other variables
	/// </summary>
	public abstract void GenerateReward();

	/// <summary>
	/// Gives the reward to the player
	/// </summary>
	/// <param name="reason">Reasoning behind the reward</param>
    public abstract void ApplyReward(string reason);
    public abstract void ApplyReward(string reason, string friend);

    /// <summary>
    /// Writes objectID then rarity; Unity_Deserialize must read them back in this same order.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteInt32(objectID);
        SerializedStateWriter.Instance.WriteSingle(rarity);
    }

    public override void Unity_Deserialize()
    {
        // Unique Object ID
        objectID = SerializedStateReader.Instance.ReadInt32();
        rarity = SerializedStateReader.Instance.ReadSingle();
    }

    /// <summary>
    /// Holds no object references, so there is nothing to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        //Nothing to remap
    }
}
