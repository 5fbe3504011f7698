// Stands in for the Fabric audio plug-in (namespace Fabric): the event manager that takes posted sound events, its
// listeners, and the audio components the game's scripts hold. Posted events are accepted and handed to the listeners
// registered for their name; no sound is made, so nothing ever finishes playing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Fabric
{
	public enum EventAction
	{
		PlaySound,
		SetParameter,
		PlayEvent,
		StopEvent,
		SetVolume,
		AddPreset,
		RemovePreset
	}

	public enum EventStatus
	{
		eventDone
	}

	/// <summary>One posted sound event: what to do, to which named event, on which object.</summary>
	[Serializable]
	public class Event : IUnitySerializable
	{
		public string _eventName = string.Empty;
		public EventAction EventAction;
		public string _parameter = string.Empty;
		public GameObject parentGameObject;

		public virtual void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteString(_eventName);
			SerializedStateWriter.Instance.WriteInt32((int)EventAction);
			SerializedStateWriter.Instance.WriteString(_parameter);
			SerializedStateWriter.Instance.WriteUnityEngineObject(parentGameObject);
		}

		public virtual void Unity_Deserialize()
		{
			_eventName = SerializedStateReader.Instance.ReadString();
			EventAction = (EventAction)SerializedStateReader.Instance.ReadInt32();
			_parameter = SerializedStateReader.Instance.ReadString();
			parentGameObject = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		}

		public virtual void Unity_RemapPPtrs()
		{
			if (!ReferenceEquals(parentGameObject, null))
			{
				parentGameObject = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(parentGameObject) as GameObject;
			}
		}
	}

	/// <summary>Something that handles the events posted under a name it registered for.</summary>
	public interface IEventListener
	{
		EventStatus Process(Event _event);
	}

	/// <summary>Takes posted events and hands each to the listeners registered under its name.</summary>
	public class EventManager : MonoBehaviour
	{
		private static EventManager instance;

		private readonly Dictionary<string, List<IEventListener>> listeners = new Dictionary<string, List<IEventListener>>();

		public static EventManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("EventManager").AddComponent<EventManager>();
				}
				return instance;
			}
		}

		public void RegisterListener(IEventListener listener, string eventName)
		{
			List<IEventListener> named;
			if (!listeners.TryGetValue(eventName, out named))
			{
				named = new List<IEventListener>();
				listeners[eventName] = named;
			}
			named.Add(listener);
		}

		/// <summary>The event is accepted whether or not a listener takes it (no sound is made either way).</summary>
		public bool PostEvent(Event _event, bool option)
		{
			List<IEventListener> named;
			if (listeners.TryGetValue(_event._eventName, out named))
			{
				foreach (IEventListener listener in named.ToArray())
				{
					listener.Process(_event);
				}
			}
			return true;
		}

		/// <summary>Accepted; with no sound there is nothing for the parameter to drive.</summary>
		public void SetParameter(string eventName, string parameter, float value, GameObject parentGameObject)
		{
		}
	}

	public class FabricManager : MonoBehaviour
	{
		private static FabricManager instance;

		public static FabricManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("FabricManager").AddComponent<FabricManager>();
				}
				return instance;
			}
		}
	}

	/// <summary>Names the event a component on the same object answers to.</summary>
	public class EventListener : MonoBehaviour
	{
		public string _eventName = string.Empty;
		public bool _overrideEventTriggerAction;
	}

	/// <summary>An instance of a component made to play on one object.</summary>
	public class ComponentInstance
	{
		public Component _instance;
	}

	/// <summary>A sound source or group. It keeps its volume and whether it is playing; it makes no sound.</summary>
	public class Component : MonoBehaviour
	{
		public float Volume = 1f;

		public bool IsPlaying { get; private set; }

		/// <summary>With no sound there is nothing to place on the parent object; the instance plays this component.</summary>
		public ComponentInstance CreateInstance(GameObject parentGameObject)
		{
			return new ComponentInstance { _instance = this };
		}

		public void Play(ComponentInstance componentInstance)
		{
			IsPlaying = true;
		}

		public void Stop(bool stopInstances, bool forceStop, bool ignoreFade)
		{
			IsPlaying = false;
		}

		public void SetVolume(float volume)
		{
			Volume = volume;
		}
	}

	public class GroupComponent : Component
	{
	}

	public class AudioComponent : Component
	{
		/// <summary>Called with the time when the sound ends; with no sound it is never called.</summary>
		public Action<double> _onFinishPlaying;
	}

	public class SequenceComponent : Component
	{
	}

	/// <summary>The mixer's active presets, by name.</summary>
	public class DynamicMixer
	{
		public readonly List<string> ActivePresets = new List<string>();

		public void AddPreset(string presetName)
		{
			ActivePresets.Add(presetName);
		}

		public void RemovePreset(string presetName)
		{
			ActivePresets.Remove(presetName);
		}
	}

	public static class GetDynamicMixer
	{
		private static readonly DynamicMixer mixer = new DynamicMixer();

		public static DynamicMixer Instance()
		{
			return mixer;
		}
	}
}
