/*
 * Describes a directional light as a rotation, an intensity and a LUT texture. These are held
 * locally, or taken from a connected DirectionalLight when one is set. The properties route reads
 * and writes to that light, so Lerp and CopyFrom act on it too. LUT blending goes through shared
 * statics on RenderSettingsHandler.Instance rather than through each instance. Only the connected
 * light reference is serialized, not the local values. The Invoke methods expose the members
 * through GC handles for the WinRT bridge.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[Serializable]
public class DirectionalLightSettings : IUnitySerializable { 

	Quaternion _rotation;
	float _intensity;
	Texture _lutTexture;
	
	/// The connected light is used (if not null) instead of the settings
	public DirectionalLight connectedCustomLight;
	
	public DirectionalLightSettings() {
	}
	
	/// <summary>
	/// With a connected light, rotation reads and writes that light's transform, and _rotation is
	/// left untouched.
	/// </summary>
	public Quaternion rotation {
			get {
				if(connectedCustomLight!=null)
					return connectedCustomLight.transform.rotation;
				else
					return _rotation;
			}
			set {
				if(connectedCustomLight!=null)
					connectedCustomLight.transform.rotation = value;
				else
					_rotation = value;
				
			}
		
	}
	
	public float intensity {
			get {
				if(connectedCustomLight!=null)
					return connectedCustomLight.intensity;
				else
					return _intensity;
			}
			set {
				if(connectedCustomLight!=null)
					connectedCustomLight.intensity = value;
				else
					_intensity = value;
			}
		
	}
	
	/// <summary>
	/// The getter copies the connected light's LUT into _lutTexture before returning it. The setter
	/// only writes the field, so with a connected light a value set here is replaced on the next
	/// read.
	/// </summary>
	public Texture lutTexture{
		get {
			if(connectedCustomLight!=null)
				_lutTexture = connectedCustomLight.lutTexture;
			return _lutTexture;
		}
		set{ 
			_lutTexture=value;
		}
	}
	
		/// <summary>
		/// Slerp and Mathf.Lerp clamp t to 0..1, so t = 2 gives to's rotation and intensity. The
		/// LUT is not blended from startFrom: LerpLut receives only the target LUT and t. globalLut
		/// is read after LerpLut, so writeTo gets the updated result.
		/// </summary>
		public static void Lerp(DirectionalLightSettings startFrom,DirectionalLightSettings to,float t,ref DirectionalLightSettings writeTo) {	
		
		writeTo.rotation = Quaternion.Slerp(startFrom.rotation,to.rotation,t);
		writeTo.intensity = Mathf.Lerp (startFrom.intensity,to.intensity,t);
		
		RenderSettingsHandler.Instance.directionalLightStatics.LerpLut(to.lutTexture,t);
		writeTo.lutTexture = RenderSettingsHandler.Instance.directionalLightStatics.globalLut;
		
	}
	
	public void CopyFrom(DirectionalLightSettings settings) {
		
		rotation = settings.rotation;
		intensity = settings.intensity;
		lutTexture = settings.lutTexture;
	}
	
	#region IUnitySerializable implementation
	
	public virtual void Unity_Serialize() {

		// Writes only the object reference, so Unity_Deserialize must read back exactly one
		// object.
		SerializedStateWriter.Instance.WriteUnityEngineObject(connectedCustomLight);

	}
	
	public virtual void Unity_Deserialize() {

		connectedCustomLight = SerializedStateReader.Instance.ReadUnityEngineObject() as DirectionalLight;

	}
	
	public virtual void Unity_RemapPPtrs() {

		// Uses a plain reference check, so any non-null reference is handed to the remapper. The
		// result then replaces the field, and becomes null if it is not a DirectionalLight.
		if(!object.ReferenceEquals(connectedCustomLight, null))
		connectedCustomLight = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(connectedCustomLight) as DirectionalLight;


	}
	
	#endregion
	
	protected internal DirectionalLightSettings(UIntPtr dummy) {
	}
	
	#region WinRT bridge
	
	public static unsafe long InvokeCopyFrom(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).CopyFrom((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(*args));
		return -1;
	}
	
	/// <summary>
	/// Getters return a new GC handle that wraps the property value, while setters return -1 after
	/// assigning.
	/// </summary>
	public static unsafe long InvokeGetIntensity(long instance, long* args) {
		return GCHandledObjects.ObjectToGCHandle(((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).intensity);
	}
	
	public static unsafe long InvokeGetLutTexture(long instance, long* args) {
		return GCHandledObjects.ObjectToGCHandle(((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).lutTexture);
	}
	
	public static unsafe long InvokeGetRotation(long instance, long* args) {
		return GCHandledObjects.ObjectToGCHandle(((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).rotation);
	}
	
	public static unsafe long InvokeSetIntensity(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).intensity = *(float*)args;
		return -1;
	}
	
	public static unsafe long InvokeSetLutTexture(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).lutTexture = (Texture)GCHandledObjects.GCHandleToObject(*args);
		return -1;
	}
	
	public static unsafe long InvokeSetRotation(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).rotation = (Quaternion)GCHandledObjects.GCHandleToObject(*args);
		return -1;
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args) {
		((DirectionalLightSettings)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
	
	#endregion
}
