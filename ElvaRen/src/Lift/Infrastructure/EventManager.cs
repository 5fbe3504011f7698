using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using UnityEngine;

namespace Lift.Infrastructure
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using UnityEngine;

	using System.Runtime.InteropServices;

	/// <summary>
	/// Fans each event out to every registered provider, queueing events while dispatch is paused.
	/// Starts paused, so nothing reaches providers until Pause(false) is called.
	/// </summary>
	public class EventManager : IDisposable
	{
		private ApplicationEvents AppEvents;
			
		private ApplicationEvents.ErrorHandler ErrHandler;
		private List<IEventHandler> Providers = new List<IEventHandler>(8);
		/// <summary>
		/// Holds events raised while paused, in arrival order, with the default payload already
		/// merged in at the time they were raised.
		/// </summary>
		private List<DelayedEvent> PausedEventList = new List<DelayedEvent>(16);
		private bool Paused = false;

		/// <summary>
		/// Null by default. All events will get the payload that this object derives (a list of key/value pairs of strings)
		/// </summary>
		private object DefaultPayload = null;

		public EventManager(ApplicationEvents events)
		{
			AppEvents = events;
			
			ErrHandler = HandleInGameError;
			AppEvents.InGameErrorHandler += ErrHandler;
			// Begins paused so events raised before providers are added are kept and replayed on
			// resume instead of being dropped.
			Pause(true);
		}

		/// <summary>
		/// Builds an instance with no event subscription and no initial pause, so events dispatch
		/// straight away to an empty provider list.
		/// </summary>
		protected internal EventManager(UIntPtr dummy)
		{
		}

		private void HandleInGameError(string condition, string stack)
		{
			CrashHandler(condition, stack);
		}

		#region IDisposable

		/// <summary>
		/// The unsubscribe lives here rather than in Dispose; it is skipped when AppEvents is not
		/// set, as after Dispose, which nulls both AppEvents and ErrHandler.
		/// </summary>
		~EventManager()
		{
			if (AppEvents != null)
				AppEvents.InGameErrorHandler -= ErrHandler;
		}
		#endregion

		public void AddDefaultProviders(Dictionary<string, string> dict, ApplicationEvents events)
		{
			// Clearing first means calling this twice replaces the console and telemetry providers
			// rather than adding duplicates.
			Providers.Clear();
            Providers.Add(new TTY(dict, events));
			Providers.Add(new LiftTelemetry(dict, events));
		}

		private struct DelayedEvent
		{
			public enum DispatchType
			{
				OneShot,
				Begin,
				End
			}

			public DelayedEvent(DispatchType t, EventType eventType, string ev, List<EventPair> payload = null)
			{
				Type = t;
				EvntType = eventType;
				Event = ev;
				PayLoad = payload;
			}

			/// <summary>
			/// Replays with addDefaults false because the default payload was merged when the event
			/// was first raised; merging again would duplicate those keys.
			/// </summary>
			public void ReDispatch(EventManager em)
			{
				switch(Type)
				{
				case DispatchType.OneShot:
					em.EventInternal(EvntType, Event, PayLoad, false);
					break;

				case DispatchType.Begin:
					em.BeginEventInternal(EvntType, Event, PayLoad, false);
					break;

				case DispatchType.End:
					em.EndEventInternal(EvntType, Event, PayLoad, false);
					break;
				}
			}

			public DispatchType Type;
			public EventType EvntType;
			public string Event;
			public List<EventPair> PayLoad;
		}

		/// <summary>
		/// Send an event
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">List of key/value pairs of strings that the event should contain</param>
		private void EventInternal(EventType type, string ev, List<EventPair> payload, bool addDefaults)
		{
			// Defaults are merged before the pause check, so a queued event carries the default
			// payload as it was when raised, not as it is on resume.
			if(addDefaults)
				InsertDefaultPayload(ref payload);

			if(Paused)
			{
				PausedEventList.Add(new DelayedEvent(DelayedEvent.DispatchType.OneShot, type, ev, payload));
				return;
			}

			// Every provider gets the same list instance; the telemetry provider copies it before
			// adding its own fields.
			foreach (IEventHandler handler in Providers)
				handler.Event(type, ev, payload);
		}

		/// <summary>
		/// Send an Event with a payload
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">Collection of key/value pairs of strings that the event should contain</param>
		public void Event(EventType type, string ev, List<EventPair> payload)
		{
			EventInternal(type, ev, payload, true);
		}

		/// <summary>
		/// Send an Event with an object as payload
		/// The conversion requires a PayloadFromObject operation and can be slow
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payloadObject">Payload derived from the given object</param>
		public void Event(EventType type, string ev, object payloadObject)
		{
			EventInternal(type, ev, PayloadFromObject(payloadObject), true);
		}

		/// <summary>
		/// Send an Event with an list of strings as payload
		/// Every other entry is a key and the ones in between are the values
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">Payload given as key/value string pairs</param>
		public void Event(EventType type, string ev, params string[] payload)
		{
			EventInternal(type, ev, PayloadFromStrings(payload), true);
		}

		private void BeginEventInternal(EventType type, string ev, List<EventPair> payload, bool addDefaults)
		{
			if(addDefaults)
				InsertDefaultPayload(ref payload);

			if(Paused)
			{
				PausedEventList.Add(new DelayedEvent(DelayedEvent.DispatchType.Begin, type, ev, payload));
				return;
			}

			foreach (IEventHandler handler in Providers)
				handler.BeginEvent(type, ev, payload);
		}

		/// <summary>
		/// Send a "Begin Event" with a payload
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">Collection of key/value pairs of strings that the event should contain</param>
		public void BeginEvent(EventType type, string ev, List<EventPair> payload)
		{
			BeginEventInternal(type, ev, payload, true);
		}

		/// <summary>
		/// Send a "Begin Event" with an object as payload
		/// The conversion requires a PayloadFromObject operation and can be slow
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payloadObject">Payload derived from the given object</param>
		public void BeginEvent(EventType type, string ev, object payloadObject)
		{
			BeginEventInternal(type, ev, PayloadFromObject(payloadObject), true);
		}

		/// <summary>
		/// Send a Begin "Event with an list of strings as payload
		/// Every other entry is a key and the ones in between are the values
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">Payload given as key/value string pairs</param>
		public void BeginEvent(EventType type, string ev, params string[] payload)
		{
			BeginEventInternal(type, ev, PayloadFromStrings(payload), true);
		}

		private void EndEventInternal(EventType type, string ev, List<EventPair> payload, bool addDefaults)
		{
			if(addDefaults)
				InsertDefaultPayload(ref payload);

			if(Paused)
			{
				PausedEventList.Add(new DelayedEvent(DelayedEvent.DispatchType.End, type, ev, payload));
				return;
			}

			foreach (IEventHandler handler in Providers)
				handler.EndEvent(type, ev, payload);
		}

		/// <summary>
		/// Send an "End Event" with a payload
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payload">Collection of key/value pairs of strings that the event should contain</param>
		private void EndEvent(EventType type, string ev, List<EventPair> payload)
		{
			EndEventInternal(type, ev, payload, true);
		}

		/// <summary>
		/// Send an "End Event" with an object as payload
		/// The conversion requires a PayloadFromObject operation and can be slow
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="payloadObject">Payload derived from the given object</param>
		public void EndEvent(EventType type, string ev, object payloadObject)
		{
			List<EventPair> list = payloadObject as List<EventPair>;
			EndEventInternal(type, ev, list ?? PayloadFromObject(payloadObject), true);
		}

		/// <summary>
		/// Send an "endEvent" with an list of strings as payload
		/// Every other entry is a key and the ones in between are the values
		/// </summary>
		/// <param name="type">Type of event: server, tty, clientAPI, etc ...</param>
		/// <param name="ev">Event name</param>
		/// <param name="strings">Payload given as key/value string pairs</param>
		public void EndEvent(EventType type, string ev, params string[] strings)
		{
			EndEventInternal(type, ev, PayloadFromStrings(strings), true);
		}

		/// <summary>
		/// Builds a crash event with device and screen details, sent as Error, Crash, TTY and
		/// Important so it reaches both providers and forces a telemetry flush.
		/// </summary>
		public void CrashHandler(string condition, string stacktrace)
		{
			string layer = Core.GlobalState.ToString();
			List<EventPair> payload = new List<EventPair>
			{
				new EventPair("Location", layer),
				new EventPair("ExceptionName", condition),
				new EventPair("StackTrace", stacktrace),
				new EventPair("CPU", SystemInfo.processorType),
				new EventPair("GFXName", SystemInfo.graphicsDeviceName),
				new EventPair("GFXVendor", SystemInfo.graphicsDeviceVendor),
				new EventPair("GFXVersion", SystemInfo.graphicsDeviceVersion),
				new EventPair("GFXDriverModel", "Unknown"),
				new EventPair("CPUCount", SystemInfo.processorCount.ToString()),
				new EventPair("RAM", Application.platform == RuntimePlatform.WP8Player ? (Core.IsLowMemPhone ? "WP-Low" : "WP-High" ) : SystemInfo.systemMemorySize.ToString()),
				new EventPair("VRAM", SystemInfo.graphicsMemorySize.ToString()),
				new EventPair("ScreenResolution", Screen.currentResolution.height + ";" + Screen.currentResolution.width + ";" + Screen.currentResolution.refreshRate),
			};

			//if there is no default payload, we do not have infra, or a user yet, so we need to create the payload
			if (InfrastructureManager.Instance.EventManager.DefaultPayload == null)
			{
				// The zero-valued game fields keep a crash report's shape the same whether or not
				// a default payload exists.
				payload.Add(new EventPair("Layer", "0"));
				payload.Add(new EventPair("EyeCount", "0"));
				payload.Add(new EventPair("EyesToNextLayer", "0"));
				payload.Add(new EventPair("TotalGold", "0"));
				payload.Add(new EventPair("FreeGold", "0"));
				payload.Add(new EventPair("PaidGold", "0"));
				payload.Add(new EventPair("SessionDeathCount", "0"));
				payload.Add(new EventPair("RunID", Guid.Empty.ToString()));
			}
			// Goes through the public Event, so a crash raised while paused is queued like any
			// other event.
			Event(EventType.Error | EventType.Crash | EventType.TTY | EventType.Important, "Client_Crash", payload);
		}


		/// <summary>
		/// Releases any resources both native and managed and unregisters/unsubscribes from messages
		/// </summary>
		public void Dispose()
		{
			// Dispose leaves PausedEventList as it is, so events still queued are never sent.
			AppEvents = null;

			foreach (object obj in Providers)
			{
				IDisposable disposable = obj as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
			Providers.Clear();
			ErrHandler = null;
		}

		/// <summary>
		/// Pause event dispatching, events will queue until unpausing
		/// Used internally by infrastructure to prevent initialization order
		/// issues
		/// </summary>
		/// <param name="state">True to pause</param>
		public void Pause(bool state)
		{
			// Only a change from paused to unpaused flushes the queue; pausing again or unpausing
			// twice does nothing.
			if (Paused && state == false)
			{
				// Cleared before replaying so ReDispatch sends events straight on instead of
				// putting them back on the list being enumerated.
				Paused = false;

				// release those queue events before accepting new ones.
				foreach (DelayedEvent de in PausedEventList)
					de.ReDispatch(this);
				// Cleared after the loop, so an event that adds to this list during replay would
				// break the enumeration.
				PausedEventList.Clear();
			}
			Paused = state;
		}

		/// <summary>
		/// Tell all providers generate a status report
		/// </summary>
		public void Report()
		{
			foreach (IEventHandler ev in Providers)
				ev.Report();
		}

		/// <summary>
		/// Utility function to derive a payload (list of key/known value string pairs) from an object
		/// Assumption is that the object is just a container of values
		/// </summary>
		/// <param name="payloadObject">The object to parse as payload</param>
		/// <returns>Returns null if no payload found</returns>
		public static List<EventPair> PayloadFromObject(object payloadObject)
		{
			// Stays null if the type has no public instance fields or properties, so callers can
			// get a null payload.
			List<EventPair> payload = null;

			// A null payloadObject throws here.
			Type type = payloadObject.GetType();
			MemberInfo[] members = type.FindMembers(MemberTypes.Property | MemberTypes.Field,
													BindingFlags.Public | BindingFlags.Instance,
													null,
													null);

			foreach (MemberInfo member in members)
			{
				object oValue = null;
				bool bContinue = false;
				switch (member.MemberType)
				{
					case MemberTypes.Property:
					{
						PropertyInfo property = (PropertyInfo)member;
						// Indexed properties would throw here, since no index arguments are
						// passed.
						oValue = property.GetValue(payloadObject, null);
					}
					break;

					case MemberTypes.Field:
					{
						FieldInfo field = (FieldInfo)member;
						oValue = field.GetValue(payloadObject);
					}
					break;

					default:
						bContinue = true;
						break;
				}

				if (bContinue)
					continue;

				if (payload == null)
					payload = new List<EventPair>();

				// Null member values stay null; the telemetry JSON writer turns them into empty
				// strings.
				string sValue = oValue == null ? null : oValue.ToString();
				payload.Add(new EventPair(member.Name, sValue));
			}

			return payload;
		}

		/// <summary>
		/// Utility function to derive a payload assuming every other entry is a key for a value in between
		/// </summary>
		/// <param name="strings">The array of strings to parse as payload</param>
		/// <returns>Returns null if no payload found</returns>
		private static List<EventPair> PayloadFromStrings(string[] strings)
		{
			// An empty array gives a null payload, which providers treat as no payload.
			if (strings.Length == 0)
				return null;

			// Entries go in pairs: {"a","1","b","2"} gives a=1, b=2. An odd count makes the last
			// key read past the end of the array and throw.
			List<EventPair> payload = new List<EventPair>(strings.Length / 2);

			// i goes through all the even entries only
			for (int i = 0; i < strings.Length; i += 2)
				payload.Add(new EventPair(strings[i], strings[i + 1]));

			return payload;
		}

		/// <summary>
		/// Sets the payload to be appended to any events fired
		/// Example: player level and current dungeon floor for hero tracking
		/// </summary>
		/// <param name="obj">Any object that has public fields that can be pulled out with reflection</param>
		public void SetDefaultPayload(object obj)
		{
			// The object is stored, not its values, so each event reads the object's fields and
			// properties as they are at the moment that event is raised.
			DefaultPayload = obj;
		}

		/// <summary>
		/// Clear any default payload pushed on the list
		/// </summary>
		public void ClearDefaultPayload()
		{
			DefaultPayload = null;
		}

		private void InsertDefaultPayload(ref List<EventPair> list)
		{
			if (DefaultPayload != null)
			{
				if(list == null)
				{
					// If the default object has no public members the result is null, so the list
					// can stay null.
					list = PayloadFromObject(DefaultPayload);
				}
				else
				{
					// Defaults go first, so the caller's pairs follow them. InsertRange throws if
					// the derived default payload is null.
					list.InsertRange(0, PayloadFromObject(DefaultPayload));
				}
			}
		}

		#region EntryPoints
		/// these function allow scripting to call methods in this class or it's members
		public static unsafe long ExportHandleInGameError(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).HandleInGameError(Marshal.PtrToStringUni((IntPtr)args[0]), Marshal.PtrToStringUni((IntPtr)args[1]));
			// Every bridge export returns -1 for a call with no result; arguments come as a raw
			// array of handles, pointers and values.
			return -1;
		}
		public static unsafe long ExportBeginEventObject(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).BeginEvent((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), WinRTBridge.GCHandledObjects.GCHandleToObject(args[2]));
			return -1;
		}
		public static unsafe long ExportBeginEventStrings(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).BeginEvent((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), (string[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
			return -1;
		}
		public static unsafe long ExportClearDefaultPayload(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ClearDefaultPayload();
			return -1;
		}
		public static unsafe long ExportCrashHandler(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CrashHandler(Marshal.PtrToStringUni((IntPtr)args[0]), Marshal.PtrToStringUni((IntPtr)args[1]));
			return -1;
		}
		public static unsafe long ExportDispose(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Dispose();
			return -1;
		}
		public static unsafe long ExportEndEventObject(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).EndEvent((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), WinRTBridge.GCHandledObjects.GCHandleToObject(args[2]));
			return -1;
		}
		public static unsafe long ExportEndEventStrings(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).EndEvent((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), (string[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
			return -1;
		}
		public static unsafe long ExportEventObject(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Event((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), WinRTBridge.GCHandledObjects.GCHandleToObject(args[2]));
			return -1;
		}
		public static unsafe long ExportEventStrings(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Event((EventType)((int*)args)[0], Marshal.PtrToStringUni((IntPtr)args[1]), (string[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[2]));
			return -1;
		}
		public static unsafe long ExportPause(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Pause(*(sbyte*)args != 0);
			return -1;
		}
		public static unsafe long ExportEventManagerReport(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Report();
			return -1;
		}
		public static unsafe long ExportSetDefaultPayload(long instance, long* args)
		{
			((EventManager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetDefaultPayload(WinRTBridge.GCHandledObjects.GCHandleToObject(args[0]));
			return -1;
		}
		#endregion
	}
}
