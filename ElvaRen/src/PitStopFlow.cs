/*
 * Runs the pitstop shop as a singleton loaded from a resource path. A start call stores the close
 * callback. The cash-in path queues pre-pitstop messages that end in OpenMainScreen, which sets
 * shopItemSelector from the current sprint, vault and session. It then filters out owned items,
 * picks items for sale, clears the per-visit lists and broadcasts the selection. Items acquired
 * during the visit are tracked in two lists. OnClose runs the stored callback, lerps the render
 * settings and broadcasts StartGameplay. The endless leaderboard path opens the pitstop without
 * the shop setup.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections.Generic;

using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using static ElvaRen.Messages.Fabric.VolumeMessages;
using static ElvaRen.Messages.Tentacles2Touch.ItemMessages;



public class PitStopFlow : MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>, IUnitySerializable {

	public	RenderAndEffectSettings								exitPitstopRenderSettings;

			Action												onClose;
			
	public	ShopItemSelector									shopItemSelector;
	public	EnterPitstopSpecialMessageRules						specialMessageRules;



			/// <summary>
			/// The initial three-slot array is replaced by whatever FindItems returns.
			/// </summary>
			[NonSerialized]
			public	ItemType[]										ItemsForSaleThisSprint			= new ItemType[3];

	/// <summary>
	/// Keeps every added item, while the list below also loses removed ones. Both are cleared when
	/// the main screen opens.
	/// </summary>
	public readonly List<ItemType>		ItemsBoughtThisSprint			= new List<ItemType>( 3 );
	public readonly List<ItemType>		newItemsAquiredInPitstop		= new List<ItemType>( 3 );

	#region Setups and Cleanups

	private void Start() {
		// Runs after Awake, so the singleton has already been moved into the framework folder.
		specialMessageRules.RegisterListeners(gameObject);
	}

	protected override void Awake() {
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder( gameObject );

		MessageSystem.Register<OpenBuyGold>( OpenBuyGold, gameObject );
	}

	protected override void OnDestroy() {
		base.OnDestroy();
	}

	public void OpenBuyGold(OpenBuyGold message) {
		// Reads the GUI controller from the PlayMaker global variable "ControllerCore" and sends
		// the event to that object only.
		GameObject guiController = PlayMakerGlobals.Instance.Variables.GetFsmGameObject("ControllerCore").Value;
		guiController.GetComponent<PlayMakerFSM>().Fsm.BroadcastEventToGameObject(guiController,"OpenBuyGoldCouldntAfford",false,false);	
	}

	#endregion

	#region Buff Customization

	/// <summary>
	/// Returns the earliest match in insertion order. On no match firstMatch is null and the result
	/// is false.
	/// </summary>
	public bool HasNewItemInCategory( ItemCategory category, out ItemType firstMatch ) {
		for( int i = 0; i < newItemsAquiredInPitstop.Count; i++ ) {
			if( newItemsAquiredInPitstop[i].IsCategory( category )) {
				firstMatch = newItemsAquiredInPitstop[i];
				return true;
			}
		}
		firstMatch = null;
		return false;
	}

	public void AddNewItem( ItemType item ) {
		newItemsAquiredInPitstop.Add( item );
		ItemsBoughtThisSprint.Add( item );
	}

	public void RemoveNewItem( ItemType item ) {
		// Removes only the first equal entry, and ItemsBoughtThisSprint keeps the item.
		newItemsAquiredInPitstop.Remove( item );
	}

	public void RemoveNewItemCategory( ItemCategory category ) {
		// Iterates backwards so RemoveAt never shifts an unvisited index. Example: removing index
		// 2 of 4 leaves indices 0 and 1 unchanged.
		for( int i = newItemsAquiredInPitstop.Count - 1; i >= 0; i-- ) {
			if( newItemsAquiredInPitstop[i].IsCategory( category )) 
				newItemsAquiredInPitstop.RemoveAt( i );
		}
	}
	
	#endregion

	#region Starting the flow via GUI

	private void OpenMainScreen() {
		// Needs GameFlow.currentSprint set before this screen opens.
		shopItemSelector.CurrentPitstop			= GameFlow.currentSprint.EndPitstopNumber;
		shopItemSelector.CurrentDifficulty		= GameFlow.currentSprint.EndPitstopDifficulty;
		shopItemSelector.CurrentGold			= IdentityHandler.Vault.Coins;
		shopItemSelector.CurrentEyeCount		= SessionHandler.GameSession.RippedEyes;

		// Excludes items whose key the vault already holds.
		shopItemSelector.ItemFilter = delegate( ItemType type ) { return !IdentityHandler.Vault.Has( type.Key ); };
		// Runs the special-message rules on the selector before FindItems uses it.
		specialMessageRules.DoAllChecks(shopItemSelector);

		ItemsForSaleThisSprint = shopItemSelector.FindItems();
		// Cleared after selecting, so each visit starts with empty acquired and bought lists.
		newItemsAquiredInPitstop.Clear();
		ItemsBoughtThisSprint.Clear();

		MessageSystem.Send( new ShopSelectionCreated( ItemsForSaleThisSprint ));
		PlayMakerFSM.BroadcastEvent("OpenPitstop");	
	}

	private void OpenEndlessLeaderBoardEnter() {		
		PlayMakerFSM.BroadcastEvent("OpenPitstop");		
	}

	#endregion

	#region Open and Close Callbacks from GUI

	public void OnClose() {
		// The callback is optional, and the render lerp and gameplay event still run without it.
		if(onClose != null) {
			onClose();
		}
		RenderSettingsHandler.LerpToSettings(exitPitstopRenderSettings,1.5f);
		PlayMakerFSM.BroadcastEvent("StartGameplay");
	}

	#endregion

	#region Static Start Functions

	public static void StartCashInToPitStopFlow( Action onClose ) {
		// Overwrites any callback stored by an earlier start call.
		MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Instance.onClose = onClose;
		// OpenMainScreen runs as the callback handed to the pre-pitstop queue.
		PrePitstopInfoQueue.instance.StartPrePitstopMessages(MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Instance.OpenMainScreen);
	}

	public static void StartEndlessLeaderboardFlow( Action onClose ) {
		MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Instance.onClose = onClose;
		MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Instance.OpenEndlessLeaderBoardEnter();
	}

	#endregion

	#region Unity Serialization
	public override void Unity_Serialize() {
		// Unity_Deserialize reads these objects back in this same order.
		SerializedStateWriter.Instance.WriteUnityEngineObject(exitPitstopRenderSettings);
		SerializedStateWriter.Instance.WriteUnityEngineObject(shopItemSelector);
		SerializedStateWriter.Instance.WriteUnityEngineObject(specialMessageRules);
	}
	
	public override void Unity_Deserialize() {
		exitPitstopRenderSettings = SerializedStateReader.Instance.ReadUnityEngineObject() as RenderAndEffectSettings;
		shopItemSelector = SerializedStateReader.Instance.ReadUnityEngineObject() as ShopItemSelector;
		specialMessageRules = SerializedStateReader.Instance.ReadUnityEngineObject() as EnterPitstopSpecialMessageRules;
	}

	public override void Unity_RemapPPtrs() {
		// Null references are left as null rather than remapped.
		if(exitPitstopRenderSettings != null){
			exitPitstopRenderSettings = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(exitPitstopRenderSettings) as RenderAndEffectSettings;
		}
		if(shopItemSelector != null){
			shopItemSelector = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shopItemSelector) as ShopItemSelector;
		}
		if(specialMessageRules != null){
			specialMessageRules = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(specialMessageRules) as EnterPitstopSpecialMessageRules;
		}
	}
	#endregion

	#region Creator
	public struct Creator : SingletonCreator {
		string SingletonCreator.ResourcePath { get { return "Core/RSC_PitStopFlow"; } }
	}
	#endregion
}
