/*
 * Ties message types from the ElvaRen.Messages namespaces to small binding objects, one sealed
 * class per type, each deriving from RuntimeTypeInfoBase. Each binding reports its type in
 * GetSystemType using typeof. Where it overrides CreateInstance, it builds a new object with the
 * type's parameterless constructor and returns it as System.Object. No binding declares fields or
 * shares state with another, so a binding gives the same answers whatever order its methods are
 * called in. Bindings cover both container types, such as VolumeMessages or Analytics, and the
 * types nested inside them. The two overrides in one class must name the same type, or an object
 * made by CreateInstance would not match the type reported for it.
 */
namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Binds the container VolumeMessages itself; its nested message types each get their own
    /// binding below. Because both overrides name the same type, CreateInstance().GetType() ==
    /// GetSystemType() is true here: both give ElvaRen.Messages.Fabric.VolumeMessages. That
    /// equality is the rule every binding in this namespace keeps.
    /// </summary>
    public sealed class VolumeMessagesBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Each call runs the constructor again, so two calls return two distinct objects; nothing
        /// here caches or reuses an instance. The declared return type is System.Object, so a
        /// caller has to cast to VolumeMessages before it can reach that type's members.
        /// </summary>
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Fabric.VolumeMessages ();
        }
        
        /// <summary>
        /// typeof is resolved when the code is compiled, so this method does no lookup at run time.
        /// If the target type is renamed or moved, this line fails to build instead of returning an
        /// outdated type.
        /// </summary>
        public override global::System.Type GetSystemType ()
        {
            // The global:: prefix makes name lookup start at the root namespace. A type or
            // namespace called ElvaRen declared inside UnityEngine.Internal.Types therefore cannot
            // capture this reference. Every type reference in the file uses the same prefix for
            // the same reason.
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages );
        }
    }
    
    /// <summary>
    /// Binds VolumeMessages.MusicVolumeChanged. Binding class names put a short form of the
    /// container name first ("Volume") and the nested type's name after it. The target here is
    /// MusicVolumeChanged, not a type called VolumeMusicVolumeChanged.
    /// </summary>
    public sealed class VolumeMusicVolumeChangedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            // Using new on a nested type needs both the nested type and its parameterless
            // constructor to be accessible from this namespace. If either becomes private, or if
            // the constructor gains a required parameter, this line stops compiling.
            return new global::ElvaRen.Messages.Fabric.VolumeMessages.MusicVolumeChanged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages.MusicVolumeChanged );
        }
    }
    
    /// <summary>
    /// Binds the nested SetMusicVolume type. The leading "Volume" in the class name comes from the
    /// naming scheme, not from the target type's own name.
    /// </summary>
    public sealed class VolumeSetMusicVolumeBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Fabric.VolumeMessages.SetMusicVolume ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages.SetMusicVolume );
        }
    }
    
    /// <summary>
    /// The class name spells "Sfx" while the target type is SetSFXVolume. A case-sensitive search
    /// for the target's exact name will not find this binding, so locate it by the type named
    /// inside its methods.
    /// </summary>
    public sealed class VolumeSetSfxVolumeBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            // As in every CreateInstance here, the result's runtime type is exactly the named
            // type, never a base or derived type. Callers can compare it with GetSystemType by
            // equality rather than by assignability.
            return new global::ElvaRen.Messages.Fabric.VolumeMessages.SetSFXVolume ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages.SetSFXVolume );
        }
    }
    
    /// <summary>
    /// Binds VolumeMessages.SoundVolumeChanged. It sits beside MusicVolumeChanged, and each of the
    /// two event types keeps its own binding.
    /// </summary>
    public sealed class VolumeSoundVolumeChangedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Fabric.VolumeMessages.SoundVolumeChanged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages.SoundVolumeChanged );
        }
    }
    
    /// <summary>
    /// The class name reorders the words: VolumeUpdateSettingsBinding targets UpdateVolumeSettings.
    /// Match bindings to their targets by the type inside the methods, not by the class name.
    /// </summary>
    public sealed class VolumeUpdateSettingsBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Fabric.VolumeMessages.UpdateVolumeSettings ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Fabric.VolumeMessages.UpdateVolumeSettings );
        }
    }
    
    /// <summary>
    /// ProductData sits directly under ElvaRen.Messages rather than under Fabric or
    /// Tentacles2Touch. A move between those namespaces has to be matched here.
    /// </summary>
    public sealed class ProductDataBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// The constructed type is named through one namespace path with no container type in front
        /// of it, unlike most targets below.
        /// </summary>
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.ProductData ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.ProductData );
        }
    }
    
    /// <summary>
    /// Binds the AdMessages container. From here to the end of the file, every target lives under
    /// ElvaRen.Messages.Tentacles2Touch.
    /// </summary>
    public sealed class AdMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.AdMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.AdMessages );
        }
    }
    
    /// <summary>
    /// Targets AdMessages.AdShown. A different type with the same simple name is nested in
    /// Analytics and has its own binding, AnalyticsAdShownBinding. The two bindings report unequal
    /// types, so AdShownBinding.GetSystemType() == AnalyticsAdShownBinding.GetSystemType() is
    /// false. Swapping the references would make each binding report the other's type.
    /// </summary>
    public sealed class AdShownBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            // The full path through AdMessages is what picks this AdShown over the one nested in
            // Analytics. Shortening the path with a using directive that brings both containers
            // into scope would make the simple name ambiguous.
            return new global::ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.AdMessages.AdShown );
        }
    }
    
    /// <summary>
    /// Binds AdMessages.ShowAd. The "Ad" prefix in the class name comes from the container, not
    /// from the target's own name.
    /// </summary>
    public sealed class AdShowAdBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.AdMessages.ShowAd ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.AdMessages.ShowAd );
        }
    }
    
    /// <summary>
    /// Another reordered name: AdUpdatedSettingsBinding targets UpdatedAdSettings, not a type
    /// called AdUpdatedSettings.
    /// </summary>
    public sealed class AdUpdatedSettingsBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.AdMessages.UpdatedAdSettings ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.AdMessages.UpdatedAdSettings );
        }
    }
    
    /// <summary>
    /// Targets AdMessages.WatchAdForReward. The class name drops the second "Ad", so it reads
    /// AdWatchForRewardBinding.
    /// </summary>
    public sealed class AdWatchForRewardBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.AdMessages.WatchAdForReward ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.AdMessages.WatchAdForReward );
        }
    }
    
    /// <summary>
    /// Binds the Analytics container. Unlike the other containers, its name has no "Messages"
    /// suffix, and the "Analytics" prefix is kept whole in each of its nested bindings.
    /// </summary>
    public sealed class AnalyticsBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics );
        }
    }
    
    /// <summary>
    /// Targets Analytics.AdShown, which is distinct from AdMessages.AdShown above. The "Analytics"
    /// prefix is the only thing in the class name that tells the two bindings apart.
    /// </summary>
    public sealed class AnalyticsAdShownBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.AdShown ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.AdShown );
        }
    }
    
    /// <summary>
    /// Binds Analytics.BeginLayer. It has counterparts EndLayer and RestartLayer, and each of the
    /// three has its own binding.
    /// </summary>
    public sealed class AnalyticsBeginLayerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.BeginLayer ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.BeginLayer );
        }
    }
    
    /// <summary>
    /// Binds Analytics.BeginRun. Unlike BeginLayer, no EndRun binding appears in this namespace.
    /// </summary>
    public sealed class AnalyticsBeginRunBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.BeginRun ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.BeginRun );
        }
    }
    
    /// <summary>
    /// Binds Analytics.ConsumedMicroGood. PurchasedMicroGood further down is a separate type with a
    /// separate binding.
    /// </summary>
    public sealed class AnalyticsConsumedMicroGoodBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.ConsumedMicroGood ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.ConsumedMicroGood );
        }
    }
    
    /// <summary>
    /// Binds Analytics.EndLayer, the counterpart of BeginLayer above.
    /// </summary>
    public sealed class AnalyticsEndLayerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.EndLayer ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.EndLayer );
        }
    }
    
    /// <summary>
    /// Binds Analytics.GameViewChanged. As with every other binding here, each CreateInstance call
    /// gives a new, separate object.
    /// </summary>
    public sealed class AnalyticsGameViewChangedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.GameViewChanged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.GameViewChanged );
        }
    }
    
    /// <summary>
    /// Binds Analytics.IntroShown. IntroSkip right below is a separate type.
    /// </summary>
    public sealed class AnalyticsIntroShownBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.IntroShown ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.IntroShown );
        }
    }
    
    /// <summary>
    /// Binds Analytics.IntroSkip.
    /// </summary>
    public sealed class AnalyticsIntroSkipBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.IntroSkip ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.IntroSkip );
        }
    }
    
    /// <summary>
    /// Binds Analytics.MenuShown. MenuShown also contains a nested type, MenuType, which is bound
    /// separately just below.
    /// </summary>
    public sealed class AnalyticsMenuShownBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown );
        }
    }
    
    /// <summary>
    /// The only class in this file that does not override CreateInstance. It inherits that member
    /// from RuntimeTypeInfoBase, so a caller asking this binding for an instance gets whatever the
    /// base implementation returns, not a new MenuType. MenuType is nested two levels deep, inside
    /// Analytics.MenuShown.
    /// </summary>
    public sealed class AnalyticsMenuTypeBinding : RuntimeTypeInfoBase
    {
        public override global::System.Type GetSystemType ()
        {
            // The path must name MenuShown.MenuType in full, because MenuType is nested in
            // MenuShown and not directly in Analytics.
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown.MenuType );
        }
    }
    
    /// <summary>
    /// Binds Analytics.PauseGame; UnpauseGame further down is its counterpart.
    /// </summary>
    public sealed class AnalyticsPauseGameBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.PauseGame ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.PauseGame );
        }
    }
    
    /// <summary>
    /// Binds Analytics.PurchasedMicroGood, the counterpart of ConsumedMicroGood.
    /// </summary>
    public sealed class AnalyticsPurchasedMicroGoodBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.PurchasedMicroGood ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.PurchasedMicroGood );
        }
    }
    
    /// <summary>
    /// Binds Analytics.RestartLayer, alongside BeginLayer and EndLayer.
    /// </summary>
    public sealed class AnalyticsRestartLayerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.RestartLayer ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.RestartLayer );
        }
    }
    
    /// <summary>
    /// Binds Analytics.SaveGameMerged.
    /// </summary>
    public sealed class AnalyticsSaveGameMergedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.SaveGameMerged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.SaveGameMerged );
        }
    }
    
    /// <summary>
    /// Binds Analytics.SprintEnded.
    /// </summary>
    public sealed class AnalyticsSprintEndedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.SprintEnded ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.SprintEnded );
        }
    }
    
    /// <summary>
    /// Binds Analytics.TutorialComplete. TutorialStepStart and TutorialStepEnd below are separate
    /// types, each with its own binding.
    /// </summary>
    public sealed class AnalyticsTutorialCompleteBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialComplete ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialComplete );
        }
    }
    
    /// <summary>
    /// Binds Analytics.TutorialStepEnd.
    /// </summary>
    public sealed class AnalyticsTutorialStepEndBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialStepEnd ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialStepEnd );
        }
    }
    
    /// <summary>
    /// Binds Analytics.TutorialStepStart.
    /// </summary>
    public sealed class AnalyticsTutorialStepStartBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialStepStart ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.TutorialStepStart );
        }
    }
    
    /// <summary>
    /// Binds Analytics.UnpauseGame, the counterpart of PauseGame.
    /// </summary>
    public sealed class AnalyticsUnpauseGameBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.UnpauseGame ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.UnpauseGame );
        }
    }
    
    /// <summary>
    /// Binds Analytics.UpsellPresented; UpsellResponded right below is a separate type.
    /// </summary>
    public sealed class AnalyticsUpsellPresentedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.UpsellPresented ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.UpsellPresented );
        }
    }
    
    /// <summary>
    /// Binds Analytics.UpsellResponded, the last Analytics binding in this file.
    /// </summary>
    public sealed class AnalyticsUpsellRespondedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.Analytics.UpsellResponded ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.Analytics.UpsellResponded );
        }
    }
    
    /// <summary>
    /// Binds the CameraMessages container. Its nested types follow, each with a "Camera" prefix on
    /// the binding name.
    /// </summary>
    public sealed class CameraMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.ChangeToDefaultCamController.
    /// </summary>
    public sealed class CameraChangeToDefaultCamControllerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.ChangeToDefaultCamController ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.ChangeToDefaultCamController );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.CycleCamAngle. SetCameraAngle further down is a different type.
    /// </summary>
    public sealed class CameraCycleCamAngleBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.CycleCamAngle ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.CycleCamAngle );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.DisableCamera. EnableCamera is its counterpart.
    /// </summary>
    public sealed class CameraDisableCameraBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.DisableCamera ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.DisableCamera );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.EnableCamera.
    /// </summary>
    public sealed class CameraEnableCameraBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.EnableCamera ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.EnableCamera );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.LockCamController. UnlockCamController is its counterpart.
    /// </summary>
    public sealed class CameraLockCamControllerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.LockCamController ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.LockCamController );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.SetCamController. Its name uses "Cam", while SetCameraAngle uses
    /// "Camera".
    /// </summary>
    public sealed class CameraSetCamControllerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.SetCamController ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.SetCamController );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.SetCameraAngle. The class name keeps both the "Camera" prefix and the
    /// target's own "Camera" word.
    /// </summary>
    public sealed class CameraSetCameraAngleBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.SetCameraAngle ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.SetCameraAngle );
        }
    }
    
    /// <summary>
    /// Binds CameraMessages.UnlockCamController.
    /// </summary>
    public sealed class CameraUnlockCamControllerBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.UnlockCamController ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CameraMessages.UnlockCamController );
        }
    }
    
    /// <summary>
    /// Targets a type declared directly under Tentacles2Touch, with no container. The class name
    /// therefore has no prefix and is just the type name plus "Binding".
    /// </summary>
    public sealed class ChangeShopKeeperStateBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.ChangeShopKeeperState ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.ChangeShopKeeperState );
        }
    }
    
    /// <summary>
    /// Binds the CoreMessages container.
    /// </summary>
    public sealed class CoreMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CoreMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CoreMessages );
        }
    }
    
    /// <summary>
    /// Binds CoreMessages.CoreComponentsLoaded. The class name does not repeat "Core", even though
    /// the target's name starts with it.
    /// </summary>
    public sealed class CoreComponentsLoadedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CoreMessages.CoreComponentsLoaded ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CoreMessages.CoreComponentsLoaded );
        }
    }
    
    /// <summary>
    /// Binds the CutsceneMessages container.
    /// </summary>
    public sealed class CutsceneMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages );
        }
    }
    
    /// <summary>
    /// The nested names Ended, Loaded and TimeResumed are generic. The "Cutscene" prefix in each
    /// class name is the only thing that ties these bindings to CutsceneMessages.
    /// </summary>
    public sealed class CutsceneEndedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.Ended ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.Ended );
        }
    }
    
    /// <summary>
    /// Binds CutsceneMessages.Loaded.
    /// </summary>
    public sealed class CutsceneLoadedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.Loaded ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.Loaded );
        }
    }
    
    /// <summary>
    /// Binds CutsceneMessages.TimeResumed.
    /// </summary>
    public sealed class CutsceneTimeResumedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.TimeResumed ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.CutsceneMessages.TimeResumed );
        }
    }
    
    /// <summary>
    /// Binds the DebugMessages container.
    /// </summary>
    public sealed class DebugMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.DebugMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.DebugMessages );
        }
    }
    
    /// <summary>
    /// Binds DebugMessages.CancelComment. GetComment and ReceivedComment below are separate types.
    /// </summary>
    public sealed class DebugCancelCommentBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.CancelComment ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.CancelComment );
        }
    }
    
    /// <summary>
    /// Binds DebugMessages.GetComment.
    /// </summary>
    public sealed class DebugGetCommentBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.GetComment ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.GetComment );
        }
    }
    
    /// <summary>
    /// Binds DebugMessages.ReceivedComment.
    /// </summary>
    public sealed class DebugReceivedCommentBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.ReceivedComment ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.ReceivedComment );
        }
    }
    
    /// <summary>
    /// Binds DebugMessages.SkipToNextPitstop.
    /// </summary>
    public sealed class DebugSkipToNextPitstopBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.SkipToNextPitstop ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.DebugMessages.SkipToNextPitstop );
        }
    }
    
    /// <summary>
    /// Binds only the EditorMessages container. None of the classes in this file names a type
    /// nested inside it.
    /// </summary>
    public sealed class EditorMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.EditorMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.EditorMessages );
        }
    }
    
    /// <summary>
    /// Binds the EnemyMessages container.
    /// </summary>
    public sealed class EnemyMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.EnemyMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.EnemyMessages );
        }
    }
    
    /// <summary>
    /// Targets EnemyMessages.EnemyDeath. The prefix is not doubled in the class name: it is
    /// EnemyDeathBinding, not EnemyEnemyDeathBinding.
    /// </summary>
    public sealed class EnemyDeathBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath );
        }
    }
    
    /// <summary>
    /// Binds the GraphicsMessages container.
    /// </summary>
    public sealed class GraphicsMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages );
        }
    }
    
    /// <summary>
    /// Binds GraphicsMessages.AspectRatioChanged. ResolutionChanged is a separate type with its own
    /// binding.
    /// </summary>
    public sealed class GraphicsAspectRatioChangedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.AspectRatioChanged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.AspectRatioChanged );
        }
    }
    
    /// <summary>
    /// Binds GraphicsMessages.FocusGained. FocusLost is its counterpart.
    /// </summary>
    public sealed class GraphicsFocusGainedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusGained ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusGained );
        }
    }
    
    /// <summary>
    /// Binds GraphicsMessages.FocusLost.
    /// </summary>
    public sealed class GraphicsFocusLostBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusLost ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusLost );
        }
    }
    
    /// <summary>
    /// Binds GraphicsMessages.ResolutionChanged.
    /// </summary>
    public sealed class GraphicsResolutionChangedBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.ResolutionChanged ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.ResolutionChanged );
        }
    }
    
    /// <summary>
    /// Binds the IdentityMessages container.
    /// </summary>
    public sealed class IdentityMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages );
        }
    }
    
    /// <summary>
    /// Targets IdentityMessages.IdentityConflict. As with EnemyDeath, the class name does not
    /// repeat "Identity".
    /// </summary>
    public sealed class IdentityConflictBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.IdentityConflict ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.IdentityConflict );
        }
    }
    
    /// <summary>
    /// Targets IdentityMessages.IdentityInitDone, with the name shortened the same way.
    /// </summary>
    public sealed class IdentityInitDoneBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.IdentityInitDone ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.IdentityInitDone );
        }
    }
    
    /// <summary>
    /// Binds IdentityMessages.LiftLoginDone.
    /// </summary>
    public sealed class IdentityLiftLoginDoneBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.LiftLoginDone ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.IdentityMessages.LiftLoginDone );
        }
    }
    
    /// <summary>
    /// Binds the InGameInfo container. Its nested bindings use "InGame" as the prefix, not the full
    /// "InGameInfo".
    /// </summary>
    public sealed class InGameInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo );
        }
    }
    
    /// <summary>
    /// The class name keeps the target's spelling, AllreadyOwnInfo. Searches must use that exact
    /// spelling to find either the binding or its type.
    /// </summary>
    public sealed class InGameAllreadyOwnInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.AllreadyOwnInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.AllreadyOwnInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.ChallengeCompletedInfo. ChallengeStartedInfo and CurrentChallengeInfo are
    /// separate types with their own bindings.
    /// </summary>
    public sealed class InGameChallengeCompletedInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.ChallengeCompletedInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.ChallengeCompletedInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.ChallengeStartedInfo.
    /// </summary>
    public sealed class InGameChallengeStartedInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.ChallengeStartedInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.ChallengeStartedInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.CurrentChallengeInfo.
    /// </summary>
    public sealed class InGameCurrentChallengeInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.CurrentChallengeInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.CurrentChallengeInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.EggHammerMatchInfo.
    /// </summary>
    public sealed class InGameEggHammerMatchInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.EggHammerMatchInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.EggHammerMatchInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.PickedUpItemInfo.
    /// </summary>
    public sealed class InGamePickedUpItemInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.PickedUpItemInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.PickedUpItemInfo );
        }
    }
    
    /// <summary>
    /// Binds InGameInfo.TombstoneInfo.
    /// </summary>
    public sealed class InGameTombstoneInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.TombstoneInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InGameInfo.TombstoneInfo );
        }
    }
    
    /// <summary>
    /// Binds the InPitstopInfo container.
    /// </summary>
    public sealed class InPitstopInfoBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InPitstopInfo ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InPitstopInfo );
        }
    }
    
    /// <summary>
    /// Targets InPitstopInfo.InPitstopMessage. The class name drops the container, because the
    /// nested name already begins with "InPitstop".
    /// </summary>
    public sealed class InPitstopMessageBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InPitstopInfo.InPitstopMessage ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InPitstopInfo.InPitstopMessage );
        }
    }
    
    /// <summary>
    /// Binds the InputMessages container.
    /// </summary>
    public sealed class InputMessagesBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InputMessages );
        }
    }
    
    /// <summary>
    /// Binds InputMessages.AnyInput, the last binding in the namespace. A new message type needs
    /// its own sealed class in the same shape, with both overrides naming that one type.
    /// </summary>
    public sealed class InputAnyInputBinding : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance ()
        {
            return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.AnyInput ();
        }
        
        public override global::System.Type GetSystemType ()
        {
            return typeof( global::ElvaRen.Messages.Tentacles2Touch.InputMessages.AnyInput );
        }
    }
}
