/*
 * Pairs PlayMaker action types from the imported namespace with small sealed factories derived
 * from RuntimeTypeInfoBase, so a caller holding only a base reference can ask for the described
 * System.Type or for a new instance. Each factory overrides GetSystemType with a typeof
 * expression, and most also override CreateInstance with a parameterless constructor call that
 * returns the same type as object. MapProjectionFactory and MessageTypeFactory describe nested
 * types, override only GetSystemType and inherit CreateInstance from the base. The factories hold
 * no fields, so they need no setup and their methods can be called in any order.
 */
using HutongGames.PlayMaker.Actions;

namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Sealed like every factory here, so no subclass can override one of the two methods and leave
    /// them naming different types; to add an action, copy this shape and point both methods at the
    /// same type.
    /// </summary>
    public sealed class PlayerPrefsHasKeyFactory : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Each call runs the parameterless constructor, so two calls give two independent objects.
        /// The object return type means a caller must cast, and a cast to PlayerPrefsHasKey always
        /// succeeds because the constructed type is exact.
        /// </summary>
        public override object CreateInstance()
        {
            return new PlayerPrefsHasKey();
        }

        /// <summary>
        /// typeof is bound at compile time, so renaming or removing PlayerPrefsHasKey breaks the
        /// build here rather than failing at run time. The runtime returns the same Type object on
        /// every call, so results can be compared with == or used as dictionary keys.
        /// </summary>
        public override System.Type GetSystemType()
        {
            return typeof(PlayerPrefsHasKey);
        }
    }

    /// <summary>
    /// Short names such as PlayerPrefsSetFloat are looked up in UnityEngine.Internal.Types, then
    /// UnityEngine.Internal and UnityEngine, before the using directive is consulted. A same-named
    /// type added to one of those namespaces would replace the PlayMaker type in both methods
    /// without any error.
    /// </summary>
    public sealed class PlayerPrefsSetFloatFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // For any factory f here that overrides both methods, f.CreateInstance().GetType()
            // equals f.GetSystemType(). For this one both sides are PlayerPrefsSetFloat; writing
            // new PlayerPrefsSetInt() here would still compile but would break that equality.
            return new PlayerPrefsSetFloat();
        }

        public override System.Type GetSystemType()
        {
            // Returns exactly PlayerPrefsSetFloat and not a subtype, so a caller matching with ==
            // on this result will not match any subclass of it; that needs IsAssignableFrom.
            return typeof(PlayerPrefsSetFloat);
        }
    }

    public sealed class PlayerPrefsSetIntFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Compiles only while PlayerPrefsSetInt keeps an accessible parameterless constructor.
            // If its constructor came to require arguments, this call would have to change, along
            // with every caller that creates instances without arguments.
            return new PlayerPrefsSetInt();
        }

        public override System.Type GetSystemType()
        {
            // No constructor runs here, so a caller can inspect the described type without the
            // cost or side effects of CreateInstance, before or without ever calling it.
            return typeof(PlayerPrefsSetInt);
        }
    }

    public sealed class PlayerPrefsSetStringFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // If the constructor throws, the exception passes out of CreateInstance unchanged.
            // Nothing catches it, and new never yields null, so this path never returns null.
            return new PlayerPrefsSetString();
        }

        public override System.Type GetSystemType()
        {
            return typeof(PlayerPrefsSetString);
        }
    }

    public sealed class PlayRandomAnimationFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Each returned PlayRandomAnimation starts with its constructor defaults. The factory
            // does no caching or pooling, so settings applied to one instance never carry over to
            // one created later.
            return new PlayRandomAnimation();
        }

        public override System.Type GetSystemType()
        {
            return typeof(PlayRandomAnimation);
        }
    }

    public sealed class PlayRandomSoundFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new PlayRandomSound();
        }

        public override System.Type GetSystemType()
        {
            return typeof(PlayRandomSound);
        }
    }

    public sealed class PlaySoundFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new PlaySound();
        }

        public override System.Type GetSystemType()
        {
            return typeof(PlaySound);
        }
    }

    /// <summary>
    /// Covers only the outer action. Its nested MapProjection type has a separate factory right
    /// after this one, so the two get distinct Type results even though one is declared inside the
    /// other.
    /// </summary>
    public sealed class ProjectLocationToMapFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ProjectLocationToMap();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ProjectLocationToMap);
        }
    }

    /// <summary>
    /// Overrides only GetSystemType, so CreateInstance comes from RuntimeTypeInfoBase. A sealed,
    /// non-abstract class compiles only if the base supplies a non-abstract CreateInstance.
    /// </summary>
    public sealed class MapProjectionFactory : RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            // The nested type is reached through its outer class and must stay accessible from
            // this assembly. If MapProjection moves out of ProjectLocationToMap, this typeof has
            // to change.
            return typeof(ProjectLocationToMap.MapProjection);
        }
    }

    /// <summary>
    /// Class names are the described type's simple name plus Factory. The two nested-type factories
    /// use only the inner name, so a new nested type whose inner name matches an existing factory
    /// would need a different class name.
    /// </summary>
    public sealed class RandomBoolFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RandomBool();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RandomBool);
        }
    }

    public sealed class RandomEventFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RandomEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RandomEvent);
        }
    }

    public sealed class RandomFloatFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RandomFloat();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RandomFloat);
        }
    }

    public sealed class RandomIntFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RandomInt();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RandomInt);
        }
    }

    public sealed class RandomWaitFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RandomWait();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RandomWait);
        }
    }

    public sealed class RaycastFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Construction is a direct constructor call with no reflection, so the compiler checks
            // that Raycast exists and can be constructed here, instead of the check happening at
            // run time.
            return new Raycast();
        }

        public override System.Type GetSystemType()
        {
            return typeof(Raycast);
        }
    }

    public sealed class RebuildTexturesFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RebuildTextures();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RebuildTextures);
        }
    }

    public sealed class RectContainsFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RectContains();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RectContains);
        }
    }

    public sealed class RectOverlapsFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RectOverlaps();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RectOverlaps);
        }
    }

    public sealed class RemoveMixingTransformFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RemoveMixingTransform();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RemoveMixingTransform);
        }
    }

    public sealed class ResetGUIMatrixFactory : RuntimeTypeInfoBase
    {
        /// <summary>
        /// The factory is stateless, so any two ResetGUIMatrixFactory objects behave the same.
        /// Comparing factories by reference says nothing about the type they describe; compare
        /// their GetSystemType results instead.
        /// </summary>
        public override object CreateInstance()
        {
            return new ResetGUIMatrix();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ResetGUIMatrix);
        }
    }

    public sealed class ResetInputAxesFactory : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Callers usually hold a RuntimeTypeInfoBase reference, and because these methods are
        /// overrides, dispatch reaches this class whatever the static type of that reference is.
        /// </summary>
        public override object CreateInstance()
        {
            return new ResetInputAxes();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ResetInputAxes);
        }
    }

    public sealed class RestartLevelFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RestartLevel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RestartLevel);
        }
    }

    public sealed class RewindAnimationFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RewindAnimation();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RewindAnimation);
        }
    }

    /// <summary>
    /// Rotate here and RotateGUI in the next factory are different types. A mix-up between such
    /// similar names in one method would compile but break the equality between the created
    /// instance's type and GetSystemType.
    /// </summary>
    public sealed class RotateFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new Rotate();
        }

        public override System.Type GetSystemType()
        {
            return typeof(Rotate);
        }
    }

    public sealed class RotateGUIFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RotateGUI();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RotateGUI);
        }
    }

    /// <summary>
    /// RunFSM and RunFSMAction are separate types with separate factories. Their GetSystemType
    /// results differ, so lookups keyed by type keep them apart.
    /// </summary>
    public sealed class RunFSMFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RunFSM();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RunFSM);
        }
    }

    public sealed class RunFSMActionFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new RunFSMAction();
        }

        public override System.Type GetSystemType()
        {
            return typeof(RunFSMAction);
        }
    }

    public sealed class SampleCurveFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SampleCurve();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SampleCurve);
        }
    }

    public sealed class ScaleGUIFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ScaleGUI();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ScaleGUI);
        }
    }

    public sealed class ScaleTimeFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ScaleTime();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ScaleTime);
        }
    }

    public sealed class ScreenPickFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ScreenPick();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ScreenPick);
        }
    }

    public sealed class ScreenToWorldPointFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ScreenToWorldPoint();
        }

        public override System.Type GetSystemType()
        {
            return typeof(ScreenToWorldPoint);
        }
    }

    public sealed class SelectRandomColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SelectRandomColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SelectRandomColor);
        }
    }

    public sealed class SelectRandomGameObjectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SelectRandomGameObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SelectRandomGameObject);
        }
    }

    public sealed class SelectRandomStringFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SelectRandomString();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SelectRandomString);
        }
    }

    public sealed class SelectRandomVector3Factory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SelectRandomVector3();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SelectRandomVector3);
        }
    }

    /// <summary>
    /// No two factories here name the same type, so a registry keyed on GetSystemType can hold all
    /// of them without collisions. SendEvent, SendEventByName and SendEventToFsm are three distinct
    /// keys.
    /// </summary>
    public sealed class SendEventFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SendEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SendEvent);
        }
    }

    public sealed class SendEventByNameFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SendEventByName();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SendEventByName);
        }
    }

    public sealed class SendEventToFsmFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SendEventToFsm();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SendEventToFsm);
        }
    }

    /// <summary>
    /// Creates only the outer action. MessageTypeFactory below describes the type nested inside
    /// SendMessage and does not create it through an override.
    /// </summary>
    public sealed class SendMessageFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SendMessage();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SendMessage);
        }
    }

    /// <summary>
    /// Same shape as MapProjectionFactory: a type-only entry for a nested type, with instance
    /// creation left to the base. Code that needs a MessageType instance should not expect the
    /// constructor-call pattern the other factories use.
    /// </summary>
    public sealed class MessageTypeFactory : RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            // Qualified with its outer class because a using directive imports a namespace's
            // top-level types only, so the nested MessageType cannot be reached by its short name.
            return typeof(SendMessage.MessageType);
        }
    }

    public sealed class SendRandomEventFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SendRandomEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SendRandomEvent);
        }
    }

    public sealed class SequenceEventFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SequenceEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SequenceEvent);
        }
    }

    /// <summary>
    /// SetAllFsmGameObject and SetFsmGameObject differ by one word, and both have factories. Each
    /// factory's CreateInstance and GetSystemType must name its own class for the instance-type
    /// equality to hold.
    /// </summary>
    public sealed class SetAllFsmGameObjectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAllFsmGameObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAllFsmGameObject);
        }
    }

    /// <summary>
    /// Factories are listed in name order, with nested-type factories right after their outer ones.
    /// The order means nothing to the compiler or to these methods, so a new factory can go
    /// anywhere.
    /// </summary>
    public sealed class SetAmbientLightFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAmbientLight();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAmbientLight);
        }
    }

    public sealed class SetAnimationSpeedFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAnimationSpeed();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAnimationSpeed);
        }
    }

    public sealed class SetAnimationTimeFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAnimationTime();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAnimationTime);
        }
    }

    public sealed class SetAnimationWeightFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAnimationWeight();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAnimationWeight);
        }
    }

    public sealed class SetAudioClipFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAudioClip();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAudioClip);
        }
    }

    public sealed class SetAudioLoopFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAudioLoop();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAudioLoop);
        }
    }

    public sealed class SetAudioPitchFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAudioPitch();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAudioPitch);
        }
    }

    public sealed class SetAudioVolumeFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetAudioVolume();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetAudioVolume);
        }
    }

    public sealed class SetBackgroundColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetBackgroundColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetBackgroundColor);
        }
    }

    public sealed class SetBoolValueFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetBoolValue();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetBoolValue);
        }
    }

    public sealed class SetCameraCullingMaskFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetCameraCullingMask();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetCameraCullingMask);
        }
    }

    public sealed class SetCameraFOVFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetCameraFOV();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetCameraFOV);
        }
    }

    public sealed class SetColorRGBAFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetColorRGBA();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetColorRGBA);
        }
    }

    public sealed class SetColorValueFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetColorValue();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetColorValue);
        }
    }

    public sealed class SetDragFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetDrag();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetDrag);
        }
    }

    public sealed class SetEnumValueFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetEnumValue();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetEnumValue);
        }
    }

    public sealed class SetEventDataFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetEventData();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetEventData);
        }
    }

    public sealed class SetEventTargetFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetEventTarget();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetEventTarget);
        }
    }

    public sealed class SetFlareStrengthFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFlareStrength();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFlareStrength);
        }
    }

    public sealed class SetFloatValueFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFloatValue();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFloatValue);
        }
    }

    public sealed class SetFogColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFogColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFogColor);
        }
    }

    public sealed class SetFogDensityFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFogDensity();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFogDensity);
        }
    }

    /// <summary>
    /// The SetFsm factories from here through SetFsmVector3 keep the two-method shape. Each names a
    /// different type, so a wrong type in one of them affects only that entry.
    /// </summary>
    public sealed class SetFsmBoolFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmBool();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmBool);
        }
    }

    public sealed class SetFsmColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmColor);
        }
    }

    public sealed class SetFsmFloatFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmFloat();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmFloat);
        }
    }

    public sealed class SetFsmGameObjectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmGameObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmGameObject);
        }
    }

    public sealed class SetFsmIntFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmInt();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmInt);
        }
    }

    public sealed class SetFsmMaterialFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmMaterial();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmMaterial);
        }
    }

    public sealed class SetFsmObjectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmObject);
        }
    }

    public sealed class SetFsmQuaternionFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmQuaternion();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmQuaternion);
        }
    }

    public sealed class SetFsmRectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmRect();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmRect);
        }
    }

    public sealed class SetFsmStringFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmString();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmString);
        }
    }

    public sealed class SetFsmTextureFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmTexture();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmTexture);
        }
    }

    /// <summary>
    /// SetFsmVariable is its own type with its own Type result. It shares nothing with the typed
    /// SetFsm factories around it, so changing it leaves them untouched.
    /// </summary>
    public sealed class SetFsmVariableFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmVariable();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmVariable);
        }
    }

    public sealed class SetFsmVector2Factory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmVector2();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmVector2);
        }
    }

    public sealed class SetFsmVector3Factory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetFsmVector3();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetFsmVector3);
        }
    }

    /// <summary>
    /// SetGameObject is distinct from SetFsmGameObject and SetAllFsmGameObject above. Type-keyed
    /// lookups treat all three as unrelated entries.
    /// </summary>
    public sealed class SetGameObjectFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGameObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGameObject);
        }
    }

    public sealed class SetGameVolumeFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGameVolume();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGameVolume);
        }
    }

    public sealed class SetGravityFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGravity();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGravity);
        }
    }

    public sealed class SetGUIAlphaFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIAlpha();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIAlpha);
        }
    }

    public sealed class SetGUIBackgroundColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIBackgroundColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIBackgroundColor);
        }
    }

    public sealed class SetGUIColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIColor);
        }
    }

    public sealed class SetGUIContentColorFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIContentColor();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIContentColor);
        }
    }

    public sealed class SetGUIDepthFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIDepth();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIDepth);
        }
    }

    public sealed class SetGUISkinFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUISkin();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUISkin);
        }
    }

    /// <summary>
    /// SetGUIText here and SetGUITexture in the next factory differ only by a suffix. Both methods
    /// of each factory must use the same one of the two names.
    /// </summary>
    public sealed class SetGUITextFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUIText();
        }

        public override System.Type GetSystemType()
        {
            return typeof(SetGUIText);
        }
    }

    public sealed class SetGUITextureFactory : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new SetGUITexture();
        }

        /// <summary>
        /// As with every override here, the Type returned stays the same for the life of the
        /// process, so a caller may cache it once instead of calling again.
        /// </summary>
        public override System.Type GetSystemType()
        {
            return typeof(SetGUITexture);
        }
    }
}
