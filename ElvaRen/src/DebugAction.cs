/*
 * Bundles a display name, a callback to run, and an optional keyboard shortcut that defaults to
 * KeyCode.None.
 */
using System;
using UnityEngine;

public class DebugAction {
	
	// fields
	public KeyCode shortcut;
	public String name;
	public Action action;
	
	// constructor
	public DebugAction(System.String name, Action action, KeyCode shortcut = KeyCode.None){
		this.name = name;
		this.action = action;
		this.shortcut = shortcut;
	}
	
}
