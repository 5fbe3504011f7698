/*
 * Maps each of a long list of game, camera, UI and action types to a runtime type descriptor.
 * Every sealed class derives from RuntimeTypeInfoBase and overrides GetSystemType to return one
 * fixed Type through typeof. Most also override CreateInstance to build a fresh object of that
 * same type, passing a zero UIntPtr to its constructor, so the object's runtime type matches what
 * GetSystemType reports. Seven override only GetSystemType and leave CreateInstance to the base
 * class, and framingTilt_t is produced with default instead of a constructor. The classes share no
 * state, refer to no other class here, and need no particular call order.
 */
using System;

using UnityEngine.Internal;


namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Sealed, so no subclass can replace either override. The two methods are the whole contract
    /// of an entry and must keep naming the same target type, here FinishLevelAction. Otherwise a
    /// caller that builds an instance and then casts it to the reported Type would get an
    /// InvalidCastException.
    /// </summary>
    public sealed class FinishLevelActionType : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Returns object, so the caller receives the instance untyped and has to cast it to the
        /// Type that GetSystemType returns. Every call runs the constructor again and hands out a
        /// new object; nothing is cached between calls.
        /// </summary>
        public override object CreateInstance()
        {
            // The literal 0u is a uint and needs the explicit cast to UIntPtr to select the
            // constructor that takes one. Every constructor-based CreateInstance in this namespace
            // passes this same zero argument, so no entry varies it per type.
            return new FinishLevelAction((UIntPtr)0u);
        }

        /// <summary>
        /// typeof is bound at compile time, so this returns the same Type object on every call
        /// without creating an instance. It works even for types with no suitable constructor,
        /// which is how the GetSystemType-only entries can still report their type.
        /// </summary>
        public override Type GetSystemType()
        {
            return typeof(FinishLevelAction);
        }
    }

    /// <summary>
    /// Same two-method shape as the entry above. When adding a type, copying a block like this one
    /// and changing both type references together keeps CreateInstance and GetSystemType in
    /// agreement.
    /// </summary>
    public sealed class FixedCamControllerType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // new constructs exactly FixedCamController and never a derived type, so calling
            // GetType on the returned object gives the same Type that GetSystemType below returns.
            return new FixedCamController((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FixedCamController);
        }
    }

    /// <summary>
    /// FloatExtensionsType overrides GetSystemType alone, so CreateInstance on it runs whatever
    /// RuntimeTypeInfoBase provides. Code that walks entries and creates instances has to allow for
    /// that base behaviour here and on the other entries without a CreateInstance override.
    /// </summary>
    public sealed class FloatExtensionsType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(FloatExtensions);
        }
    }

    public sealed class FloatTowardsLemmyType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // The returned object is never null, because new either produces an instance or
            // throws. An exception from the FloatTowardsLemmy constructor passes straight to the
            // caller, since nothing here catches it.
            return new FloatTowardsLemmy((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FloatTowardsLemmy);
        }
    }

    public sealed class FlyBurstType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FlyBurst((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FlyBurst);
        }
    }

    /// <summary>
    /// FogSettingsType holds no fields and reads no shared data. Its two methods give the same
    /// answer regardless of which other entries were used before it or in what order.
    /// </summary>
    public sealed class FogSettingsType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FogSettings((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FogSettings);
        }
    }

    /// <summary>
    /// FollowOnCurveType and the force-related entries after it each construct and report only
    /// their own target. Similar names carry no link in this code.
    /// </summary>
    public sealed class FollowOnCurveType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FollowOnCurve((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FollowOnCurve);
        }
    }

    public sealed class ForceAndSpeedParticlesType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ForceAndSpeedParticles((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(ForceAndSpeedParticles);
        }
    }

    public sealed class ForceAwayFromWallsType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ForceAwayFromWalls((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(ForceAwayFromWalls);
        }
    }

    public sealed class ForceFieldHandlerType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ForceFieldHandler((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(ForceFieldHandler);
        }
    }

    public sealed class ForceOrthogonalToPathType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ForceOrthogonalToPath((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(ForceOrthogonalToPath);
        }
    }

    public sealed class ForceReceiverType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new ForceReceiver((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(ForceReceiver);
        }
    }

    public sealed class FractalNoiseType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FractalNoise((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FractalNoise);
        }
    }

    /// <summary>
    /// The target is written as Framework.PlayMaker.Actions.SetLabelTextAction. C# resolves such a
    /// qualified name starting from the enclosing namespaces outward before the global one. A
    /// namespace named Framework added under UnityEngine.Internal.Types, UnityEngine.Internal or
    /// UnityEngine would therefore take precedence and change what both methods refer to.
    /// </summary>
    public sealed class SetLabelTextActionType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // This line and the typeof below spell out the same namespace path. If only one of
            // them is edited, the two methods can end up naming different types.
            return new Framework.PlayMaker.Actions.SetLabelTextAction((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(Framework.PlayMaker.Actions.SetLabelTextAction);
        }
    }

    /// <summary>
    /// Same qualified-name lookup applies to SetUISpriteColor. The wrapper class name drops the
    /// namespace part, so it must still be unique among all wrappers in UnityEngine.Internal.Types.
    /// </summary>
    public sealed class SetUISpriteColorType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new Framework.PlayMaker.Actions.SetUISpriteColor((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(Framework.PlayMaker.Actions.SetUISpriteColor);
        }
    }

    /// <summary>
    /// The wrapper is named FramingAngleType in PascalCase while the target is framingAngle. The
    /// pairing comes from the new and typeof expressions, not from the class name, so renaming the
    /// wrapper does not change which type it describes.
    /// </summary>
    public sealed class FramingAngleType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new framingAngle((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingAngle);
        }
    }

    /// <summary>
    /// This entry targets framingAngle_t, a distinct type from framingAngle above, so the two need
    /// separate wrapper names. It has no CreateInstance override, so creation falls back to the
    /// base class.
    /// </summary>
    public sealed class FramingAngleValueType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(framingAngle_t);
        }
    }

    /// <summary>
    /// Unlike framingTilt_t further down, framingGrid3x3_t is built through a UIntPtr constructor.
    /// Converting it to a default-value entry would change what CreateInstance returns.
    /// </summary>
    public sealed class FramingGrid3x3ValueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new framingGrid3x3_t((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingGrid3x3_t);
        }
    }

    /// <summary>
    /// rectOffset_t is a nested type inside framingGrid3x3_t and gets its own entry. The entry for
    /// the enclosing type does not cover the nested one.
    /// </summary>
    public sealed class FramingGrid3x3RectOffsetType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // The nested type is reached through its enclosing type's name. Renaming or moving
            // framingGrid3x3_t therefore means updating both references in this class as well as
            // the two in FramingGrid3x3ValueType above.
            return new framingGrid3x3_t.rectOffset_t((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingGrid3x3_t.rectOffset_t);
        }
    }

    public sealed class FramingParamsValueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new framingParams_t((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingParams_t);
        }
    }

    /// <summary>
    /// framingShot has a constructor-based entry here, while framingShot_t below has only
    /// GetSystemType. The two are separate types with different creation behaviour.
    /// </summary>
    public sealed class FramingShotType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new framingShot((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingShot);
        }
    }

    /// <summary>
    /// No CreateInstance override, so asking this entry for an instance of framingShot_t yields the
    /// base class result rather than a constructed framingShot_t.
    /// </summary>
    public sealed class FramingShotValueType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(framingShot_t);
        }
    }

    public sealed class FramingSystemType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FramingSystem((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FramingSystem);
        }
    }

    /// <summary>
    /// The only entry whose CreateInstance uses default instead of new with a UIntPtr.
    /// GetSystemType still names the same framingTilt_t, so the pairing rule holds.
    /// </summary>
    public sealed class FramingTiltValueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // If framingTilt_t is a struct, this returns a boxed value with every field zeroed,
            // and GetType on it gives framingTilt_t. If it is a class, default is null and the
            // caller gets null back, the one case where a CreateInstance override can return null.
            return default(framingTilt_t);
        }

        public override Type GetSystemType()
        {
            return typeof(framingTilt_t);
        }
    }

    /// <summary>
    /// framingTrackingMotion has no CreateInstance override. Only its Type is exposed; creating one
    /// goes through the base class.
    /// </summary>
    public sealed class FramingTrackingMotionType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(framingTrackingMotion);
        }
    }

    public sealed class FramingTransformValueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new framingTransform_t((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(framingTransform_t);
        }
    }

    public sealed class FramingWeightSorterType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FramingWeightSorter((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FramingWeightSorter);
        }
    }

    /// <summary>
    /// The entries from FSMAnimation through FSMStateGOList each stand alone, including the nested
    /// FSMState.TimedEvent below. A change to one target's constructor signature only requires
    /// editing that target's own class here.
    /// </summary>
    public sealed class FSMAnimationType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMAnimation((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMAnimation);
        }
    }

    public sealed class FSMAnimationStateType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMAnimationState((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMAnimationState);
        }
    }

    public sealed class FSMAutoMecanimType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMAutoMecanim((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMAutoMecanim);
        }
    }

    public sealed class FSMMecanimType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMMecanim((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMMecanim);
        }
    }

    public sealed class FSMMecanimStateType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMMecanimState((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMMecanimState);
        }
    }

    public sealed class FSMMonoBehaviourType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMMonoBehaviour((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMMonoBehaviour);
        }
    }

    public sealed class FSMObjectType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMObject((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMObject);
        }
    }

    public sealed class FSMOpenUIPanelStateType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMOpenUIPanelState((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMOpenUIPanelState);
        }
    }

    public sealed class FSMStateType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMState((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMState);
        }
    }

    /// <summary>
    /// TimedEvent is nested in FSMState and gets an entry separate from FSMStateType. The path
    /// FSMState.TimedEvent must match in both methods.
    /// </summary>
    public sealed class FSMStateTimedEventType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creating a TimedEvent does not create or require an FSMState instance. Only the
            // nested type's own constructor runs, with the same zero UIntPtr.
            return new FSMState.TimedEvent((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMState.TimedEvent);
        }
    }

    /// <summary>
    /// FSMStateGO and FSMStateGOList below are separate targets. Each entry constructs and reports
    /// only its own type, with no shared list or element handling here.
    /// </summary>
    public sealed class FSMStateGOType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMStateGO((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMStateGO);
        }
    }

    public sealed class FSMStateGOListType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new FSMStateGOList((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(FSMStateGOList);
        }
    }

    /// <summary>
    /// GameModeType overrides only GetSystemType, so GameMode has no construction path in this code
    /// apart from the base class.
    /// </summary>
    public sealed class GameModeType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(GameMode);
        }
    }

    public sealed class GameObjectActiveControllerType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GameObjectActiveController((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GameObjectActiveController);
        }
    }

    /// <summary>
    /// CreateInstance here uses new directly, so each call creates a separate GameObjectPool.
    /// Nothing here reuses or returns instances.
    /// </summary>
    public sealed class GameObjectPoolType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GameObjectPool((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GameObjectPool);
        }
    }

    public sealed class GameObjectsDestroyedConditionType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GameObjectsDestroyedCondition((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GameObjectsDestroyedCondition);
        }
    }

    public sealed class GameObjectToolsType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GameObjectTools((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GameObjectTools);
        }
    }

    public sealed class GamerScoreToLabelType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GamerScoreToLabel((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GamerScoreToLabel);
        }
    }

    public sealed class GeneratedMeshLineType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GeneratedMeshLine((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GeneratedMeshLine);
        }
    }

    public sealed class GenericMessageWidgetType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GenericMessageWidget((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GenericMessageWidget);
        }
    }

    public sealed class GeometryChunkType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GeometryChunk((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GeometryChunk);
        }
    }

    public sealed class GeometryChunkPackType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GeometryChunkPack((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GeometryChunkPack);
        }
    }

    public sealed class GeoSphereType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GeoSphere((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GeoSphere);
        }
    }

    public sealed class GlobalAssetBundleProxyType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GlobalAssetBundleProxy((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GlobalAssetBundleProxy);
        }
    }

    public sealed class GoldPickupType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new GoldPickup((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(GoldPickup);
        }
    }

    public sealed class HammerRuleType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HammerRule((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HammerRule);
        }
    }

    public sealed class HealLemmyActionType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealLemmyAction((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealLemmyAction);
        }
    }

    /// <summary>
    /// HealthBarController, HealthEffect, HealthHUD, HealthHUDHeart, HealthPickup and
    /// HealthSettings each get their own entry. Shared prefixes imply no grouping in this code.
    /// </summary>
    public sealed class HealthBarControllerType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthBarController((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthBarController);
        }
    }

    public sealed class HealthEffectType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthEffect((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthEffect);
        }
    }

    public sealed class HealthHUDType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthHUD((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthHUD);
        }
    }

    public sealed class HealthHUDHeartType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthHUDHeart((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthHUDHeart);
        }
    }

    public sealed class HealthPickupType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthPickup((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthPickup);
        }
    }

    public sealed class HealthSettingsType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HealthSettings((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HealthSettings);
        }
    }

    public sealed class HideObscuringGeometryType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HideObscuringGeometry((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HideObscuringGeometry);
        }
    }

    public sealed class HighlightUIElementType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HighlightUIElement((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HighlightUIElement);
        }
    }

    public sealed class HighlightUIReferenceType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HighlightUIReference((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HighlightUIReference);
        }
    }

    public sealed class HighScoreToLabelType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HighScoreToLabel((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HighScoreToLabel);
        }
    }

    public sealed class HUDPowerupControllerType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HUDPowerupController((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HUDPowerupController);
        }
    }

    /// <summary>
    /// From this entry to the end, every target is written with the HutongGames.PlayMaker.Actions
    /// path, while the wrapper names keep only the simple name plus Type. Two targets with the same
    /// simple name in different namespaces would clash here, which is why distinct wrapper names
    /// such as FramingAngleType and FramingAngleValueType are needed.
    /// </summary>
    public sealed class ActivateGameObjectType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // The HutongGames prefix goes through the same outward namespace lookup as the
            // Framework prefix earlier. A closer namespace named HutongGames would take precedence
            // over the global one for both methods in each of these entries.
            return new HutongGames.PlayMaker.Actions.ActivateGameObject((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ActivateGameObject);
        }
    }

    public sealed class AddAnimationClipType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddAnimationClip((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddAnimationClip);
        }
    }

    public sealed class AddComponentType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddComponent((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddComponent);
        }
    }

    public sealed class AddExplosionForceType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddExplosionForce((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddExplosionForce);
        }
    }

    public sealed class AddForceType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddForce((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddForce);
        }
    }

    public sealed class AddMixingTransformType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddMixingTransform((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddMixingTransform);
        }
    }

    public sealed class AddScriptType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddScript((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddScript);
        }
    }

    public sealed class AddTorqueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AddTorque((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AddTorque);
        }
    }

    public sealed class AnimateColorType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateColor((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateColor);
        }
    }

    /// <summary>
    /// AnimateFloat and AnimateFloatV2 below are distinct targets with separate entries. Replacing
    /// one with the other in only one of the two methods would break the pairing.
    /// </summary>
    public sealed class AnimateFloatType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateFloat((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateFloat);
        }
    }

    public sealed class AnimateFloatV2Type : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateFloatV2((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateFloatV2);
        }
    }

    /// <summary>
    /// AnimateFsmAction has a constructor-based entry, while its nested Calculation type below has
    /// only GetSystemType. The outer and nested types are described independently.
    /// </summary>
    public sealed class AnimateFsmActionType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateFsmAction((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateFsmAction);
        }
    }

    /// <summary>
    /// No CreateInstance override, so the nested AnimateFsmAction.Calculation type can be
    /// identified by Type but is not constructed by this class.
    /// </summary>
    public sealed class AnimateFsmActionCalculationType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateFsmAction.Calculation);
        }
    }

    public sealed class AnimateRectType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateRect((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateRect);
        }
    }

    public sealed class AnimateVector3Type : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimateVector3((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimateVector3);
        }
    }

    public sealed class AnimationSettingsType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnimationSettings((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnimationSettings);
        }
    }

    public sealed class AnyKeyType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AnyKey((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AnyKey);
        }
    }

    public sealed class ApplicationQuitType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ApplicationQuit((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ApplicationQuit);
        }
    }

    public sealed class ApplicationRunInBackgroundType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ApplicationRunInBackground((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ApplicationRunInBackground);
        }
    }

    /// <summary>
    /// Each array action gets its own wrapper: ArrayAdd, ArrayClear, ArrayDeleteAt, ArrayForEach,
    /// ArrayGet, ArrayResize, ArraySet and ArraySort. Adding another array action needs a new class
    /// of this shape, since none of these wrappers handles more than one target.
    /// </summary>
    public sealed class ArrayAddType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayAdd((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayAdd);
        }
    }

    public sealed class ArrayClearType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayClear((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayClear);
        }
    }

    public sealed class ArrayDeleteAtType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayDeleteAt((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayDeleteAt);
        }
    }

    public sealed class ArrayForEachType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayForEach((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayForEach);
        }
    }

    public sealed class ArrayGetType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayGet((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayGet);
        }
    }

    public sealed class ArrayResizeType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArrayResize((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArrayResize);
        }
    }

    public sealed class ArraySetType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArraySet((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArraySet);
        }
    }

    public sealed class ArraySortType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.ArraySort((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ArraySort);
        }
    }

    /// <summary>
    /// AudioMute, AudioPause, AudioPlay and AudioStop are separate targets. Each constructor
    /// receives only the zero UIntPtr, so no settings are passed at creation.
    /// </summary>
    public sealed class AudioMuteType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AudioMute((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AudioMute);
        }
    }

    public sealed class AudioPauseType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AudioPause((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AudioPause);
        }
    }

    public sealed class AudioPlayType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AudioPlay((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AudioPlay);
        }
    }

    public sealed class AudioStopType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AudioStop((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AudioStop);
        }
    }

    public sealed class AxisEventType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.AxisEvent((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.AxisEvent);
        }
    }

    public sealed class BlendAnimationType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BlendAnimation((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BlendAnimation);
        }
    }

    public sealed class BlinkType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.Blink((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.Blink);
        }
    }

    /// <summary>
    /// The BoolAllTrue, BoolAnyTrue, BoolChanged, BoolFlip, BoolNoneTrue and BoolOperator entries
    /// are independent. Their order in the namespace has no effect on what any of them returns.
    /// </summary>
    public sealed class BoolAllTrueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolAllTrue((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolAllTrue);
        }
    }

    public sealed class BoolAnyTrueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolAnyTrue((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolAnyTrue);
        }
    }

    public sealed class BoolChangedType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolChanged((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolChanged);
        }
    }

    public sealed class BoolFlipType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolFlip((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolFlip);
        }
    }

    public sealed class BoolNoneTrueType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolNoneTrue((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolNoneTrue);
        }
    }

    /// <summary>
    /// BoolOperator is constructed here, while its nested Operation type in the next entry is only
    /// reported by Type. Renaming BoolOperator means updating both classes.
    /// </summary>
    public sealed class BoolOperatorType : RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.BoolOperator((UIntPtr)0u);
        }

        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolOperator);
        }
    }

    /// <summary>
    /// The final entry, and a GetSystemType-only one. CreateInstance for BoolOperator.Operation is
    /// left to RuntimeTypeInfoBase.
    /// </summary>
    public sealed class BoolOperatorOperationType : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.BoolOperator.Operation);
        }
    }

}
