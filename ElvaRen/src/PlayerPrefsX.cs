/*
 * Stores booleans in Unity PlayerPrefs as the ints 1 and 0, reading any other stored value, and
 * any missing key, as false.
 */
using System;
using UnityEngine;

public class PlayerPrefsX {
	
	public PlayerPrefsX() {
	}
		
	public static void SetBool(string name, bool booleanValue){
		// Writes only when the stored value differs. Because a missing key reads as false,
		// SetBool(name, false) on an unused key leaves it absent, and GetBool(name, true) then
		// still returns true.
		if(PlayerPrefsX.GetBool(name) != booleanValue){
			PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
		}
	}
		
	public static bool GetBool(string name){
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
		
	public static bool GetBool(string name, bool defaultValue){
		if(PlayerPrefs.HasKey(name)){
			return PlayerPrefsX.GetBool(name);
		}
		
		return defaultValue;
	}
	protected internal PlayerPrefsX(UIntPtr dummy) {
    }

    public unsafe static long GetBoolNative(long instance, long* args) {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(GetBool(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args))));
    }

    public unsafe static long GetBoolWithDefaultNative(long instance, long* args) {
        // The string pointer is in the first 8-byte slot and the flag is the byte at offset 8; the
        // bool result is returned through ObjectToGCHandle.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(GetBool(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args)), (((sbyte*)args)[8] != 0)));
    }

    public unsafe static long SetBoolNative(long instance, long* args) {
        SetBool(System.Runtime.InteropServices.Marshal.PtrToStringUni(*((IntPtr*)args)), (((sbyte*)args)[8] != 0));
        return -1;
    }

}
