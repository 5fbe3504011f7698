using System;
using UnityEngine;
using ElvaRen.Framework;
/// <summary>
/// This class is done package the render settings into one component.
/// Used to interpolate the render settings between different worlds.
/// </summary>
[System.Serializable]
public class RenderAndEffectSettings : MonoBehaviour, IUnitySerializable
{
	/// <summary>
	/// The fog settings of the scene.
	/// </summary>
	public FogSettings fogSettings = new FogSettings();
	
	/// <summary>
	/// The ambient light settings of the scene.
	/// </summary>
	public AmbientLightSettings ambientLightSettings = new AmbientLightSettings();
	
	/// <summary>
	/// Directional light settings are blended and copied, but SetFromSceneSettings does not refresh
	/// them.
	/// </summary>
	public DirectionalLightSettings directionalLightSettings = new DirectionalLightSettings();

	/// <summary>
	/// Initializes a new instance of the <see cref="RenderAndEffectSettings"/> class.
	/// </summary>
	public RenderAndEffectSettings()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="RenderAndEffectSettings"/> class with the given render settings.
	/// </summary>
	/// <param name='renderSettings'>
	/// Render settings.
	/// </param>
	public RenderAndEffectSettings(RenderAndEffectSettings renderSettings)
	{
		// Values are copied into the field-initialized instances. A null argument logs and leaves
		// the defaults.
		CopyFrom (renderSettings);
	}

	/// <summary>
	/// Lerp the specified render and effect settings with the given interpolation value
	/// </summary>
	/// <param name='startFrom'>
	/// Start from.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	/// <param name='t'>
	/// T.
	/// </param>
	/// <param name='writeTo'>
	/// Write to. 
	/// </param>
	public static void Lerp(RenderAndEffectSettings startFrom, RenderAndEffectSettings to, float t, ref RenderAndEffectSettings writeTo)
	{
		// Fog and light each go through their own curve, so the same t can give different blend
		// amounts. Ambient and directional share lightT and stay in step. This requires
		// RenderSettingsHandler.Instance to exist.
		float fogT = RenderSettingsHandler.Instance.fogLerpCurve.Evaluate(t);
		float lightT = RenderSettingsHandler.Instance.lightLerpCurve.Evaluate(t);

		// writeTo itself is never reassigned, only its three members. writeTo and all sub-settings
		// of the three arguments must be non-null.
		FogSettings.Lerp(startFrom.fogSettings, to.fogSettings, fogT,ref writeTo.fogSettings);
		AmbientLightSettings.Lerp(startFrom.ambientLightSettings, to.ambientLightSettings, lightT, ref writeTo.ambientLightSettings);
		DirectionalLightSettings.Lerp(startFrom.directionalLightSettings, to.directionalLightSettings, lightT,ref writeTo.directionalLightSettings);
	}
	
	/// <summary>
	/// Copy the settings in this instance with the given RenderAndEffectSettings.
	/// </summary>
	/// <param name='settings'>
	/// Settings.
	/// </param>
	public void CopyFrom(RenderAndEffectSettings settings)
	{
		// A null source logs and returns, leaving every current value unchanged.
		if(settings == null)
		{
			Debug.Log("Render Settings == NULL");
			return;
		}
		fogSettings.CopyFrom(settings.fogSettings);
		ambientLightSettings.CopyFrom(settings.ambientLightSettings);
		directionalLightSettings.CopyFrom(settings.directionalLightSettings);
	}

	/// <summary>
	/// Refreshes the settings in this instance, setting it to the current scene settings.
	/// </summary>
	public void SetFromSceneSettings()
	{
		// Only fog and ambient are read from the scene. Directional settings keep whatever they
		// held before.
		fogSettings.SetFromSceneSettings();
		ambientLightSettings.SetFromSceneSettings();
	}

	public override void Unity_Serialize ()
	{
		// Missing members are created before writing, so the stream always holds fog, ambient and
		// directional in the order Unity_Deserialize reads them.
		if (this.fogSettings == null) { this.fogSettings = new FogSettings(); }
		this.fogSettings.Unity_Serialize ();
		if (this.ambientLightSettings == null) { this.ambientLightSettings = new AmbientLightSettings(); }
		this.ambientLightSettings.Unity_Serialize ();
		if (this.directionalLightSettings == null) { this.directionalLightSettings = new DirectionalLightSettings(); }
		this.directionalLightSettings.Unity_Serialize ();
	}
	public override void Unity_Deserialize ()
	{
		if (this.fogSettings == null) { this.fogSettings = new FogSettings(); }
		this.fogSettings.Unity_Deserialize ();
		if (this.ambientLightSettings == null) { this.ambientLightSettings = new AmbientLightSettings(); }
		this.ambientLightSettings.Unity_Deserialize ();
		if (this.directionalLightSettings == null) { this.directionalLightSettings = new DirectionalLightSettings(); }
		this.directionalLightSettings.Unity_Deserialize ();
	}
	public override void Unity_RemapPPtrs ()
	{
		// Unlike serialization, remapping skips null members instead of creating them.
		if (this.fogSettings != null) { this.fogSettings.Unity_RemapPPtrs (); }
		if (this.ambientLightSettings != null) { this.ambientLightSettings.Unity_RemapPPtrs (); }
		if (this.directionalLightSettings != null) { this.directionalLightSettings.Unity_RemapPPtrs (); }
	}
	protected internal RenderAndEffectSettings (UIntPtr dummy) : base (dummy) {}

	public static unsafe long NativeCopyFrom(long instance, long* args)
	{
		((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CopyFrom((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long NativeSetFromSceneSettings(long instance, long* args)
	{
		((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetFromSceneSettings();
		return -1L;
	}

	public static unsafe long NativeUnityDeserialize(long instance, long* args)
	{
		((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long NativeUnityRemapPPtrs(long instance, long* args)
	{
		((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long NativeUnitySerialize(long instance, long* args)
	{
		((RenderAndEffectSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
