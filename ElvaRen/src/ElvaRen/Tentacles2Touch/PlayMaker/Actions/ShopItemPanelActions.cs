using HutongGames.PlayMaker;

namespace ElvaRen.Tentacles2Touch.PlayMaker.Actions
{
	// PlayMaker actions of the game that only the engine's type table names: no script here
	// uses them and no FSM data of this build refers to them, so they hold no members.
	public class AddItemPanelAction : FsmStateAction
	{
		protected internal AddItemPanelAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class PitstopClosedAction : FsmStateAction
	{
		protected internal PitstopClosedAction(System.UIntPtr dummy) : base(dummy) { }
	}

	public class RemoveAllShopItemPanels : FsmStateAction
	{
		protected internal RemoveAllShopItemPanels(System.UIntPtr dummy) : base(dummy) { }
	}

	public class RemoveShopItemPanel : FsmStateAction
	{
		protected internal RemoveShopItemPanel(System.UIntPtr dummy) : base(dummy) { }
	}
}
