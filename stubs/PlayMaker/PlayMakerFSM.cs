// Stands in for the PlayMaker plug-in's components (PlayMakerFSM, PlayMakerGlobals). A PlayMakerFSM holds one state
// machine; events sent or broadcast to it are recorded on its Fsm, since the machines' states live in scenes.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	/// <summary>The enabled machines, which a broadcast reaches.</summary>
	private static readonly List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();

	private Fsm fsm;

	public Fsm Fsm
	{
		get { return fsm ?? (fsm = new Fsm(this)); }
	}

	public FsmVariables FsmVariables
	{
		get { return Fsm.Variables; }
	}

	public static void BroadcastEvent(string eventName)
	{
		foreach (PlayMakerFSM target in fsmList.ToArray())
		{
			target.Fsm.Event(eventName);
		}
	}

	public void SendEvent(string eventName)
	{
		Fsm.Event(eventName);
	}

	private void OnEnable()
	{
		fsmList.Add(this);
	}

	private void OnDisable()
	{
		fsmList.Remove(this);
	}
}

/// <summary>The variables every machine shares.</summary>
public class PlayMakerGlobals
{
	private static PlayMakerGlobals instance;

	public readonly FsmVariables Variables = new FsmVariables();

	public static PlayMakerGlobals Instance
	{
		get { return instance ?? (instance = new PlayMakerGlobals()); }
	}
}
