/*
 * When Start runs, this component unparents its GameObject, remembers where it came from, and
 * optionally moves it under a scene folder chosen by tag or name. The folder string is the only
 * serialized field. The remembered parent is exposed read-only through OriginalParent, and the
 * static Bridge methods resolve a GC handle to the instance before calling the matching member.
 */
using UnityEngine;

public class DetachFromParentOnStart : MonoBehaviour, IUnitySerializable
{
	/// <summary>
	/// Stays null until Start runs; Start then assigns it once.
	/// </summary>
	Transform originalParent;
	public string moveToParentWithTagOrName = string.Empty;
	
	public DetachFromParentOnStart() { }
	
	public Transform OriginalParent
	{
		get
		{
			return originalParent;
		}
	}
	
	void Start()
	{
		if (transform.parent != null)
		{
			originalParent = transform.parent;
		} else
		{
			// With no parent, the object stores its own transform, so after Start OriginalParent
			// is never null. Comparing it with transform tells whether the object was already a
			// root.
			originalParent = transform;
		}
		transform.parent = null;
		if (moveToParentWithTagOrName != string.Empty)
		{
			OrganizeSceneHierachy.MoveToFolder(gameObject, moveToParentWithTagOrName);
		}
	}

    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(moveToParentWithTagOrName);
    }

    public override void Unity_Deserialize()
    {
        moveToParentWithTagOrName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString();
    }

    public override void Unity_RemapPPtrs()
    {
    }

	protected internal DetachFromParentOnStart (System.UIntPtr dummy) : base (dummy) { }
	
	public static unsafe long OriginalParentBridge(long instance, long* args)
	{
		// Unlike the other bridges, this one returns a result: a GC handle for the remembered
		// parent transform.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)((DetachFromParentOnStart)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OriginalParent);
	}

	
	public static unsafe long StartBridge(long instance, long* args)
	{
		((DetachFromParentOnStart)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1;
	}

	
	public static unsafe long UnityDeserializeBridge(long instance, long* args)
	{
		((DetachFromParentOnStart)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}

	
	public static unsafe long UnityRemapPPtrsBridge(long instance, long* args)
	{
		((DetachFromParentOnStart)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}

	
	public static unsafe long UnitySerializeBridge(long instance, long* args)
	{
		((DetachFromParentOnStart)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}
