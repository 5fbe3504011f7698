/*
 * Becomes true when a MessageEvent call arrives whose string equals the configured message.
 * Nothing here sets it false again, so that is left to the base reset.
 */
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;

/// <summary>
/// Catches messages sent using the BroadcastMessage SendMessage .. etc
/// </summary>
public class MessageCondition : BaseCondition
{
	public MessageCondition()
	{
	}

	protected internal MessageCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

	public string message = "ConditionTrue";

    /// <summary>
    /// Reached by name through Unity messaging, and the == test is ordinal and case-sensitive.
    /// </summary>
    void MessageEvent(string message)
	{
		if (this.message == message)
		{
			SetConditionStatus(true);
		}
	}

	#region IUnitySerializable implementation
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
		// Written after the reset delay, and Unity_Deserialize must read the values in this same
		// order.
		SerializedStateWriter.Instance.WriteString(message);
	}

	public override void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = SerializedStateReader.Instance.ReadSingle();
		message = SerializedStateReader.Instance.ReadString();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
