// Stands in for PlayMaker's stock action library (namespace HutongGames.PlayMaker.Actions): the actions built through their (UIntPtr) bridge constructor.
// Only the type descriptors in ElvaRen/src/UnityEngine/Internal/Types name these actions; each is an empty action
// with the constructor its descriptor calls. The state machines that would run them live in scenes, which are absent.
using System;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Has no fields and only the empty OnEnter it inherits, so running it here changes nothing,
	/// unlike PlayMaker's ActivateGameObject, which sets a game object active or inactive when its
	/// state is entered.
	/// </summary>
	public class ActivateGameObject : FsmStateAction { protected internal ActivateGameObject(UIntPtr dummy) : base(dummy) { } }
	public class AddAnimationClip : FsmStateAction { protected internal AddAnimationClip(UIntPtr dummy) : base(dummy) { } }
	public class AddComponent : FsmStateAction { protected internal AddComponent(UIntPtr dummy) : base(dummy) { } }
	public class AddExplosionForce : FsmStateAction { protected internal AddExplosionForce(UIntPtr dummy) : base(dummy) { } }
	public class AddForce : FsmStateAction { protected internal AddForce(UIntPtr dummy) : base(dummy) { } }
	public class AddMixingTransform : FsmStateAction { protected internal AddMixingTransform(UIntPtr dummy) : base(dummy) { } }
	public class AddScript : FsmStateAction { protected internal AddScript(UIntPtr dummy) : base(dummy) { } }
	public class AddTorque : FsmStateAction { protected internal AddTorque(UIntPtr dummy) : base(dummy) { } }
	public class AnimateColor : FsmStateAction { protected internal AnimateColor(UIntPtr dummy) : base(dummy) { } }
	public class AnimateFloat : FsmStateAction { protected internal AnimateFloat(UIntPtr dummy) : base(dummy) { } }
	public class AnimateFloatV2 : FsmStateAction { protected internal AnimateFloatV2(UIntPtr dummy) : base(dummy) { } }
	public class AnimateFsmAction : FsmStateAction { public enum Calculation { } protected internal AnimateFsmAction(UIntPtr dummy) : base(dummy) { } }
	public class AnimateRect : FsmStateAction { protected internal AnimateRect(UIntPtr dummy) : base(dummy) { } }
	public class AnimateVector3 : FsmStateAction { protected internal AnimateVector3(UIntPtr dummy) : base(dummy) { } }
	public class AnimationSettings : FsmStateAction { protected internal AnimationSettings(UIntPtr dummy) : base(dummy) { } }
	public class AnyKey : FsmStateAction { protected internal AnyKey(UIntPtr dummy) : base(dummy) { } }
	/// <summary>
	/// Empty as well: entering this action here leaves the application running, unlike PlayMaker's
	/// ApplicationQuit, which calls Application.Quit.
	/// </summary>
	public class ApplicationQuit : FsmStateAction { protected internal ApplicationQuit(UIntPtr dummy) : base(dummy) { } }
	public class ApplicationRunInBackground : FsmStateAction { protected internal ApplicationRunInBackground(UIntPtr dummy) : base(dummy) { } }
	public class ArrayAdd : FsmStateAction { protected internal ArrayAdd(UIntPtr dummy) : base(dummy) { } }
	public class ArrayClear : FsmStateAction { protected internal ArrayClear(UIntPtr dummy) : base(dummy) { } }
	public class ArrayDeleteAt : FsmStateAction { protected internal ArrayDeleteAt(UIntPtr dummy) : base(dummy) { } }
	public class ArrayForEach : FsmStateAction { protected internal ArrayForEach(UIntPtr dummy) : base(dummy) { } }
	public class ArrayGet : FsmStateAction { protected internal ArrayGet(UIntPtr dummy) : base(dummy) { } }
	public class ArrayResize : FsmStateAction { protected internal ArrayResize(UIntPtr dummy) : base(dummy) { } }
	public class ArraySet : FsmStateAction { protected internal ArraySet(UIntPtr dummy) : base(dummy) { } }
	public class ArraySort : FsmStateAction { protected internal ArraySort(UIntPtr dummy) : base(dummy) { } }
	public class AudioMute : FsmStateAction { protected internal AudioMute(UIntPtr dummy) : base(dummy) { } }
	public class AudioPause : FsmStateAction { protected internal AudioPause(UIntPtr dummy) : base(dummy) { } }
	public class AudioPlay : FsmStateAction { protected internal AudioPlay(UIntPtr dummy) : base(dummy) { } }
	public class AudioStop : FsmStateAction { protected internal AudioStop(UIntPtr dummy) : base(dummy) { } }
	public class AxisEvent : FsmStateAction { protected internal AxisEvent(UIntPtr dummy) : base(dummy) { } }
	public class BlendAnimation : FsmStateAction { protected internal BlendAnimation(UIntPtr dummy) : base(dummy) { } }
	public class Blink : FsmStateAction { protected internal Blink(UIntPtr dummy) : base(dummy) { } }
	public class BoolAllTrue : FsmStateAction { protected internal BoolAllTrue(UIntPtr dummy) : base(dummy) { } }
	public class BoolAnyTrue : FsmStateAction { protected internal BoolAnyTrue(UIntPtr dummy) : base(dummy) { } }
	public class BoolChanged : FsmStateAction { protected internal BoolChanged(UIntPtr dummy) : base(dummy) { } }
	public class BoolFlip : FsmStateAction { protected internal BoolFlip(UIntPtr dummy) : base(dummy) { } }
	public class BoolNoneTrue : FsmStateAction { protected internal BoolNoneTrue(UIntPtr dummy) : base(dummy) { } }
	public class BoolOperator : FsmStateAction { public enum Operation { } protected internal BoolOperator(UIntPtr dummy) : base(dummy) { } }
	public class WorldToScreenPoint : FsmStateAction { protected internal WorldToScreenPoint(UIntPtr dummy) : base(dummy) { } }
}
