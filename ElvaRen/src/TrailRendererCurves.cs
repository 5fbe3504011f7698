/*
 * Drives a TrailRenderer's start width, end width and trail time from three animation curves, each
 * evaluated at the time elapsed since the object was last spawned. OnSpawned resets the clock and
 * applies the curves at time zero, and Update adds scaled frame time and reapplies them every
 * frame. The serialization hooks write and read the three curves and the renderer reference in a
 * fixed order, and remap that reference.
 */
using ElvaRen.Framework;
using UnityEngine;

/// <summary>
/// Controls the curves of a trail renderer
/// </summary>
public class TrailRendererCurves : MonoBehaviour {
	
	/// <summary>
	/// Each curve is evaluated at seconds since spawn; outside the curve's keys, its wrap mode
	/// decides the value.
	/// </summary>
	public AnimationCurve startWidthCurve;
	public AnimationCurve endWidthCurve;
	public AnimationCurve trailTimeCurve;
	
	/// <summary>
	/// UpdateTrail dereferences this every frame, so it has to be assigned.
	/// </summary>
	public TrailRenderer TrailRenderer;
	
	/// <summary>
	/// Scaled seconds since the last OnSpawned. If OnSpawned never runs, it counts up from 0
	/// starting with the first Update.
	/// </summary>
	private float time;
	
	public TrailRendererCurves() {
	}
	
	void OnSpawned() {
		// Restarts the clock and applies the time-0 curve values right away, before the next
		// Update.
		time = 0;
		UpdateTrail();
	}
	
	void Update()
	{
		// Uses scaled time, so the curves pause at time scale 0 and slow down along with it.
		time += Time.deltaTime;
		UpdateTrail();
	}
	
	/// <summary>
	/// Updates the trail renderer's settings with the current values of the curves
	/// </summary>
	private void UpdateTrail()
	{
		TrailRenderer.startWidth	= startWidthCurve.Evaluate(time);
		TrailRenderer.endWidth 		= endWidthCurve.Evaluate(time);
		// TrailRenderer.time sets how many seconds trail points last.
		TrailRenderer.time			= trailTimeCurve.Evaluate(time);
	}

    #region Serializable

    public override void Unity_Serialize()
    {
        // The write order here must match the read order in Unity_Deserialize.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.startWidthCurve);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.endWidthCurve);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.trailTimeCurve);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((object)this.TrailRenderer);
    }

    public override void Unity_Deserialize()
    {
        this.startWidthCurve = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve()) as AnimationCurve;
        this.endWidthCurve = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve()) as AnimationCurve;
        this.trailTimeCurve = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve()) as AnimationCurve;
        this.TrailRenderer = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject()) as TrailRenderer;
    }

    public override void Unity_RemapPPtrs()
    {
        // Only the renderer reference is remapped; the curves are plain data.
        if (this.TrailRenderer != null)
        {
            this.TrailRenderer = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object)this.TrailRenderer) as TrailRenderer);
        }
    }

    #endregion Serializable
    protected internal TrailRendererCurves(System.UIntPtr dummy) : base(dummy) { }
    public static unsafe long InvokeOnSpawned(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnSpawned();return -1; }
    public static unsafe long InvokeUnityDeserialize(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();return -1; }
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();return -1; }
    public static unsafe long InvokeUnitySerialize(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();return -1; }
    public static unsafe long InvokeUpdate(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Update();return -1; }
    public static unsafe long InvokeUpdateTrail(long instance, long* args) { ((TrailRendererCurves)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateTrail();return -1; }
}
