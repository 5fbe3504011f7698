/*
 * Groups scene objects under named root GameObjects used as folders. Each Move method reparents
 * the given object under a folder from FindOrCreateOrganizationGO. That method keeps a static
 * name-to-object cache shared by every caller and can mark a folder to survive scene loads. As a
 * component, it moves its own GameObject once in Start according to the inspector choice, and
 * native entry points expose the same operations.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class OrganizeSceneHierachy : MonoBehaviour, UnityEngine.IUnitySerializable {

	/// <summary>
	/// Shared across all instances and scene loads; entries are keyed by folder name and nothing in
	/// this class removes them.
	/// </summary>
	private static readonly Dictionary<string, GameObject> cachedGOs = new Dictionary<string, GameObject> ();
	
	/// <summary>
	/// Unity_Serialize stores this as its integer value, so reordering or inserting members changes
	/// what saved data maps to.
	/// </summary>
	public enum Folder {
		PermanentFramework,
		PermanentUI,
		UI,
		GamePlay,
		LoadedSections,
		LemmyGFX,
		CustomName
	}
	
	public Folder moveToFolder;
	/// <summary>
	/// Used only when moveToFolder is CustomName, together with setCustomFolderPermanent.
	/// </summary>
	public string customFolderName;
	public bool setCustomFolderPermanent;
	
	public OrganizeSceneHierachy () {
	}
	
	/// <summary>
	/// Runs once per component; assigning transform.parent keeps the object's world position.
	/// </summary>
	void Start () {
		switch (this.moveToFolder) {
		case Folder.CustomName:
			OrganizeSceneHierachy.MoveToFolder (this.gameObject, this.customFolderName, this.setCustomFolderPermanent);
			break;
		case Folder.PermanentFramework:
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder (this.gameObject);
			break;
		case Folder.PermanentUI:
			OrganizeSceneHierachy.MoveToPermanentUIFolder (this.gameObject);
			break;
		case Folder.UI:
			OrganizeSceneHierachy.MoveToUIFolder (this.gameObject);
			break;
		case Folder.GamePlay:
			OrganizeSceneHierachy.MoveToGameplayFolder (this.gameObject);
			break;
		case Folder.LoadedSections:
		case Folder.LemmyGFX:
			OrganizeSceneHierachy.MoveToLemmyGFX (this.gameObject);
			break;
		}
	}
	
	public static void MoveToPermanentFrameworkFolder (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++PermanentFramework", true);
	}
	
	public static void MoveToPermanentUIFolder (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++PermanentUI", true);
	}
	
	public static void MoveToUIFolder (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++UI", true);
	}
	
	public static void MoveToGameplayFolder (GameObject go) {
		// The only fixed folder passed false, so this call never marks it permanent; a folder of
		// the same name marked earlier stays permanent.
		go.transform.parent = FindOrCreateOrganizationGO ("++GameplayCore", false);
	}
	
	public static void MoveToPermanentGameplayFolder (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++PermanentGameplayCore", true);
	}
	
	public static void MoveToLoadedSections (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++LoadedSections", true);
	}
	
	public static void MoveToLemmyGFX (GameObject go) {
		go.transform.parent = FindOrCreateOrganizationGO ("++LemmyGFX", true);
	}
	
	/// <summary>
	/// Always passes false, so it never marks a new folder permanent.
	/// </summary>
	public static void MoveToFolder (GameObject go, string name) {
		OrganizeSceneHierachy.MoveToFolder (go, name, false);
	}
	
	private static void MoveToFolder (GameObject go, string name, bool setPermanent) {
		go.transform.parent = FindOrCreateOrganizationGO (name, setPermanent);
	}
	
	/// <summary>
	/// Lookup order is cache, then a scene search by name, then a new empty GameObject, so repeated
	/// calls with one name return the same folder while it exists.
	/// </summary>
	public static Transform FindOrCreateOrganizationGO (string name, bool setPermanent) {
		GameObject go = null;
		if (cachedGOs.ContainsKey (name)) {
			go = cachedGOs [name];
		}
		
		// Unity's overloaded == treats a destroyed object as null, so a cached folder that was
		// destroyed falls through to the name search.
		if (go == null) {
			go = GameObject.Find (name);
		}
		
		if (go == null) {
			go = new GameObject ();
			go.name = name;
		}
		
		// Only the first object seen for a name is cached; an existing key is not overwritten.
		if (!cachedGOs.ContainsKey (name)) {
			cachedGOs.Add (name, go);
		}
		
		// Permanence is only added: a call with false does not undo an earlier DontDestroyOnLoad
		// on the same folder.
		if (setPermanent) {
			GameObject.DontDestroyOnLoad (go);
		}
		
		return go.transform;
	}
	
	/// <summary>
	/// Field order must match Unity_Deserialize: folder as int, name, flag, then Align, which pads
	/// the stream after the boolean.
	/// </summary>
	public override void Unity_Serialize() {
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.moveToFolder);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.customFolderName);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.setCustomFolderPermanent);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize() {
		this.moveToFolder = (OrganizeSceneHierachy.Folder)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		this.customFolderName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		this.setCustomFolderPermanent = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}
	
	public override void Unity_RemapPPtrs() {
	}
	
	protected internal OrganizeSceneHierachy(UIntPtr dummy) : base(dummy) {
	}
    /// <summary>
    /// Takes an untyped instance; passing anything other than an OrganizeSceneHierachy throws
    /// InvalidCastException.
    /// </summary>
    public static bool GetCustomFolderPermanentValue(object instance) {
        return ((OrganizeSceneHierachy)instance).setCustomFolderPermanent;
    }

    public static void SetCustomFolderPermanentValue(object instance, bool value) {
        ((OrganizeSceneHierachy)instance).setCustomFolderPermanent = value;
    }

    public unsafe static long FindOrCreateOrganizationGONative(long instance, long* args) {
        // Argument slot 0 holds a pointer to a UTF-16 string and the byte at offset 8 holds the
        // permanence flag; the return value is a handle to the folder Transform.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(FindOrCreateOrganizationGO(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args)), (((sbyte*)args)[8] != 0)));
    }

    public unsafe static long MoveToFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))), System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args+1)));
        return -1;
    }

    public unsafe static long MoveToFolderWithPermanenceNative(long instance, long* args) {
        // Reaches the private three-argument overload; the flag is the byte at offset 16, the
        // third 8-byte slot.
        OrganizeSceneHierachy.MoveToFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))), System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args+1)), (((sbyte*)args)[16] != 0));
        return -1;
    }

    public unsafe static long MoveToGameplayFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToGameplayFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToLemmyGFXNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToLemmyGFX(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToLoadedSectionsNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToLoadedSections(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToPermanentFrameworkFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToPermanentGameplayFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToPermanentGameplayFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToPermanentUIFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToPermanentUIFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long MoveToUIFolderNative(long instance, long* args) {
        OrganizeSceneHierachy.MoveToUIFolder(((global::UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*(((long*)args)+0))));
        return -1L;
    }

    public unsafe static long StartInterop(long instance, long* args) {
        ((OrganizeSceneHierachy)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public unsafe static long DeserializeInterop(long instance, long* args) {
        ((OrganizeSceneHierachy)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public unsafe static long RemapPPtrsInterop(long instance, long* args) {
        ((OrganizeSceneHierachy)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public unsafe static long SerializeInterop(long instance, long* args) {
        ((OrganizeSceneHierachy)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

}
