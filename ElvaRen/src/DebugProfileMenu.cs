/*
 * Shows a debug panel of vault item counts while DebugManager.debugActive is set. Start looks the
 * panel up by name. Update opens the panel, builds its rows once, refreshes every count each
 * frame, and closes it again when debugging is off. BuildPanel clones a template row for each item
 * and names the row's buttons so that the click handlers can read the item name back from the
 * clicked object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugProfileMenu : ElvaRen.Framework.MonoSingleton<DebugProfileMenu>{
	
	UICachedPanel debugProfilePanel;
	bool debugGUIisReady;
	
	public bool showProfile = false;
	
	protected override void Awake(){
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
	}

	// Use this for initialization
	void Start () {
	
		debugProfilePanel = ElvaRen.Framework.MonoRSCSingleton<UIController, UIController.Creator>.Instance.GetPanel("DebugProfile (CP)");
		
	
	}
	
	// Update is called once per frame
	void Update () {

		if(DebugManager.debugActive){
			if(debugProfilePanel.IsClosed){
				debugProfilePanel.Open();

				// debugGUIisReady stops rows from being cloned a second time when the panel is
				// reopened.
				if(!debugGUIisReady){
					BuildPanel();
				} 
			}
			UpdatePanel();
		} else {
			if(debugProfilePanel != null && debugProfilePanel.IsOpen){
				debugProfilePanel.Close();
			}
		}

		
	}
	
	void BuildPanel(){
	
		GameObject root = debugProfilePanel.gameObject;
		UITable table = root.GetComponentInChildren<UITable>();
		DebugMenuProfileEntry entryPrefab = root.GetComponentInChildren<DebugMenuProfileEntry>();
		
		
		
		foreach(KeyValuePair<string, ItemType> itemPair in ItemLibrary.AllItems){
      		// Items whose dictionary key contains "Egg" or "Hammer" get no row.
      		if(itemPair.Key.Contains("Egg")  || itemPair.Key.Contains("Hammer")){
      		} else {
        		GameObject itemEntry = (GameObject)Instantiate(entryPrefab.gameObject);
				itemEntry.transform.parent = table.transform;
				itemEntry.transform.localPosition = entryPrefab.transform.localPosition;
				itemEntry.transform.localRotation = entryPrefab.transform.localRotation;
				itemEntry.transform.localScale = entryPrefab.transform.localScale;
				
				itemEntry.name = itemPair.Key;
				DebugMenuProfileEntry itemEntryBehaviour = itemEntry.GetComponent<DebugMenuProfileEntry>();
				
				
				UILabel entryLabel = itemEntryBehaviour.entryLabel;
				int currentAmmount = IdentityHandler.Vault.Count(itemPair.Key);
				entryLabel.text = itemPair.Key;
				
				UILabel entryLabelAmmount = itemEntryBehaviour.entryAmmount;
				entryLabelAmmount.text = "(" + currentAmmount + ")";
				
				UIButton buttonGet = itemEntryBehaviour.buttonGet;
				UIButton buttonRemove = itemEntryBehaviour.buttonRemove;

				// call behaviour with button-name as parameter.
				GameObject go = buttonGet.gameObject;
				
				// Both buttons are named after the item type's own Key, while the label and count
				// use the dictionary key. OnGetItem and OnRemoveItem pass this button name to the
				// vault.
				string name = itemPair.Value.Key;
				buttonRemove.gameObject.name = name;
				go.name = name;
				
				UIButtonDelegate buttonDelegateGet = buttonGet.gameObject.AddComponent<UIButtonDelegate>();
				buttonDelegateGet.onClick += OnGetItem;
				
				UIButtonDelegate buttonDelegateRemove = buttonRemove.gameObject.AddComponent<UIButtonDelegate>();
				buttonDelegateRemove.onClick += OnRemoveItem;
				
	
       		}
		}
		
		// The template stays under the table but inactive, so GetComponentsInChildren(false) in
		// UpdatePanel skips it.
		entryPrefab.gameObject.SetActive(false); // disable the original
		
		//rearrange the cells
		table.Reposition();
		
		debugGUIisReady = true;
		
	}
	
	void UpdatePanel(){
		GameObject root = debugProfilePanel.gameObject;
		UITable table = root.GetComponentInChildren<UITable>();
		
		
		if(table == null) return;
	
		DebugMenuProfileEntry[] entries = table.GetComponentsInChildren<DebugMenuProfileEntry>(false);

		for (int i = 0; i < entries.Length; i++)
		{

			// Each count is looked up by the label text, which holds the dictionary key set in
			// BuildPanel.
			entries[i].entryAmmount.text = "(" + IdentityHandler.Vault.Count(entries[i].entryLabel.text) + ")";
		}
		
	}
		
	void OnGetItem( UIButtonDelegate selectedBtn ) {
		// Gives exactly one of the item named by the clicked button's GameObject; OnRemoveItem
		// consumes one the same way.
		IdentityHandler.Vault.Give(selectedBtn.gameObject.name, 1);
	}
	
	void OnRemoveItem( UIButtonDelegate selectedBtn ) {
		IdentityHandler.Vault.Consume(selectedBtn.gameObject.name, 1);
	}
}
