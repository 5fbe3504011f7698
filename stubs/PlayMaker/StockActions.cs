// Stands in for PlayMaker's stock action library (namespace HutongGames.PlayMaker.Actions): the actions built through their parameterless constructor (G... to PlayerPrefsGetFloat).
// Only the type descriptors in 006_ElvaRen/src/UnityEngine/Internal/Types name these actions; each is an empty action
// with the constructor its descriptor calls. The state machines that would run them live in scenes, which are absent.
using System;

namespace HutongGames.PlayMaker.Actions
{
	public class GUIAction : FsmStateAction { }
	public class GUIBox : FsmStateAction { }
	public class GUIButton : FsmStateAction { }
	public class GUIContentAction : FsmStateAction { }
	public class GUIElementHitTest : FsmStateAction { }
	public class GUIHorizontalSlider : FsmStateAction { }
	public class GUILabel : FsmStateAction { }
	public class GUILayoutAction : FsmStateAction { }
	public class GUILayoutBeginArea : FsmStateAction { }
	public class GUILayoutBeginAreaFollowObject : FsmStateAction { }
	public class GUILayoutBeginCentered : FsmStateAction { }
	public class GUILayoutBeginHorizontal : FsmStateAction { }
	public class GUILayoutBeginScrollView : FsmStateAction { }
	public class GUILayoutBeginVertical : FsmStateAction { }
	public class GUILayoutBox : FsmStateAction { }
	public class GUILayoutButton : FsmStateAction { }
	public class GUILayoutConfirmPasswordField : FsmStateAction { }
	public class GUILayoutEmailField : FsmStateAction { }
	public class GUILayoutEndArea : FsmStateAction { }
	public class GUILayoutEndCentered : FsmStateAction { }
	public class GUILayoutEndHorizontal : FsmStateAction { }
	public class GUILayoutEndScrollView : FsmStateAction { }
	public class GUILayoutEndVertical : FsmStateAction { }
	public class GUILayoutFlexibleSpace : FsmStateAction { }
	public class GUILayoutFloatField : FsmStateAction { }
	public class GUILayoutFloatLabel : FsmStateAction { }
	public class GUILayoutHorizontalSlider : FsmStateAction { }
	public class GUILayoutIntField : FsmStateAction { }
	public class GUILayoutIntLabel : FsmStateAction { }
	public class GUILayoutLabel : FsmStateAction { }
	public class GUILayoutPasswordField : FsmStateAction { }
	public class GUILayoutRepeatButton : FsmStateAction { }
	public class GUILayoutSpace : FsmStateAction { }
	public class GUILayoutTextField : FsmStateAction { }
	public class GUILayoutTextLabel : FsmStateAction { }
	public class GUILayoutToggle : FsmStateAction { }
	public class GUILayoutToolbar : FsmStateAction { }
	public class GUILayoutVerticalSlider : FsmStateAction { }
	public class GUITooltip : FsmStateAction { }
	public class GUIVerticalSlider : FsmStateAction { }
	public class GetStringRight : FsmStateAction { }
	public class GetSubstring : FsmStateAction { }
	public class GetSystemDateTime : FsmStateAction { }
	public class GetTag : FsmStateAction { }
	public class GetTagCount : FsmStateAction { }
	public class GetTimeInfo : FsmStateAction { public enum TimeInfo { } }
	public class GetTouchCount : FsmStateAction { }
	public class GetTouchInfo : FsmStateAction { }
	public class GetTransform : FsmStateAction { }
	public class GetTriggerInfo : FsmStateAction { }
	public class GetVector3XYZ : FsmStateAction { }
	public class GetVectorLength : FsmStateAction { }
	public class GetVelocity : FsmStateAction { }
	public class GetVertexCount : FsmStateAction { }
	public class GetVertexPosition : FsmStateAction { }
	public class GotoPreviousState : FsmStateAction { }
	public class HasComponent : FsmStateAction { }
	public class IntAdd : FsmStateAction { }
	public class IntChanged : FsmStateAction { }
	public class IntClamp : FsmStateAction { }
	public class IntCompare : FsmStateAction { }
	public class IntOperator : FsmStateAction { public enum Operation { } }
	public class IntSwitch : FsmStateAction { }
	public class InverseTransformDirection : FsmStateAction { }
	public class InverseTransformPoint : FsmStateAction { }
	public class InvokeMethod : FsmStateAction { }
	public class IsKinematic : FsmStateAction { }
	public class IsSleeping : FsmStateAction { }
	public class KillDelayedEvents : FsmStateAction { }
	public class LoadLevel : FsmStateAction { }
	public class LoadLevelNum : FsmStateAction { }
	public class LookAt : FsmStateAction { }
	public class MouseLook : FsmStateAction { public enum RotationAxes { } }
	public class MouseLook2 : FsmStateAction { public enum RotationAxes { } }
	public class MousePick : FsmStateAction { }
	public class MousePickEvent : FsmStateAction { }
	public class MoveObject : FsmStateAction { }
	public class MoveTowards : FsmStateAction { }
	public class NextFrameEvent : FsmStateAction { }
	public class ObjectCompare : FsmStateAction { }
	public class PerSecond : FsmStateAction { }
	public class PlayAnimation : FsmStateAction { }
	public class PlayRandomAnimation : FsmStateAction { }
	public class PlayRandomSound : FsmStateAction { }
	public class PlaySound : FsmStateAction { }
	public class PlayerPrefsDeleteAll : FsmStateAction { }
	public class PlayerPrefsDeleteKey : FsmStateAction { }
	public class PlayerPrefsGetFloat : FsmStateAction { }
}
