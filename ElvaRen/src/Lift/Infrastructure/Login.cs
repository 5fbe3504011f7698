/*
 * Runs the client's sign-in as a coroutine state machine. AutoLogin moves from Initialise through
 * Factory, Register, Login or Refresh, and ends in Finalise or Error, yielding between steps so
 * the caller can spread it across frames. Each network stage is an iterator that posts a JSON body
 * built with JsonEscape and GetSocialId, yields null while its ServiceRequest runs, then yields
 * one StageData that AutoLogin turns into the next state. Tokens are stored in the shared
 * UserProfile. The login response's config is split into system, service and game parts, merged
 * with A/B test overlays, and cached encrypted on disk for the next start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using JsonFx.Json;
using UnityEngine;
using Microsoft.Lift.Services;

namespace Lift.Infrastructure
{
    public class Login
    {
        /// <summary>
        /// Public outcome of AutoLogin. It is set to LoggingIn when a run starts and changed only
        /// when the run ends, to LoginSuccess or to whatever InternalStatus holds at that point.
        /// </summary>
        public static LoginStatus Status;
        /// <summary>
        /// Working status inside AutoLogin. It stays LoggingIn unless the Login stage sees 426 or
        /// 409; the Error state turns a remaining LoggingIn into LoginFailed before copying it to
        /// Status.
        /// </summary>
        private static LoginStatus InternalStatus;
        /// <summary>
        /// Request status of the most recent stage; each Do* iterator overwrites it once its
        /// request stops running.
        /// </summary>
        public static ServiceRequest.RequestStatus LowLevelStatus;
        public static string UserId;
        public static KeyValueStorage LoginResponse;
        //Alpha 2 - AB Testing 
        public static string[] UserTags;
        /// <summary>
        /// Retry budget for a whole AutoLogin run, because retryCount is never reset. With 5, five
        /// counted failures across all stages are retried in total, and the sixth counted failure
        /// ends in Error, or in Factory for a refresh 401.
        /// </summary>
        public static int MaxRetries = 5;

        /// <summary>
        /// Escapes text for use inside a JSON string literal; the caller adds the surrounding
        /// quotes. Null becomes an empty string and other values go through ToString, so a numeric
        /// xuid becomes its decimal digits. For example, a quote becomes a backslash plus quote, a
        /// backslash is doubled, and a newline becomes backslash-n.
        /// </summary>
        internal static string JsonEscape(object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the social-account members of a JSON object, without braces, for the register and
        /// login bodies. Accounts are checked in the order Xbox Live, Microsoft account, Facebook.
        /// Only the first one that is required and has credentials is written and started with
        /// StartLogin; a later one with credentials is marked NeedsValidation, and a required one
        /// without credentials is marked Unused. Returns an empty string when nothing was written;
        /// the text begins with spaces, not a comma.
        /// </summary>
        public static string GetSocialId()
        {
            StringBuilder args = new StringBuilder();
            // Counts accounts already written into args; it only ever reaches one, and it decides
            // whether a later account is included or deferred.
            int requiredCount = 0;
            if (SocialLogin.LoginRequired(SocialAccount.XBoxLive))
            {
                var manager = Lift.Infrastructure.XboxLive.Manager.instance;
                var xuid = manager.Xuid;
                // A xuid of zero is treated as having no user for this account, so the account is
                // marked Unused.
                if (xuid != 0)
                {
                    if (requiredCount == 0)
                    {
                        string stsToken = manager.SecurityToken;
                        string gamertag = manager.UserProfile.GamerTag;
                        args.AppendFormat("  \"{0}\": \"{1}\" ", "serviceName", "xboxlive");
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialId", JsonEscape(xuid));
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialName", JsonEscape(gamertag));

                        StringBuilder subargs = new StringBuilder();
                        subargs.Append("{");
                        subargs.AppendFormat("  \"{0}\": \"{1}\" ", "xuid", JsonEscape(xuid));
                        subargs.AppendFormat(", \"{0}\": \"{1}\" ", "gamertag", JsonEscape(gamertag));
                        subargs.AppendFormat(", \"{0}\": \"{1}\" ", "stsToken", JsonEscape(stsToken));
                        subargs.Append("}");

                        // socialVerificationData is a nested JSON object sent as a string value.
                        // subargs is built as an object, then escaped as a whole, so its quotes
                        // arrive as escaped quotes inside the outer string.
                        args.AppendFormat(", \"socialVerificationData\": \"{0}\"",
                            JsonEscape(subargs.ToString())
                        );
                        requiredCount++;
                        // Marks this account as the one being logged in; AutoLogin later closes it
                        // with EndLogin(true) or EndLogin(false).
                        SocialLogin.StartLogin(SocialAccount.XBoxLive);
                    }
                    else
                    {
                        // Another account is already in this body, so this one is only flagged.
                        // Finalise sends the run back through Login while SocialLogin reports
                        // pending validations.
                        SocialLogin.NeedsValidation(SocialAccount.XBoxLive);
                    }
                }
                else
                {
                    SocialLogin.Unused(SocialAccount.XBoxLive);
                }
            }

            if (SocialLogin.LoginRequired(SocialAccount.MicrosoftAccount))
            {
                var manager = Lift.Infrastructure.MSA.Manager.Instance;
                if (manager.AccessToken != String.Empty)
                {
                    if (requiredCount == 0)
                    {
                        var stsToken = manager.AccessToken;
                        var socialId = manager.UserInfo.id;
                        var socialName = manager.UserInfo.name;
                        args.AppendFormat("  \"{0}\": \"{1}\" ", "serviceName", "msa");
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialId", JsonEscape(socialId));
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialName", JsonEscape(socialName));

                        StringBuilder subargs = new StringBuilder();
                        subargs.Append("{");
                        // The Microsoft account data reuses the xuid and gamertag key names for
                        // the account id and name, so its verification object has the same three
                        // keys as the Xbox one.
                        subargs.AppendFormat(" \"{0}\": \"{1}\"", "xuid", JsonEscape(socialId));
                        subargs.AppendFormat(",\"{0}\": \"{1}\"", "gamertag", JsonEscape(socialName));
                        subargs.AppendFormat(",\"{0}\": \"{1}\"", "stsToken", JsonEscape(stsToken));
                        subargs.Append("}");

                        args.AppendFormat(", \"socialVerificationData\": \"{0}\"",
                            JsonEscape(subargs.ToString())
                        );
                        requiredCount++;
                        SocialLogin.StartLogin(SocialAccount.MicrosoftAccount);
                    }
                    else
                    {
                        SocialLogin.NeedsValidation(SocialAccount.MicrosoftAccount);
                    }
                }
                else
                {
                    SocialLogin.Unused(SocialAccount.MicrosoftAccount);
                }
            }

            if (SocialLogin.LoginRequired(SocialAccount.Facebook))
            {
                var instance = Lift.Infrastructure.FaceBook.Manager.instance;
                // The Facebook manager instance may be null; both a missing instance and an empty
                // token mark the account Unused.
                if (instance != null && !string.IsNullOrEmpty(instance.AccessToken))
                {
                    if (requiredCount == 0)
                    {
                        var info = instance.UserInfo;
                        args.AppendFormat("  \"{0}\": \"{1}\" ", "serviceName", "facebook");
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialId", JsonEscape(info.id));
                        args.AppendFormat(", \"{0}\": \"{1}\" ", "socialName", JsonEscape(info.name));

                        StringBuilder subargs = new StringBuilder();
                        subargs.Append("{");
                        // Unlike the other two services, this verification object carries socialId
                        // and email rather than xuid and gamertag.
                        subargs.AppendFormat("  \"{0}\": \"{1}\" ", "socialId", JsonEscape(info.id));
                        subargs.AppendFormat(", \"{0}\": \"{1}\" ", "email", JsonEscape(info.email));
                        subargs.AppendFormat(", \"{0}\": \"{1}\" ", "stsToken", JsonEscape(instance.AccessToken));
                        subargs.Append("}");

                        args.AppendFormat(", \"socialVerificationData\": \"{0}\"",
                            JsonEscape(subargs.ToString())
                        );
                        requiredCount++;
                        SocialLogin.StartLogin(SocialAccount.Facebook);
                    }
                    else
                    {
                        SocialLogin.NeedsValidation(SocialAccount.Facebook);
                    }
                }
                else
                {
                    SocialLogin.Unused(SocialAccount.Facebook);
                }
            }
            return args.ToString();
        }

        /// <summary>
        /// Single result handed from a Do* iterator to AutoLogin. ResponseData is set on success
        /// and HttpStatusCode on failure, and AutoLogin tells the two apart by whether ResponseData
        /// is null.
        /// </summary>
        private class StageData
        {
            /// <summary>
            /// Raw response body. Only DoLogin fills it, so AutoLogin can cache the exact text with
            /// SaveConfig.
            /// </summary>
            public string ResponseString;
            public Dictionary<string, object> ResponseData;
            public HttpStatusCode HttpStatusCode;
        }

        /// <summary>
        /// First stage for a device with no access token. It posts the device name to /2.0/factory,
        /// signed with the client's factory token and secret, and the response supplies the request
        /// token and secret that DoRegister signs with. Like the other Do* methods, it yields null
        /// until the request stops running, then yields one StageData.
        /// </summary>
        public static IEnumerable DoFactory(VersionDataBase versionData, UserProfile userProfile)
        {
            StageData stageData = null;

            ServiceRequest request = new ServiceRequest();
            Uri requestFactoryUri = new Uri(versionData.BaseUrl + "/2.0/factory");
            // The doubled braces are literal, so a device named Pad 1 gives the body
            // {"deviceId":"Pad 1"}.
            string factoryParameters = string.Format(@"{{""deviceId"":""{0}""}}", JsonEscape(userProfile.DeviceName));
            // No global error handling for this request; failures reach AutoLogin only through
            // StageData.HttpStatusCode.
            request.GlobalErrorHandling = ErrorHandling.None;
            request.HttpPost2(requestFactoryUri, factoryParameters, versionData,
                    userProfile, 
                    versionData.Token, versionData.TokenSecret, // use the default factory credentials from client. 
                    false
                    );
            // Each null yielded here makes AutoLogin's foreach yield once, so a stage always spans
            // at least one frame.
            do
            {
                yield return null;
            } while (request.Running);

            LowLevelStatus = request.Status;
            if (LowLevelStatus == ServiceRequest.RequestStatus.Success)
            {
                // The success body is parsed into a dictionary here. AutoLogin reads keys from it
                // with the indexer, so a missing key throws KeyNotFoundException.
                stageData = new StageData
                {
                    ResponseData = JsonReader.Deserialize<Dictionary<string, object>>(request.ResponseData)
                };
            }
            else if (LowLevelStatus == ServiceRequest.RequestStatus.Failed)
            {
                stageData = new StageData
                {
                    HttpStatusCode = request.StatusCode
                };
            }

            // Null reaches AutoLogin when the final status is neither Success nor Failed. The
            // foreach then ends with no state change, and the same stage runs again on the next
            // pass.
            yield return stageData;
        }

        /// <summary>
        /// Turns the factory's request token and secret into a user account by posting to
        /// /2.0/register, signed with those two values. The body holds the GetSocialId members, or
        /// just {} when no social account is ready. Success carries the access token, access secret
        /// and refresh token that AutoLogin stores in the profile.
        /// </summary>
        public static IEnumerable DoRegister(VersionDataBase versionData, UserProfile userProfile, string requestToken, string requestSecret)
        {
            StageData stageData = null;

            ServiceRequest request = new ServiceRequest();
            var requestRegisterUri = new Uri(versionData.BaseUrl + "/2.0/register");
            string socialArgs = GetSocialId();
            string registerParameters;
            if (string.IsNullOrEmpty(socialArgs))
            {
                registerParameters = "{}";
            }
            else
            {
                // Wraps the social members in literal braces so they form one JSON object.
                registerParameters = string.Format("{{{0}}}", socialArgs);
            }
            request.GlobalErrorHandling = ErrorHandling.None;
            request.HttpPost2(requestRegisterUri, registerParameters, versionData,
                    userProfile,
                    requestToken, requestSecret,
                    false
                    );
            do
            {
                yield return null;
            } while (request.Running);

            LowLevelStatus = request.Status;
            if (LowLevelStatus == ServiceRequest.RequestStatus.Success)
            {
                stageData = new StageData
                {
                    ResponseData = JsonReader.Deserialize<Dictionary<string, object>>(request.ResponseData)
                };
            }
            else if (LowLevelStatus == ServiceRequest.RequestStatus.Failed)
            {
                stageData = new StageData
                {
                    HttpStatusCode = request.StatusCode
                };
            }

            yield return stageData;
        }

        /// <summary>
        /// Logs in at /2.0/login through the HttpPost2 overload without token arguments. The body
        /// may carry configHash, the hash of the cached config, plus the social members; a null
        /// hash is left out. With hash h and no social data the body is {"configHash":"h"}, and
        /// with neither it is {}.
        /// </summary>
        public static IEnumerable DoLogin(VersionDataBase versionData, UserProfile userProfile, string configHash)
        {
            StageData stageData = null;

            ServiceRequest request = new ServiceRequest();
            var requestLoginUri = new Uri(versionData.BaseUrl + "/2.0/login");

            var loginParameters = new StringBuilder();
            bool postedConfig = false;
            loginParameters.Append("{");
            if (configHash != null)
            {
                loginParameters.AppendFormat(@"""configHash"":""{0}""", JsonEscape(configHash));
                postedConfig = true;
            }
            string socialArgs = GetSocialId();
            if (!string.IsNullOrEmpty(socialArgs))
            {
                // A comma is needed only when configHash came first, because the social fragment
                // itself starts without one.
                if (postedConfig) loginParameters.Append(",");
                loginParameters.Append(socialArgs);
            }
            loginParameters.Append("}");

            // Login and refresh use ClockSkew error handling, where factory and register use None.
            request.GlobalErrorHandling = ErrorHandling.ClockSkew;
            // Registered before posting, so the callback is in place when the request completes.
            request.CompletedCallback += SuppressExpiredAccess;
            request.HttpPost2(requestLoginUri, loginParameters.ToString(),
                versionData, userProfile, 
                false);
            do
            {
                yield return null;
            } while (request.Running);

            LowLevelStatus = request.Status;
            if (LowLevelStatus == ServiceRequest.RequestStatus.Success)
            {
                stageData = new StageData
                {
                    ResponseString = request.ResponseData,
                    ResponseData = JsonReader.Deserialize<Dictionary<string, object>>(request.ResponseData)
                };
            }
            else if (LowLevelStatus == ServiceRequest.RequestStatus.Failed)
            {
                stageData = new StageData
                {
                    HttpStatusCode = request.StatusCode
                };
            }

            yield return stageData;
        }

        /// <summary>
        /// Completion callback for the login request. It clears logError when the status
        /// description is exactly "Expired - access", so that reply is not logged. The request's
        /// status and result are not changed.
        /// </summary>
        private static void SuppressExpiredAccess(ServiceRequest request, ref bool logError)
        {
            if (request.StatusDescrition == @"Expired - access") logError = false;
        }

        /// <summary>
        /// Renews the access token at /2.0/refresh. AutoLogin calls it when the stored token
        /// belongs to another client version, and after a login 401. On success, AutoLogin stores
        /// the new tokens and records the current client version.
        /// </summary>
        public static IEnumerable DoRefresh(VersionDataBase versionData, UserProfile userProfile)
        {
            StageData stageData = null;

            ServiceRequest request = new ServiceRequest();
            var requestRefreshUri = new Uri(versionData.BaseUrl + "/2.0/refresh");

            // Sends the stored refresh token, the factory token and secret, and the current client
            // version as newVersion, each escaped into one flat JSON object.
            string refreshParameters = string.Format(@"{{""refreshToken"":""{0}"",""factoryToken"":""{1}"",""factorySecret"":""{2}"",""newVersion"":""{3}""}}",
                    JsonEscape(userProfile.RefreshToken), 
                    JsonEscape(versionData.Token), 
                    JsonEscape(versionData.TokenSecret), 
                    JsonEscape(versionData.ClientVersion)
                    );

            request.GlobalErrorHandling = ErrorHandling.ClockSkew;
            request.HttpPost2(requestRefreshUri, refreshParameters,
                versionData, userProfile, false);
            do
            {
                yield return null;
            } while (request.Running);

            LowLevelStatus = request.Status;
            if (LowLevelStatus == ServiceRequest.RequestStatus.Success)
            {
                stageData = new StageData
                {
                    ResponseData = JsonReader.Deserialize<Dictionary<string, object>>(request.ResponseData)
                };
            }
            else if (LowLevelStatus == ServiceRequest.RequestStatus.Failed)
            {
                stageData = new StageData
                {
                    HttpStatusCode = request.StatusCode
                };
            }

            yield return stageData;
        }

        // NOTE: This assumes that Infrastructure Data has been loaded ok
        public delegate void AutoLoginCallback(LoginStatus status, string gameConfig);

        /// <summary>
        /// States of AutoLogin's loop. Only Error, and Finalise when no validations are pending,
        /// end the coroutine; every other state sets the next one.
        /// </summary>
        private enum AutoLoginState
        {
            Initialise,
            Factory,
            Register,
            Login,
            Refresh,
            Finalise,
            Error
        }

        /// <summary>
        /// Configures telemetry after a login has produced fresh config. It reads optional keys
        /// from SysConfig, each null when absent, and passes only the present ones to
        /// AddDefaultProviders, together with the build tag and the session id. Device details, A/B
        /// groups and batch settings are added only when LiftTelemetryUrl is set. Afterwards
        /// ServiceRequest completions report to TelemetryEvents, the event manager is unpaused, and
        /// a session start is sent.
        /// </summary>
        private static void StartupTelemetrySystems(InfrastructureManager manager, VersionDataBase versionData, UserProfile userProfile, string userTags)
        {
            string flurryKey;
            manager.SysConfig.Value<string>("FlurryKey", out flurryKey, null);
            string flurryKeyAndroid;
            manager.SysConfig.Value<string>("FlurryKeyAndroid", out flurryKeyAndroid, null);
            string flurryKeyIOS;
            manager.SysConfig.Value<string>("FlurryKeyIOS", out flurryKeyIOS, null);

            // The build number is prefixed with CL, so build 1234 gives CL1234.
            string clientBuild = string.Format("CL{0}", versionData.Build);
            Dictionary<string, string> telemetryCfg = new Dictionary<string, string>()
            {
                {"Version", clientBuild},
                {"SessionID", userProfile.SessionId},
            };
            if (flurryKey != null) telemetryCfg.Add("FlurryKey", flurryKey);
            if (flurryKeyIOS != null) telemetryCfg.Add("FlurryKeyIOS", flurryKeyIOS);
            if (flurryKeyAndroid != null) telemetryCfg.Add("FlurryKeyAndroid", flurryKeyAndroid);

            string telemetryUrl;
            manager.SysConfig.Value<string>("LiftTelemetryUrl", out telemetryUrl, null);
            if (telemetryUrl != null)
            {
                telemetryCfg.Add("LiftTelemetryUrl", telemetryUrl);
                telemetryCfg.Add("OperatingSystem", UnityEngine.SystemInfo.operatingSystem);
                telemetryCfg.Add("DeviceModel", UnityEngine.SystemInfo.deviceModel);
                telemetryCfg.Add("PlayerDeviceName", UnityEngine.SystemInfo.deviceName);
                // userTags is the raw semicolon-separated string from ExtractConfig; it is null
                // when no tags were received.
                telemetryCfg.Add("ABTestGroups", userTags);
                string batchSize;
                manager.SysConfig.Value<string>("MaxBatchSize", out batchSize, null);
                string maxBatchDelay;
                manager.SysConfig.Value<string>("MaxBatchDelay", out maxBatchDelay, null);
                if (batchSize != null) telemetryCfg.Add("MaxBatchSize", batchSize);
                if (maxBatchDelay != null) telemetryCfg.Add("MaxBatchDelay", maxBatchDelay);
            }

            manager.EventManager.AddDefaultProviders(telemetryCfg, manager.ApplicationEvents);
            // Subscribes to a static event, so each call adds one more handler.
            ServiceRequest.OnComplete += TelemetryEvents.OnServiceRequestComplete;
            manager.EventManager.Pause(false);
            TelemetryEvents.SessionStart(true, "Application", EventType.TTY);
        }

        /// <summary>
        /// Runs the whole sign-in as a Unity coroutine and reports once through callback. On
        /// success it passes the merged game config if a Login stage succeeded in this run,
        /// otherwise null (Refresh went straight to Finalise). On failure it passes the failure
        /// status with whatever game config is loaded. Assumes InfrastructureManager.Instance and
        /// its UserProfile are ready.
        /// </summary>
        public static IEnumerator AutoLogin(VersionDataBase versionData, AutoLoginCallback callback)
        {
            string requestToken = null;
            string requestSecret = null;
            // One counter shared by all stages and never reset, so MaxRetries limits the whole
            // run.
            int retryCount = 0;
            bool haveNewConfig = false;
            string serverTime = null;
            string gameConfig = null;
            string[] abTestConfigs = null;
            // Hash of the cached config's Config text. It is computed in Initialise and sent with
            // every login, and stays null if no cached config was loaded.
            string configHash = null;
            string configForHash = null;
            string userTags = null;
            Status = LoginStatus.LoggingIn;
            InternalStatus = LoginStatus.LoggingIn;
            AutoLoginState state = AutoLoginState.Initialise;

            // grab some instances
            InfrastructureManager manager = InfrastructureManager.Instance;
            UserProfile userProfile = manager.UserProfile;

            // cycle through the states of the AutoLogin process until we are successfully logged and have 
            // configuration data, or make a clean exit with no updated configuration data (but still logged OK).
            // If cannot login, or get the latest config data, then an error state is reached.
            while (true)
            {
                switch (state)
                {
                    case AutoLoginState.Initialise:
                        // if we have no auth token, try loading profile when asked
                        if (string.IsNullOrEmpty(userProfile.AccessToken))
                        {
                            // Loading the saved profile may supply the access token and token
                            // version that are tested just below.
                            userProfile.Load();
                            string storedConfigFullString;
                            LoadConfig(out storedConfigFullString);
                            if (storedConfigFullString != null)
                            {
                                Dictionary<string, object> responseData = JsonReader.Deserialize<Dictionary<string, object>>(storedConfigFullString);
                                // Applies the cached config first, so SysConfig, ServiceConfig,
                                // gameConfig and the A/B data are set even if the network stages
                                // fail later.
                                ExtractConfig(responseData, userProfile, manager, ref gameConfig, ref abTestConfigs, ref configForHash, ref userTags);
                                configHash = Hash.CalculateSHA256Hash(configForHash);
                            }
                        }

                        // determine initial state
                        if (!string.IsNullOrEmpty(userProfile.AccessToken))
                        {
                            // A token issued to a different client version goes through Refresh
                            // first; a matching one logs in directly.
                            if (userProfile.AccessTokenVersion != versionData.ClientVersion)
                            {
                                state = AutoLoginState.Refresh;
                            }
                            else
                            {
                                state = AutoLoginState.Login;
                            }
                        }
                        else
                        {
                            // Still no token after loading the profile, so the client starts over
                            // as a new device.
                            state = AutoLoginState.Factory;
                        }
                        break;

                    case AutoLoginState.Factory:
                        // Drives the stage iterator in place. Nulls yielded while the request runs
                        // become yields of this coroutine, and the first non-null StageData
                        // decides the next state.
                        foreach (StageData factoryData in DoFactory(versionData, userProfile))
                        {
                            if (factoryData != null)
                            {
                                if (factoryData.ResponseData != null)
                                {
                                    // Reading with as string gives null for a value of another
                                    // type, while a missing key throws.
                                    requestToken = factoryData.ResponseData["requestToken"] as string;
                                    requestSecret = factoryData.ResponseData["requestSecret"] as string;
                                    serverTime = factoryData.ResponseData["ServerTime"] as string;
                                    // Server time is synced from the factory reply as well as
                                    // after login.
                                    ServerTime.SyncTo(serverTime, false);
                                    state = AutoLoginState.Register;
                                }
                                else
                                {
                                    switch (factoryData.HttpStatusCode)
                                    {
                                        // A 500 repeats the factory stage while the shared budget
                                        // lasts: state is left unchanged, so the outer loop runs
                                        // Factory again after its yield. Any other failure code
                                        // ends in Error.
                                        case HttpStatusCode.InternalServerError: // 500
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Error;
                                            }
                                            break;

                                        default:
                                            state = AutoLoginState.Error;
                                            break;
                                    }
                                }
                                break; // break out of forloop after result
                            }
                            yield return null;
                        }
                        break;

                    case AutoLoginState.Register:
                        foreach (StageData registerData in DoRegister(versionData, userProfile, requestToken, requestSecret))
                        {
                            if (registerData != null)
                            {
                                if (registerData.ResponseData != null)
                                {
                                    // Register success closes the social login started by
                                    // GetSocialId before the tokens are saved.
                                    SocialLogin.EndLogin(true);
                                    userProfile.AccessToken = registerData.ResponseData["accessToken"] as string;
                                    userProfile.AccessSecret = registerData.ResponseData["accessSecret"] as string;
                                    userProfile.RefreshToken = registerData.ResponseData["refreshToken"] as string;
                                    // Records which client version the tokens belong to;
                                    // Initialise compares it on the next start to choose between
                                    // Login and Refresh.
                                    userProfile.AccessTokenVersion = versionData.ClientVersion;
                                    userProfile.Store(null);
                                    state = AutoLoginState.Login;
                                }
                                else
                                {
                                    switch (registerData.HttpStatusCode)
                                    {
                                        // 400 and 500 retry registration with the same request
                                        // token. A 401 returns to Factory without counting a
                                        // retry.
                                        case HttpStatusCode.BadRequest: // 400
                                        case HttpStatusCode.InternalServerError: // 500, retry
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Error;
                                            }
                                            break;

                                        case HttpStatusCode.Unauthorized: // 401
                                            // go back to factory as factory token expired
                                            state = AutoLoginState.Factory;
                                            break;

                                        default:
                                            state = AutoLoginState.Error;
                                            break;
                                    }
                                }
                                break; // break out of forloop after result
                            }
                            yield return null;
                        }
                        break;

                    case AutoLoginState.Login:
                        foreach (StageData loginData in DoLogin(versionData, userProfile, configHash))
                        {
                            if (loginData != null)
                            {
                                if (loginData.ResponseData != null)
                                {
                                    // get session id
                                    userProfile.SessionId = Guid.NewGuid().ToString();

                                    // get servertime, which is critical for some of the client operations
                                    serverTime = loginData.ResponseData["ServerTime"] as string;
                                    // Syncs client time to the server before any config is
                                    // applied.
                                    ServerTime.SyncTo(serverTime, false);

                                    // store the new configuration data. This is all the infrastructure data and game data.
                                    if (ExtractConfig(loginData.ResponseData, userProfile, manager, ref gameConfig, ref abTestConfigs, ref configForHash, ref userTags))
                                    {
                                        // Only a response with a non-empty Config is cached.
                                        // Version 2 is the LoginV2ConfigId that LoadConfig
                                        // requires, and the whole response text is saved so the
                                        // next start can run ExtractConfig on it the same way.
                                        SaveConfig(loginData.ResponseString, 2);
                                    }
                                    // Overlays are applied to the new game config or the cached
                                    // one, and gameConfig is replaced by the merged text that the
                                    // callback receives.
                                    MergeABTests(gameConfig, abTestConfigs, out gameConfig);
                                    // Marks that this run has fresh login data; only then does
                                    // Finalise start telemetry and pass gameConfig to the
                                    // callback.
                                    haveNewConfig = true;
                                    state = AutoLoginState.Finalise;
                                }
                                else
                                {
                                    switch (loginData.HttpStatusCode)
                                    {
                                        case HttpStatusCode.BadRequest: // 400
                                        case HttpStatusCode.InternalServerError: // 500, retry
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Error;
                                            }
                                            break;

                                        case HttpStatusCode.Unauthorized: // 401, the access token has expired, try refresh
                                            // Counted retries: once retryCount has reached
                                            // MaxRetries, a 401 goes to Error instead of Refresh.
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                                state = AutoLoginState.Refresh;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Error;
                                            }
                                            break;
                                        case HttpStatusCode.UpgradeRequired: // 426, we are too old
                                            // This reason reaches Status and the callback because
                                            // the Error state only overwrites LoggingIn.
                                            InternalStatus = LoginStatus.LoginUpgradeRequired;
                                            state = AutoLoginState.Error;
                                            break;
                                        case HttpStatusCode.Conflict: // 409, need to use another social account
                                            InternalStatus = LoginStatus.LoginSocialConflict;
                                            state = AutoLoginState.Error;
                                            break;

                                        default:
                                            state = AutoLoginState.Error;
                                            break;
                                    }
                                }
                                break; // break out of forloop after result
                            }
                            yield return null;
                        }
                        break;

                    case AutoLoginState.Refresh:
                        foreach (StageData refreshData in DoRefresh(versionData, userProfile))
                        {
                            if (refreshData != null)
                            {
                                if (refreshData.ResponseData != null)
                                {
                                    userProfile.AccessToken = refreshData.ResponseData["accessToken"] as string;
                                    userProfile.AccessSecret = refreshData.ResponseData["accessSecret"] as string;
                                    userProfile.RefreshToken = refreshData.ResponseData["refreshToken"] as string;
                                    userProfile.AccessTokenVersion = versionData.ClientVersion;
                                    userProfile.Store(null);
                                    // A non-empty SessionId, such as one set by an earlier Login
                                    // stage in this run, lets the run finish without another
                                    // login. Without one, Login runs next to get a session and
                                    // config.
                                    if (!string.IsNullOrEmpty(userProfile.SessionId))
                                    {
                                        state = AutoLoginState.Finalise;
                                    }
                                    else
                                    {
                                        state = AutoLoginState.Login;
                                    }
                                }
                                else
                                {
                                    switch (refreshData.HttpStatusCode)
                                    {
                                        case HttpStatusCode.BadRequest: // 400
                                        case HttpStatusCode.InternalServerError: // 500, retry
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Error;
                                            }
                                            break;

                                        case HttpStatusCode.Unauthorized: // 401, the refresh token has expired, restart with factory
                                            // Unlike other stages, exhausting the budget here
                                            // restarts from Factory instead of ending in Error.
                                            // retryCount then stays at or above MaxRetries, so the
                                            // next counted failure in Factory, Register or Login
                                            // goes straight to Error.
                                            if (retryCount < MaxRetries)
                                            {
                                                retryCount++;
                                            }
                                            else
                                            {
                                                state = AutoLoginState.Factory;
                                            }
                                            break;

                                        default:
                                            state = AutoLoginState.Error;
                                            break;
                                    }
                                }
                                break; // break out of forloop after result
                            }
                            yield return null;
                        }
                        break;

                    case AutoLoginState.Finalise:
                        // Closes the social login as successful before checking for accounts still
                        // awaiting validation.
                        SocialLogin.EndLogin(true);
                        // Pending validations send the run through Login again, and the loop ends
                        // only when none remain.
                        if (SocialLogin.HasPendingValidations())
                        {
                            // need to complete the transaction.
                            state = AutoLoginState.Login;
                        }
                        else
                        {
                            // We can proceed now.
                            if (haveNewConfig)
                            {
                                StartupTelemetrySystems(manager, versionData, userProfile, userTags);
                                // Applies the service config loaded by ExtractConfig to the
                                // SRManager.
                                manager.SRManager.UpdateSettings(manager.ServiceConfig);
                                callback(LoginStatus.LoginSuccess, gameConfig);
                            }
                            else
                            {
                                // no new configs, so the configuration might not have changed, or offline. So just proceed on local version
                                callback(LoginStatus.LoginSuccess, null);
                            }
                            // Status becomes LoginSuccess only after the callback has run.
                            Status = LoginStatus.LoginSuccess;
                            yield break;
                        }
                        break;

                    case AutoLoginState.Error:
                        SocialLogin.EndLogin(false);
                        // A specific reason set by the Login stage (426 or 409) is kept; any other
                        // failure is reported as LoginFailed.
                        if (InternalStatus == LoginStatus.LoggingIn) InternalStatus = LoginStatus.LoginFailed;
                        // gameConfig may still hold the cached config from Initialise, or be null.
                        callback(InternalStatus, gameConfig);
                        Status = InternalStatus;
                        yield break;
                }
                // Yields one frame between state steps, which also paces retries at one attempt
                // per pass.
                yield return null;
            }
        }

        /// <summary>
        /// Reads the optional UserTags, Config and ABTestConfigs entries of a login response, or of
        /// its cached copy, into the ref outputs. Tags and config outputs are left untouched when
        /// their entry is absent or empty. A non-empty Config must be JSON with sys, service and
        /// game members: sys and service are loaded into the manager's stores, game is serialised
        /// back to text for gameConfig, and config keeps the raw text that Initialise hashes.
        /// Returns true only when such a Config was applied.
        /// </summary>
        private static bool ExtractConfig(Dictionary<string, object> dictionary, UserProfile userProfile, InfrastructureManager infrastructure, ref string gameConfig, ref string[] abTestConfigs, ref string config, ref string userTags)
        {
            string newConfig = null;
            string newUserTags = null;
            bool gotConfig = false;
            // get the AB Test Tags for this user
            if (dictionary.ContainsKey("UserTags"))
            {
                newUserTags = dictionary["UserTags"] as string;
            }
            if (dictionary.ContainsKey("Config"))
            {
                newConfig = dictionary["Config"] as string;
            }

            if (dictionary.ContainsKey("ABTestConfigs"))
            {
                // Unlike the other two entries, this replaces the caller's array whenever the key
                // exists. The as cast gives null for a value of another type, and MergeABTests
                // treats null as no overlays.
                abTestConfigs = dictionary["ABTestConfigs"] as string[];
            }

            // Get store the Ab Tags
            if (!string.IsNullOrEmpty(newUserTags))
            {
                userTags = newUserTags;
                // Tags are semicolon-separated, so "A;B" becomes the array A, B.
                userProfile.AbTags = userTags.Split(';');
            }

            if (!string.IsNullOrEmpty(newConfig))
            {
                // can be set empty if need no updates
                config = newConfig;
                Dictionary<string, object> dict = JsonReader.Deserialize<Dictionary<string, object>>(config);
                // The indexer throws if sys, service or game is missing from the config.
                string sysConfig = JsonWriter.Serialize(dict["sys"]);
                string serviceConfig = JsonWriter.Serialize(dict["service"]);

                infrastructure.SysConfig.LoadJson(sysConfig);
                infrastructure.ServiceConfig.LoadJson(serviceConfig);
                gameConfig = JsonWriter.Serialize(dict["game"]);
                gotConfig = true;
            }

            return gotConfig;
        }

        /// <summary>
        /// With no overlays, the game config passes through unchanged. Otherwise it is loaded into
        /// a KeyValueStorage, each A/B test JSON is inserted in array order in ReplaceLeaf mode,
        /// and the result is written back out as JSON.
        /// </summary>
        static void MergeABTests(string gameConfig, string[] abTestConfigs, out string finalGameConfig)
        {
            if ((abTestConfigs == null) || (abTestConfigs.Length == 0))
            {
                // just no changes to configuration
                finalGameConfig = gameConfig;
            }
            else
            {
                // need to merge in the game Configs
                KeyValueStorage kvs = new KeyValueStorage();
                kvs.LoadJson(gameConfig);
                foreach (string abTestConfig in abTestConfigs)
                {
                    kvs.InsertJson(abTestConfig, KeyValueStorageInsertMode.ReplaceLeaf);
                }
                finalGameConfig = kvs.MakeJson(null);
            }
        }

        /// <summary>
        /// Name of the encrypted file that holds the cached login response.
        /// </summary>
        private const string ConfigFilename = "loginConfig.dat";
        private const uint LoginV1ConfigId = 1;
        /// <summary>
        /// The only version tag LoadConfig accepts; the Login stage passes the matching literal 2
        /// to SaveConfig.
        /// </summary>
        private const uint LoginV2ConfigId = 2;

        /// <summary>
        /// Replaces the cached file. The old container is deleted and a new one is created, sized
        /// by configString.Length. The UTF-8 bytes are then written with the version tag if
        /// creation succeeded or the container already exists.
        /// </summary>
        private static void SaveConfig(string configString, uint version)
        {
            SaveLoadEncrypted saveLoad = new SaveLoadEncrypted(false);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(configString);
            SaveLoadResult result = saveLoad.Delete(ConfigFilename);
            result = saveLoad.Create(ConfigFilename, configString.Length);
            if ((result == SaveLoadResult.Ok) || (result == SaveLoadResult.ErrorContainerAlreadyExists))
            {
                result = saveLoad.Write(ConfigFilename, version, data);
            }
        }

        private static void LoadConfig(out string configString)
        {
            configString = null;
            // read last login version config, but might fail or config might have different version.
            SaveLoadEncrypted saveLoad = new SaveLoadEncrypted(false);
            byte[] data;
            uint version;
            // A read error, or any version other than 2 (for example data tagged 1), leaves
            // configString null, so Initialise behaves as if nothing was cached.
            SaveLoadResult result = saveLoad.Read(ConfigFilename, out data, out version);
            if ((result == SaveLoadResult.Ok) && (version == LoginV2ConfigId))
            {
                configString = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
            }
        }

        // function to remove local config in case we have data miss-match and need to re-sync
        public static void DeleteLocalConfig()
        {
            // Removes both the LftUID entry and the cached config, so the next AutoLogin has no
            // cached config to load or hash.
            SaveLoadEncrypted saveLoad = new SaveLoadEncrypted(false);
            saveLoad.Delete("LftUID"); // Current version
            saveLoad.Delete(ConfigFilename);
        }
    }
}
