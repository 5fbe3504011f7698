/*
 * Declares twenty-three PlayMaker action classes, all derived from FsmStateAction and all built
 * the same way: one protected internal constructor that takes a UIntPtr and passes it to the base
 * constructor of that signature. None of them declares a field or overrides a base method, so an
 * action placed in a running FSM behaves exactly as FsmStateAction does.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Tentacles2Touch
{
	// PlayMaker actions of the game that only the engine's type table names: no script here
	// uses them and no FSM data of this build refers to them, so they hold no members.
	public class GetReverseFriendInfo : FsmStateAction
	{
		/// <summary>
		/// Declaring this constructor stops the compiler from adding a public parameterless one, so
		/// the class can be created only from this assembly or from a subclass, and only with a
		/// UIntPtr argument; every class below has the same single constructor and the same limit.
		/// </summary>
		protected internal GetReverseFriendInfo(System.UIntPtr dummy) : base(dummy) { }
	}

	public class GetSprintNumberAction : FsmStateAction
	{
		/// <summary>
		/// A subclass of any of these classes must chain to this constructor, since it is the only
		/// one the class offers; passing the same UIntPtr on carries it through to FsmStateAction.
		/// </summary>
		protected internal GetSprintNumberAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class GiveHammer : FsmStateAction
	{
		protected internal GiveHammer(System.UIntPtr dummy) : base(dummy) { }
	}

	public class HasChallengeAction : FsmStateAction
	{
		protected internal HasChallengeAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class HasItemBeenBoughtAction : FsmStateAction
	{
		protected internal HasItemBeenBoughtAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class HasNewItemAction : FsmStateAction
	{
		protected internal HasNewItemAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class InitializeItem : FsmStateAction
	{
		protected internal InitializeItem(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsAchievementsLoaded : FsmStateAction
	{
		protected internal IsAchievementsLoaded(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsGameModeAction : FsmStateAction
	{
		protected internal IsGameModeAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsItemCategory : FsmStateAction
	{
		protected internal IsItemCategory(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsItemForSale : FsmStateAction
	{
		protected internal IsItemForSale(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsItemRareAction : FsmStateAction
	{
		protected internal IsItemRareAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsPowerLevelUnlocked : FsmStateAction
	{
		protected internal IsPowerLevelUnlocked(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsPowerLocked : FsmStateAction
	{
		protected internal IsPowerLocked(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsSocialConnected : FsmStateAction
	{
		protected internal IsSocialConnected(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsVantiyItemEquippedAction : FsmStateAction
	{
		protected internal IsVantiyItemEquippedAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class IsVantiyItemShownAction : FsmStateAction
	{
		protected internal IsVantiyItemShownAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class RemoveNewItemAction : FsmStateAction
	{
		protected internal RemoveNewItemAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class RemoveNewItemCategoryAction : FsmStateAction
	{
		protected internal RemoveNewItemCategoryAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class SendShopKeeperReaction : FsmStateAction
	{
		protected internal SendShopKeeperReaction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class SetItemBeenBoughtAction : FsmStateAction
	{
		protected internal SetItemBeenBoughtAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class ShowItemsAction : FsmStateAction
	{
		protected internal ShowItemsAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class StealEgg : FsmStateAction
	{
		protected internal StealEgg(System.UIntPtr dummy) : base(dummy) { }
	}
}
