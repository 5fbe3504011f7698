/*
 * Pairs a long run of game types with the runtime type-info layer. Each sealed RuntimeTypeInfoBase
 * subclass reports one type through GetSystemType using typeof, and may also override
 * CreateInstance. Constructible classes are built by passing a zero nuint to the type's
 * one-argument constructor. A few entries return null or default(T), and the rest leave
 * CreateInstance to the base class. The entries declare no fields, so each shown method depends
 * only on the type it names. Nested and array types get their own entries, written with the
 * outer-type path or the [] suffix.
 */
namespace UnityEngine.Internal.Types
{
	using UnityEngine;
	using System;
	using UnityEngine.Internal;
	/// <summary>
	/// Interface entries (IBombTarget and the other I-prefixed ones below) never override
	/// CreateInstance, because an interface cannot be constructed.
	/// </summary>
	public sealed class IBombTargetInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// typeof is resolved at compile time, so renaming or removing IBombTarget makes this line
		/// fail to build rather than fail later at lookup.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			// The global:: prefix resolves the name from the root namespace. A same-named type
			// under UnityEngine, imported above, or in this namespace cannot be bound instead.
			return typeof(global::IBombTarget);
		}
	}
	/// <summary>
	/// The matrix interfaces each get their own entry. A type is found only if its exact
	/// System.Type is registered, since base or derived interfaces do not stand in.
	/// </summary>
	public sealed class IBottomExtensibleMatrixInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Returns exactly this named type. A class that implements or extends it reports its own
		/// Type through its own entry, not through this one.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IBottomExtensibleMatrix);
		}
	}
	/// <summary>
	/// Only GetSystemType is overridden, so a call to CreateInstance on this entry runs whatever
	/// RuntimeTypeInfoBase defines for it.
	/// </summary>
	public sealed class ICholeskyDecompositionInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ICholeskyDecomposition);
		}
	}
	/// <summary>
	/// IcosaHedron is a class, not an interface despite the leading I, so this entry does build an
	/// instance.
	/// </summary>
	public sealed class IcosaHedronInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Each call runs the constructor again, so two calls yield two separate objects. The
		/// result is typed object, and callers cast it back to IcosaHedron.
		/// </summary>
		public override object CreateInstance()
		{
			// Like every constructible entry in this file, this passes a zero nuint to a
			// one-argument constructor instead of calling a parameterless one.
			return new global::IcosaHedron((nuint)0U);
		}
		
		/// <summary>
		/// This matches the type CreateInstance builds, so the object it returns has GetType()
		/// equal to this value, keeping the pair consistent.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IcosaHedron);
		}
	}
	/// <summary>
	/// Type-only entry. Nothing in this class constructs an IDamageData.
	/// </summary>
	public sealed class IDamageDataInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IDamageData);
		}
	}
	public sealed class IdentityHandlerInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// The (nuint) cast turns the uint literal 0U into a native-sized unsigned integer,
			// which selects the nuint constructor overload. A bare 0 is an int literal and could
			// bind to a different one-argument overload if IdentityHandler declared one.
			return new global::IdentityHandler((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IdentityHandler);
		}
	}
	/// <summary>
	/// Like the other decomposition types, this reports its own Type only. Other decomposition
	/// types are not reachable through it.
	/// </summary>
	public sealed class IEigenvalueDecompositionInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IEigenvalueDecomposition);
		}
	}
	/// <summary>
	/// The explicit constructor only calls base() and adds no state. The entry still registers the
	/// type only.
	/// </summary>
	public sealed class IExtensibleMatrixInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// A public parameterless constructor that chains to base() behaves the same as the one the
		/// compiler would generate, so new IExtensibleMatrixInfo() works as for the other entries.
		/// </summary>
		public IExtensibleMatrixInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IExtensibleMatrix);
		}
	}
	public sealed class IEyeRipTargetInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Type-only entry with no factory. It reports IEyeRipTarget and nothing derived from it.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IEyeRipTarget);
		}
	}
	/// <summary>
	/// IFSMObject is an interface, so this entry has no CreateInstance.
	/// </summary>
	public sealed class IFSMObjectInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IFSMObject);
		}
	}
	public sealed class ILemmyPowerInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// ILemmyPower and LemmyPower are separate types with separate entries, and this one
			// reports only the I-prefixed type.
			return typeof(global::ILemmyPower);
		}
	}
	public sealed class ILuDecompositionInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Reports ILuDecomposition alone. A lookup keyed on this exact Type is the only match,
			// since typeof(ILuDecomposition) equals no other entry's Type.
			return typeof(global::ILuDecomposition);
		}
	}
	public sealed class IMapackMatrixInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IMapackMatrix);
		}
	}
	/// <summary>
	/// IMatrix, IMapackMatrix and IROMatrix each return only their own Type. Having one of these
	/// entries says nothing about the others.
	/// </summary>
	public sealed class IMatrixInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IMatrix);
		}
	}
	/// <summary>
	/// IncrementRenderQueue and the following "In..." types are concrete classes built with the
	/// zero nuint constructor.
	/// </summary>
	public sealed class IncrementRenderQueueInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a fresh IncrementRenderQueue on each call with the zero nuint overload,
			// keeping the same pattern as the other constructible entries.
			return new global::IncrementRenderQueue((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::IncrementRenderQueue);
		}
	}
	public sealed class InGameInfoQueueInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// InGameInfoQueue and InPitstopInfoQueue have separate factories. Each call builds
			// only the type named here.
			return new global::InGameInfoQueue((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InGameInfoQueue);
		}
	}
	public sealed class InPitstopInfoQueueInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an InPitstopInfoQueue. Its Type below must stay the same class name, or
			// objects from this entry would not match their reported type.
			return new global::InPitstopInfoQueue((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InPitstopInfoQueue);
		}
	}
	public sealed class InputAxisInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Each call builds a separate InputAxis object, so callers that keep one must hold the
			// reference themselves.
			return new global::InputAxis((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputAxis);
		}
	}
	public sealed class InputButtonInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new InputButton with the zero nuint argument.
			return new global::InputButton((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputButton);
		}
	}
	public sealed class InputManagerInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Because of global:: above, this always binds to the root-namespace InputManager,
			// whatever UnityEngine or this namespace declares under that name.
			return new global::InputManager((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputManager);
		}
	}
	public sealed class InputStickInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new InputStick. This class and InputAxis each build only their own type.
			return new global::InputStick((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputStick);
		}
	}
	public sealed class InputTargetInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer InputTarget. Its nested TargetType has a separate entry right after
			// this class.
			return new global::InputTarget((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputTarget);
		}
	}
	/// <summary>
	/// InputTarget.TargetType is nested, and its entry omits CreateInstance. The nested name is
	/// kept as InputTarget.TargetType in GetSystemType.
	/// </summary>
	public sealed class InputTargetTargetTypeInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Keeps the same public parameterless signature the compiler would otherwise generate, so
		/// this entry is created like the others.
		/// </summary>
		public InputTargetTargetTypeInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// At runtime this Type's FullName is InputTarget+TargetType, with a plus sign, and its
			// DeclaringType is typeof(InputTarget). Code that matches entries by name string must
			// use the plus form.
			return typeof(global::InputTarget.TargetType);
		}
	}
	/// <summary>
	/// The added constructor does not change behaviour. CreateInstance still uses the zero nuint
	/// overload.
	/// </summary>
	public sealed class InputToolsInfo : RuntimeTypeInfoBase
	{
		public InputToolsInfo()
			: base()
		{
		}
		
		public override object CreateInstance()
		{
			// Builds a new InputTools object each call. The constructor above plays no part in
			// this.
			return new global::InputTools((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InputTools);
		}
	}
	public sealed class InterpolateSpriteColorInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an InterpolateSpriteColor with the zero nuint overload, returned as object.
			return new global::InterpolateSpriteColor((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InterpolateSpriteColor);
		}
	}
	/// <summary>
	/// Inventory registers its type without a CreateInstance override, unlike the neighbouring Item
	/// entries.
	/// </summary>
	public sealed class InventoryInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Since CreateInstance is not overridden here, asking this entry for an instance runs the
		/// RuntimeTypeInfoBase version instead of building an Inventory.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::Inventory);
		}
	}
	public sealed class InvincibleFilterInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new InvincibleFilter on each call, and does so even though ItemFilter's
			// entry returns null.
			return new global::InvincibleFilter((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::InvincibleFilter);
		}
	}
	public sealed class IQrDecompositionInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Type-only entry for IQrDecomposition. It has no factory and no other members.
			return typeof(global::IQrDecomposition);
		}
	}
	public sealed class IRightExtensibleMatrixInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// IRightExtensibleMatrix and IBottomExtensibleMatrix are separate types with separate
			// entries, and each reports only itself.
			return typeof(global::IRightExtensibleMatrix);
		}
	}
	public sealed class IROMatrixInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Reports IROMatrix exactly. typeof(IROMatrix) == typeof(IMatrix) is false, so the two
			// entries never stand in for each other.
			return typeof(global::IROMatrix);
		}
	}
	public sealed class ISingularValueDecompositionInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Type-only entry. No CreateInstance override is declared.
			return typeof(global::ISingularValueDecomposition);
		}
	}
	/// <summary>
	/// ISocialProvider is registered as a type only and cannot be built through this entry.
	/// </summary>
	public sealed class ISocialProviderInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// This constructor chains to base() and takes no arguments, so creating this entry behaves
		/// as it would without it.
		/// </summary>
		public ISocialProviderInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ISocialProvider);
		}
	}
	/// <summary>
	/// ItemCategory and ItemCategoryMask register their types without creating instances.
	/// </summary>
	public sealed class ItemCategoryInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// The explicit constructor has the same public parameterless form the compiler would
		/// supply, so the entry behaves as if it were omitted.
		/// </summary>
		public ItemCategoryInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// Reports ItemCategory only. ItemCategoryMask has its own entry below.
			return typeof(global::ItemCategory);
		}
	}
	public sealed class ItemCategoryMaskInfo : RuntimeTypeInfoBase
	{
		public ItemCategoryMaskInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// typeof(ItemCategoryMask) == typeof(ItemCategory) is false, so this entry is matched
			// only for the mask type itself.
			return typeof(global::ItemCategoryMask);
		}
	}
	public sealed class ItemEffectInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a single ItemEffect, not an array. The array type has the next entry.
			return new global::ItemEffect((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemEffect);
		}
	}
	/// <summary>
	/// Array types get their own entry. ItemEffect[] is a different System.Type from ItemEffect and
	/// is never built through this entry.
	/// </summary>
	public sealed class ItemEffectArrayInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Keeps the public parameterless signature, so the array entry is created the same way as
		/// the element entry.
		/// </summary>
		public ItemEffectArrayInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// typeof(ItemEffect[]) has IsArray true, GetElementType() equal to typeof(ItemEffect),
			// and FullName ItemEffect[]. Since there is no CreateInstance override, this class
			// produces no array.
			return typeof(global::ItemEffect[]);
		}
	}
	public sealed class ItemEffectEggInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// ItemEffectEgg is built directly here and does not go through the ItemEffect entry.
			return new global::ItemEffectEgg((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemEffectEgg);
		}
	}
	public sealed class ItemFilterInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Returns null on every call instead of falling back to the base class, so any caller of
		/// this entry must handle a null result.
		/// </summary>
		public override object CreateInstance()
		{
			return null; // ItemFilter is abstract: only its subclasses have instances.
		}
		
		/// <summary>
		/// The Type is still reported, so ItemFilter can be looked up even though this factory
		/// yields nothing.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemFilter);
		}
	}
	public sealed class ItemLibraryInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::ItemLibrary((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemLibrary);
		}
	}
	public sealed class ItemLibraryCreatorInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// The constructor only chains to base() and does not affect what CreateInstance returns.
		/// </summary>
		public ItemLibraryCreatorInfo()
			: base()
		{
		}
		
		/// <summary>
		/// default(T) gives a zeroed value for a struct, which is boxed on return, or null for a
		/// reference type. It does not use the nuint constructor used elsewhere.
		/// </summary>
		public override object CreateInstance()
		{
			// No code in ItemLibrary.Creator runs here. Each call returns either null or a new box
			// holding the zeroed value, depending on whether Creator is a class or a struct.
			return default(global::ItemLibrary.Creator);
		}
		
		public override global::System.Type GetSystemType()
		{
			// The FullName of this Type is ItemLibrary+Creator, with DeclaringType
			// typeof(ItemLibrary).
			return typeof(global::ItemLibrary.Creator);
		}
	}
	public sealed class ItemListInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer ItemList with the zero nuint overload. Its nested SortType is
			// reported by the next entry.
			return new global::ItemList((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemList);
		}
	}
	/// <summary>
	/// ItemList.SortType is nested in ItemList, and only the type is exposed.
	/// </summary>
	public sealed class ItemListSortTypeInfo : RuntimeTypeInfoBase
	{
		public ItemListSortTypeInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// The FullName here is ItemList+SortType, and DeclaringType is typeof(ItemList).
			return typeof(global::ItemList.SortType);
		}
	}
	public sealed class ItemPickupInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemPickup object on each call.
			return new global::ItemPickup((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemPickup);
		}
	}
	public sealed class ItemRuleInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemRule object with the zero nuint constructor.
			return new global::ItemRule((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemRule);
		}
	}
	/// <summary>
	/// ItemType and its many ItemType* subclasses each need a separate entry. Registering a base
	/// type does not make derived types creatable.
	/// </summary>
	public sealed class ItemTypeInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Returns null on every call, so the ItemType entry never yields an object. Callers need
		/// one of the ItemType* entries below for a real instance.
		/// </summary>
		public override object CreateInstance()
		{
			return null; // ItemType is abstract: only its subclasses have instances.
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemType);
		}
	}
	/// <summary>
	/// ItemType[] is registered separately from ItemType. Callers asking for the array type will
	/// not get an ItemType instance.
	/// </summary>
	public sealed class ItemTypeArrayInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// The constructor adds nothing to the array entry beyond what base() does.
		/// </summary>
		public ItemTypeArrayInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// GetElementType() of this Type is typeof(ItemType), which ItemTypeInfo reports. The
			// two are separate entries because typeof(ItemType[]) != typeof(ItemType).
			return typeof(global::ItemType[]);
		}
	}
	public sealed class ItemTypeAdRewardInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Each ItemType* subclass entry builds its own concrete type directly with the zero
			// nuint overload.
			return new global::ItemTypeAdReward((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeAdReward);
		}
	}
	public sealed class ItemTypeAmmoPackInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an ItemTypeAmmoPack. The object's GetType() equals the Type reported below.
			return new global::ItemTypeAmmoPack((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeAmmoPack);
		}
	}
	public sealed class ItemTypeCountToLabelInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// ItemTypeCountToLabel and ItemTypePriceToLabel are separate types, and each entry
			// builds only its own.
			return new global::ItemTypeCountToLabel((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeCountToLabel);
		}
	}
	public sealed class ItemTypeDisableAdsInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemTypeDisableAds on each call.
			return new global::ItemTypeDisableAds((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeDisableAds);
		}
	}
	public sealed class ItemTypeEggInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// ItemTypeEgg and ItemEffectEgg are different types with separate entries, and this
			// factory builds only ItemTypeEgg.
			return new global::ItemTypeEgg((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeEgg);
		}
	}
	public sealed class ItemTypeGearInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemTypeGear with the zero nuint argument.
			return new global::ItemTypeGear((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeGear);
		}
	}
	public sealed class ItemTypeGoldInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an ItemTypeGold, returned as object for the caller to cast.
			return new global::ItemTypeGold((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeGold);
		}
	}
	public sealed class ItemTypeHammerInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemTypeHammer on each call.
			return new global::ItemTypeHammer((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeHammer);
		}
	}
	/// <summary>
	/// ItemTypeKeyAttribute registers its type only, with no CreateInstance.
	/// </summary>
	public sealed class ItemTypeKeyAttributeInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeKeyAttribute);
		}
	}
	public sealed class ItemTypePowerResourceInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an ItemTypePowerResource with the zero nuint overload.
			return new global::ItemTypePowerResource((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypePowerResource);
		}
	}
	public sealed class ItemTypePriceToLabelInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::ItemTypePriceToLabel((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypePriceToLabel);
		}
	}
	public sealed class ItemTypeReviveTokenInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new ItemTypeReviveToken each call.
			return new global::ItemTypeReviveToken((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeReviveToken);
		}
	}
	public sealed class ItemTypeTemporaryInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an ItemTypeTemporary object.
			return new global::ItemTypeTemporary((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeTemporary);
		}
	}
	public sealed class ItemTypeUpgradePairInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds an ItemTypeUpgradePair on each call.
			return new global::ItemTypeUpgradePair((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeUpgradePair);
		}
	}
	public sealed class ItemTypeWithEffectsInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Returns null every time, so ItemTypeWithEffects has no instance through this entry.
		/// Objects come only from entries that call a constructor.
		/// </summary>
		public override object CreateInstance()
		{
			return null; // ItemTypeWithEffects is abstract: only its subclasses have instances.
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::ItemTypeWithEffects);
		}
	}
	/// <summary>
	/// The test result and touch wrapper interfaces are registered as types only.
	/// </summary>
	public sealed class ITestResultInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Type-only entry. CreateInstance is left to the base class.
			return typeof(global::ITestResult);
		}
	}
	public sealed class ITouchWrapperInfo : RuntimeTypeInfoBase
	{
		public override global::System.Type GetSystemType()
		{
			// Reports ITouchWrapper exactly, and nothing here builds one.
			return typeof(global::ITouchWrapper);
		}
	}
	public sealed class JointResetterInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer JointResetter. The nested ResetterStage is built by the next entry,
			// not by this one.
			return new global::JointResetter((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::JointResetter);
		}
	}
	/// <summary>
	/// The nested ResetterStage is constructible through the same zero nuint overload as its outer
	/// type. The nested path must match in both methods.
	/// </summary>
	public sealed class JointResetterResetterStageInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// The type is written through its outer class. The Type below has FullName
			// JointResetter+ResetterStage and DeclaringType typeof(JointResetter).
			return new global::JointResetter.ResetterStage((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::JointResetter.ResetterStage);
		}
	}
	public sealed class JoypadInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Joypad and JoypadInput are separate types, and each entry builds only its own.
			return new global::Joypad((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::Joypad);
		}
	}
	public sealed class JoypadInputInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new JoypadInput on each call.
			return new global::JoypadInput((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::JoypadInput);
		}
	}
	/// <summary>
	/// The constructor only chains to base(). JsonDiffer is built with the zero nuint overload.
	/// </summary>
	public sealed class JsonDifferInfo : RuntimeTypeInfoBase
	{
		public JsonDifferInfo()
			: base()
		{
		}
		
		public override object CreateInstance()
		{
			// Builds a new JsonDiffer with the zero nuint argument, returned as object.
			return new global::JsonDiffer((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::JsonDiffer);
		}
	}
	public sealed class KamikazeInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new Kamikaze object each call.
			return new global::Kamikaze((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::Kamikaze);
		}
	}
	public sealed class LabelBuildVersionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LabelBuildVersion. Its label entries follow one another but share nothing.
			return new global::LabelBuildVersion((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LabelBuildVersion);
		}
	}
	public sealed class LabelFPSInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LabelFPS on each call.
			return new global::LabelFPS((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LabelFPS);
		}
	}
	/// <summary>
	/// The doubled suffix is intentional. The entry name is the type name LabelSectionInfo plus the
	/// Info suffix every entry carries.
	/// </summary>
	public sealed class LabelSectionInfoInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LabelSectionInfo, not a LabelSectionInfoInfo. Both this line and
			// GetSystemType name the type without the extra suffix.
			return new global::LabelSectionInfo((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LabelSectionInfo);
		}
	}
	public sealed class LaggyMovementInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LaggyMovement with the zero nuint overload.
			return new global::LaggyMovement((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LaggyMovement);
		}
	}
	public sealed class LanguageSelectionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LanguageSelection object on each call.
			return new global::LanguageSelection((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LanguageSelection);
		}
	}
	public sealed class LayerMaskOperationsInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LayerMaskOperations instance. The global:: prefix keeps it apart from
			// UnityEngine's LayerMask.
			return new global::LayerMaskOperations((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LayerMaskOperations);
		}
	}
	public sealed class LeaderboardEntryInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// LeaderboardEntry and LeaderboardRow are separate types, and each factory builds only
			// its own.
			return new global::LeaderboardEntry((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LeaderboardEntry);
		}
	}
	public sealed class LeaderboardRowInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LeaderboardRow((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LeaderboardRow);
		}
	}
	public sealed class LemmyInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new Lemmy. The many Lemmy* types that follow each have their own entry.
			return new global::Lemmy((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::Lemmy);
		}
	}
	public sealed class LemmyAnimationInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// LemmyAnimation, LemmyAnimationState and LemmyAnimator are three separate types, and
			// this factory builds only LemmyAnimation.
			return new global::LemmyAnimation((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyAnimation);
		}
	}
	public sealed class LemmyAnimationStateInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyAnimationState((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyAnimationState);
		}
	}
	public sealed class LemmyAnimatorInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer LemmyAnimator. The nested RevertInfo is reported by the next entry.
			return new global::LemmyAnimator((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyAnimator);
		}
	}
	/// <summary>
	/// Entry for the nested LemmyAnimator.RevertInfo. Its name doubles the Info suffix for the same
	/// reason.
	/// </summary>
	public sealed class LemmyAnimatorRevertInfoInfo : RuntimeTypeInfoBase
	{
		public LemmyAnimatorRevertInfoInfo()
			: base()
		{
		}
		
		public override object CreateInstance()
		{
			// Returns default of RevertInfo, which is a zeroed boxed value if it is a struct, or
			// null if it is a class. It is not constructed.
			return default(global::LemmyAnimator.RevertInfo);
		}
		
		public override global::System.Type GetSystemType()
		{
			// This Type's FullName is LemmyAnimator+RevertInfo, matching the nested type
			// CreateInstance returns the default of.
			return typeof(global::LemmyAnimator.RevertInfo);
		}
	}
	public sealed class LemmyDamageFilterInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// Returns null on every call, so no LemmyDamageFilter object comes from this entry.
		/// Filters that can be built, such as InvincibleFilter, have their own entries.
		/// </summary>
		public override object CreateInstance()
		{
			return null; // LemmyDamageFilter is abstract: only its subclasses have instances.
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyDamageFilter);
		}
	}
	public sealed class LemmyDamagerInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LemmyDamager on each call.
			return new global::LemmyDamager((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyDamager);
		}
	}
	public sealed class LemmyDamageSequenceInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyDamageSequence((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyDamageSequence);
		}
	}
	public sealed class LemmyDistanceAudioEventInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Audio event and condition types come in pairs, such as distance and enter-trigger,
			// and each has its own factory.
			return new global::LemmyDistanceAudioEvent((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyDistanceAudioEvent);
		}
	}
	public sealed class LemmyDistanceConditionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyDistanceCondition((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyDistanceCondition);
		}
	}
	public sealed class LemmyEnterTriggerAudioEventInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LemmyEnterTriggerAudioEvent with the zero nuint argument.
			return new global::LemmyEnterTriggerAudioEvent((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyEnterTriggerAudioEvent);
		}
	}
	public sealed class LemmyEnterTriggerConditionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyEnterTriggerCondition((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyEnterTriggerCondition);
		}
	}
	public sealed class LemmyEyeControllerInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LemmyEyeController object on each call.
			return new global::LemmyEyeController((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyEyeController);
		}
	}
	public sealed class LemmyHealthLogicInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LemmyHealthLogic with the zero nuint overload.
			return new global::LemmyHealthLogic((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyHealthLogic);
		}
	}
	public sealed class LemmyMaterialAnimatorInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyMaterialAnimator((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyMaterialAnimator);
		}
	}
	public sealed class LemmyMovementInPitstopInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyMovementInPitstop((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyMovementInPitstop);
		}
	}
	public sealed class LemmyPassOnPathConditionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyPassOnPathCondition((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPassOnPathCondition);
		}
	}
	public sealed class LemmyPassOnPathConditionDelayedInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// LemmyPassOnPathConditionDelayed has its own entry. This factory builds it directly
			// and does not go through LemmyPassOnPathConditionInfo.
			return new global::LemmyPassOnPathConditionDelayed((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPassOnPathConditionDelayed);
		}
	}
	/// <summary>
	/// LemmyPower registers its type without CreateInstance. Its subclasses below each supply their
	/// own.
	/// </summary>
	public sealed class LemmyPowerInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// The constructor only chains to base(). Creating this entry gives the same result as with
		/// the constructor the compiler would generate.
		/// </summary>
		public LemmyPowerInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// Reports LemmyPower only. Each subclass, such as LemmyPowerBomb, reports its own Type
			// through its own entry.
			return typeof(global::LemmyPower);
		}
	}
	public sealed class LemmyPowerAutoClawInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyPowerAutoClaw((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPowerAutoClaw);
		}
	}
	public sealed class LemmyPowerBombInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer LemmyPowerBomb. The nested BombTarget has a type-only entry after
			// this class.
			return new global::LemmyPowerBomb((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPowerBomb);
		}
	}
	/// <summary>
	/// The nested LemmyPowerBomb.BombTarget is type-only. It is a different type from the top-level
	/// IBombTarget interface.
	/// </summary>
	public sealed class LemmyPowerBombBombTargetInfo : RuntimeTypeInfoBase
	{
		public LemmyPowerBombBombTargetInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// FullName here is LemmyPowerBomb+BombTarget, so it never equals typeof(IBombTarget)
			// at the top of this file.
			return typeof(global::LemmyPowerBomb.BombTarget);
		}
	}
	/// <summary>
	/// LemmyPowers is distinct from LemmyPower, and each type needs its own entry.
	/// </summary>
	public sealed class LemmyPowersInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LemmyPowers object, a different type from the LemmyPower base reported
			// above.
			return new global::LemmyPowers((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPowers);
		}
	}
	public sealed class LemmyPowerShieldInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LemmyPowerShield on each call.
			return new global::LemmyPowerShield((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyPowerShield);
		}
	}
	public sealed class LemmyRespawnSequenceInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyRespawnSequence((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyRespawnSequence);
		}
	}
	public sealed class LemmyReviveSequenceInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// LemmyRespawnSequence and LemmyReviveSequence are separate types, and this factory
			// builds only the revive one.
			return new global::LemmyReviveSequence((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyReviveSequence);
		}
	}
	public sealed class LemmyShootConditionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyShootCondition((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyShootCondition);
		}
	}
	public sealed class LemmyTentacleLogicInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LemmyTentacleLogic. LemmyTentacleMovementEntry has its own entry below.
			return new global::LemmyTentacleLogic((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyTentacleLogic);
		}
	}
	public sealed class LemmyTentacleMovementEntryInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyTentacleMovementEntry((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyTentacleMovementEntry);
		}
	}
	public sealed class LemmyTouchInputInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a LemmyTouchInput object with the zero nuint overload.
			return new global::LemmyTouchInput((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyTouchInput);
		}
	}
	public sealed class LemmyUpManualInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			return new global::LemmyUpManual((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LemmyUpManual);
		}
	}
	public sealed class LerpLookAtLemmyInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer LerpLookAtLemmy. Its nested State is registered as a type only by
			// the next entry.
			return new global::LerpLookAtLemmy((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LerpLookAtLemmy);
		}
	}
	/// <summary>
	/// LerpLookAtLemmy.State registers its type only, with no instance.
	/// </summary>
	public sealed class LerpLookAtLemmyStateInfo : RuntimeTypeInfoBase
	{
		public LerpLookAtLemmyStateInfo()
			: base()
		{
		}
		
		public override global::System.Type GetSystemType()
		{
			// The FullName of this Type is LerpLookAtLemmy+State, with DeclaringType
			// typeof(LerpLookAtLemmy).
			return typeof(global::LerpLookAtLemmy.State);
		}
	}
	public sealed class LerpToRenderSettingsActionInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds a new LerpToRenderSettingsAction on each call.
			return new global::LerpToRenderSettingsAction((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LerpToRenderSettingsAction);
		}
	}
	public sealed class LevelDatabaseInfo : RuntimeTypeInfoBase
	{
		public override object CreateInstance()
		{
			// Builds the outer LevelDatabase. Its nested Creator is handled by the next entry with
			// default instead of a constructor.
			return new global::LevelDatabase((nuint)0U);
		}
		
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LevelDatabase);
		}
	}
	/// <summary>
	/// LevelDatabase.Creator follows the ItemLibrary.Creator pattern, returning default rather than
	/// calling a constructor.
	/// </summary>
	public sealed class LevelDatabaseCreatorInfo : RuntimeTypeInfoBase
	{
		/// <summary>
		/// The explicit public parameterless constructor matches the one the compiler would
		/// generate, so the entry is created like all the others.
		/// </summary>
		public LevelDatabaseCreatorInfo()
			: base()
		{
		}
		
		public override object CreateInstance()
		{
			// A null or zeroed result here is the expected output, not a failure. Callers must
			// accept it.
			return default(global::LevelDatabase.Creator);
		}
		
		/// <summary>
		/// Must name the same nested type as CreateInstance so the boxed default matches the
		/// reported System.Type.
		/// </summary>
		public override global::System.Type GetSystemType()
		{
			return typeof(global::LevelDatabase.Creator);
		}
	}
}
