/*
 * Holds one ambient light color. The color can be blended, copied, captured from the scene's
 * RenderSettings, and written or read through the serialized-state writer and reader. The Invoke
 * methods unwrap GC handles so the WinRT bridge can make the same calls.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;


[Serializable]
public class AmbientLightSettings : IUnitySerializable { 

	public Color ambientLight = Color.grey;
	
	public AmbientLightSettings() {
		ambientLight = Color.grey;
	}
	
	
	/// <summary>
	/// Blends with Color.Lerp, which clamps t to 0..1. For example, grey (0.5) toward white (1) at
	/// t = 0.5 gives 0.75 per channel. writeTo must already exist, because only its field is
	/// assigned.
	/// </summary>
	public static void Lerp(AmbientLightSettings startFrom,AmbientLightSettings to,float t,ref AmbientLightSettings writeTo) {	
		
		writeTo.ambientLight = Color.Lerp(startFrom.ambientLight,to.ambientLight,t);
		
	}
	
	public void CopyFrom(AmbientLightSettings settings) {
		
		ambientLight = settings.ambientLight;
	}
	
	public void SetFromSceneSettings() {
		ambientLight = RenderSettings.ambientLight;
	}
	
	#region IUnitySerializable implementation
	
	public virtual void Unity_Serialize() {
	
		
		ambientLight.Unity_Serialize();
		// Unity_Deserialize calls Align at the same point after reading the color, so the two must
		// stay in step.
		SerializedStateWriter.Instance.Align();
		
	}
	
	public virtual void Unity_Deserialize() {

		ambientLight.Unity_Deserialize();
		SerializedStateReader.Instance.Align();
	}
	
	public virtual void Unity_RemapPPtrs() {

	
	}
	
	#endregion
	
	/// <summary>
	/// Field initializers still run here, so ambientLight starts grey even though the body is
	/// empty.
	/// </summary>
	protected internal AmbientLightSettings(UIntPtr dummy) {
	}
	
	#region WinRT bridge
	
	public static unsafe long InvokeCopyFrom(long instance, long* args) {
		((AmbientLightSettings)GCHandledObjects.GCHandleToObject(instance)).CopyFrom((AmbientLightSettings)GCHandledObjects.GCHandleToObject(*args));
		return -1;
	}
	
	public static unsafe long InvokeSetFromSceneSettings(long instance, long* args) {
		((AmbientLightSettings)GCHandledObjects.GCHandleToObject(instance)).SetFromSceneSettings();
		return -1;
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
		((AmbientLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
		((AmbientLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args) {
		((AmbientLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
	
	#endregion
}
