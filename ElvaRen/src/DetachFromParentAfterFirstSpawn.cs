/*
 * Detaches its GameObject from its parent the first time a LemmySpawned message arrives, then
 * optionally moves it under a scene folder. Start registers the handler, and the handler
 * unregisters itself after one run. The folder name is the only serialized state, stored as one
 * string. Each static Bridge method resolves a GC handle to the instance, calls the matching
 * member and returns -1.
 */
using UnityEngine;

public class DetachFromParentAfterFirstSpawn : MonoBehaviour, IUnitySerializable
{
	/// <summary>
	/// Tag or name passed to OrganizeSceneHierachy.MoveToFolder; when empty, the object is only
	/// unparented and stays at the scene root.
	/// </summary>
	public string moveToParentWithTagOrName = string.Empty;
	
	public DetachFromParentAfterFirstSpawn() { }
	
	void Start()
	{
		ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned>(LemmySpawned, gameObject);
	}
	
	void LemmySpawned(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned message)
	{
		transform.parent = null;
		if (moveToParentWithTagOrName != string.Empty)
		{
			OrganizeSceneHierachy.MoveToFolder(gameObject, moveToParentWithTagOrName);
		}
		// Unregistering here makes the handler one-shot; without it, every later LemmySpawned
		// would detach and move the object again.
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned>(LemmySpawned);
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

	protected internal DetachFromParentAfterFirstSpawn (System.UIntPtr dummy) : base (dummy) { }
	
	/// <summary>
	/// The first slot of args holds the GC handle of the message, which is resolved and cast before
	/// the handler is called.
	/// </summary>
	public static unsafe long LemmySpawnedBridge(long instance, long* args)
	{
		((DetachFromParentAfterFirstSpawn)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmySpawned((global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*((long*)args)));
		return -1;
	}

	
	public static unsafe long StartBridge(long instance, long* args)
	{
		((DetachFromParentAfterFirstSpawn)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1;
	}

	
	public static unsafe long UnityDeserializeBridge(long instance, long* args)
	{
		((DetachFromParentAfterFirstSpawn)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}

	
	public static unsafe long UnityRemapPPtrsBridge(long instance, long* args)
	{
		((DetachFromParentAfterFirstSpawn)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}

	
	public static unsafe long UnitySerializeBridge(long instance, long* args)
	{
		((DetachFromParentAfterFirstSpawn)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}
