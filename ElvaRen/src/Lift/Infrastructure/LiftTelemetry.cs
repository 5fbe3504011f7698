using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Lift.Infrastructure
{
	using System;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
	/// Class for handling Application events and relaying them to the lift telemetry service
	/// </summary>
	public class LiftTelemetry : IEventHandler
	{
		/// <summary>
		/// Used when the config has no MaxBatchSize or MaxBatchDelay; both go unchanged into
		/// ServiceRequestOptions.
		/// </summary>
		protected const int DefaultMaxBatchSize = 1024;
		protected const int DefaultMaxBatchDelay = 10;

		protected Uri ServerUri;
		protected string SessionID;
		protected string Device;
		protected string PlayerDeviceName;
		protected string OperatingSystem;
		protected string DeviceModel;
		protected string AbTestGroups;
		protected int MaxBatchSize;
		protected int MaxBatchDelay;

		protected ApplicationEvents AppEvents;
		/// <summary>
		/// Only checkpoint, error and crash events are posted. If any required config key is
		/// missing this becomes None and the provider drops everything.
		/// </summary>
		protected EventType SupportedTypes = EventType.CheckPoint | EventType.Error | EventType.Crash;

        /// <summary>
        /// constructor
        /// Gather up the resources needed for communication with http backend and
        /// initializes one execution session.
        /// Subscribe to the application events of interest (pause/resume/quit) so we can
        /// gather and publish back metrics
        /// if config info not present, will disallow all activity but still function
        /// as NULL provider
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="events"></param>
        public LiftTelemetry(Dictionary<string, string> dict, ApplicationEvents events)
        {
            // A missing key disables the provider instead of throwing, so the manager still works.
            // MaxBatchSize and MaxBatchDelay are optional.
            bool errorCondition = false;

            if (dict.ContainsKey("PlayerDeviceName"))
            {
                PlayerDeviceName = dict["PlayerDeviceName"];
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("SessionID"))
            {
                SessionID = dict["SessionID"];
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("LiftTelemetryUrl"))
            {
                // A malformed URL throws here, unlike a missing one, which only disables the
                // provider.
                ServerUri = new Uri(dict["LiftTelemetryUrl"]);
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("OperatingSystem"))
            {
                OperatingSystem = dict["OperatingSystem"];
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("DeviceModel"))
            {
                DeviceModel = dict["DeviceModel"];
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("ABTestGroups"))
            {
                AbTestGroups = dict["ABTestGroups"];
            }
            else
            {
                errorCondition = true;
            }

            if (dict.ContainsKey("MaxBatchSize"))
            {
                // A value that is not a number throws FormatException here.
                MaxBatchSize = Convert.ToInt32(dict["MaxBatchSize"]);
            }
            else
            {
                MaxBatchSize = DefaultMaxBatchSize;
            }

            if (dict.ContainsKey("MaxBatchDelay"))
            {
                MaxBatchDelay = Convert.ToInt32(dict["MaxBatchDelay"]);
            }
            else
            {
                MaxBatchDelay = DefaultMaxBatchDelay;
            }

			if (errorCondition)
			{
				SupportedTypes = EventType.None;
			}

			// Lifecycle handlers are only subscribed when the provider is active; a disabled
			// provider keeps AppEvents null.
			if (SupportedTypes != EventType.None)
			{
				AppEvents = events;
				AppEvents.Quit += OnEndSession;
				AppEvents.Paused += OnEndSession;
				AppEvents.UnPaused += OnStartSession;
				AppEvents.FocusLost += OnFocusLost;
				AppEvents.FocusRegained += OnFocusGained;
			}
        }

		protected internal LiftTelemetry(UIntPtr dummy)
		{
		}

		/// <summary>
		/// Wraps the base64 encoded payload in a "payload":"..." pair.
		/// </summary>
		/// <param name="payload"></param>
		/// <returns></returns>
		public static string PayloadFinialiser(string payload)
		{
			StringBuilder oBld = new StringBuilder();

			string baseEncoded = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(payload));
			oBld.Append("{");
			oBld.Append("\"payload\":\"");
			oBld.Append(baseEncoded);
			oBld.Append("\"}");
			
			return oBld.ToString();
		}

        /// <summary>
        /// Posts a string to the lift telemetry endpoint
        /// </summary>
        /// <param name="payload">
        /// The string to post
        /// </param>
        /// <param name="bForce">
        /// If true, then this Post will trigger a flush of the current batch and itself
        /// </param>
        protected void Post(List<EventPair> payload, bool bForce = false)
        {
            string jsonPayload = ToJson(payload);

            ServiceRequest oReq = new ServiceRequest();
            InfrastructureManager oInfra = InfrastructureManager.Instance;
            UserProfile oUser = oInfra.UserProfile;

            // Batching happens in ServiceRequest; PayloadFinialiser is passed in so the batch can
            // be wrapped before sending.
            ServiceRequestOptions oOptions = new ServiceRequestOptions(MaxBatchSize, MaxBatchDelay, PayloadFinialiser);
            oOptions.ForceBatchNow = bForce;
            
            oReq.HttpPost2(ServerUri, jsonPayload, oInfra.VersionData, oUser, oOptions);
        }

		////////////
		// Lifecycle callbacks //
		////////////
		private void OnFocusGained()
		{}

		private void OnFocusLost()
		{}

		private void OnStartSession()
		{}

		private void OnEndSession()
		{}

		////////////
		// Events //
		////////////

		/// <summary>
		/// Do a poor mans JSON builder off the parameter list
		/// </summary>
		protected string ToJson(List<EventPair> payload)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("{");

			bool first = true;
			foreach (EventPair ep in payload)
			{
				if (first)
					first = false;
				else
					builder.Append(",");

				builder.AppendFormat("\"{0}\":\"{1}\"", EscapeJson(ep.Key), EscapeJson(ep.Value));
			}

			builder.Append("}");
			return builder.ToString();
		}

		/// <summary>
		/// Null becomes an empty string, so null values and empty strings look the same in the
		/// posted JSON.
		/// </summary>
		private static string EscapeJson(string value)
		{
			if (value == null)
				return string.Empty;

			StringBuilder escaped = new StringBuilder(value.Length);
			foreach (char ch in value)
			{
				switch (ch)
				{
				case '"':
					escaped.Append("\\\"");
					break;
				case '\\':
					escaped.Append("\\\\");
					break;
				case '\n':
					escaped.Append("\\n");
					break;
				case '\r':
					escaped.Append("\\r");
					break;
				case '\t':
					escaped.Append("\\t");
					break;
				default:
					if (ch < ' ')
						escaped.AppendFormat("\\u{0:x4}", (int)ch);
					else
						escaped.Append(ch);
					break;
				}
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Add all the fixed (if you will) properties required by the backend
		/// </summary>
		/// <param name="payload"></param>
		private void AddFixedProperties(List<EventPair> payload)
		{
			payload.Insert(1, new EventPair("PlayerDeviceName", PlayerDeviceName));
			payload.Insert(2, new EventPair("SessionID", SessionID));
			payload.Insert(3, new EventPair("TimeStampUTC", ServerTime.UtcNow.ToString("o")));
			payload.Insert(4, new EventPair("DeviceModel", DeviceModel));
			payload.Insert(5, new EventPair("OperatingSystem", OperatingSystem));
			payload.Insert(6, new EventPair("ABTestGroups", AbTestGroups));
		}

		/// <summary>
		/// Generates network activity
		/// Sends event message to lift telemetry service that recordes the event
		/// </summary>
		/// <param name="payLoad"></param>
		public void Event(EventType type, string evnt, List<EventPair> payLoad)
		{
			// Events of unsupported types are dropped before any work, including every event once
			// the provider is disabled.
			if ((SupportedTypes & type) == 0)
				return;

			// Ignore errors from the event ourselves. 
			// We do this because if we have infra errors relating to lift telemetry, 
			// and we re-dispatch them using lift telemetry, 
			// the service being down will generate more service error events.
			// This is the same mechanism that is used to ignore the errors when lift
			// telemetry is actively sending events.
			if (evnt == "Service_ErrorResponse")
			{
				// payLoad can be null here, and enumerating it would throw.
				foreach (EventPair e in payLoad)
				{
					if (e.Key == "ServiceName" && e.Value == ServerUri.ToString())
					{
						return;
					}
				}
			}

			if (payLoad != null)
			{
				// Copied so the added fields do not change the list the manager passes to other
				// providers.
				payLoad = new List<EventPair>(payLoad);	// Copy the list
			}
			else
			{
				payLoad = new List<EventPair>();
			}
			// EventType is appended last, then the fixed fields go in after the first pair, so
			// caller and default pairs keep their order.
			payLoad.Add(new EventPair("EventType", evnt));
			AddFixedProperties(payLoad);

			// Important events make the service flush the current batch at once instead of waiting
			// for size or delay.
			bool important = (type & EventType.Important) == EventType.Important;
			Post(payLoad, important);
		}

		/// <summary>
		/// Generates network activity
		/// Sends begin event message to lift telemetry service that recordes the begin event
		/// </summary>
		/// <param name="payLoad"></param>
		public void BeginEvent(EventType type, string evnt, List<EventPair> payLoad)
		{
			if ((SupportedTypes & type) == 0)
				return;

			if (payLoad != null)
			{
				payLoad = new List<EventPair>(payLoad);	// Copy the list
			}
			else
			{
				payLoad = new List<EventPair>();
			}
			payLoad.Add(new EventPair("EventType", evnt));
			AddFixedProperties(payLoad);

			bool important = (type & EventType.Important) == EventType.Important;
			Post(payLoad, important);
		}

		/// <summary>
		/// Generates network activity
		/// Sends end event message to lift telemetry service that recordes the end event
		/// </summary>
		/// <param name="payLoad"></param>
		public void EndEvent(EventType type, string evnt, List<EventPair> payLoad)
		{
			if ((SupportedTypes & type) == 0)
				return;

			if (payLoad != null)
			{
				payLoad = new List<EventPair>(payLoad);	// Copy the list
			}
			else
			{
				payLoad = new List<EventPair>();
			}
			payLoad.Add(new EventPair("EventType", evnt));
			AddFixedProperties(payLoad);

			bool important = (type & EventType.Important) == EventType.Important;
			Post(payLoad, important);
		}

		/// <summary>
		/// No reporting from this provider
		/// </summary>
		public void Report()
		{}

		#region EntryPoints
		/// these function allow scripting to call methods in this class or it's members
		public static unsafe long ExportOnEndSession(long instance, long* args)
		{
			((LiftTelemetry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEndSession();
			return -1;
		}
		public static unsafe long ExportOnFocusGained(long instance, long* args)
		{
			((LiftTelemetry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnFocusGained();
			return -1;
		}
		public static unsafe long ExportOnFocusLost(long instance, long* args)
		{
			((LiftTelemetry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnFocusLost();
			return -1;
		}
		public static unsafe long ExportOnStartSession(long instance, long* args)
		{
			((LiftTelemetry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnStartSession();
			return -1;
		}
		public static unsafe long ExportPayloadFinialiser(long instance, long* args)
		{
			// Returns a handle to the new string instead of -1, since this export produces a
			// value.
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(PayloadFinialiser(Marshal.PtrToStringUni((IntPtr)args[0])));
		}
		public static unsafe long ExportLiftTelemetryReport(long instance, long* args)
		{
			((LiftTelemetry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Report();
			return -1;
		}
		#endregion
	}
}
