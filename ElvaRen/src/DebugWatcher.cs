/*
 * Collects named debug values as strings for display in the editor: each static Watch overload
 * turns its value into a string and, once a component has stored itself in Awake, hands it to
 * Sync. Sync keeps one record per name in a static sorted dictionary, so the newest value, its
 * time and its category replace any earlier one. Calls to the attributed methods are removed from
 * builds that don't define UNITY_EDITOR.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using System.Collections.Generic;

public class DebugWatcher : MonoBehaviour {
	public enum DebugCategory { ALL, CAMERA, MT, RHDO, MIKE, MF };
	public DebugCategory category;

	/// <summary>
	/// Holds a value's text, the realtimeSinceStartup when it was last written, and its category.
	/// </summary>
	class DebugVariable {
		public string v;
		public float age;
		public DebugCategory cat;
	}
	/// <summary>
	/// Static and sorted by name, so every watcher shares one table that iterates alphabetically.
	/// </summary>
	static SortedDictionary<string, DebugVariable> dictionary = new SortedDictionary<string, DebugVariable>();

	/// <summary>
	/// Set by the most recent Awake; Watch calls made before any Awake are ignored.
	/// </summary>
	private static DebugWatcher _instance;

	[Conditional("UNITY_EDITOR")]
	void Awake() {
		_instance = this;
	}


	[Conditional("UNITY_EDITOR")]
	public static void Assert(bool condition, string info) {
		if (!condition)
			UnityEngine.Debug.LogError(info);
	}
	
	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, float v) {
		// Unity's object test is false for both null and destroyed instances, so calls made while
		// no watcher is alive are silently dropped.
		if (_instance)
			_instance.Sync(name, v.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, float v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v.ToString(), cat);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, bool v) {
		if (_instance)
			_instance.Sync(name, v.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, bool v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v.ToString(), cat);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, int v) {
		if (_instance)
			_instance.Sync(name, v.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, int v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v.ToString(), cat);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, Vector3 v) {
		if (_instance)
			_instance.Sync(name, v.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, Vector3 v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v.ToString(), cat);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, Enum v) {
		if (_instance)
			_instance.Sync(name, v.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, Enum v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v.ToString(), cat);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, string v) {
		if (_instance)
			_instance.Sync(name, v);
	}

	[Conditional("UNITY_EDITOR")]
	public static void Watch(string name, string v, DebugCategory cat) {
		if (_instance)
			_instance.Sync(name, v, cat);
	}

	[Conditional("UNITY_EDITOR")]
	public void Sync(string name, String v) {
        DebugVariable dv = new DebugVariable();
		dv.v = v;
		dv.age = Time.realtimeSinceStartup;
		dv.cat = DebugCategory.ALL;
		// Assigning through the indexer for an existing key avoids the exception Add throws on a
		// duplicate name; a null name throws in ContainsKey.
		if (dictionary.ContainsKey(name))
			dictionary[name] = dv;
		else
			dictionary.Add(name, dv);
	}

	[Conditional("UNITY_EDITOR")]
	public void Sync(string name, String v, DebugCategory cat) {
		DebugVariable dv = new DebugVariable();
		dv.v = v;
		dv.age = Time.realtimeSinceStartup;
		dv.cat = cat;
		if (dictionary.ContainsKey(name))
			dictionary[name] = dv;
		else
			dictionary.Add(name, dv);
	}
}
