/*
 * Contract for damage payloads: a settable Normal, which BaseDamager fills in from a blast
 * direction or from collision contacts. The Invoke helpers get and set it through GC handles, with
 * the Vector3 boxed.
 */
using UnityEngine;
using WinRTBridge;

public interface IDamageData
{
    Vector3 Normal { get; set; }
	
	public unsafe static long InvokeGetNormal(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((IDamageData)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Normal);
	}
	
	public unsafe static long InvokeSetNormal(long instance, long* args) {
		((IDamageData)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Normal = (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		return -1L;
	}
}
