/*
 * Registers game types from ElvaRen.Tentacles2Touch as RuntimeTypeInfoBase subclasses, one binding
 * class per type. Each binding can report its target's System.Type, and most can also construct a
 * fresh instance of it. Most bindings build the target by passing System.UIntPtr.Zero to its
 * constructor. The Creator and InitializeMessage bindings call a parameterless constructor
 * instead. The three interface bindings, RotationDirBinding and RuleOptionArrayBinding override
 * only GetSystemType. No binding holds fields or shared state, so its methods can be called in any
 * order, any number of times.
 */
namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Sealed and stateless: it has no fields, so one instance can serve any number of callers, and
    /// no subclass can change which type it reports.
    /// </summary>
    public sealed class GetReverseFriendInfoBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Every call runs the target constructor anew, with System.UIntPtr.Zero (the pointer-sized
        /// zero) as its only argument; nothing here caches or reuses an earlier result.
        /// </summary>
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GetReverseFriendInfo(System.UIntPtr.Zero);
        }

        /// <summary>
        /// Names the same type that CreateInstance constructs, so for a created object o,
        /// o.GetType() == GetSystemType() holds; editing one override without the other breaks that
        /// pairing.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GetReverseFriendInfo);
        }
    }

    /// <summary>
    /// Same shape as the binding above with a different target, so a change to
    /// GetSprintNumberAction's constructor signature must be mirrored in CreateInstance below.
    /// </summary>
    public sealed class GetSprintNumberActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GetSprintNumberAction(System.UIntPtr.Zero);
        }

        /// <summary>
        /// typeof is resolved at compile time, so renaming or moving GetSprintNumberAction makes
        /// this line fail to build rather than fail at run time.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GetSprintNumberAction);
        }
    }

    public sealed class GiveHammerBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// The argument is the value System.UIntPtr.Zero, not null; UIntPtr is a value type, so the
        /// constructor always receives a pointer-sized zero here.
        /// </summary>
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GiveHammer(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GiveHammer);
        }
    }

    /// <summary>
    /// Binds only the outer manager type; each string group nested inside it, from
    /// AccessibilityStrings to WarningStrings, gets its own binding below, and binding the outer
    /// type does not cover them.
    /// </summary>
    public sealed class GlobalLocalizationsManagerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager(System.UIntPtr.Zero);
        }

        /// <summary>
        /// The runtime keeps one Type object per type, so the value returned here can be compared
        /// with == against any other typeof(GlobalLocalizationsManager) or GetType() result.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager);
        }
    }

    /// <summary>
    /// Named after the nested type alone, without the GlobalLocalizationsManager prefix; a second
    /// nested type called AccessibilityStrings under another outer class would need a differently
    /// named binding, since two classes cannot share a name in this namespace.
    /// </summary>
    public sealed class AccessibilityStringsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.AccessibilityStrings(System.UIntPtr.Zero);
        }

        /// <summary>
        /// For a nested type, Type.FullName joins the outer and inner names with '+', e.g.
        /// ElvaRen.Tentacles2Touch.GlobalLocalizationsManager+AccessibilityStrings, while the C#
        /// source here writes them with a dot.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.AccessibilityStrings);
        }
    }

    public sealed class AdStringsBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Constructing a nested type from this namespace needs AdStrings and its UIntPtr
        /// constructor to be accessible here, so narrowing either one's visibility stops this line
        /// from compiling.
        /// </summary>
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.AdStrings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.AdStrings);
        }
    }

    /// <summary>
    /// Three nested Creator types are bound in this file, in GlobalLocalizationsManager,
    /// ItemEffectManager and PickupSpawningHandler, so each binding carries a prefix taken from its
    /// outer type to keep the class names distinct.
    /// </summary>
    public sealed class GlobalLocalizationsCreatorBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// An empty public constructor, equivalent to the one C# supplies when none is declared; it
        /// matters only if another constructor is ever added, which would suppress the implicit
        /// one.
        /// </summary>
        public GlobalLocalizationsCreatorBinding() {
        }

        /// <summary>
        /// Unlike most bindings here, Creator is built with its parameterless constructor, so no
        /// UIntPtr value is passed and the call compiles only while Creator declares such a
        /// constructor.
        /// </summary>
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.Creator();
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.Creator);
        }
    }

    /// <summary>
    /// The binding is spelled IapStrings while the target type is IAPStrings; search by the
    /// target's spelling when looking for this entry, since C# names are case-sensitive.
    /// </summary>
    public sealed class IapStringsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.IAPStrings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.IAPStrings);
        }
    }

    /// <summary>
    /// Targets the nested GlobalLocalizationsManager.InfoMessages, not the top-level
    /// InfoMessageHandler bound further down; their names differ only in their endings.
    /// </summary>
    public sealed class InfoMessagesBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.InfoMessages(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.InfoMessages);
        }
    }

    public sealed class ItemStringsContainerBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Like the others, this binding has no fallback: if ItemStringsContainer loses its UIntPtr
        /// constructor or gains parameters, this call stops compiling.
        /// </summary>
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.ItemStringsContainer(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.ItemStringsContainer);
        }
    }

    /// <summary>
    /// Binds LiveTileStrings, another nested string group of GlobalLocalizationsManager; its Type's
    /// FullName carries the same '+' separator shown for AccessibilityStrings.
    /// </summary>
    public sealed class LiveTileStringsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.LiveTileStrings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.LiveTileStrings);
        }
    }

    public sealed class RewardStringsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.RewardStrings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.RewardStrings);
        }
    }

    /// <summary>
    /// WarningStrings is the last GlobalLocalizationsManager nested type bound here; the next
    /// binding returns to top-level types of the namespace.
    /// </summary>
    public sealed class WarningStringsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.WarningStrings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GlobalLocalizationsManager.WarningStrings);
        }
    }

    public sealed class GoldItemsControllerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GoldItemsController(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GoldItemsController);
        }
    }

    /// <summary>
    /// GoldPickupBatcher gets its own binding apart from GoldItemsController above; each binding
    /// reports exactly one type, so related types never share an entry.
    /// </summary>
    public sealed class GoldPickupBatcherBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.GoldPickupBatcher(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.GoldPickupBatcher);
        }
    }

    /// <summary>
    /// From here the bindings follow the same two-override pattern, apart from those noted
    /// individually, where a target is an interface, a nested type, an array or built without
    /// arguments.
    /// </summary>
    public sealed class HasChallengeActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.HasChallengeAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.HasChallengeAction);
        }
    }

    public sealed class HasItemBeenBoughtActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.HasItemBeenBoughtAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.HasItemBeenBoughtAction);
        }
    }

    public sealed class HasNewItemActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.HasNewItemAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.HasNewItemAction);
        }
    }

    /// <summary>
    /// Overrides only GetSystemType: C# cannot apply new to an interface, so there is no
    /// constructor for a CreateInstance override to call, and that member stays as
    /// RuntimeTypeInfoBase defines it.
    /// </summary>
    public sealed class IInAppPurchasableBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// The Type returned for an interface has IsInterface set to true and IsAbstract set to
        /// true, which reflection callers can check before trying to construct it.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IInAppPurchasable);
        }
    }

    public sealed class InfoControllerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.InfoController(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.InfoController);
        }
    }

    /// <summary>
    /// InfoMessageHandler is a top-level type, distinct from the nested
    /// GlobalLocalizationsManager.InfoMessages bound near the top of the file.
    /// </summary>
    public sealed class InfoMessageHandlerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.InfoMessageHandler(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.InfoMessageHandler);
        }
    }

    public sealed class InitialEffectSettingsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.InitialEffectSettings(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.InitialEffectSettings);
        }
    }

    public sealed class InitializeItemBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.InitializeItem(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.InitializeItem);
        }
    }

    /// <summary>
    /// Same form as the Creator bindings: an explicit empty constructor and a target built without
    /// arguments.
    /// </summary>
    public sealed class InitializeMessageBinding : RuntimeTypeInfoBase
    {
        public InitializeMessageBinding() {
        }

        public override object CreateInstance() {
            // The target constructor takes no arguments; switching to the UIntPtr form used
            // elsewhere would require InitializeMessage to declare such a constructor.
            return new ElvaRen.Tentacles2Touch.InitializeMessage();
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.InitializeMessage);
        }
    }

    /// <summary>
    /// Interface binding like IInAppPurchasableBinding: it reports the IOffer type and has no
    /// CreateInstance override.
    /// </summary>
    public sealed class IOfferBinding : RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IOffer);
        }
    }

    /// <summary>
    /// Also an interface binding; IOfferRule and IOffer are separate Types, so one binding does not
    /// stand in for the other.
    /// </summary>
    public sealed class IOfferRuleBinding : RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IOfferRule);
        }
    }

    public sealed class IsAchievementsLoadedBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsAchievementsLoaded(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsAchievementsLoaded);
        }
    }

    public sealed class IsGameModeActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsGameModeAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsGameModeAction);
        }
    }

    public sealed class IsItemCategoryBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsItemCategory(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsItemCategory);
        }
    }

    public sealed class IsItemForSaleBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsItemForSale(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsItemForSale);
        }
    }

    public sealed class IsItemRareActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsItemRareAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsItemRareAction);
        }
    }

    public sealed class IsPowerLevelUnlockedBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsPowerLevelUnlocked(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsPowerLevelUnlocked);
        }
    }

    public sealed class IsPowerLockedBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsPowerLocked(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsPowerLocked);
        }
    }

    public sealed class IsSocialConnectedBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsSocialConnected(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsSocialConnected);
        }
    }

    /// <summary>
    /// The binding name spells Vanity while the target is IsVantiyItemEquippedAction; both
    /// references below must keep the target's spelling or they will not resolve.
    /// </summary>
    public sealed class IsVanityItemEquippedActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsVantiyItemEquippedAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsVantiyItemEquippedAction);
        }
    }

    /// <summary>
    /// Same spelling split as the binding above: the class says Vanity, while the target
    /// IsVantiyItemShownAction must be written as it stands.
    /// </summary>
    public sealed class IsVanityItemShownActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.IsVantiyItemShownAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.IsVantiyItemShownAction);
        }
    }

    /// <summary>
    /// Binds the outer ItemEffectManager; its nested Creator has a separate binding just below.
    /// </summary>
    public sealed class ItemEffectManagerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.ItemEffectManager(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.ItemEffectManager);
        }
    }

    /// <summary>
    /// Prefixed with ItemEffectManager so it does not collide with the other Creator bindings in
    /// this namespace.
    /// </summary>
    public sealed class ItemEffectManagerCreatorBinding : RuntimeTypeInfoBase
    {
        public ItemEffectManagerCreatorBinding() {
        }

        public override object CreateInstance() {
            // Parameterless construction again, matching the other Creator bindings; the UIntPtr
            // form is not used for any Creator in this file.
            return new ElvaRen.Tentacles2Touch.ItemEffectManager.Creator();
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.ItemEffectManager.Creator);
        }
    }

    public sealed class LayerSelectorEntryBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.LayerSelectorEntry(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.LayerSelectorEntry);
        }
    }

    public sealed class LemmyAttachmentNobBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.LemmyAttachmentNob(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.LemmyAttachmentNob);
        }
    }

    public sealed class LemmyCombinedTentacleBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.LemmyCombinedTentacle(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.LemmyCombinedTentacle);
        }
    }

    public sealed class LemmyVanityItemsHandlerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler);
        }
    }

    public sealed class LoadingProgressBarBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.LoadingProgressBar(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.LoadingProgressBar);
        }
    }

    /// <summary>
    /// The binding uses Sfx while the target is MusicAndSFXHandler; the target reference must keep
    /// its own casing for the type to resolve.
    /// </summary>
    public sealed class MusicAndSfxHandlerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.MusicAndSFXHandler(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.MusicAndSFXHandler);
        }
    }

    public sealed class MusicEntryBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.MusicEntry(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.MusicEntry);
        }
    }

    public sealed class OnlineStatusWidgetBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.OnlineStatusWidget(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.OnlineStatusWidget);
        }
    }

    /// <summary>
    /// PickupSpawningHandler and its nested Creator are bound separately; this binding covers only
    /// the outer type.
    /// </summary>
    public sealed class PickupSpawningHandlerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PickupSpawningHandler(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PickupSpawningHandler);
        }
    }

    /// <summary>
    /// Carries the PickupSpawningHandler prefix, making it the third uniquely named Creator binding
    /// in the file.
    /// </summary>
    public sealed class PickupSpawningHandlerCreatorBinding : RuntimeTypeInfoBase
    {
        public PickupSpawningHandlerCreatorBinding() {
        }

        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PickupSpawningHandler.Creator();
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PickupSpawningHandler.Creator);
        }
    }

    public sealed class PitstopBannerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PitstopBanner(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PitstopBanner);
        }
    }

    /// <summary>
    /// PlayerStatsController and PlayerStatsWidget below are bound one by one; each binding covers
    /// exactly one of them.
    /// </summary>
    public sealed class PlayerStatsControllerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayerStatsController(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayerStatsController);
        }
    }

    public sealed class PlayerStatsWidgetBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayerStatsWidget(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayerStatsWidget);
        }
    }

    /// <summary>
    /// From here through SetLocalizedLabelTextActionV2Binding, the targets sit in the deeper
    /// ElvaRen.Tentacles2Touch.PlayMaker.Actions namespace, so their full names are spelled out in
    /// both overrides.
    /// </summary>
    public sealed class AddItemPanelActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.AddItemPanelAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.AddItemPanelAction);
        }
    }

    public sealed class PitstopClosedActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.PitstopClosedAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.PitstopClosedAction);
        }
    }

    public sealed class RemoveAllShopItemPanelsBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.RemoveAllShopItemPanels(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.RemoveAllShopItemPanels);
        }
    }

    /// <summary>
    /// RemoveShopItemPanel and RemoveAllShopItemPanels above are distinct types with distinct
    /// bindings.
    /// </summary>
    public sealed class RemoveShopItemPanelBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.RemoveShopItemPanel(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.RemoveShopItemPanel);
        }
    }

    public sealed class SetLocalizedLabelTextActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.SetLocalizedLabelTextAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.SetLocalizedLabelTextAction);
        }
    }

    /// <summary>
    /// The binding name drops the underscore, while the target SetLocalizedLabelTextAction_v2 keeps
    /// it; it is a separate type from SetLocalizedLabelTextAction bound above.
    /// </summary>
    public sealed class SetLocalizedLabelTextActionV2Binding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PlayMaker.Actions.SetLocalizedLabelTextAction_v2(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PlayMaker.Actions.SetLocalizedLabelTextAction_v2);
        }
    }

    public sealed class PoppingPickupBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PoppingPickup(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PoppingPickup);
        }
    }

    public sealed class PoppingPickupDataBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PoppingPickupData(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PoppingPickupData);
        }
    }

    public sealed class PositionOnMainPathBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PositionOnMainPath(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PositionOnMainPath);
        }
    }

    /// <summary>
    /// PositionOnMainPath and PositionOnMainPathBatcher are bound separately; reporting one Type
    /// says nothing about the other.
    /// </summary>
    public sealed class PositionOnMainPathBatcherBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PositionOnMainPathBatcher(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PositionOnMainPathBatcher);
        }
    }

    public sealed class PowerButtonControllerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PowerButtonController(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PowerButtonController);
        }
    }

    /// <summary>
    /// PowerLevel is nested in PowerButtonController, so its FullName reads
    /// ElvaRen.Tentacles2Touch.PowerButtonController+PowerLevel.
    /// </summary>
    public sealed class PowerLevelBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PowerButtonController.PowerLevel(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PowerButtonController.PowerLevel);
        }
    }

    public sealed class PowerUnlockControllerBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.PowerUnlockController(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.PowerUnlockController);
        }
    }

    public sealed class RemoveNewItemActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.RemoveNewItemAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.RemoveNewItemAction);
        }
    }

    public sealed class RemoveNewItemCategoryActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.RemoveNewItemCategoryAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.RemoveNewItemCategoryAction);
        }
    }

    public sealed class RotatorBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.Rotator(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.Rotator);
        }
    }

    /// <summary>
    /// Reports Rotator.RotationDir only; CreateInstance is not overridden, so creating an instance
    /// goes through whatever RuntimeTypeInfoBase provides.
    /// </summary>
    public sealed class RotationDirBinding : RuntimeTypeInfoBase
    {
        /// <summary>
        /// Explicit empty constructor, as on the other bindings that do not construct their target
        /// with a UIntPtr argument.
        /// </summary>
        public RotationDirBinding() {
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.Rotator.RotationDir);
        }
    }

    /// <summary>
    /// The rotator family (Rotator, RotatorBatcher, SmallRotator, SmallRotatorBatcher,
    /// SmallRotatorData) has one binding per type.
    /// </summary>
    public sealed class RotatorBatcherBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.RotatorBatcher(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.RotatorBatcher);
        }
    }

    public sealed class RuleOptionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.RuleOption(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.RuleOption);
        }
    }

    /// <summary>
    /// Binds the array type rather than the element type: typeof(RuleOption[]) has IsArray true,
    /// GetElementType() returns the RuleOption type bound just above, and FullName is
    /// ElvaRen.Tentacles2Touch.RuleOption[].
    /// </summary>
    public sealed class RuleOptionArrayBinding : RuntimeTypeInfoBase
    {
        public RuleOptionArrayBinding() {
        }

        public override System.Type GetSystemType() {
            // Array length is not part of a Type, so this one Type covers RuleOption arrays of
            // every length, including zero.
            return typeof(ElvaRen.Tentacles2Touch.RuleOption[]);
        }
    }

    public sealed class SendShopKeeperReactionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SendShopKeeperReaction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SendShopKeeperReaction);
        }
    }

    public sealed class SessionScoreToLabelBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SessionScoreToLabel(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SessionScoreToLabel);
        }
    }

    public sealed class SetItemBeenBoughtActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SetItemBeenBoughtAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SetItemBeenBoughtAction);
        }
    }

    public sealed class ShowItemsActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.ShowItemsAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.ShowItemsAction);
        }
    }

    /// <summary>
    /// SineMoveAndRotateBatcher is bound on its own; there is no separate binding here for any
    /// per-item type it may use.
    /// </summary>
    public sealed class SineMoveAndRotateBatcherBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SineMoveAndRotateBatcher(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SineMoveAndRotateBatcher);
        }
    }

    public sealed class SmallRotatorBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SmallRotator(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SmallRotator);
        }
    }

    public sealed class SmallRotatorBatcherBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SmallRotatorBatcher(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SmallRotatorBatcher);
        }
    }

    /// <summary>
    /// SmallRotatorData is built like the other targets, with System.UIntPtr.Zero as its only
    /// constructor argument.
    /// </summary>
    public sealed class SmallRotatorDataBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SmallRotatorData(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SmallRotatorData);
        }
    }

    public sealed class SpawnedPickupDataBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SpawnedPickupData(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SpawnedPickupData);
        }
    }

    public sealed class SpawnScorePickupsOnEnemyDeathBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SpawnScorePickupsOnEnemyDeath(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SpawnScorePickupsOnEnemyDeath);
        }
    }

    /// <summary>
    /// SprintSession, SprintTier, SprintTierColorize and SprintTierWidget each have their own
    /// binding, in that order.
    /// </summary>
    public sealed class SprintSessionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SprintSession(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SprintSession);
        }
    }

    public sealed class SprintTierBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SprintTier(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SprintTier);
        }
    }

    public sealed class SprintTierColorizeBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SprintTierColorize(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SprintTierColorize);
        }
    }

    public sealed class SprintTierWidgetBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.SprintTierWidget(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.SprintTierWidget);
        }
    }

    public sealed class StartRotatorActionBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.StartRotatorAction(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.StartRotatorAction);
        }
    }

    public sealed class StealEggBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.StealEgg(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.StealEgg);
        }
    }

    /// <summary>
    /// Binds the outer T2Telemetry; the type nested inside it has its own binding below.
    /// </summary>
    public sealed class T2TelemetryBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.T2Telemetry(System.UIntPtr.Zero);
        }

        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.T2Telemetry);
        }
    }

    /// <summary>
    /// The last binding in the file, for a type nested in T2Telemetry and named without the outer
    /// prefix.
    /// </summary>
    public sealed class DataSentWithEachEventBinding : RuntimeTypeInfoBase
    {
        public override object CreateInstance() {
            return new ElvaRen.Tentacles2Touch.T2Telemetry.DataSentWithEachEvent(System.UIntPtr.Zero);
        }

        /// <summary>
        /// For this nested type, FullName reads
        /// ElvaRen.Tentacles2Touch.T2Telemetry+DataSentWithEachEvent.
        /// </summary>
        public override System.Type GetSystemType() {
            return typeof(ElvaRen.Tentacles2Touch.T2Telemetry.DataSentWithEachEvent);
        }
    }
}
