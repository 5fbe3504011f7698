/*
 * Keeps a list of UIWidget components. When none was assigned, Awake fills the list with every
 * UIWidget on this object and its children, inactive ones included. The Unity_ methods store the
 * list as a count followed by each reference, and the static methods reach members through GC
 * handles.
 */
using UnityEngine;

using UnityEngine.Serialization;
public class FastSizer : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// Set in the inspector. A null or empty array is replaced in Awake.
    /// </summary>
    public UIWidget[] SizingWidgets;

    public FastSizer()
    {
    }

    private void Awake()
    {
        if (SizingWidgets == null || SizingWidgets.Length == 0)
        {
            // The true argument includes inactive children, and the result also includes widgets
            // on this GameObject itself.
            SizingWidgets = this.GetComponentsInChildren<UIWidget>(true);
        }
    }
	/// <summary>
	/// A null array is written as count 0, so Unity_Deserialize gives back an empty array rather
	/// than null.
	/// </summary>
	public override void Unity_Serialize ()
	{
	    if ((this.SizingWidgets == null)) {
	        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32 (0);
	    }
	    else {
	        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32 (this.SizingWidgets.Length);
	        for (int i = 0; (i < this.SizingWidgets.Length); i = (i + 1)) {
	            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.SizingWidgets[i]);
	        }
	    }
	}
	
	public override void Unity_Deserialize ()
	{
	    // The array length comes from the count written first. For a count of 3, the next three
	    // references fill slots 0 to 2.
	    this.SizingWidgets = new UIWidget[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
	    for (int i = 0; (i < this.SizingWidgets.Length); i = (i + 1)) {
	        this.SizingWidgets[i] = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UIWidget);
	    }
	}
	/// <summary>
	/// Every slot, null or not, is passed to the remapper and overwritten with its result.
	/// </summary>
	public override void Unity_RemapPPtrs ()
	{
	    if ((this.SizingWidgets != null)) {
	        for (int i = 0; (i < this.SizingWidgets.Length); i = (i + 1)) {
	            this.SizingWidgets[i] = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.SizingWidgets[i]) as UIWidget);
	        }
	    }
	}
	protected internal FastSizer (System.UIntPtr dummy) : 
			base(dummy)
	{
	}
	
	public unsafe static long InvokeAwake (long instance, long* args)
	{
	    ((FastSizer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
	    return -1;
	}
	
	public unsafe static long InvokeUnityDeserialize (long instance, long* args)
	{
	    ((FastSizer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
	    return -1;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs (long instance, long* args)
	{
	    ((FastSizer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
	    return -1;
	}
	
	public unsafe static long InvokeUnitySerialize (long instance, long* args)
	{
	    ((FastSizer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
	    return -1;
	}
}
