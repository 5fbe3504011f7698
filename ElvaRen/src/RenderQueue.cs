/*
 * Applies a per-object draw order: on Awake it writes the serialized layer value into the render
 * queue of the renderer's material. Unity_Serialize and Unity_Deserialize move that single int
 * through the shared state writer and reader. The static Invoke methods resolve an instance from a
 * GC handle, call the matching method and return -1.
 */
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(Renderer))]
public class RenderQueue : MonoBehaviour, IUnitySerializable
{

	/// <summary>
	/// These are the standard render queue values. StaticBatching treats a material at Transparent
	/// (3000) or higher as transparent.
	/// </summary>
	public const int Background = 1000;
	public const int Geometry = 2000;
	public const int AlphaTest = 2450;
	public const int Transparent = 3000;
	public const int Overlay = 4000;

	public int layer;

	public RenderQueue()
	{
	}

	// Use this for initialization
	void Awake()
	{
		renderer.material.renderQueue = layer;
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteInt32(layer);
	}

	public override void Unity_Deserialize()
	{
		layer = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
	}

protected internal RenderQueue (System.UIntPtr dummy) : base(dummy) {}

public static unsafe long InvokeAwake(long instance, long* args)
{
((RenderQueue)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
return -1L;
}

public static unsafe long InvokeDeserialize(long instance, long* args)
{
((RenderQueue)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
return -1L;
}

public static unsafe long InvokeRemapPPtrs(long instance, long* args)
{
((RenderQueue)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
return -1L;
}

public static unsafe long InvokeSerialize(long instance, long* args)
{
((RenderQueue)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
return -1L;
}
}
