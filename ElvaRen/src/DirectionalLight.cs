/*
 * Holds a directional light's lookup texture and intensity, and publishes them once in Start as
 * global shader values: the negated forward direction with intensity packed into w, plus the
 * texture. Editor gizmos draw an icon, and, when selected, a direction line and three rotated wire
 * boxes sized by distance from the camera. The Unity_Serialize, Unity_Deserialize and
 * Unity_RemapPPtrs methods and the static accessors and Invoke wrappers let a native host read,
 * write and call into an instance by reference or GC handle.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class DirectionalLight : MonoBehaviour, IUnitySerializable
{
	public Texture lutTexture;

	public float intensity = 0.5f;

	public bool showGlobalLut;

	[HideInInspector]
	public Vector3 lastRot = -Vector3.one;

	[HideInInspector]
	public Color lastColor = Color.cyan;

	[HideInInspector]
	public float lastIntensity = -1f;

	public DirectionalLight()
	{
	}

	protected internal DirectionalLight(UIntPtr dummy) : base(dummy)
	{
	}

	private void OnDrawGizmos()
	{
		if (base.enabled)
		{
			Gizmos.DrawIcon(base.transform.position, "/../Code/Framework/Rendering/LightSystem/DirectionalLight/DirectionalLightIcon.tga");
		}
	}

	private void OnDrawGizmosSelected()
	{
		if (Camera.current == null)
		{
			return;
		}
		// Every gizmo size below scales with camera distance, so the gizmo keeps about the same
		// screen size; at distance 10 the line is 2 units long and each box is 0.4 by 0.4 by 1.25.
		float num = (Camera.current.transform.position - base.transform.position).magnitude;
		Vector3 size = new Vector3(0.04f, 0.04f, 0.125f) * num;
		// Applying this 30° roll about local z once per loop turn puts the three boxes at 30°, 60°
		// and 90° around the light's forward axis.
		Quaternion rotation = Quaternion.Euler(0f, 0f, 30f);
		Matrix4x4 matrix4x = Matrix4x4.identity;
		matrix4x.SetTRS(Vector3.zero, rotation, Vector3.one);
		Matrix4x4 localToWorldMatrix = base.transform.localToWorldMatrix;
		// Drawn before Gizmos.matrix is changed, so this line uses world coordinates taken
		// straight from the transform.
		Gizmos.DrawLine(base.transform.position, base.transform.position + base.transform.forward * num * 0.2f);
		Gizmos.matrix = localToWorldMatrix;
		for (int i = 0; i < 3; i++)
		{
			// Multiplying into Gizmos.matrix makes the rotations add up, so each box is turned 30°
			// more than the one before it.
			Gizmos.matrix *= matrix4x;
			Gizmos.DrawWireCube(Vector3.forward * 0.0625f * num, size);
		}
	}

	private void Start()
	{
		// Nothing is published without a texture, which leaves any earlier global direction and
		// texture in place.
		if (this.lutTexture != null)
		{
			// The direction points toward the light, the opposite of its forward vector; a light
			// facing (0,-1,0) with intensity 0.5 publishes (0,1,0,0.5).
			Vector4 v = -base.transform.forward;
			v[3] = this.intensity;
			Shader.SetGlobalVector("_LightDirection", v);
			Shader.SetGlobalTexture("_LightLut", this.lutTexture);
		}
	}

	private void Update()
	{
		if (this.lutTexture == null)
		{
			return;
		}
	}

	/// <summary>
	/// The write order, including each Align, must match Unity_Deserialize exactly, because the
	/// reader takes values back by position with no field names.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.lutTexture);
		SerializedStateWriter.Instance.WriteSingle(this.intensity);
		SerializedStateWriter.Instance.WriteBoolean(this.showGlobalLut);
		// Realigns after the one-byte boolean so the vector fields that follow start on an aligned
		// boundary.
		SerializedStateWriter.Instance.Align();
		this.lastRot.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		this.lastColor.Unity_Serialize();
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteSingle(this.lastIntensity);
	}

	public override void Unity_Deserialize()
	{
		this.lutTexture = (SerializedStateReader.Instance.ReadUnityEngineObject() as Texture);
		this.intensity = SerializedStateReader.Instance.ReadSingle();
		this.showGlobalLut = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.lastRot.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		this.lastColor.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
		this.lastIntensity = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
		// ReferenceEquals bypasses Unity's overloaded null check, so a reference to a destroyed
		// texture is still handed to the remapper.
		if (!object.ReferenceEquals(this.lutTexture, null))
		{
			this.lutTexture = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.lutTexture) as Texture);
		}
	}

	public static float GetIntensity(object instance)
	{
		return ((DirectionalLight)instance).intensity;
	}

	public static void SetIntensity(object instance, float value)
	{
		((DirectionalLight)instance).intensity = value;
	}

	public static bool GetShowGlobalLut(object instance)
	{
		return ((DirectionalLight)instance).showGlobalLut;
	}

	public static void SetShowGlobalLut(object instance, bool value)
	{
		((DirectionalLight)instance).showGlobalLut = value;
	}

	/// <summary>
	/// Index 0, 1 and 2 select x, y and z; any other index throws ArgumentOutOfRangeException, as
	/// in SetLastRotComponent.
	/// </summary>
	public static float GetLastRotComponent(object instance, int index)
	{
		DirectionalLight light = (DirectionalLight)instance;
		switch (index)
		{
			case 0:
				return light.lastRot.x;
			case 1:
				return light.lastRot.y;
			case 2:
				return light.lastRot.z;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	public static void SetLastRotComponent(object instance, float value, int index)
	{
		DirectionalLight light = (DirectionalLight)instance;
		switch (index)
		{
			case 0:
				light.lastRot.x = value;
				return;
			case 1:
				light.lastRot.y = value;
				return;
			case 2:
				light.lastRot.z = value;
				return;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	/// <summary>
	/// Index 0 to 3 select r, g, b and a in that order; any other index throws, as in
	/// SetLastColorComponent.
	/// </summary>
	public static float GetLastColorComponent(object instance, int index)
	{
		DirectionalLight light = (DirectionalLight)instance;
		switch (index)
		{
			case 0:
				return light.lastColor.r;
			case 1:
				return light.lastColor.g;
			case 2:
				return light.lastColor.b;
			case 3:
				return light.lastColor.a;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	public static void SetLastColorComponent(object instance, float value, int index)
	{
		DirectionalLight light = (DirectionalLight)instance;
		switch (index)
		{
			case 0:
				light.lastColor.r = value;
				return;
			case 1:
				light.lastColor.g = value;
				return;
			case 2:
				light.lastColor.b = value;
				return;
			case 3:
				light.lastColor.a = value;
				return;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	public static float GetLastIntensity(object instance)
	{
		return ((DirectionalLight)instance).lastIntensity;
	}

	public static void SetLastIntensity(object instance, float value)
	{
		((DirectionalLight)instance).lastIntensity = value;
	}

	/// <summary>
	/// Each Invoke wrapper turns the GC handle back into the instance, calls the matching method,
	/// ignores args and returns -1.
	/// </summary>
	public static unsafe long InvokeOnDrawGizmos(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDrawGizmos();
		return -1L;
	}

	public static unsafe long InvokeOnDrawGizmosSelected(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDrawGizmosSelected();
		return -1L;
	}

	public static unsafe long InvokeStart(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}

	public static unsafe long InvokeUpdate(long instance, long* args)
	{
		((DirectionalLight)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
		return -1L;
	}
}
