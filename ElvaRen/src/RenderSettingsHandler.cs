using System;
using System.Collections;
using ElvaRen.Framework;
using UnityEngine;

/// <summary>
/// Owns the scene's render settings at run time: fog, ambient light and the directional light.
/// LerpToSettings blends from what is shown now to a target over a time in real seconds, through
/// the fog and light curves, and applies each step to the scene.
/// </summary>
public class RenderSettingsHandler : MonoRSCSingleton<RenderSettingsHandler, RenderSettingsHandler.Creator>
{
	public AnimationCurve fogLerpCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve lightLerpCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	public DirectionalLightStatics directionalLightStatics = new DirectionalLightStatics();

	private RenderAndEffectSettings lerpFrom;
	private RenderAndEffectSettings current;
	private Coroutine lerpRoutine;

	protected override void Awake()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		lerpFrom = gameObject.AddComponent<RenderAndEffectSettings>();
		current = gameObject.AddComponent<RenderAndEffectSettings>();
		current.SetFromSceneSettings();
	}

	/// <summary>
	/// Starts a blend to the given settings, replacing a blend still running. A duration of zero
	/// or less applies the target at once.
	/// </summary>
	public static void LerpToSettings(RenderAndEffectSettings settings, float duration)
	{
		RenderSettingsHandler handler = Instance;
		if (handler == null || settings == null)
		{
			return;
		}
		if (handler.lerpRoutine != null)
		{
			handler.StopCoroutine(handler.lerpRoutine);
			handler.lerpRoutine = null;
		}
		handler.lerpFrom.CopyFrom(handler.current);
		if (duration <= 0f)
		{
			handler.Blend(settings, 1f);
			return;
		}
		handler.lerpRoutine = handler.StartCoroutine(handler.LerpRoutine(settings, duration));
	}

	/// <summary>
	/// Drops the light lookup render textures, which a level load invalidates; they are made
	/// again on next use.
	/// </summary>
	public static void ResetRT()
	{
		if (IsLoaded)
		{
			Instance.directionalLightStatics.ResetLerpMaterial();
		}
	}

	private IEnumerator LerpRoutine(RenderAndEffectSettings target, float duration)
	{
		float elapsed = 0f;
		while (elapsed < duration)
		{
			Blend(target, elapsed / duration);
			yield return null;
			elapsed += TimeUtils.deltaTimeIgnoreTimescale;
		}
		Blend(target, 1f);
		lerpRoutine = null;
	}

	private void Blend(RenderAndEffectSettings target, float t)
	{
		RenderAndEffectSettings.Lerp(lerpFrom, target, t, ref current);
		Apply(current);
	}

	private static void Apply(RenderAndEffectSettings settings)
	{
		RenderSettings.fogColor = settings.fogSettings.fogColor;
		RenderSettings.fogStartDistance = settings.fogSettings.fogStartDistance;
		RenderSettings.fogEndDistance = settings.fogSettings.fogEndDistance;
		RenderSettings.fogDensity = settings.fogSettings.fogDensity;
		RenderSettings.ambientLight = settings.ambientLightSettings.ambientLight;

		DirectionalLightSettings light = settings.directionalLightSettings;
		// Shaders take the direction towards the light in xyz and the intensity in w.
		Vector4 direction = -(light.rotation * Vector3.forward);
		direction.w = light.intensity;
		Shader.SetGlobalVector("_LightDirection", direction);
		if (light.lutTexture != null)
		{
			Shader.SetGlobalTexture("_LightLut", light.lutTexture);
		}
	}

	public struct Creator : SingletonCreator
	{
		public string ResourcePath
		{
			get { return "Core/RSC_RenderSettingsHandler"; }
		}
	}

	protected internal RenderSettingsHandler(UIntPtr dummy) : base(dummy)
	{
	}
}
