/*
 * Keeps a pair of 64 by 64 render textures as a global lookup texture and blends a given texture
 * into it through a material. Each LerpLut call renders the current buffer into the other one,
 * then makes that other buffer current, so reads through globalLut always see the latest result.
 * ResetLerpMaterial frees both buffers and the material, and both are created again when next
 * needed.
 */
using System;
using UnityEngine;

public class DirectionalLightStatics
{
	public const int LUT_WIDTH = 64;

	public const int LUT_HEIGHT = 64;

	public Material lerpMaterial;

	private RenderTexture[] _globalLut;

	private int _currentGlobalLut;

	public DirectionalLightStatics()
	{
	}

	protected internal DirectionalLightStatics(UIntPtr dummy)
	{
	}

	/// <summary>
	/// Creates both buffers on first read and returns the one selected by _currentGlobalLut.
	/// </summary>
	public RenderTexture globalLut
	{
		get
		{
			if (this._globalLut == null)
			{
				this._currentGlobalLut = 0;
				this._globalLut = new RenderTexture[2];
				this._globalLut[0] = new RenderTexture(64, 64, 0, RenderTextureFormat.Default);
				this._globalLut[1] = new RenderTexture(64, 64, 0, RenderTextureFormat.Default);
			}
			return this._globalLut[this._currentGlobalLut];
		}
	}

	public void ResetLerpMaterial()
	{
		// Reading globalLut creates the pair when it is absent, so this branch runs in that case
		// too and releases both new buffers.
		if (this.globalLut != null)
		{
			this._globalLut[0].Release();
			UnityEngine.Object.Destroy(this._globalLut[0]);
			this._globalLut[1].Release();
			UnityEngine.Object.Destroy(this._globalLut[1]);
			this._globalLut = null;
		}
		UnityEngine.Object.Destroy(this.lerpMaterial);
		this.lerpMaterial = null;
	}

	public void LerpLut(Texture tex, float mu)
	{
		// Without a current camera only a full blend, mu of 1 or more, goes ahead.
		if (Camera.current == null && mu < 1f)
		{
			return;
		}
		if (this.lerpMaterial == null)
		{
			this.lerpMaterial = (Material)UnityEngine.Object.Instantiate(Resources.Load("Core/Rendering/Materials/DirectionalLightLerp"));
		}
		this.lerpMaterial.SetColor("_ColorMu", Color.white * mu);
		this.lerpMaterial.SetColor("_InvColorMu", Color.white * (1f - mu));
		this.lerpMaterial.SetFloat("_Mu", mu);
		this.lerpMaterial.SetTexture("_Tex0", tex);
		// Blit changes the active render target, so the previous target is saved and put back
		// afterwards.
		RenderTexture active = RenderTexture.active;
		// With current index 0 this renders buffer 0 into buffer 1 through the material; index 1
		// is the reverse.
		Graphics.Blit(this.globalLut, this._globalLut[this._currentGlobalLut ^ 1], this.lerpMaterial);
		RenderTexture.active = active;
		this._globalLut[this._currentGlobalLut].DiscardContents();
		this._currentGlobalLut ^= 1;
	}

	public static unsafe long GetGlobalLutHandle(long instance, long* args)
	{
		DirectionalLightStatics statics = (DirectionalLightStatics)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(statics.globalLut);
	}

	public static unsafe long LerpLutNative(long instance, long* args)
	{
		DirectionalLightStatics statics = (DirectionalLightStatics)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		Texture tex = (Texture)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		// args[0] holds the texture's GC handle; args[1] holds a float stored in the bits of a
		// long slot.
		statics.LerpLut(tex, *(float*)(args + 1));
		return -1L;
	}

	public static unsafe long ResetLerpMaterialNative(long instance, long* args)
	{
		((DirectionalLightStatics)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ResetLerpMaterial();
		return -1L;
	}
}
