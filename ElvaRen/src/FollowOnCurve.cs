/*
 * Each frame moves its own transform to the point on the camera main path nearest followThis,
 * shifts it along the path by offset, and turns it to match the path there.
 */
using UnityEngine;
using WinRTBridge;

public class FollowOnCurve : MonoBehaviour, IUnitySerializable
{
	CurveNodePathTraverser pathTraverser;
	public Transform followThis;
	public float offset;

	public FollowOnCurve()
	{
	}

	// Use this for initialization
	void Start()
	{
		// The traverser exists only after Start, so Update depends on Start having run and on
		// MainPath already being set.
		pathTraverser = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
	}

	// Update is called once per frame
	void Update()
	{
		pathTraverser.FindClosestFromWorldPosition(followThis.position);
		// Shifting through the pathPosition setter re-selects the node, so a positive offset leads
		// followThis along the path and a negative one trails it.
		pathTraverser.pathPosition += offset;

		// Both reads wrap on a circular path and clamp at the ends of an open one.
		transform.position = pathTraverser.CurrentWorldPosition();
		transform.rotation = pathTraverser.CurrentWorldRotation();
	}

	public override void Unity_Serialize ()
	{
		// The write order, followThis then offset, must match the read order in Unity_Deserialize.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.followThis);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle (this.offset);

	}

	public override void Unity_Deserialize ()
	{
		this.followThis = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject () as UnityEngine.Transform;
		this.offset = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle ();
	}

	public override void Unity_RemapPPtrs ()
	{
		if (followThis != null)
		{
			// Swaps the stored reference for its replacement instance after a load.
			followThis = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance (followThis) as UnityEngine.Transform;
		}
	}

	// Constructors
	protected internal FollowOnCurve (System.UIntPtr dummy) :
		base (dummy)
	{
	}

	public static float BridgeGetOffset(object instance)
	{
		// Takes the object itself rather than a GC handle, unlike the long-based Bridge methods.
		return ((FollowOnCurve)instance).offset;
	}

	public static void BridgeSetOffset(object instance, float value)
	{
		((FollowOnCurve)instance).offset = value;
	}

	public static unsafe long BridgeStart(long instance, long* args)
	{
		((FollowOnCurve)(GCHandledObjects.GCHandleToObject (instance))).Start();
		return -1L;
	}

	public static unsafe long BridgeUnityDeserialize(long instance, long* args)
	{
		((FollowOnCurve)(GCHandledObjects.GCHandleToObject (instance))).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long BridgeUnityRemapPPtrs(long instance, long* args)
	{
		((FollowOnCurve)(GCHandledObjects.GCHandleToObject (instance))).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long BridgeUnitySerialize(long instance, long* args)
	{
		((FollowOnCurve)(GCHandledObjects.GCHandleToObject (instance))).Unity_Serialize();
		return -1L;
	}

	public static unsafe long BridgeUpdate(long instance, long* args)
	{
		((FollowOnCurve)(GCHandledObjects.GCHandleToObject (instance))).Update();
		return -1L;
	}
}
