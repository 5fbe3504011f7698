/*
 * Loads and stores a game-state slot through the cloud service, using coroutines that poll for the
 * result. Load and Save read VersionData and UserProfile from InfrastructureManager.Instance, so
 * Create must have run and VersionData must be set first. Each builds its JSON body by hand and
 * posts it with a fresh ServiceRequest. It then checks the request's Status once per resume until
 * that reaches Success or Failed. The outcome goes into a ResponseData subtype, which is handed to
 * the caller's delegate; Load also extracts the returned payload, save time and version.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using JsonFx.Json;
using Microsoft.Lift.Services;

namespace Lift.Infrastructure
{
	public static class LoadSaveCloud
	{
		/// <summary>
		/// Load and Save set only NoError, JsonParseError, ServerResponseError and
		/// SessionNotActive. NoError is the enum's default value, so a new response object starts
		/// at NoError.
		/// </summary>
		public enum ErrorCode
		{
			NoError = 0,                // data is valid
			JsonParseError = 1,         // data couldn't be parsed correctly
			ServerResponseError = 2,    // data was not retrived for undiagnostic reasons, including service errors
			SessionNotActive = 3,       // data is not retrieved because a session could not be established
			Unknown = 4                 // all other errors
		}
		public class ResponseData
		{
			public bool Success;
			public ErrorCode ErrorCode;
			public string ErrorMessage;
		}

		public class LoadResponseData : ResponseData
		{
			/// <summary>
			/// True when the server returned an empty body, meaning the hashes matched; Data,
			/// TimeOfSave and VersionId are then left unset.
			/// </summary>
			public bool DataMatchedHash;
			public string Data;
			public DateTime TimeOfSave;
			public string VersionId;
		}

		public class SaveResponseData : ResponseData
		{
		}
		public delegate void LoadResponse(LoadResponseData data);
		public delegate void SaveResponse(SaveResponseData data);
        public static string CalculateSHA256Hash(string data)
        {
            return Hash.CalculateSHA256Hash(data);
        }
        public static string CalculateSHA256Hash(Byte[] data)
        {
            return Hash.CalculateSHA256Hash(data);
        }
		public static IEnumerator Load(string slotKey, string localSaveHash, LoadResponse callback)
		{
			var vd = InfrastructureManager.Instance.VersionData;
			var callbackData = new LoadResponseData();
			UserProfile user = InfrastructureManager.Instance.UserProfile;
			var client = new ServiceRequest();
			// slotKey and localSaveHash are inserted verbatim, and the doubled braces produce
			// literal braces. For example, slotKey s1 and hash ab give
			// {"slotkey":"s1","localpayloadhash":"ab"}.
			var payload = string.Format("{{\"slotkey\":\"{0}\",\"localpayloadhash\":\"{1}\"}}", slotKey, localSaveHash);
			var url = vd.BaseUrl + "/2.0/gamestate/load";
			client.HttpPost2(new Uri(url), payload, vd, user);
			// This must be driven as a coroutine: while the request is neither Success nor Failed,
			// each pass yields null and checks again on the next resume.
			while (true)
			{
				switch (client.Status)
				{
					case ServiceRequest.RequestStatus.Success:
						{
							try
							{
								Dictionary<string, object> j = new Dictionary<string, object>();
								JsonReader reader = new JsonReader(client.ResponseData);
								j = reader.Deserialize<Dictionary<string, object>>();
								// if the response data is empty the data we passed up at the hash we send up matched what we have stored on the server
								if (string.IsNullOrEmpty(client.ResponseData))
								{
									// nothing new to load and sync, the hashes match, use the local
									callbackData.DataMatchedHash = true;
								}
								else
								{
									callbackData.Data = j["payload"].ToString();
									// If savetime cannot be parsed, TryParse leaves TimeOfSave at
									// DateTime.MinValue, and that value is still converted below.
									DateTime.TryParse(j["savetime"].ToString(), out callbackData.TimeOfSave);
									callbackData.TimeOfSave = callbackData.TimeOfSave.ToUniversalTime();
									callbackData.VersionId = j["version"].ToString();
									callbackData.DataMatchedHash = false;
								}

								callbackData.Success = true;
								// A successful load is reported with ErrorCode NoError.
								callbackData.ErrorCode = ErrorCode.NoError;
                            }
							catch (Exception ex)
							{
								// Any exception in the try block is reported as JsonParseError,
								// including a missing payload, savetime or version key.
								callbackData.Success = false;
                                callbackData.ErrorCode = ErrorCode.JsonParseError;
								callbackData.ErrorMessage = ex.Message;
                            }
                        }
						callback(callbackData);
						yield break;
					case ServiceRequest.RequestStatus.Failed:
						callbackData.Success = false;
						// The status text must match exactly; any other failure text maps to
						// ServerResponseError.
						callbackData.ErrorCode = client.StatusDescrition == "Session - not active" ?
							ErrorCode.SessionNotActive :
							ErrorCode.ServerResponseError;
						callbackData.ErrorMessage = client.StatusDescrition;
						callback(callbackData);
						yield break;
					default: yield return null; break;
				}
			}
		}
		public static IEnumerator Save(string slotKey, string data, string versionId, SaveResponse callback)
		{
			var vd = InfrastructureManager.Instance.VersionData;
			var callbackData = new SaveResponseData();
			UserProfile user = InfrastructureManager.Instance.UserProfile;
			var client = new ServiceRequest();
			// The save data is escaped before being inserted as a JSON string.
			var payload = string.Format("{{\"slotkey\":\"{0}\",\"payload\":\"{1}\",\"version\":\"{2}\"}}", slotKey, Login.JsonEscape(data), versionId);
			var url = vd.BaseUrl + "/2.0/gamestate/store";
			client.HttpPost2(new Uri(url), payload, vd, user);
			while (true)
			{
				switch (client.Status)
				{
					case ServiceRequest.RequestStatus.Success:
						// ErrorCode keeps its default NoError on success, and no response body is
						// read.
						callbackData.Success = true;
						callback(callbackData);
						yield break;
					case ServiceRequest.RequestStatus.Failed:
						callbackData.Success = false;
						callbackData.ErrorCode = client.StatusDescrition == "Session - not active" ?
							ErrorCode.SessionNotActive :
							ErrorCode.ServerResponseError;
						// Load reports the status description as its message, but Save reports the
						// response body.
						callbackData.ErrorMessage = client.ResponseData;
						callback(callbackData);
						yield break;
					default: yield return null; break;
				}
			}
		}
	}
}
