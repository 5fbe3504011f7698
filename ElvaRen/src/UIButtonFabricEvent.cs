/*
 * Posts audioEvent whenever an incoming UI message matches the one event chosen in trigger; hover
 * and press messages each map to two trigger values depending on their flag.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class UIButtonFabricEvent : MonoBehaviour
{
	public FabricAudioEventTrigger audioEvent;

	public Trigger trigger;

	void OnHover( bool isOver )
	{
		if (enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver ||
			    !isOver && trigger == Trigger.OnMouseOut)
			{
				audioEvent.PostEvent();
			}
		}
	}

	void OnPress( bool isPressed )
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress ||
			    !isPressed && trigger == Trigger.OnRelease)
			{
				audioEvent.PostEvent();
			}
		}
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			audioEvent.PostEvent();
		}
	}

	/// <summary>
	/// Stored as its Int32 value, so reordering or inserting members changes what saved data means.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	#region Serialization

	public override void Unity_Serialize()
	{
		// A missing trigger is created first so its data is always written, keeping the stream
		// layout the same as Unity_Deserialize reads it.
		if (audioEvent == null)
		{
			audioEvent = new FabricAudioEventTrigger(null);
		}
		audioEvent.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32( (Int32)trigger );
	}

	public override void Unity_Deserialize()
	{
		if (audioEvent == null)
		{
			audioEvent = new FabricAudioEventTrigger(null);
		}
		audioEvent.Unity_Deserialize();
		trigger = (UIButtonFabricEvent.Trigger)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (audioEvent != null)
		{
			audioEvent.Unity_RemapPPtrs();
		}
	}

	#endregion
}
