/*
 * Declares the constructors and public fields of the InputMessages input message structs, then
 * defines a set of sealed RuntimeTypeInfoBase subclasses, each tied to one message or container
 * type. Every proxy pairs a GetSystemType override, which returns the typeof of its target, with a
 * CreateInstance override, which returns a new instance as object; the single exception is the
 * CursorType proxy near the end. For the InputMessages structs, `new T()` in a proxy calls the
 * explicit parameterless constructor declared here, not the field-setting one, so the created
 * object carries none of the swipe or cancel values. The proxies hold no fields, so two instances
 * of the same proxy behave the same and their methods can be called in any order. Targets span
 * InputMessages, ItemMessages, LemmyMessages, LevelMessages, MouseKeyboardMessages and
 * PowerMessages, including several of the outer container types themselves.
 */
using System;
using UnityEngine;
using Microsoft.Lift;
using Microsoft.Lift.Services;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
namespace ElvaRen.Messages.Tentacles2Touch
{
	public partial struct InputMessages
	{
		public partial struct SwipeStarted : Framework.Message
		{
			/// <summary>
			/// Vector2 is a value type, so this field holds its own copy of the position passed in;
			/// later changes to the caller's vector do not reach a message already built.
			/// </summary>
			public UnityEngine.Vector2 orginalPos;
			
			/// <summary>
			/// Copies the argument into the field unchanged, with no clamping or validation: new
			/// SwipeStarted(new Vector2(120, 300)) yields orginalPos (120, 300), and a negative or
			/// off-screen vector is stored just the same.
			/// </summary>
			public SwipeStarted(UnityEngine.Vector2 orginalPos)
			{
				this.orginalPos = orginalPos;
			}
			
			/// <summary>
			/// Explicit parameterless constructor; since it exists, `new SwipeStarted()` calls it
			/// instead of giving a plain default value. This is the call
			/// SwipeStartedProxy.CreateInstance makes, and its empty body assigns nothing to
			/// orginalPos.
			/// </summary>
			public SwipeStarted()
			{
			}

		}
		
		public partial struct DisableShootingInput
		{
			
			/// <summary>
			/// No fields are declared in this part of the struct, so the type itself is the whole
			/// payload here. DisableShootingInputProxy reaches this constructor through `new`, and
			/// removing it would change which constructor that expression binds to.
			/// </summary>
			public DisableShootingInput()
			{
			}

		}
		
		public partial struct DeviceOrientationChanged
		{
			
			/// <summary>
			/// Empty body, like the other parameterless constructors here;
			/// DeviceOrientationChangedProxy.CreateInstance depends on `new
			/// DeviceOrientationChanged()` compiling, which needs a parameterless constructor to
			/// stay available.
			/// </summary>
			public DeviceOrientationChanged()
			{
			}

		}
		
		public partial struct SwipeEnded : Framework.Message
		{
			/// <summary>
			/// Set only through the two-argument constructor or by writing the public field; the
			/// parameterless constructor leaves it untouched, so a message built through
			/// SwipeEndedProxy does not get a value here from that constructor.
			/// </summary>
			public bool cancel;
			/// <summary>
			/// A separate field from SwipeStarted.orginalPos with the same name; the two messages
			/// share no storage, so matching a start to its end means comparing the Vector2 values
			/// themselves.
			/// </summary>
			public UnityEngine.Vector2 orginalPos;
			
			/// <summary>
			/// Argument order is the flag first, then the position: new SwipeEnded(true, new
			/// Vector2(3, 4)) gives cancel true and orginalPos (3, 4). Swapping the order does not
			/// compile, because bool and Vector2 don't convert into each other.
			/// </summary>
			public SwipeEnded(bool cancel, UnityEngine.Vector2 orginalPos)
			{
				// Both fields are assigned in this constructor, so a SwipeEnded built through it
				// never carries a leftover value in either field.
				this.cancel = cancel;
				this.orginalPos = orginalPos;
			}
			
			/// <summary>
			/// Used by SwipeEndedProxy; unlike the two-argument constructor, it sets neither cancel
			/// nor orginalPos.
			/// </summary>
			public SwipeEnded()
			{
			}

		}
		
		public partial struct EnableShootingInput
		{
			
			/// <summary>
			/// Kept as its own type, separate from DisableShootingInput, so each has its own proxy
			/// and GetSystemType result; the two are told apart by type alone, since neither
			/// declares a field in this part.
			/// </summary>
			public EnableShootingInput()
			{
			}

		}
		
		public partial struct NavigateBack : Framework.Message
		{
			
			/// <summary>
			/// This part declares NavigateBack as a Framework.Message with no fields, so creating
			/// one through NavigateBackProxy yields a message with nothing in it for the
			/// constructor to fill.
			/// </summary>
			public NavigateBack()
			{
			}

		}
		
		public partial struct PowerSwipeUpdated
		{
			/// <summary>
			/// Vector2 copy of the point passed as origin; stored as given, with no link to any
			/// SwipeStarted.orginalPos.
			/// </summary>
			public UnityEngine.Vector2 origin;
			/// <summary>
			/// A second Vector2, stored independently of origin; the constructor does no
			/// subtraction or normalization, so any offset between the two is left for readers to
			/// work out.
			/// </summary>
			public UnityEngine.Vector2 position;
			/// <summary>
			/// Plain int with no range check in the constructor; any value, including a negative
			/// one, is stored as passed.
			/// </summary>
			public int direction;
			/// <summary>
			/// Also an unchecked int; the constructor doesn't tie it to direction or to the two
			/// positions.
			/// </summary>
			public int quadrant;
			
			/// <summary>
			/// Assigns all four fields straight from the arguments: new PowerSwipeUpdated(new
			/// Vector2(0, 0), new Vector2(5, 2), 1, 2) gives origin (0, 0), position (5, 2),
			/// direction 1 and quadrant 2. The two ints sit next to each other, so swapping
			/// direction and quadrant at a call site still compiles.
			/// </summary>
			public PowerSwipeUpdated(UnityEngine.Vector2 origin, UnityEngine.Vector2 position, int direction, int quadrant)
			{
				this.origin = origin;
				this.position = position;
				this.direction = direction;
				this.quadrant = quadrant;
			}
			
			/// <summary>
			/// The path PowerSwipeUpdatedProxy takes; none of the four fields is set from arguments
			/// here.
			/// </summary>
			public PowerSwipeUpdated()
			{
			}

		}
		
	}
}
namespace UnityEngine.Internal
{
	namespace Types
	{
		/// <summary>
		/// Sealed and stateless: it declares no fields, so its methods return the same kind of
		/// result no matter which instance of the proxy is used.
		/// </summary>
		public sealed class DeviceOrientationChangedProxy : RuntimeTypeInfoBase
		{		
			/// <summary>
			/// Empty public parameterless constructor, so code can create the proxy without
			/// arguments; no setup happens.
			/// </summary>
			public DeviceOrientationChangedProxy()
			{
			}
			
			/// <summary>
			/// The struct is boxed into the returned object, and each call makes a new box, so
			/// changing one returned instance never affects another or a later call.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.DeviceOrientationChanged(); }
			
			/// <summary>
			/// Returns the same type that CreateInstance constructs, so CreateInstance().GetType()
			/// equals GetSystemType(); when retargeting a proxy, both methods must change together
			/// to keep that match.
			/// </summary>
			public override Type GetSystemType()
			{
				// The global:: prefix starts name lookup at the root namespace, so a type or
				// namespace named ElvaRen inside UnityEngine.Internal.Types cannot capture the
				// name.
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.DeviceOrientationChanged);
			}

		}
		
		/// <summary>
		/// Same two-method pattern as the proxy above, with DisableShootingInput as the target.
		/// </summary>
		public sealed class DisableShootingInputProxy : RuntimeTypeInfoBase
		{		
			public DisableShootingInputProxy()
			{
			}
			
			/// <summary>
			/// Calls the explicit empty constructor declared earlier in this file and boxes the
			/// result.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.DisableShootingInput(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.DisableShootingInput);
			}

		}
		
		/// <summary>
		/// Proxy for EnableShootingInput, kept separate from the Disable proxy so each type has its
		/// own GetSystemType result.
		/// </summary>
		public sealed class EnableShootingInputProxy : RuntimeTypeInfoBase
		{		
			public EnableShootingInputProxy()
			{
			}
			
			/// <summary>
			/// The object returned is a fresh boxed EnableShootingInput on every call.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.EnableShootingInput(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.EnableShootingInput);
			}

		}
		
		/// <summary>
		/// Maps NavigateBack, the one fieldless struct that this part marks as a Framework.Message.
		/// </summary>
		public sealed class NavigateBackProxy : RuntimeTypeInfoBase
		{		
			public NavigateBackProxy()
			{
			}
			
			/// <summary>
			/// Because NavigateBack declares no fields in this part, the object returned here is
			/// complete as created, with nothing for the constructor to fill.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.NavigateBack(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.NavigateBack);
			}

		}
		
		/// <summary>
		/// Its target has four public fields, but the proxy sets none of them.
		/// </summary>
		public sealed class PowerSwipeUpdatedProxy : RuntimeTypeInfoBase
		{		
			public PowerSwipeUpdatedProxy()
			{
			}
			
			/// <summary>
			/// The four-argument constructor is not used here, so none of origin, position,
			/// direction or quadrant gets a value from it. To fill them, a caller must unbox, set
			/// the public fields and box again, because writing to an unboxed copy does not change
			/// the boxed object.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.PowerSwipeUpdated(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.PowerSwipeUpdated);
			}

		}
		
		/// <summary>
		/// Creates SwipeEnded through its parameterless constructor, not the one that takes cancel
		/// and orginalPos.
		/// </summary>
		public sealed class SwipeEndedProxy : RuntimeTypeInfoBase
		{		
			public SwipeEndedProxy()
			{
			}
			
			/// <summary>
			/// The parameterless constructor assigns neither cancel nor orginalPos, so the boxed
			/// SwipeEnded returned here gets no values from it.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.SwipeEnded(); }
			
			public override Type GetSystemType()
			{
				// typeof is resolved at compile time, so renaming SwipeEnded without updating this
				// line stops the build here instead of failing at run time.
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.SwipeEnded);
			}

		}
		
		/// <summary>
		/// Last of the InputMessages proxies; the others are in the order DeviceOrientationChanged,
		/// DisableShootingInput, EnableShootingInput, NavigateBack, PowerSwipeUpdated, SwipeEnded,
		/// which is alphabetical rather than the order of the struct declarations above.
		/// </summary>
		public sealed class SwipeStartedProxy : RuntimeTypeInfoBase
		{		
			public SwipeStartedProxy()
			{
			}
			
			/// <summary>
			/// Reaches the empty SwipeStarted constructor, so orginalPos gets no value from it;
			/// only the one-argument constructor or a later field write sets it.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.InputMessages.SwipeStarted(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.InputMessages.SwipeStarted);
			}

		}
		
		/// <summary>
		/// Targets the ItemMessages container itself, not a message nested in it; its
		/// CreateInstance needs ItemMessages to have an accessible parameterless constructor.
		/// </summary>
		public sealed class ItemMessagesProxy : RuntimeTypeInfoBase
		{		
			public ItemMessagesProxy()
			{
			}
			
			/// <summary>
			/// `new` always creates exactly the named type, never a subclass, so the object's
			/// runtime type matches GetSystemType below.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.ItemMessages(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.ItemMessages);
			}

		}
		
		public sealed class CollectCoinsInRangeProxy : RuntimeTypeInfoBase
		{		
			public CollectCoinsInRangeProxy()
			{
			}
			
			/// <summary>
			/// Each call returns a new object, whether CollectCoinsInRange is a class or a struct,
			/// so results are never shared between callers.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.CollectCoinsInRange(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.CollectCoinsInRange);
			}

		}
		
		/// <summary>
		/// The proxy name keeps the target's spelling, NewItemAquired, so name-based lookups have
		/// to use that exact spelling.
		/// </summary>
		public sealed class NewItemAquiredProxy : RuntimeTypeInfoBase
		{		
			public NewItemAquiredProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.NewItemAquired(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.NewItemAquired);
			}

		}
		
		/// <summary>
		/// Maps ItemMessages.PickedUp using the same two overrides as the other proxies.
		/// </summary>
		public sealed class PickedUpProxy : RuntimeTypeInfoBase
		{		
			public PickedUpProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.PickedUp(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.PickedUp);
			}

		}
		
		/// <summary>
		/// Last of the ItemMessages proxies in this file; ShopSelectionCreated is reached through
		/// the ItemMessages container.
		/// </summary>
		public sealed class ShopSelectionCreatedProxy : RuntimeTypeInfoBase
		{		
			public ShopSelectionCreatedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.ShopSelectionCreated(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.ItemMessages.ShopSelectionCreated);
			}

		}
		
		/// <summary>
		/// Proxy for the LemmyMessages container itself; the LemmyMessages message proxies follow
		/// in alphabetical order.
		/// </summary>
		public sealed class LemmyMessagesProxy : RuntimeTypeInfoBase
		{		
			public LemmyMessagesProxy()
			{
			}
			
			/// <summary>
			/// Compiles only while LemmyMessages has an accessible parameterless constructor.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages);
			}

		}
		
		/// <summary>
		/// First proxy for a type nested in LemmyMessages; every global:: name below spells the
		/// full path from the root namespace.
		/// </summary>
		public sealed class AddLemmyDamageFilterProxy : RuntimeTypeInfoBase
		{		
			public AddLemmyDamageFilterProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.AddLemmyDamageFilter(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.AddLemmyDamageFilter);
			}

		}
		
		public sealed class BeforeLemmySpawnedProxy : RuntimeTypeInfoBase
		{		
			public BeforeLemmySpawnedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.BeforeLemmySpawned(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.BeforeLemmySpawned);
			}

		}
		
		/// <summary>
		/// Pairs ChewedEye with its Type object; the proxy holds no reference to any instance it
		/// creates.
		/// </summary>
		public sealed class ChewedEyeProxy : RuntimeTypeInfoBase
		{		
			public ChewedEyeProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ChewedEye(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ChewedEye);
			}

		}
		
		/// <summary>
		/// Same pattern for EnableGodMode; CreateInstance takes no arguments, so nothing can be
		/// passed through to the new object.
		/// </summary>
		public sealed class EnableGodModeProxy : RuntimeTypeInfoBase
		{		
			public EnableGodModeProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EnableGodMode(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EnableGodMode);
			}

		}
		
		public sealed class EquipmentSetProxy : RuntimeTypeInfoBase
		{		
			public EquipmentSetProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquipmentSet(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquipmentSet);
			}

		}
		
		/// <summary>
		/// Targets EquippedGearChanged, a separate type from EquipmentSet above, so the two proxies
		/// are not interchangeable.
		/// </summary>
		public sealed class EquippedGearChangedProxy : RuntimeTypeInfoBase
		{		
			public EquippedGearChangedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.EquippedGearChanged);
			}

		}
		
		public sealed class GrabbedEyeProxy : RuntimeTypeInfoBase
		{		
			public GrabbedEyeProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.GrabbedEye(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.GrabbedEye);
			}

		}
		
		/// <summary>
		/// Maps KillLemmy; no checks run before `new`, so every call creates an instance.
		/// </summary>
		public sealed class KillLemmyProxy : RuntimeTypeInfoBase
		{		
			public KillLemmyProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.KillLemmy(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.KillLemmy);
			}

		}
		
		/// <summary>
		/// Proxy for LemmyDamage; any data the type carries starts out as its parameterless
		/// constructor leaves it.
		/// </summary>
		public sealed class LemmyDamageProxy : RuntimeTypeInfoBase
		{		
			public LemmyDamageProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage);
			}

		}
		
		/// <summary>
		/// LemmyDeath and LemmyDamage are distinct targets with distinct Type results, even though
		/// their proxies are built the same way.
		/// </summary>
		public sealed class LemmyDeathProxy : RuntimeTypeInfoBase
		{		
			public LemmyDeathProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath);
			}

		}
		
		public sealed class LemmyFullHeartProxy : RuntimeTypeInfoBase
		{		
			public LemmyFullHeartProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyFullHeart(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyFullHeart);
			}

		}
		
		/// <summary>
		/// Maps LemmyHealthChange; GetSystemType always returns that one type, regardless of which
		/// proxy instance is asked.
		/// </summary>
		public sealed class LemmyHealthChangeProxy : RuntimeTypeInfoBase
		{		
			public LemmyHealthChangeProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyHealthChange(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyHealthChange);
			}

		}
		
		public sealed class LemmyInLimboProxy : RuntimeTypeInfoBase
		{		
			public LemmyInLimboProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyInLimbo(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyInLimbo);
			}

		}
		
		/// <summary>
		/// Proxy for LemmyRevive; StartReviveSequence has its own proxy further down.
		/// </summary>
		public sealed class LemmyReviveProxy : RuntimeTypeInfoBase
		{		
			public LemmyReviveProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyRevive(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyRevive);
			}

		}
		
		public sealed class LemmySpawnedProxy : RuntimeTypeInfoBase
		{		
			public LemmySpawnedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned);
			}

		}
		
		/// <summary>
		/// Targets MakeLemmyInvincible; like the other proxies, it only creates instances and
		/// reports their type.
		/// </summary>
		public sealed class MakeLemmyInvincibleProxy : RuntimeTypeInfoBase
		{		
			public MakeLemmyInvincibleProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.MakeLemmyInvincible(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.MakeLemmyInvincible);
			}

		}
		
		public sealed class MaterializeAfterRespawnProxy : RuntimeTypeInfoBase
		{		
			public MaterializeAfterRespawnProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.MaterializeAfterRespawn(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.MaterializeAfterRespawn);
			}

		}
		
		/// <summary>
		/// Maps OnLemmyShoot, which sits in LemmyMessages, not in InputMessages with the
		/// shooting-input structs.
		/// </summary>
		public sealed class OnLemmyShootProxy : RuntimeTypeInfoBase
		{		
			public OnLemmyShootProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.OnLemmyShoot(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.OnLemmyShoot);
			}

		}
		
		public sealed class ReleaseAllTentaclesProxy : RuntimeTypeInfoBase
		{		
			public ReleaseAllTentaclesProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ReleaseAllTentacles(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ReleaseAllTentacles);
			}

		}
		
		/// <summary>
		/// Proxy for ShootTentaclesAtTransforms; CreateInstance has no parameters, so it cannot
		/// pass targets in.
		/// </summary>
		public sealed class ShootTentaclesAtTransformsProxy : RuntimeTypeInfoBase
		{		
			public ShootTentaclesAtTransformsProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ShootTentaclesAtTransforms(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.ShootTentaclesAtTransforms);
			}

		}
		
		public sealed class SpawnLemmyImmediateProxy : RuntimeTypeInfoBase
		{		
			public SpawnLemmyImmediateProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.SpawnLemmyImmediate(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.SpawnLemmyImmediate);
			}

		}
		
		public sealed class StartReviveSequenceProxy : RuntimeTypeInfoBase
		{		
			public StartReviveSequenceProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.StartReviveSequence(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.StartReviveSequence);
			}

		}
		
		/// <summary>
		/// Last of the LemmyMessages proxies; TentacleConnected is created with `new` like the
		/// others.
		/// </summary>
		public sealed class TentacleConnectedProxy : RuntimeTypeInfoBase
		{		
			public TentacleConnectedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.TentacleConnected(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.TentacleConnected);
			}

		}
		
		/// <summary>
		/// Proxy for the LevelMessages container; its nested message proxies follow alphabetically.
		/// </summary>
		public sealed class LevelMessagesProxy : RuntimeTypeInfoBase
		{		
			public LevelMessagesProxy()
			{
			}
			
			/// <summary>
			/// Like the other container proxies, this needs LevelMessages to have an accessible
			/// parameterless constructor.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages);
			}

		}
		
		/// <summary>
		/// First LevelMessages message proxy; no ordering between level events is enforced here,
		/// since proxies only create instances and report types.
		/// </summary>
		public sealed class BeforePrePitStopProxy : RuntimeTypeInfoBase
		{		
			public BeforePrePitStopProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.BeforePrePitStop(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.BeforePrePitStop);
			}

		}
		
		public sealed class EndTutorialProxy : RuntimeTypeInfoBase
		{		
			public EndTutorialProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.EndTutorial(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.EndTutorial);
			}

		}
		
		public sealed class EnterPitStopProxy : RuntimeTypeInfoBase
		{		
			public EnterPitStopProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.EnterPitStop(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.EnterPitStop);
			}

		}
		
		/// <summary>
		/// ExitFirstPitStop and ExitPitStop each have their own proxy, so GetSystemType tells them
		/// apart.
		/// </summary>
		public sealed class ExitFirstPitStopProxy : RuntimeTypeInfoBase
		{		
			public ExitFirstPitStopProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitFirstPitStop(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitFirstPitStop);
			}

		}
		
		public sealed class ExitPitStopProxy : RuntimeTypeInfoBase
		{		
			public ExitPitStopProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitPitStop(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitPitStop);
			}

		}
		
		public sealed class HideLoadingIndicatorProxy : RuntimeTypeInfoBase
		{		
			public HideLoadingIndicatorProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.HideLoadingIndicator(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.HideLoadingIndicator);
			}

		}
		
		public sealed class IntroSequenceDoneProxy : RuntimeTypeInfoBase
		{		
			public IntroSequenceDoneProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.IntroSequenceDone(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.IntroSequenceDone);
			}

		}
		
		public sealed class LevelPreloadDoneProxy : RuntimeTypeInfoBase
		{		
			public LevelPreloadDoneProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LevelPreloadDone(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LevelPreloadDone);
			}

		}
		
		public sealed class LoadingInTransitionDoneProxy : RuntimeTypeInfoBase
		{		
			public LoadingInTransitionDoneProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingInTransitionDone(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingInTransitionDone);
			}

		}
		
		/// <summary>
		/// Maps LoadingProgress; no progress value can be passed in through CreateInstance.
		/// </summary>
		public sealed class LoadingProgressProxy : RuntimeTypeInfoBase
		{		
			public LoadingProgressProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingProgress(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingProgress);
			}

		}
		
		public sealed class LoadingStartedProxy : RuntimeTypeInfoBase
		{		
			public LoadingStartedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingStarted(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.LoadingStarted);
			}

		}
		
		public sealed class NewTierReachedProxy : RuntimeTypeInfoBase
		{		
			public NewTierReachedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached);
			}

		}
		
		public sealed class OnFinishLevelProxy : RuntimeTypeInfoBase
		{		
			public OnFinishLevelProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnFinishLevel(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnFinishLevel);
			}

		}
		
		public sealed class OnMainPathResetProxy : RuntimeTypeInfoBase
		{		
			public OnMainPathResetProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnMainPathReset(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnMainPathReset);
			}

		}
		
		public sealed class OnSectionEnterProxy : RuntimeTypeInfoBase
		{		
			public OnSectionEnterProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnSectionEnter(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.OnSectionEnter);
			}

		}
		
		/// <summary>
		/// Proxy for ReachedPitstopNumber; like the others, it creates an instance without
		/// arguments.
		/// </summary>
		public sealed class ReachedPitstopNumberProxy : RuntimeTypeInfoBase
		{		
			public ReachedPitstopNumberProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber);
			}

		}
		
		public sealed class ShowLoadingIndicatorProxy : RuntimeTypeInfoBase
		{		
			public ShowLoadingIndicatorProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ShowLoadingIndicator(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.ShowLoadingIndicator);
			}

		}
		
		public sealed class SprintIsReadyProxy : RuntimeTypeInfoBase
		{		
			public SprintIsReadyProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintIsReady(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintIsReady);
			}

		}
		
		public sealed class SprintLoadingInPitstopDoneProxy : RuntimeTypeInfoBase
		{		
			public SprintLoadingInPitstopDoneProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintLoadingInPitstopDone(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintLoadingInPitstopDone);
			}

		}
		
		public sealed class StartFinishLevelSequenceProxy : RuntimeTypeInfoBase
		{		
			public StartFinishLevelSequenceProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartFinishLevelSequence(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartFinishLevelSequence);
			}

		}
		
		public sealed class StartPitStopApproachProxy : RuntimeTypeInfoBase
		{		
			public StartPitStopApproachProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartPitStopApproach(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartPitStopApproach);
			}

		}
		
		public sealed class StartTutorialProxy : RuntimeTypeInfoBase
		{		
			public StartTutorialProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartTutorial(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.StartTutorial);
			}

		}
		
		public sealed class TransitionInStartedProxy : RuntimeTypeInfoBase
		{		
			public TransitionInStartedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.TransitionInStarted(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.TransitionInStarted);
			}

		}
		
		/// <summary>
		/// Last of the LevelMessages proxies, mapping TransitionOut.
		/// </summary>
		public sealed class TransitionOutProxy : RuntimeTypeInfoBase
		{		
			public TransitionOutProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.TransitionOut(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.LevelMessages.TransitionOut);
			}

		}
		
		/// <summary>
		/// Proxy for the MouseKeyboardMessages container; its message proxies, and the enum-like
		/// CursorType entry, follow.
		/// </summary>
		public sealed class MouseKeyboardMessagesProxy : RuntimeTypeInfoBase
		{		
			public MouseKeyboardMessagesProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages);
			}

		}
		
		/// <summary>
		/// MenuCursorOff and MenuCursorOn are separate targets, each with its own proxy.
		/// </summary>
		public sealed class MenuCursorOffProxy : RuntimeTypeInfoBase
		{		
			public MenuCursorOffProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MenuCursorOff(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MenuCursorOff);
			}

		}
		
		public sealed class MenuCursorOnProxy : RuntimeTypeInfoBase
		{		
			public MenuCursorOnProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MenuCursorOn(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MenuCursorOn);
			}

		}
		
		public sealed class MouseOverCreatureOffProxy : RuntimeTypeInfoBase
		{		
			public MouseOverCreatureOffProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MouseOverCreatureOff(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MouseOverCreatureOff);
			}

		}
		
		public sealed class MouseOverCreatureOnProxy : RuntimeTypeInfoBase
		{		
			public MouseOverCreatureOnProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MouseOverCreatureOn(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.MouseOverCreatureOn);
			}

		}
		
		/// <summary>
		/// Maps SetPointerCursor itself; the next proxy maps the CursorType type nested inside it.
		/// </summary>
		public sealed class SetPointerCursorProxy : RuntimeTypeInfoBase
		{		
			public SetPointerCursorProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SetPointerCursor(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SetPointerCursor);
			}

		}
		
		/// <summary>
		/// Only GetSystemType is overridden here; unlike the other proxies, this one declares no
		/// CreateInstance.
		/// </summary>
		public sealed class SetPointerCursorCursorTypeProxy : RuntimeTypeInfoBase
		{		
			public SetPointerCursorCursorTypeProxy()
			{
			}
			
			public override Type GetSystemType()
			{
				// The target is nested two levels deep, inside SetPointerCursor, which is itself
				// inside MouseKeyboardMessages, and the global:: path spells out every level.
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SetPointerCursor.CursorType);
			}

		}
		
		public sealed class SwitchedToMouseAndKeyboardInputProxy : RuntimeTypeInfoBase
		{		
			public SwitchedToMouseAndKeyboardInputProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SwitchedToMouseAndKeyboardInput);
			}

		}
		
		/// <summary>
		/// SwitchedToTouchInput and SwitchedToMouseAndKeyboardInput are mapped separately, so each
		/// input-mode switch keeps its own Type.
		/// </summary>
		public sealed class SwitchedToTouchInputProxy : RuntimeTypeInfoBase
		{		
			public SwitchedToTouchInputProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SwitchedToTouchInput(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages.SwitchedToTouchInput);
			}

		}
		
		/// <summary>
		/// Proxy for the PowerMessages container; the PowerMessages message proxies follow it
		/// alphabetically.
		/// </summary>
		public sealed class PowerMessagesProxy : RuntimeTypeInfoBase
		{		
			public PowerMessagesProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.PowerMessages(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.PowerMessages);
			}

		}
		
		/// <summary>
		/// Maps BezerkActivated; BezerkDeactivated has its own proxy immediately after.
		/// </summary>
		public sealed class BezerkActivatedProxy : RuntimeTypeInfoBase
		{		
			public BezerkActivatedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkActivated(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkActivated);
			}

		}
		
		public sealed class BezerkDeactivatedProxy : RuntimeTypeInfoBase
		{		
			public BezerkDeactivatedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkDeactivated(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkDeactivated);
			}

		}
		
		/// <summary>
		/// BombActivated and BombRoundoff are distinct targets, each created with `new`.
		/// </summary>
		public sealed class BombActivatedProxy : RuntimeTypeInfoBase
		{		
			public BombActivatedProxy()
			{
			}
			
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated(); }
			
			public override Type GetSystemType()
			{
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated);
			}

		}
		
		public sealed class BombRoundoffProxy : RuntimeTypeInfoBase
		{		
			public BombRoundoffProxy()
			{
			}
			
			/// <summary>
			/// Last CreateInstance in this file; like the others, it returns a new BombRoundoff
			/// each call.
			/// </summary>
			public override object CreateInstance()
			{ return new global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombRoundoff(); }
			
			public override Type GetSystemType()
			{
				// Must name the same type as the `new` expression above, so that the created
				// object's GetType() matches this result.
				return typeof(global::ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombRoundoff);
			}

		}
		
	}
	
}
