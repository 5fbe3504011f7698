using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Lift.Infrastructure
{
	/// <summary>
	/// Emit TTY (console) based metrics
	/// </summary>
	public class TTY : IEventHandler
	{
		/// <summary>
		/// Handles only events with the TTY flag set, such as crash reports.
		/// </summary>
		private readonly EventType SupportedTypes = EventType.TTY;

		public TTY(Dictionary<string,string> dict, ApplicationEvents ev)
		{}

		protected internal TTY(UIntPtr dummy)
		{}

		/// <summary>
		/// Formats a one-line summary: the call name and type, the event name, local time, then the
		/// quoted pairs. The string is built but not written anywhere.
		/// </summary>
		public void Trace(string apiCall, EventType type, string evnt, List<EventPair> payLoad)
		{
			StringBuilder outputString = new StringBuilder(256);

			int i = 0;
			// The date pattern escapes / and : so output is the same in any culture, for example
			// 03/07/2024 5:09 PM.
			outputString.AppendFormat("[{0}-{1}] '{2}' {3}", apiCall, type, evnt, DateTime.Now.ToString(@"MM\/dd\/yyyy h\:mm tt"));

			if (payLoad != null)
			{
				outputString.Append(" { ");
				foreach (EventPair ep in payLoad)
				{
					// A comma goes before every pair except the first.
					if (++i != 1)
						outputString.Append(", ");

					outputString.Append("\"");
					outputString.Append(ep.Key);
					outputString.Append("\": \"");
					// Values are not escaped, so quotes inside a value show up as is in the line.
					outputString.Append(ep.Value);
					outputString.Append("\"");
				}
				outputString.Append(" }");
			}
			string output = outputString.ToString();
		}

		/// <summary>
		/// Generates console output
		/// </summary>
		/// <param name="type">Type of event: error, checkpoint, event (profiling), etc...</param>
		/// <param name="evnt">Name of event</param>
		/// <param name="payLoad">String of Payload associated with error</param>
		public void Event(EventType type, string evnt, List<EventPair> payLoad)
		{
			if ((SupportedTypes & type) == 0) return;

			Trace("Event", type, evnt, payLoad);
		}

		/// <summary>
		/// Generates console output
		/// </summary>
		/// <param name="type">Type of event: error, checkpoint, event (profiling), etc...</param>
		/// <param name="evnt">Name of event</param>
		/// <param name="payLoad">Payload associated with error</param>
		public void BeginEvent(EventType type, string evnt, List<EventPair> payLoad)
		{
			if ((SupportedTypes & type) == 0) return;

			Trace("BeginEvent", type, evnt, payLoad);
		}

		/// <summary>
		/// Generates console output
		/// </summary>
		/// <param name="type">Type of event: error, checkpoint, event (profiling), etc...</param>
		/// <param name="evnt">Name of event</param>
		/// <param name="payLoad">Payload associated with error</param>
		public void EndEvent(EventType type, string evnt, List<EventPair> payLoad)
		{
			if ((SupportedTypes & type) == 0) return;

			Trace("EndEvent", type, evnt, payLoad);
		}

		/// <summary>
		/// No reporting from us, yet ...
		/// </summary>
		public void Report()
		{
		}

		#region EntryPoints
		/// these function allow scripting to call methods in this class or it's members
		public static unsafe long ExportTtyReport(long instance, long* args)
		{
			((TTY)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Report();
			// Exports with no result return -1, as all the other bridge exports do.
			return -1;
		}
		#endregion

	}
}
