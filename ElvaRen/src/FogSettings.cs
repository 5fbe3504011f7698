/*
 * Holds four fog values: color, start and end distances, and density. They can be blended, copied,
 * captured from RenderSettings and serialized. Lerp and CopyFrom work field by field on existing
 * instances. The Invoke methods forward GC-handle calls from the WinRT bridge.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[Serializable]
public class FogSettings : IUnitySerializable { 

	
	public Color fogColor = Color.black;
	public float fogStartDistance = 100;
	public float fogEndDistance = 200;
	public float fogDensity = 0.01f;
	
	public FogSettings() {
	}

	
	/// <summary>
	/// Each field is read before it is written, so writeTo may be the same object as startFrom.
	/// With start distances 100 and 200 at t = 0.5, fogStartDistance becomes 150. Mathf.Lerp clamps
	/// t, so t = -1 gives 100.
	/// </summary>
	public static void Lerp(FogSettings startFrom,FogSettings to,float t,ref FogSettings writeTo) {	
		
		writeTo.fogStartDistance = Mathf.Lerp(startFrom.fogStartDistance,to.fogStartDistance,t);
		writeTo.fogEndDistance = Mathf.Lerp(startFrom.fogEndDistance,to.fogEndDistance,t);
		writeTo.fogDensity = Mathf.Lerp(startFrom.fogDensity,to.fogDensity,t);
		writeTo.fogColor = Color.Lerp(startFrom.fogColor,to.fogColor,t);
	}
	
	
		public void CopyFrom(FogSettings settings) {
		
		fogColor = settings.fogColor;
		fogDensity = settings.fogDensity;
		fogStartDistance = settings.fogStartDistance;
		fogEndDistance = settings.fogEndDistance;
	}
	
	/// <summary>
	/// Copies only these four values; no other fog setting from RenderSettings is captured.
	/// </summary>
	public void SetFromSceneSettings() {
		fogColor = RenderSettings.fogColor;
		fogDensity = RenderSettings.fogDensity;
		fogStartDistance = RenderSettings.fogStartDistance;
		fogEndDistance = RenderSettings.fogEndDistance;
		
	}
		
		#region IUnitySerializable implementation
	
	public virtual void Unity_Serialize() {
	
		
		
		fogColor.Unity_Serialize();
		
		// The floats are written in start, end, density order, which differs from the field order.
		// Unity_Deserialize reads them in that same order, so any change must be made in both.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteSingle(fogStartDistance);
		SerializedStateWriter.Instance.WriteSingle(fogEndDistance);
		SerializedStateWriter.Instance.WriteSingle(fogDensity);
		
	}
	
	public virtual void Unity_Deserialize() {

		fogColor.Unity_Deserialize();

		SerializedStateReader.Instance.Align();
		
		fogStartDistance = SerializedStateReader.Instance.ReadSingle();
		fogEndDistance = SerializedStateReader.Instance.ReadSingle();
		fogDensity = SerializedStateReader.Instance.ReadSingle();
	}
	
	public virtual void Unity_RemapPPtrs() {

	}
	
	#endregion
	
	/// <summary>
	/// Field initializers still run, so an instance made here starts with the defaults: black, 100,
	/// 200 and 0.01.
	/// </summary>
	protected internal FogSettings(UIntPtr dummy) {
	}
	
	#region WinRT bridge
	
	public static unsafe long InvokeCopyFrom(long instance, long* args) {
		((FogSettings)GCHandledObjects.GCHandleToObject(instance)).CopyFrom((FogSettings)GCHandledObjects.GCHandleToObject(*args));
		return -1;
	}
	
	public static unsafe long InvokeSetFromSceneSettings(long instance, long* args) {
		((FogSettings)GCHandledObjects.GCHandleToObject(instance)).SetFromSceneSettings();
		return -1;
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
		((FogSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
		((FogSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args) {
		((FogSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
	
	#endregion
}
