/*
 * Sends fixed-name checkpoint telemetry events built from anonymous objects through the
 * infrastructure event manager. Every call ORs CheckPoint with the caller's extra flags.
 * Focus-lost and focus-gained share a static timestamp so that the gain event can report how long
 * focus was away.
 */
using System;
using UnityEngine;

using ElvaRen.Tentacles2Touch;

namespace Lift.Infrastructure
{
	public class TelemetryEvents
	{
		static T2Telemetry t2Telemery;

		/// <summary>
		/// Seconds since startup, set by ClientFocusLost and read by ClientFocusGained.
		/// </summary>
		static float timeWhenFocusLost = 0.0f;
		
	    public static void SessionStart(bool loggedIn, string reason, EventType extraTypes = EventType.None)
	    {
			// A fresh instance replaces any earlier one on each session start.
			t2Telemery = new T2Telemetry();

	        // On WP8, RAMSize is fixed at 512 for low-memory phones and 1024 otherwise; on other
	        // platforms it is the reported system memory. Resolution is height;width;refresh rate,
	        // for example 1080;1920;60.
	        var data = new
	        {
	            LoggedIn = loggedIn,
	            Reason = reason,
	            ProcessorInfo = SystemInfo.processorType,
	            GpuDeviceName = SystemInfo.graphicsDeviceName,
	            GpuVendor = SystemInfo.graphicsDeviceVendor,
	            GpuVersion = SystemInfo.graphicsDeviceVersion,
	            GpuShaderLevel = "Unknown",
	            CpuCount = SystemInfo.processorCount,
				RAMSize = (Application.platform == RuntimePlatform.WP8Player) ? (Core.IsLowMemPhone ? 512 : 1024) : SystemInfo.systemMemorySize,
				VRamSize = SystemInfo.graphicsMemorySize,
				Resolution = Screen.currentResolution.height + ";" + Screen.currentResolution.width + ";" + Screen.currentResolution.refreshRate
	        };

            InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Session_Start", data);
	    }
        
		public static void ClientFocusGained(string location, EventType extraTypes = EventType.None)
	    {
	        // If focus was never lost, timeWhenFocusLost is still 0, so the value is the whole
	        // time since startup, truncated to whole seconds.
	        var data = new
	        {
	            Location = location,
				TimeSinceLostFocus = (int)(Time.realtimeSinceStartup - timeWhenFocusLost)
	        };

            InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Client_FocusGained", data);
	    }

		public static void ClientFocusLost(string location, int secondsSinceLastDeath, EventType extraTypes = EventType.None)
	    {
			timeWhenFocusLost = Time.realtimeSinceStartup;

	        var data = new
	        {
	            Location = location,
				TimeSinceLastDeath = secondsSinceLastDeath
	        };

            InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Client_FocusLost", data);
	    }

		public static void TutorialStepStart(int stepNumber, string stepName, EventType extraTypes = EventType.None)
		{
			var data = new
			{
				StepNumber = stepNumber,
				StepName = stepName
			};

			InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Tutorial_StepStart", data);
		}

		public static void TutorialStepEnd(int stepNumber, string stepName, EventType extraTypes = EventType.None)
		{
			var data = new
			{
				StepNumber = stepNumber,
				StepName = stepName
			};

			InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Tutorial_StepEnd", data);
		}

		public static void StoreEntry(string location, EventType extraTypes = EventType.None)
		{
			var data = new
			{
				Location = location
			};

			InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Store_Entry", data);
		}

		public static void StoreExit(int numItemsPurchased, EventType extraTypes = EventType.None)
		{
			var data = new 
			{
				NumItemsPurchased = numItemsPurchased
			};

			InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Store_Exit", data);
		}

		/// <summary>
		/// Has the same (request, ref bool) shape as the manager's completion callbacks. It reports
		/// only unsuccessful requests that carry a non-empty URI and leaves logError unchanged.
		/// </summary>
		static public void OnServiceRequestComplete(ServiceRequest request, ref bool logError)
		{
			if (request.Status != ServiceRequest.RequestStatus.Success && 
				request.Uri != null && !string.IsNullOrEmpty(request.Uri.OriginalString))
				TelemetryEvents.ServiceUnavailable(request.Uri.OriginalString, (int)request.StatusCode, true);
		}

		/// <summary>
		/// Called here with deviceHasInternet always true; ResponseCode is the numeric HTTP status,
		/// for example 401 for Unauthorized.
		/// </summary>
		static public void ServiceUnavailable(string serviceName, int responseCode, bool deviceHasInternet, EventType extraTypes = EventType.None)
		{
			var data = new 
			{
				ServiceName = serviceName,
				ResponseCode = responseCode,
				DeviceInternet = deviceHasInternet
			};

			InfrastructureManager.Instance.EventManager.Event(EventType.CheckPoint | extraTypes, "Service_ErrorResponse", data);
		}
	}
}
