// Stands in for PlayMaker's stock action library (namespace HutongGames.PlayMaker.Actions): the actions built through their parameterless constructor (PlayerPrefsGetInt to S...).
// Only the type descriptors in 006_ElvaRen/src/UnityEngine/Internal/Types name these actions; each is an empty action
// with the constructor its descriptor calls. The state machines that would run them live in scenes, which are absent.
using System;

namespace HutongGames.PlayMaker.Actions
{
	public class PlayerPrefsGetInt : FsmStateAction { }
	public class PlayerPrefsGetString : FsmStateAction { }
	public class PlayerPrefsHasKey : FsmStateAction { }
	public class PlayerPrefsSetFloat : FsmStateAction { }
	public class PlayerPrefsSetInt : FsmStateAction { }
	public class PlayerPrefsSetString : FsmStateAction { }
	public class ProjectLocationToMap : FsmStateAction { public enum MapProjection { } }
	public class RandomBool : FsmStateAction { }
	public class RandomEvent : FsmStateAction { }
	public class RandomFloat : FsmStateAction { }
	public class RandomInt : FsmStateAction { }
	public class RandomWait : FsmStateAction { }
	public class Raycast : FsmStateAction { }
	public class RebuildTextures : FsmStateAction { }
	public class RectContains : FsmStateAction { }
	public class RectOverlaps : FsmStateAction { }
	public class RemoveMixingTransform : FsmStateAction { }
	public class ResetGUIMatrix : FsmStateAction { }
	public class ResetInputAxes : FsmStateAction { }
	public class RestartLevel : FsmStateAction { }
	public class RewindAnimation : FsmStateAction { }
	public class Rotate : FsmStateAction { }
	public class RotateGUI : FsmStateAction { }
	public class RunFSM : FsmStateAction { }
	public class RunFSMAction : FsmStateAction { }
	public class SampleCurve : FsmStateAction { }
	public class ScaleGUI : FsmStateAction { }
	public class ScaleTime : FsmStateAction { }
	public class ScreenPick : FsmStateAction { }
	public class ScreenToWorldPoint : FsmStateAction { }
	public class SelectRandomColor : FsmStateAction { }
	public class SelectRandomGameObject : FsmStateAction { }
	public class SelectRandomString : FsmStateAction { }
	public class SelectRandomVector3 : FsmStateAction { }
	public class SendEvent : FsmStateAction { }
	public class SendEventByName : FsmStateAction { }
	public class SendEventToFsm : FsmStateAction { }
	public class SendMessage : FsmStateAction { public enum MessageType { } }
	public class SendRandomEvent : FsmStateAction { }
	public class SequenceEvent : FsmStateAction { }
	public class SetAllFsmGameObject : FsmStateAction { }
	public class SetAmbientLight : FsmStateAction { }
	public class SetAnimationSpeed : FsmStateAction { }
	public class SetAnimationTime : FsmStateAction { }
	public class SetAnimationWeight : FsmStateAction { }
	public class SetAudioClip : FsmStateAction { }
	public class SetAudioLoop : FsmStateAction { }
	public class SetAudioPitch : FsmStateAction { }
	public class SetAudioVolume : FsmStateAction { }
	public class SetBackgroundColor : FsmStateAction { }
	public class SetBoolValue : FsmStateAction { }
	public class SetCameraCullingMask : FsmStateAction { }
	public class SetCameraFOV : FsmStateAction { }
	public class SetColorRGBA : FsmStateAction { }
	public class SetColorValue : FsmStateAction { }
	public class SetDrag : FsmStateAction { }
	public class SetEnumValue : FsmStateAction { }
	public class SetEventData : FsmStateAction { }
	public class SetEventTarget : FsmStateAction { }
	public class SetFlareStrength : FsmStateAction { }
	public class SetFloatValue : FsmStateAction { }
	public class SetFogColor : FsmStateAction { }
	public class SetFogDensity : FsmStateAction { }
	public class SetFsmBool : FsmStateAction { }
	public class SetFsmColor : FsmStateAction { }
	public class SetFsmFloat : FsmStateAction { }
	public class SetFsmGameObject : FsmStateAction { }
	public class SetFsmInt : FsmStateAction { }
	public class SetFsmMaterial : FsmStateAction { }
	public class SetFsmObject : FsmStateAction { }
	public class SetFsmQuaternion : FsmStateAction { }
	public class SetFsmRect : FsmStateAction { }
	public class SetFsmString : FsmStateAction { }
	public class SetFsmTexture : FsmStateAction { }
	public class SetFsmVariable : FsmStateAction { }
	public class SetFsmVector2 : FsmStateAction { }
	public class SetFsmVector3 : FsmStateAction { }
	public class SetGUIAlpha : FsmStateAction { }
	public class SetGUIBackgroundColor : FsmStateAction { }
	public class SetGUIColor : FsmStateAction { }
	public class SetGUIContentColor : FsmStateAction { }
	public class SetGUIDepth : FsmStateAction { }
	public class SetGUISkin : FsmStateAction { }
	public class SetGUIText : FsmStateAction { }
	public class SetGUITexture : FsmStateAction { }
	public class SetGameObject : FsmStateAction { }
	public class SetGameVolume : FsmStateAction { }
	public class SetGravity : FsmStateAction { }
}
