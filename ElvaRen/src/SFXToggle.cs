/*
 * Keeps a checkbox in step with the sound-effects setting: it is set from the stored flag on
 * enable, follows volume-change messages, and writes user toggles back.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Fabric.VolumeMessages;
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class SFXToggle : MonoBehaviour
{
    public UIToggle checkbox;

	private void Start()
	{
		ElvaRen.Framework.MessageSystem.Register<SoundVolumeChanged>(VolumeChanged, gameObject);
		
		EventDelegate.Add(checkbox.onChange, OnStateChange);
	}

	private void VolumeChanged(SoundVolumeChanged message)
	{
		// Any volume above zero shows as checked.
		checkbox.value = message.NewVolume > 0;
	}
	
	private void OnEnable()
	{
        checkbox.value = FabricAudioManager.SfxOn;
	}

	private void OnStateChange()
	{
        FabricAudioManager.SfxOn = UIToggle.current.value;
	}
}
