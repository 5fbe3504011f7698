// Stands in for the PlayMaker plug-in's NGUI add-on component that turns NGUI events on its object into events of
// the object's state machine. The game's type descriptors name it; no script of the game calls it.
using System;
using UnityEngine;

public class NGuiEventsToPlaymakerFsmEvents : MonoBehaviour
{
	public NGuiEventsToPlaymakerFsmEvents()
	{
	}

	protected internal NGuiEventsToPlaymakerFsmEvents(UIntPtr dummy) : base(dummy)
	{
	}
}
