/*
 * Sends a feed payload to the server and turns the reply into an IResult. ExecuteRequest builds
 * the headers and URL, attaches app info and a sync section (device info, pending acks taken out
 * of storage, stored sessions and a profile snapshot), serializes the payload and sends it through
 * the transport. The reply is parsed with settings that hold a feed converter and a swappable
 * slideup converter. On success, returned acks are saved, the snapshot is dropped and any slideup
 * is handed to the slideup manager. Any exception during send or parse puts the taken acks back
 * and yields a network-unavailable failure.
 */
using RenreNex.PCL;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Results;
using RenreNex.PCL.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Analytics.Data
{
  public class RequestDispatcher : ICardRequestHandler
  {
    public static readonly string ApiKeyHeader = "X-Garrinia-Api-Key";
    public static readonly string DeviceIdHeader = "X-Garrinia-Device-Identifier";
    public static readonly string UserIdHeader = "X-Garrinia-User-Identifier";
    public static readonly string JsonContentType = "application/json";
    private readonly IUserDataProvider userDataProvider;
    private readonly ISdkInfo sdkInfo;
    private readonly IFeedStorage feedStorage;
    private readonly IModeProvider modeProvider;
    private readonly IHttpTransport transport;
    private readonly UserProfile userProfile;
    private readonly ISlideupManagerPrivate slideupManager;
    /// <summary>
    /// Used only for parsing replies; SerializeRequest writes the outgoing payload with default
    /// settings.
    /// </summary>
    private readonly JsonSerializerSettings serializerSettings;
    /// <summary>
    /// Kept as a field so ReplaceSlideupConverter can remove this exact instance from the converter
    /// list before adding its replacement.
    /// </summary>
    private SlideupConverter slideupConverter;
    public RequestDispatcher(IUserDataProvider userDataProvider, ISdkInfo sdkInfo, IFeedStorage feedStorage, IModeProvider modeProvider, IHttpTransport transport, UserProfile userProfile, ISlideupManagerPrivate slideupManager)
    {
      this.userDataProvider = userDataProvider;
      this.sdkInfo = sdkInfo;
      this.feedStorage = feedStorage;
      this.modeProvider = modeProvider;
      this.transport = transport;
      this.userProfile = userProfile;
      this.slideupManager = slideupManager;
      serializerSettings = new JsonSerializerSettings();
      slideupConverter = new SlideupConverter();
      ((ICollection<JsonConverter>) serializerSettings.Converters).Add((JsonConverter) new FeedConverter());
      ((ICollection<JsonConverter>) serializerSettings.Converters).Add((JsonConverter) slideupConverter);
    }

    /// <summary>
    /// Swaps in a slideup converter built with the session controller, so later parsed slideups are
    /// created through it.
    /// </summary>
    public void ReplaceSlideupConverter(ISessionController sessionController)
    {
      ((ICollection<JsonConverter>) serializerSettings.Converters).Remove((JsonConverter) slideupConverter);
      slideupConverter = new SlideupConverter(sessionController);
      ((ICollection<JsonConverter>) serializerSettings.Converters).Add((JsonConverter) slideupConverter);
    }

    public async Task<IResult> ExecuteRequest(FeedPayload payload, UserId userId)
    {
      IResult result;
      // In sequential mode nothing is read, taken from storage or sent, and a network failure is
      // reported at once.
      if (modeProvider.Mode == ExecutionMode.Sequential)
      {
        result = NetworkFailure();
      }
      else
      {
        Dictionary<string, string> headerDictionary = await GetHeaders(userId);
        // Runs before the try block, so a malformed server URL makes new Uri throw out of
        // ExecuteRequest rather than returning a failure result.
        Uri url = await BuildUrl(payload);
        payload.Environment = GetAppInfo();
        // Taking pending acks removes them from feed storage; the catch blocks below give them
        // back if sending or parsing fails.
        payload.Extras = await BuildPayload(userId);
        if (!ShouldSend(payload))
        {
          result = new LocalFailureResult("Did not dispatch request because there was nothing to send", ErrorType.Other);
        }
        else
        {
          string content = SerializeRequest(payload);
          try
          {
            string rawServerResponse = await transport.SendRequest(url, headerDictionary, content, JsonContentType);
            ApiResponse parsedServerResponse = ParseResponse(rawServerResponse);
            // Acks are saved and the sent profile snapshot removed only after the reply parsed, so
            // a failed request leaves both unchanged; the acks it took go back to be sent next time.
            StoreAcks(userId, parsedServerResponse.Extras);
            userProfile.RemoveSentSnapshot(payload.Extras.User);
            ServerResult serverResult = new ServerResult(parsedServerResponse);
            if (serverResult.HasSlideup)
            {
              // A slideup that the manager rejects is ignored, so the caller still gets the server
              // result.
              try
              {
                slideupManager.AddSlideupInternal(serverResult.Slideup);
              }
              catch (Exception)
              {
              }
            }
            result = (IResult) serverResult;
          }
          catch (ApiException)
          {
            feedStorage.ReturnPendingAcks(payload.Extras.Acks, userId);
            result = NetworkFailure();
          }
          catch (Exception)
          {
            feedStorage.ReturnPendingAcks(payload.Extras.Acks, userId);
            result = NetworkFailure();
          }
        }
      }
      return result;
    }

    private string SerializeRequest(FeedPayload payload)
    {
      string @object = JsonConvert.SerializeObject(payload);
      return @object;
    }

    private ApiResponse ParseResponse(string response)
    {
      return JsonConvert.DeserializeObject<ApiResponse>(response, serializerSettings);
    }

    private async Task<SyncPayload> BuildPayload(UserId userId)
    {
      SyncPayload result = new SyncPayload();
      result.Device = await sdkInfo.GetDeviceInfo();
      result.Acks = feedStorage.TakePendingAcks(userId);
      result.Sessions = feedStorage.LoadSessions(userId);
      result.User = userProfile.CreateSnapshot();
      return result;
    }

    private void StoreAcks(UserId userId, ResponseExtras extras)
    {
      // A reply without acks leaves stored acks as they are.
      if (extras.Acks == null)
      {
        return;
      }
      feedStorage.SaveAcks(extras.Acks, userId);
    }

    private AppInfo GetAppInfo()
    {
      AppInfo result = sdkInfo.GetAppInfo();
      return result;
    }

    /// <summary>
    /// The API key and device id headers are always sent; the user id header is added only for
    /// non-anonymous users.
    /// </summary>
    private async Task<Dictionary<string, string>> GetHeaders(UserId userId)
    {
      string apiKey = await userDataProvider.GetApiKey();
      string deviceId = sdkInfo.DeviceId;
      Dictionary<string, string> dictionary = new Dictionary<string, string>
      {
        {
          ApiKeyHeader,
          apiKey
        },
        {
          DeviceIdHeader,
          deviceId
        }
      };
      if (!userId.IsAnonymous)
      {
        dictionary.Add(UserIdHeader, userId.Value);
      }
      return dictionary;
    }

    private async Task<Uri> BuildUrl(FeedPayload payload)
    {
      string baseUrl = await userDataProvider.GetServerUrl();
      // With base "B" and key "K" this gives "B/K"; a base ending in "/" would give "B//K".
      string urlText = string.Format("{0}/{1}", baseUrl, payload.PayloadKey);
      return new Uri(urlText);
    }

    private IResult NetworkFailure()
    {
      return new LocalFailureResult("No network connection available", ErrorType.NetworkUnavailable);
    }

    private bool ShouldSend(FeedPayload payload)
    {
      // Only an exact FeedPayload is checked for content; any subclass is always sent, even when
      // empty.
      return (payload.GetType() == typeof(FeedPayload)) ? payload.HasContent() : true;
    }
  }
}
