// Stands in for the PlayMaker visual-scripting plug-in's core (namespace HutongGames.PlayMaker): the state machine,
// its actions' base class, events and named variables, as 006's actions and components call them.
// The state machines themselves live in scenes, which are absent, so events sent to one are recorded, not run.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// One state machine, owned by a PlayMakerFSM component. Every event it is sent is appended to
	/// ReceivedEvents in order.
	/// </summary>
	public class Fsm
	{
		/// <summary>Data that travels with the event being sent (the clicked button, for example).</summary>
		public static readonly FsmEventData EventData = new FsmEventData();

		public readonly List<string> ReceivedEvents = new List<string>();
		public readonly FsmVariables Variables = new FsmVariables();

		public Fsm(PlayMakerFSM owner)
		{
			Owner = owner;
		}

		public PlayMakerFSM Owner { get; private set; }

		public GameObject GameObject
		{
			get { return Owner != null ? Owner.gameObject : null; }
		}

		public void Event(string eventName)
		{
			ReceivedEvents.Add(eventName);
		}

		/// <summary>A null event sends nothing.</summary>
		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
			{
				Event(fsmEvent.Name);
			}
		}

		/// <summary>The target only says where the event goes; with no machines in the scene, this one records it.</summary>
		public void Event(FsmEventTarget eventTarget, FsmEvent fsmEvent)
		{
			Event(fsmEvent);
		}

		/// <summary>Sends the event to every machine on the object, and on its children when asked.</summary>
		public void BroadcastEventToGameObject(GameObject go, string eventName, bool sendToChildren, bool excludeSelf)
		{
			if (go == null)
			{
				return;
			}
			PlayMakerFSM[] targets = sendToChildren ? go.GetComponentsInChildren<PlayMakerFSM>(true) : go.GetComponents<PlayMakerFSM>();
			foreach (PlayMakerFSM target in targets)
			{
				if (!(excludeSelf && target.Fsm == this))
				{
					target.Fsm.Event(eventName);
				}
			}
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
			{
				return null;
			}
			return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
		}
	}

	public class FsmEventData
	{
		public GameObject GameObjectData;
	}

	/// <summary>
	/// Base of every action. The machine running the state sets Fsm, calls Reset when the action is
	/// made, OnEnter when the state starts, then OnUpdate/OnLateUpdate each frame until Finish.
	/// </summary>
	public abstract class FsmStateAction
	{
		protected FsmStateAction()
		{
		}

		protected internal FsmStateAction(UIntPtr dummy)
		{
		}

		public Fsm Fsm { get; set; }

		public bool Finished { get; private set; }

		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnLateUpdate()
		{
		}

		public void Finish()
		{
			Finished = true;
		}

		public void LogError(string text)
		{
			Debug.LogError(GetType().Name + ": " + text);
		}
	}

	public class FsmEvent
	{
		public FsmEvent(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>Where an action's event goes; with no machines in the scene the sending machine keeps it.</summary>
	public class FsmEventTarget
	{
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject
	}

	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject = new FsmGameObject();
	}
}
