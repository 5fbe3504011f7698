/*
 * Collects the Renderer components under each listed GameObject once at Start, then disables them
 * all on activation and re-enables them all on reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisableRendererAction : BaseAction {
	public GameObject[] gameObjects;
	private List<Renderer> renderers = new List<Renderer>();
	
	/// <summary>
	/// The list is filled only here, so renderers added later, or on inactive children, are left
	/// alone.
	/// </summary>
	protected override void Start() {
		for( int i = 0; i < gameObjects.Length; ++i ) {
			renderers.AddRange( gameObjects[i].GetComponentsInChildren<Renderer>() );
		}
	}
	
	protected override void DoOnActivate() {
		base.DoOnActivate();
		
		for( int i = 0; i < renderers.Count; ++i ) {
			renderers[i].enabled = false;
		}
	}
	
	protected override void DoOnReset() {
		base.DoOnReset();
		
		for( int i = 0; i < renderers.Count; ++i ) {
			renderers[i].enabled = true;
		}
	}
}
