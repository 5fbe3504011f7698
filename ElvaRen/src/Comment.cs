/*
 * Holds one feedback comment: its text, the device name as user, project, build name, section
 * name, a position and free-form custom data. Create fills the defaults from the running game and
 * can add text. Unity_Serialize and Unity_Deserialize write and read the fields in one fixed
 * order. The static Native methods let native code call these members through GC handles,
 * unwrapping the instance handle and reading arguments from the args pointer.
 */
using System;
using UnityEngine;

using JsonFx.Json;

[Serializable]
public class Comment : IUnitySerializable
{
	public int ID;
	public string Text;
	public string User;
	public string Project;
	public string BuildInfo;
	public string Scene;
	/// <summary>
	/// Position is kept as three floats rather than a Vector3, so the serializer writes three
	/// separate singles; PositionVector packs and unpacks them.
	/// </summary>
	public float PositionX;
	public float PositionY;
	public float PositionZ;
	public string CustomData;
	
	/// <summary>
	/// Set to local time when the object is constructed; Unity_Serialize does not write it, so it
	/// does not survive that round trip.
	/// </summary>
	public DateTime Created = DateTime.Now;
	
	public Comment()
	{
	}

	public UnityEngine.Vector3 PositionVector
	{
		get
		{
			return new Vector3(PositionX, PositionY, PositionZ);
		}
		set
		{
			PositionX = value.x;
			PositionY = value.y;
			PositionZ = value.z;
		}
	}
	
	public static Comment Create()
	{
		Comment comment = new Comment();
		comment.DefaultParams();
		
		return comment;
	}

    public static Comment Create(string commentString)
    {
		Comment comment = new Comment();
		comment.DefaultParams();
		// Text is assigned after DefaultParams because DefaultParams resets Text to an empty
		// string.
		comment.Text = commentString;
		return comment;
	}
	
	private void DefaultParams()
	{
		Text = String.Empty;
		BuildInfo = BuildVersionInfo.GetName();
		
		try
		{
			User = UnityEngine.SystemInfo.deviceName;
		}
		catch
		{
			User = @"Unknown user";
		}
		
		try
		{
			// When CurrentSection is null this member access throws, and the catch records the
			// placeholder name instead.
			Scene = ElvaRen.LevelSections.LevelSection.CurrentSection.name;
		}
		catch
		{
			Scene = @"Unknown section";
		}
		
		// The position is stored in the current section's local space, so a world point P is kept
		// as that section's InverseTransformPoint(P); with no section it stays at zero.
		if (ElvaRen.LevelSections.LevelSection.CurrentSection != null)
			PositionVector = ElvaRen.LevelSections.LevelSection.CurrentSection.transform.InverseTransformPoint(Lemmy.Instance.transform.position);
		
		// CustomData stays null when there is no current sprint.
		if (ElvaRen.Tentacles2Touch.GameFlow.currentSprint != null)
			CustomData = ElvaRen.Tentacles2Touch.GameFlow.currentSprint.ToString();
	}

    public virtual void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(ID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Text);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(User);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Project);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(BuildInfo);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Scene);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(PositionX);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(PositionY);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(PositionZ);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(CustomData);
    }

    /// <summary>
    /// Reads must follow exactly the order Unity_Serialize writes: ID, five strings, three floats,
    /// then CustomData; reordering either side shifts every later field.
    /// </summary>
    public virtual void Unity_Deserialize()
    {
        ID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        Text = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        User = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        Project = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        BuildInfo = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        Scene = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        PositionX = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        PositionY = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        PositionZ = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        CustomData = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
    }

    /// <summary>
    /// All fields are strings, numbers or a date, so there are no object references to remap.
    /// </summary>
    public virtual void Unity_RemapPPtrs()
    {
    }

    [CLSCompliant(false)]
    protected internal Comment(UIntPtr dummy)
    {
    }
    [CLSCompliant(false)]
    public static unsafe long CreateNative(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Create());
    }
    [CLSCompliant(false)]
    public static unsafe long CreateWithTextNative(long instance, long* args)
    {
        // The first argument slot holds a pointer to a UTF-16 string, which becomes the comment
        // text.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Create(System.Runtime.InteropServices.Marshal.PtrToStringUni(*(IntPtr*)args)));
    }
    [CLSCompliant(false)]
    public static unsafe long DefaultParamsNative(long instance, long* args)
    {
        ((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).DefaultParams();
        // Calls with no result return -1 in place of an object handle.
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long GetPositionVectorNative(long instance, long* args)
    {
        // The Vector3 is boxed and passed back as a GC handle; SetPositionVectorNative unboxes one
        // the same way.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PositionVector);
    }
    [CLSCompliant(false)]
    public static unsafe long SetPositionVectorNative(long instance, long* args)
    {
        ((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PositionVector = (Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_DeserializeNative(long instance, long* args)
    {
        ((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_RemapPPtrsNative(long instance, long* args)
    {
        ((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_SerializeNative(long instance, long* args)
    {
        ((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
