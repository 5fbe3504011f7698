/*
 * Stores an atlas, a sprite name and a tint as a reusable asset and applies all three to a
 * UISprite in one call. The Unity_ methods write and read these fields in the same order, with
 * Color handled by its own serializer, and the static methods reach members through GC handles.
 */
using UnityEngine;
using ElvaRen.Framework;

using UnityEngine.Serialization;
						
[Category("UI")]
public class AtlasIcon : ScriptableObject, IUnitySerializable
{
    public UIAtlas Atlas;
    public string SpriteName;
    public Color Color = Color.white;

    public AtlasIcon()
    {
    }
    
    /// <summary>
    /// Overwrites the sprite's atlas, name and colour with the stored values. A null sprite throws
    /// NullReferenceException, and a null Atlas or SpriteName is copied as it is.
    /// </summary>
    public void SetOnSprite(UISprite sprite)
    {
        sprite.atlas = Atlas;
        sprite.spriteName = SpriteName;
        sprite.color = Color;
    }

	public override void Unity_Serialize ()
	{
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.Atlas);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString (this.SpriteName);
	    this.Color.Unity_Serialize ();
	    UnityEngine.Serialization.SerializedStateWriter.Instance.Align ();
	}
	
	/// <summary>
	/// Reads in the order Unity_Serialize writes: atlas reference, name, colour, then alignment.
	/// </summary>
	public override void Unity_Deserialize ()
	{
	    this.Atlas = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UIAtlas);
	    this.SpriteName = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string);
	    this.Color.Unity_Deserialize ();
	    UnityEngine.Serialization.SerializedStateReader.Instance.Align ();
	}
	/// <summary>
	/// Atlas is the only object reference, so it is the only field remapped.
	/// </summary>
	public override void Unity_RemapPPtrs ()
	{
	    if ((this.Atlas != null)) {
	        this.Atlas = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.Atlas) as UIAtlas);
	    }
	}

	protected internal AtlasIcon (System.UIntPtr dummy) : 
			base(dummy)
	{
	}
	
	public unsafe static long InvokeSetOnSprite (long instance, long* args)
	{
	    ((AtlasIcon)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetOnSprite(((UISprite)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
	    return -1;
	}
	
	public unsafe static long InvokeUnityDeserialize (long instance, long* args)
	{
	    ((AtlasIcon)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
	    return -1;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs (long instance, long* args)
	{
	    ((AtlasIcon)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
	    return -1;
	}
	
	public unsafe static long InvokeUnitySerialize (long instance, long* args)
	{
	    ((AtlasIcon)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
	    return -1;
	}
}
