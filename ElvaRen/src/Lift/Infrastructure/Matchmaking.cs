/*
 * Runs the raid matchmaking calls to the game service as coroutines that a Unity loop steps once
 * per frame. Each public method starts a POST through CreateServiceRequest, which joins the
 * current VersionData base URL with an endpoint from the shared _ApiConfig and attaches the user
 * profile. The method then yields until the request status is Success or Failed. On either outcome
 * it fills a BaseResponseData subclass through SetStatus and passes it to the caller's delegate.
 * While the request stays in any other state, the callback is not called. Only FindOpponent and
 * GetAttackHistory parse the response body.
 */
using JsonFx.Json;
using Lift.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using WinRTBridge;
using UnityEngine;

namespace Lift.Infrastructure
{
	public static class Matchmaking
	{
		/// <summary>
		/// These are endpoint paths appended verbatim to VersionData.BaseUrl. Because _ApiConfig is
		/// a public static instance, changing a field here redirects every later call of that kind.
		/// </summary>
		public class ApiConfig
		{
			public string FindOpponentEndpoint = "/2.0/findopponent";
			public string StartMatchEndpoint = "/2.0/raid/start";
			public string FinishMatchEndpoint = "/2.0/raid/finish";
			public string AbortMatchEndpoint = "/2.0/raid/abort";
			public string AttackHistoryEndpoint = "/2.0/raid/history";
		}

		public static ApiConfig _ApiConfig = new ApiConfig();

		/// <summary>
		/// Starts the POST and returns without waiting; callers see progress only through
		/// request.Status. Base URL and endpoint are joined by plain string concatenation, so the
		/// endpoint's leading slash is the only separator between them.
		/// </summary>
		private static ServiceRequest CreateServiceRequest(string endpoint, string payload)
		{
			VersionDataBase versionData = InfrastructureManager.Instance.VersionData;
			UserProfile userProfile = InfrastructureManager.Instance.UserProfile;

			Uri url = new Uri(versionData.BaseUrl + endpoint);
			ServiceRequest request = new ServiceRequest();
			request.HttpPost2(url, payload, versionData, userProfile, false, null);
			return request;
		}

		/// <summary>
		/// On success the callback gets OpponentData as the top-level JSON object of the body. A
		/// body that fails to deserialize into a dictionary is reported as JsonParseError with the
		/// exception message.
		/// </summary>
		public static IEnumerator FindOpponent(FindOpponentResponse responseCallback)
		{
			ServiceRequest request = CreateServiceRequest(_ApiConfig.FindOpponentEndpoint, "{}");
			FindOpponentResponseData callbackData = new FindOpponentResponseData();

			// Poll the request for a status update
			ServiceRequest.RequestStatus status = request.Status;
			// Any state other than Success or Failed keeps the coroutine alive, checking once per
			// yielded frame. A request that stays in such a state never reaches the callback.
			while (status != ServiceRequest.RequestStatus.Success && status != ServiceRequest.RequestStatus.Failed)
			{
				yield return null;
				status = request.Status;
			}

			if (status == ServiceRequest.RequestStatus.Success)
			{
				try
				{
					callbackData.SetStatus(true, ErrorCode.NoError);

					// Parse our JSON out
					JsonReader Reader = new JsonFx.Json.JsonReader(request.ResponseData);
					callbackData.OpponentData = Reader.Deserialize<Dictionary<string, object>>();
					responseCallback(callbackData);
				}
				catch (Exception ex)
				{
					callbackData.SetStatus(false, ErrorCode.JsonParseError, ex.Message);
					responseCallback(callbackData);
				}
			}
			else if (status == ServiceRequest.RequestStatus.Failed)
			{
				// On failure ErrorMessage carries the raw response body, not an exception message.
				callbackData.SetStatus(false, ErrorCode.ServerResponseError, request.ResponseData);
				responseCallback(callbackData);
			}
		}

		/// <summary>
		/// The response body is ignored here; success only means the request reached Success.
		/// </summary>
		public static IEnumerator StartMatch(StartMatchResponse responseCallback)
		{
			ServiceRequest request = CreateServiceRequest(_ApiConfig.StartMatchEndpoint, "{}");
			StartMatchResponseData callbackData = new StartMatchResponseData();

			// Poll the request for a status update
			ServiceRequest.RequestStatus status = request.Status;
			while (status != ServiceRequest.RequestStatus.Success && status != ServiceRequest.RequestStatus.Failed)
			{
				yield return null;
				status = request.Status;
			}

			if (status == ServiceRequest.RequestStatus.Success)
			{
				callbackData.SetStatus(true, ErrorCode.NoError);
				responseCallback(callbackData);
			}
			else if (status == ServiceRequest.RequestStatus.Failed)
			{
				callbackData.SetStatus(false, ErrorCode.ServerResponseError, request.ResponseData);
				responseCallback(callbackData);
			}
		}

		public static IEnumerator FinishMatch(string matchResults, FinishMatchResponse responseCallback)
		{
			// Null or empty results become an empty JSON object, so the service always receives a
			// JSON body.
			if (String.IsNullOrEmpty(matchResults))
			{
				matchResults = "{}";
			}

			ServiceRequest request = CreateServiceRequest(_ApiConfig.FinishMatchEndpoint, matchResults);
			FinishMatchResponseData callbackData = new FinishMatchResponseData();

			// Poll the request for a status update
			ServiceRequest.RequestStatus status = request.Status;
			while (status != ServiceRequest.RequestStatus.Success && status != ServiceRequest.RequestStatus.Failed)
			{
				yield return null;
				status = request.Status;
			}

			if (status == ServiceRequest.RequestStatus.Success)
			{
				callbackData.SetStatus(true, ErrorCode.NoError);
				responseCallback(callbackData);
			}
			else if (status == ServiceRequest.RequestStatus.Failed)
			{
				callbackData.SetStatus(false, ErrorCode.ServerResponseError, request.ResponseData);
				responseCallback(callbackData);
			}
		}

		public static IEnumerator AbortMatch(AbortMatchResponse responseCallback)
		{
			ServiceRequest request = CreateServiceRequest(_ApiConfig.AbortMatchEndpoint, "{}");
			AbortMatchResponseData callbackData = new AbortMatchResponseData();

			// Poll the request for a status update
			ServiceRequest.RequestStatus status = request.Status;
			while (status != ServiceRequest.RequestStatus.Success && status != ServiceRequest.RequestStatus.Failed)
			{
				yield return null;
				status = request.Status;
			}

			if (status == ServiceRequest.RequestStatus.Success)
			{
				callbackData.SetStatus(true, ErrorCode.NoError);
				responseCallback(callbackData);
			}
			else if (status == ServiceRequest.RequestStatus.Failed)
			{
				callbackData.SetStatus(false, ErrorCode.ServerResponseError, request.ResponseData);
				responseCallback(callbackData);
			}
		}

		/// <summary>
		/// Asks for raids since lastCheckTime. The time is converted to UTC and formatted with the
		/// round-trip "o" specifier, so the payload states the time zone explicitly.
		/// </summary>
		public static IEnumerator GetAttackHistory(DateTime lastCheckTime, AttackHistoryResponse responseCallback)
		{
			string payload = "{ \"fromTime\" :\"" + lastCheckTime.ToUniversalTime().ToString("o") + "\"}";
			ServiceRequest request = CreateServiceRequest(_ApiConfig.AttackHistoryEndpoint, payload);
			AttackHistoryResponseData callbackData = new AttackHistoryResponseData();

			// Poll the request for a status update
			ServiceRequest.RequestStatus status = request.Status;
			while (status != ServiceRequest.RequestStatus.Success && status != ServiceRequest.RequestStatus.Failed)
			{
				yield return null;
				status = request.Status;
			}

			if (status == ServiceRequest.RequestStatus.Success)
			{
				// Empty response case...
				if (request.StatusCode == System.Net.HttpStatusCode.NoContent)
				{
					callbackData.SetStatus(true, ErrorCode.NoError);
					callbackData.Matches.Clear();
					responseCallback(callbackData);
				}
				else
				{
					try
					{
						// There's a design problem here, we have to both parse the outer response
						// that we put together b/c Lift's service doesn't give us exactly what we want.
						// Then we have to Parse the match result and stick it into the class
						JsonReader Reader = new JsonFx.Json.JsonReader(request.ResponseData);
						Dictionary<string, object> rootResponseDict = Reader.Deserialize<Dictionary<string, object>>();

						// The outer object's "matches" member is itself a string holding JSON. If
						// the key is missing, the indexer throws and the failure is reported as
						// JsonParseError.
						string attackHistoryString = rootResponseDict["matches"] as string;

						// Dirty trick because the service returns a well formed JSON string
						// (i.e. an array), but we need to construct an object... wrap the
						// array in an object wrapper with the member name.
						Reader = new JsonFx.Json.JsonReader("{\"Matches\":" + attackHistoryString + "}");
						// This replaces callbackData with a new instance, so the object passed on
						// success is not the one created at the top. If this deserialization
						// throws, the catch reports on the original instance.
						callbackData = Reader.Deserialize<AttackHistoryResponseData>();

						callbackData.SetStatus(true, ErrorCode.NoError);
						responseCallback(callbackData);
					}
					catch (Exception ex)
					{
						callbackData.SetStatus(false, ErrorCode.JsonParseError, ex.Message);
						responseCallback(callbackData);
					}
				}
			}
			else if (status == ServiceRequest.RequestStatus.Failed)
			{
				callbackData.SetStatus(false, ErrorCode.ServerResponseError, request.ResponseData);
				responseCallback(callbackData);
			}
		}

		public enum ErrorCode
		{
			NoError,
			JsonParseError,
			ServerResponseError,
			Unknown
		}

		/// <summary>
		/// Status fields shared by every response. SetStatus overwrites all three, and its default
		/// message is an empty string, not null.
		/// </summary>
		public class BaseResponseData
		{
			public bool Success;
			public ErrorCode ErrorCode;
			public string ErrorMessage;

			public void SetStatus(bool success, ErrorCode errorCode, string errorMessage = "")
			{
				Success = success;
				ErrorCode = errorCode;
				ErrorMessage = errorMessage;
			}
		}

		public class FindOpponentResponseData : BaseResponseData
		{
			public Dictionary<string, object> OpponentData;
		}
		public delegate void FindOpponentResponse(FindOpponentResponseData data);

		public class AbortMatchResponseData : BaseResponseData
		{
		}
		public delegate void AbortMatchResponse(AbortMatchResponseData data);

		public class StartMatchResponseData : BaseResponseData
		{
		}
		public delegate void StartMatchResponse(StartMatchResponseData data);

		public class FinishMatchResponseData : BaseResponseData
		{
		}
		public delegate void FinishMatchResponse(FinishMatchResponseData data);

		/// <summary>
		/// One past raid from the matches array; CustomData holds the attacker name as
		/// Base64-encoded UTF-8.
		/// </summary>
		public class AttackHistoryItem
		{
			public string Result;
			public string CustomData;

			public string AttackerName
			{
				get
				{
					//Base 64 decode name string
					try {
						byte[] bytes = Convert.FromBase64String(CustomData);
		    			string encodedstring = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
						return encodedstring;
					}
					catch (Exception) {
						// Null or malformed Base64 falls back to a placeholder, so the property
						// getter does not throw.
						return "????";
					}
				}
			}
		}

		//Attack History Response
		public class AttackHistoryResponseData : BaseResponseData
		{
			/// <summary>
			/// Starts non-null, so the 204 path can call Clear and callers can iterate without a
			/// null check.
			/// </summary>
			public List<AttackHistoryItem> Matches = new List<AttackHistoryItem>();
		}
		public delegate void AttackHistoryResponse(AttackHistoryResponseData data);
	}
}
