/*
 * Stores the feedback server address and project name as a ScriptableObject asset, and exchanges
 * comments with that server as JSON over HTTP. Load fetches the asset from Resources. PostComment
 * stamps a comment with the project name and sends it, while GetComments fetches the project's
 * list and blocks until it arrives.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Text;
using JsonFx.Json;

public class CommentSettings : ScriptableObject, IUnitySerializable
{
	public string ProjectName;
	
	public string ServerUrl = "http://feedback-server.example/";
	
	public CommentSettings()
	{
	}
	
	public static CommentSettings Load()
	{
		// Resources.Load returns null when no asset named CommentSettings exists, so callers
		// receive null in that case.
		var r = (CommentSettings)Resources.Load("CommentSettings", typeof(CommentSettings));
		
		return r;
	}
	
	public void PostComment(Comment c)
	{
		// The passed comment is changed in place, so after the call it carries this project name.
		c.Project = ProjectName;
		
		var url = ServerUrl + @"/api/Comments";
		
		string s = JsonWriter.Serialize(c);
		
		var hashTable = new Dictionary<string, string>();
		
		hashTable.Add("Content-Type", "text/json");
		
		// Supplying a body makes WWW send a POST carrying the UTF-8 JSON and the given header.
		var www = new WWW(url, Encoding.UTF8.GetBytes(s), hashTable);
	}
	
	public IEnumerable<Comment> GetComments()
	{
		string url = ServerUrl + @"/api/Comments/" + ProjectName;
		
		WWW www = new WWW(url);
		
		// Spins on isDone, so the calling thread is held until the request completes.
		while (!www.isDone)
		{
			
		}
		
		if (String.IsNullOrEmpty(www.error))
		{
			// The response text is expected to be a JSON array of comments; on an error the method
			// logs it and returns an empty array.
			return JsonReader.Deserialize<Comment[]>(www.text);
		}
		
		Debug.LogError(@"Error when getting comments: " + www.error);
		
		return new Comment[]{};
	}
	
	//Editor only
	public void Delete(Comment comment)
	{
		Debug.LogError("Deleting only supported in editor");
	}

    public override void Unity_Serialize()
    {
        // The write order, ServerUrl then ProjectName, must match the read order in
        // Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(ServerUrl);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(ProjectName);
    }

    public override void Unity_Deserialize()
    {
        ServerUrl = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        ProjectName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
    }

    public override void Unity_RemapPPtrs()
    {
    }

    [CLSCompliant(false)]
    protected internal CommentSettings(UIntPtr dummy) : base(dummy)
    {
    }
    [CLSCompliant(false)]
    public static unsafe long DeleteNative(long instance, long* args)
    {
        ((CommentSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Delete((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long LoadNative(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Load());
    }
    [CLSCompliant(false)]
    public static unsafe long PostCommentNative(long instance, long* args)
    {
        ((CommentSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PostComment((Comment)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_DeserializeNative(long instance, long* args)
    {
        ((CommentSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_RemapPPtrsNative(long instance, long* args)
    {
        ((CommentSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    [CLSCompliant(false)]
    public static unsafe long Unity_SerializeNative(long instance, long* args)
    {
        ((CommentSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
