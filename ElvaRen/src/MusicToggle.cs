/*
 * Keeps a checkbox in step with music on/off: it reads the audio manager's setting when enabled,
 * writes it back on user change, and updates itself when a volume message arrives.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Fabric.VolumeMessages;
using System;
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class MusicToggle : MonoBehaviour
{
	public MusicToggle()
	{
	}

	protected internal MusicToggle(System.UIntPtr dummy) : base(dummy)
	{
	}

	public UIToggle checkbox;

	private void Start()
	{
		MessageSystem.Register<MusicVolumeChanged>(new Action<MusicVolumeChanged>(this.VolumeChanged), gameObject);
		EventDelegate.Add(this.checkbox.onChange, new EventDelegate.Callback(this.OnStateChange));
	}

	private void VolumeChanged(MusicVolumeChanged message)
	{
		// Any volume above zero counts as on; exactly zero unticks the box.
		this.checkbox.value = (message.NewVolume > 0f);
	}

	private void OnEnable()
	{
		this.checkbox.value = FabricAudioManager.MusicOn;
	}

	private void OnStateChange()
	{
		FabricAudioManager.MusicOn = UIToggle.current.value;
	}
}
