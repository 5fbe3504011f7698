/*
 * Drives a ripple entirely through global shader state. Update grows motion.radius by
 * expansionRate times frame time (unscaled when useRealDeltaTime is set) times expansionCurve
 * sampled at radius/maxDistance, then pushes the values via UpdateShader. EnterExpansion restarts
 * from minDistance and turns keywords and component on, and passing maxDistance calls
 * StopExpansion, which undoes both.
 */
using System;
using UnityEngine;

[Serializable]
public class BombRippleSetup
{
	public bool useRealDeltaTime;
	public float waveFalloff = 45.0f;
	public float waveBuildup = 4.0f;
	public float waveHeight = 10.0f;
	public float expansionRate = 3000.0f;
	public AnimationCurve expansionCurve = AnimationCurve.Linear(0, 1, 1, 1);
}

[Serializable]
public class BombRippleMotion
{
	public float radius = 10.0f;
	public float minDistance = 20f;
	public float maxDistance = 250f;
	public AnimationCurve waveWave = AnimationCurve.Linear(0, 1, 1, 0);
}

[ExecuteInEditMode]
public class BombRippleEffect : MonoBehaviour 
{
	public BombRippleSetup wave = new BombRippleSetup();
	public BombRippleMotion motion = new BombRippleMotion();
	
	void OnDrawGizmos()
	{
		//Show where we started and max possible radius
		Gizmos.DrawIcon(transform.position, "LightGizmo.tiff");
		Gizmos.DrawWireSphere(transform.position, motion.radius);
	}
	
	void Awake()
	{
		//Disable effect at startup
		SetRippleEnabled(false);
	}
	
	void Update()
	{
		//Update radius
		float _phase = Mathf.Clamp01(motion.radius / motion.maxDistance);
		
		if(wave.useRealDeltaTime)
		{
			// With expansionRate 3000, a 0.016 s frame and curve value 1, the radius grows 48 per
			// frame, so from 20 it passes 250 on the fifth frame.
			motion.radius += wave.expansionRate * TimeUtils.deltaTimeIgnoreTimescale * wave.expansionCurve.Evaluate(_phase);
		} else {
			motion.radius += wave.expansionRate * Time.deltaTime * wave.expansionCurve.Evaluate(_phase);
		}
		
		// Returning before UpdateShader means the shader never receives a radius beyond
		// maxDistance.
		if(motion.radius > motion.maxDistance)
		{
			//End ripple.
			StopExpansion();
			return;
		}
		
		//Update values
		UpdateShader();
	}
	
	public void SetRadius(float radius)
	{
		motion.radius = radius;
		UpdateShader();
	}
	
	void UpdateShader()
	{
		// waveWave is sampled at the same radius/maxDistance phase, and the result scales all
		// three wave parameters.
		float _waveProgress = motion.waveWave.Evaluate(motion.radius / motion.maxDistance);
		_waveProgress = _waveProgress < 0 ? 0 : _waveProgress;
		_waveProgress = _waveProgress > 1 ? 1 : _waveProgress;
	
		Vector4 _ripplePosition = (Vector4)transform.position;
		// The w component carries the radius alongside the world position.
		_ripplePosition[3] = motion.radius;
		Shader.SetGlobalVector("_RippleData", _ripplePosition);
		
		Vector4 _waveParameters = Vector4.zero;
		// With falloff 45 at progress 0.5 this gives -1/22.5; a setting below 0.01 is replaced by
		// an unscaled 0.01.
		_waveParameters[0] = -1 / (wave.waveFalloff < 0.01f ? 0.01f : wave.waveFalloff * _waveProgress);
		_waveParameters[1] = 1/(wave.waveBuildup < 0.01f ? 0.01f : wave.waveBuildup * _waveProgress);
		_waveParameters[2] = wave.waveHeight < 0.01f ? 0.01f : wave.waveHeight * _waveProgress;
			
		Shader.SetGlobalVector("_RippleParams", _waveParameters);
	}
	
	public void EnterExpansion()
	{
		motion.radius = motion.minDistance;
		SetRippleEnabled(true);
		enabled = true;
	}
	
	public void StopExpansion()
	{
		motion.radius = motion.minDistance;
		SetRippleEnabled(false);
		enabled = false;
	}
	
	/// <summary>
	/// In the off state, both globals are zeroed before the keyword pair is swapped.
	/// </summary>
	public static void SetRippleEnabled(bool state)
	{ 
		if(state)
		{
			//Enable shader
			Shader.EnableKeyword("BOMBRIPPLE_ACTIVE");
			Shader.DisableKeyword("BOMBRIPPLE_INACTIVE");
		} else {
			//Disable shader
			Shader.SetGlobalVector("_RippleParams", Vector4.zero);
			Shader.SetGlobalVector("_RippleData", Vector4.zero);
			Shader.DisableKeyword("BOMBRIPPLE_ACTIVE");
			Shader.EnableKeyword("BOMBRIPPLE_INACTIVE");
		}
	}    
}
