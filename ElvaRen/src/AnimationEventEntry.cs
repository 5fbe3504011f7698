/*
 * Holds one event's function name, string argument and time in seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationEventEntry
{
	public string eventName;
	public string eventStringParameter;
	public float time;
}
