/*
 * Lets the player pick a server URL from VersionData.UrlChoice after probing each one, shown as a
 * full-screen menu. Reset sizes the layout from screen DPI and starts ten HTTP checks per URL.
 * Update polls those checks each frame, and once every check has failed or succeeded it starts a
 * countdown of TimeoutLength seconds. OnGUI draws the status and one button per URL, colored by
 * reachability. Picking a URL or letting the countdown run out sets Finished, after which Update
 * invokes Callback once and disables the component.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Lift.Infrastructure;
using UnityEngine;

namespace Lift.Infrastructure
{
	public class ServerChoice : MonoBehaviour
	{
		public delegate void ChoiceMadeCallback();
		public float TimeoutLength;
		public ChoiceMadeCallback Callback;
		DateTime TimeEnd;
		List<ServiceRequest> checks = new List<ServiceRequest>();
		/// <summary>
		/// Maps each URL to its reachability; Reset sets every choice to true, and any failed check
		/// flips it to false, with nothing setting it back.
		/// </summary>
		Dictionary<string, bool> validServers = new Dictionary<string, bool>();
		enum State
		{
			WaitingForReplies,
			WaitingForTimeout,
			WaitForEver,
			Finished
		}
		State ProcessState;

		int midPoint;
		int width;
		int height;

		// Use this for initialization
		void Start()
		{
			Reset();
		}

		void Update()
		{

			switch (ProcessState)
			{
				case State.WaitingForReplies:
					// Counts checks that have finished either way, so a single pending check keeps
					// this state waiting.
					int i = 0;
					foreach(ServiceRequest r in checks)
					{
						if(r.Status == ServiceRequest.RequestStatus.Failed)
						{
							validServers[r.Uri.OriginalString] = false;
							i++;
						}
						else if(r.Status == ServiceRequest.RequestStatus.Success)
						{
							i++;
						}
					}

					// With an empty UrlChoice, checks.Count is zero and the countdown starts on
					// the first frame.
					if(i== checks.Count)
					{
						checks.Clear();
						TimeEnd = DateTime.Now + TimeSpan.FromSeconds(TimeoutLength);
						ProcessState = State.WaitingForTimeout;
					}
					break;
				case State.WaitingForTimeout:
					if (DateTime.Now > TimeEnd)
					{
						ProcessState = State.Finished;
					}
					break;
				case State.WaitForEver:
					break;
				case State.Finished:
					if(Callback != null)
					{
						Callback();
					}
					// Disabling the component stops further Update calls, so Callback runs only
					// once.
					enabled = false;
					break;
			}
		}

		Color UnavailableColor = new Color(0.8f,0f,0f);
		Color CurrentSelectionColor = new Color(0f,0.8f,0f);
		Color AvailableColor = new Color(0f,0.5f,0f);

		void OnGUI()
		{
			if(ProcessState == State.Finished)
			{
				return;
			}

			Rect r = new Rect(0,0,Screen.width, Screen.height);
			GUI.Box(r, string.Empty);//needs to be drawn two times else the skin wouldnt change
			GUI.Box(r, string.Empty);


			// The status button sits centred horizontally, one row below the top.
			r = new Rect(midPoint - width / 2f, height, width, height);
			Rect restart;
			switch (ProcessState)
			{
				case State.WaitingForReplies:
					GUI.Button(r, "Waiting For Replies");
					break;
				case State.WaitingForTimeout:
					string timer = string.Format("Timeout in {0}", (TimeEnd - DateTime.Now).ToString());
					if (GUI.Button(r, timer))
					{
						// Clicking the countdown pauses it; clicking again restarts it from the
						// full TimeoutLength.
						ProcessState = State.WaitForEver;
					}
					break;
				case State.WaitForEver:
					if (GUI.Button(r, "Timer Stopped"))
					{
						ProcessState = State.WaitingForTimeout;
						TimeEnd = DateTime.Now + TimeSpan.FromSeconds(TimeoutLength);
					}
					break;
			}
			// URL buttons start in the left half at row three, with a Clear UserId button beside
			// each one in the right half.
			r = new Rect(midPoint - width, height * 3, width, height);
			restart = new Rect(midPoint, height * 3, width, height);
			VersionDataBase v = InfrastructureManager.Instance.VersionData;
			foreach (string u in v.UrlChoice)
			{
				bool serverValid = validServers[u];
				if (!serverValid)
				{
					GUI.contentColor = UnavailableColor;
				}
				else if (v.BaseUrl == u)
				{
					GUI.contentColor = CurrentSelectionColor;
				}
				else
				{
					GUI.contentColor = AvailableColor;
				}
				if (GUI.Button(r, u))
				{
					InfrastructureManager.Instance.VersionData.ChooseUrl(u);
					ProcessState = State.Finished;
				}

				if (GUI.Button(restart, "Clear UserId"))
				{
					// Deletes the two saved entries while this row's URL is chosen, then restores
					// the previous URL, so the current selection is unchanged and the timer stops.
					var sl = new SaveLoadEncrypted(false);
					string safeUrl = InfrastructureManager.Instance.VersionData.BaseUrl;
					InfrastructureManager.Instance.VersionData.ChooseUrl(u);
					sl.Delete("LftUID");
					sl.Delete("loginConfig.dat");
					InfrastructureManager.Instance.VersionData.ChooseUrl(safeUrl);
					ProcessState = State.WaitForEver;
				}
				// Rows advance by 1.25 heights; a height of 24 gives 30 pixels.
				r.y = r.y + height + height * 0.25f;
				restart.y = r.y;
			}
		}

		public void Reset()
		{
			midPoint = Screen.width / 2;
			float dpi = Screen.dpi;
			// Screen.dpi is 0 when unknown; the 120 fallback gives a width of 240 and a height of
			// 24.
			if(dpi == 0)
			{
				dpi = 120;
			}
			width = (int)(dpi * 2f);
			height = (int)(dpi * .20f);

			validServers.Clear();
			checks.Clear();
			VersionDataBase v = InfrastructureManager.Instance.VersionData;
			foreach (string u in v.UrlChoice)
			{
				validServers.Add(u, true);
				// Ten probes go to each URL, and one failure among them marks the URL unavailable.
				for (var i=0;i<10;i++)
				{
					var check = new ServiceRequest();
					check.HttpCheck(u);
					checks.Add(check);
				}
			}
			ProcessState = State.WaitingForReplies;
		}
	}
}
