/*
 * Activation deactivates every GameObject listed in gameObjects, and reset reactivates each of
 * them, whatever its state before activation.
 */
using UnityEngine;

public class DisableGameObjectAction : BaseAction {
	public GameObject[] gameObjects;
	
	protected override void DoOnActivate() {
		base.DoOnActivate();
		
		for( int i = 0; i < gameObjects.Length; ++i ) {
			gameObjects[i].SetActive( false );
		}
	}
	
	protected override void DoOnReset() {
		base.DoOnReset();
		
		for( int i = 0; i < gameObjects.Length; ++i ) {
			gameObjects[i].SetActive( true );
		}
	}
}
