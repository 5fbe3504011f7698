/*
 * Posts one audio event when the interaction selected by trigger happens; the hover, press and
 * click callbacks each check their case against trigger and do nothing while the component is
 * disabled. The trigger and the audio event's data are streamed through the shared writer and
 * reader, and static invokers run these methods on a component resolved from a handle.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class SoundOnInteraction : MonoBehaviour, IUnitySerializable
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}

	public Trigger trigger;

	public FabricAudioEventTrigger audioEvent;

	public SoundOnInteraction()
	{
	}

	protected internal SoundOnInteraction(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// isOver true matches OnMouseOver and false matches OnMouseOut, so one callback serves both;
	/// audioEvent must be set or PostEvent throws.
	/// </summary>
	private void OnHover(bool isOver)
	{
		if (base.enabled && ((isOver && this.trigger == Trigger.OnMouseOver) || (!isOver && this.trigger == Trigger.OnMouseOut)))
		{
			this.audioEvent.PostEvent();
		}
	}

	private void OnPress(bool isPressed)
	{
		if (base.enabled && ((isPressed && this.trigger == Trigger.OnPress) || (!isPressed && this.trigger == Trigger.OnRelease)))
		{
			this.audioEvent.PostEvent();
		}
	}

	private void OnClick()
	{
		if (base.enabled && this.trigger == Trigger.OnClick)
		{
			this.audioEvent.PostEvent();
		}
	}

	public override void Unity_Serialize()
	{
		// The enum is stored as its int value, so reordering Trigger's members changes what stored
		// numbers mean.
		SerializedStateWriter.Instance.WriteInt32((int)this.trigger);
		// Creates a default event trigger when missing so its data is always written, matching the
		// unconditional read in Unity_Deserialize.
		if (this.audioEvent == null)
		{
			this.audioEvent = new FabricAudioEventTrigger(null);
		}
		this.audioEvent.Unity_Serialize();
	}

	public override void Unity_Deserialize()
	{
		this.trigger = ((SoundOnInteraction.Trigger)SerializedStateReader.Instance.ReadInt32());
		if (this.audioEvent == null)
		{
			this.audioEvent = new FabricAudioEventTrigger(null);
		}
		this.audioEvent.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		if (this.audioEvent != null)
		{
			this.audioEvent.Unity_RemapPPtrs();
		}
	}

	public static unsafe long InvokeOnClick(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).OnClick();
		return -1L;
	}

	public static unsafe long InvokeOnHover(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).OnHover(*(sbyte*)args != 0);
		return -1L;
	}

	public static unsafe long InvokeOnPress(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).OnPress(*(sbyte*)args != 0);
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		((SoundOnInteraction)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
