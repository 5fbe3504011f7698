/*
 * Sends HTTP requests for a shared request manager: a GET health check, signed JSON POSTs (direct
 * or gathered into per-address batches), and a flush that only reports success. A public entry
 * method stores the target and sets SendFn to the matching private routine, then hands the object
 * to SRManager. Send invokes that routine, which starts an asynchronous chain (upload body, get
 * response, read the body in 1024-byte chunks into RequestData). The end states write
 * InternalStatus and call PulseLock; Complete later copies InternalStatus into Status and raises
 * the per-request and static callbacks. Reset clears the per-request state for reuse, and the
 * static mock list can answer a POST without touching the network.
 */
#region

using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using Microsoft.Lift.Services;
using Microsoft.Lift.Services.Security;
using JsonFx.Json;
using InfrastructureWorkAround;

#endregion

namespace Lift.Infrastructure
{
	/// <summary>
	/// Class encapulates a Http POST request of Json
	/// </summary>
	public class ServiceRequest
	{
		/// <summary>
		/// The callbacks write these values to InternalStatus; Status only receives them when
		/// Complete copies them across, so Running stays true until Complete runs.
		/// </summary>
		public enum RequestStatus
		{
			/// <summary>
			/// Nothing done with this request yet
			/// </summary>
			Invalid,

			/// <summary>
			/// Request is inprogress
			/// </summary>
			InProgress,

			/// <summary>
			/// The Request succeeded
			/// </summary>
			Success,

			/// <summary>
			/// The request failed, check or Statues and ErrorMsg members for more info
			/// </summary>
			Failed,

			/// <summary>
			/// The request should be retried
			/// </summary>
			ShouldRetry,

			/// <summary>
			/// Time out happened, The request failed
			/// </summary>
			Timeout,

			/// <summary>
			/// Retring is inprogress
			/// </summary>
			Retrying
		}

		/// <summary>
		/// Callback for when the http request completes 
		/// </summary>
        public delegate void ServiceRequestComplete(ServiceRequest request, ref bool logError);

		/// <summary>
		/// Occurs when the ServiceRequest completes
		/// </summary>
		public event ServiceRequestComplete CompletedCallback;
		/// <summary>
		/// Static, so it is raised for every request after that request's own CompletedCallback,
		/// and Reset does not clear it.
		/// </summary>
		public static event ServiceRequestComplete OnComplete;

        /// <summary>
        /// Signature of the private routines that Send runs: HttpCheck, HttpPost2 or FlushInternal.
        /// </summary>
        private delegate void SendFunction();
		/// <summary>
		/// Used as a single slot: the entry methods assign it with '=', replacing any earlier
		/// handler. Send before an entry method, or after Reset, invokes null and throws
		/// NullReferenceException.
		/// </summary>
		private event SendFunction SendFn;

		/// <summary>
		/// Bytes requested per BeginRead on the response stream.
		/// </summary>
		private const int BufferSize = 1024;
		/// <summary>
		/// Despite its name, this holds the response text (or a mock's payload), which ResponseData
		/// returns.
		/// </summary>
		private StringBuilder RequestData = new StringBuilder();

		private byte[] Buffer = new byte[BufferSize];
		private Decoder ResponseDecoder = Encoding.UTF8.GetDecoder();
		/// <summary>
		/// Sized to the most chars that 1024 bytes can decode to, counting bytes the decoder held
		/// back from the previous read, so one GetChars call always fits.
		/// </summary>
		private char[] CharBuffer = new char[Encoding.UTF8.GetMaxCharCount(BufferSize)];
		/// <summary>
		/// Set when EndGetResponse succeeds; ReadCallback reports Success only when this is
		/// non-null.
		/// </summary>
		private HttpWebResponse Response;
		/// <summary>
		/// Holds the response carried by a WebException, so its body can still be read and its
		/// status code reported as a failure.
		/// </summary>
		private HttpWebResponse ExceptionResponse;
		private Stream ResponseStream;
		private SignatureInfo Signature;
		private String Token;
		/// <summary>
		/// When Token is non-empty, Token and TokenSecret replace the profile's credentials for
		/// signing.
		/// </summary>
		private String TokenSecret;
		/// <summary>
		/// UTF-8 bytes of Payload: they are put into the signature and written to the upload
		/// stream.
		/// </summary>
		private Byte[] Body;
		/// <summary>
		/// When true at the moment HttpPost2 runs, the post fails at once with 401 "Expired -
		/// access" and the flag is cleared. Reset and the missing-credentials path also clear it.
		/// </summary>
		public Boolean FlagRefresh;

		/// <summary>
		/// Defaults to ErrorHandling.All; Reset leaves it unchanged.
		/// </summary>
		public ErrorHandling GlobalErrorHandling;

		/// <summary>
		/// Static reference to the ServiceRequestManager 
		/// This is used to provide http requets with their own threads.
		/// </summary>
		public static ServiceRequestManager SRManager { get; set; }

		/// <summary>
		/// Ctor for Http Request class
		/// </summary>
		public ServiceRequest() {
			// Status and InternalStatus start as the enum's zero value, Invalid.
			GlobalErrorHandling = ErrorHandling.All;
		}

		/// <summary>
		/// Gets the Current Status of the request
		/// </summary>
		public RequestStatus Status { get; private set; }
		/// <summary>
		/// True until Complete has published a final status (Success, Failed or Timeout).
		/// </summary>
		public bool Running { get { return Status != RequestStatus.Success && Status != RequestStatus.Failed && Status != RequestStatus.Timeout; } }
		/// <summary>
		/// Written from the asynchronous callbacks while the request runs; only Complete publishes
		/// it to Status.
		/// </summary>
		public RequestStatus InternalStatus { get; private set; }

		/// <summary>
		/// If the Request completes the the StatusDescrition provides a description of
		/// the status.
		/// </summary>
		public String StatusDescrition { get; private set; }
		/// <summary>
		/// Gets data from http response.
		/// </summary>
		public String ResponseData {
            // Builds a new string on each call, so reading it while ReadCallback is still
            // appending returns partial text.
            get {return RequestData.ToString(); }
		}
		/// <summary>
		/// If the Request completes the the StatusCode provides gets the 
		/// HTTP Status code.
		/// </summary>
        public HttpStatusCode StatusCode { get; private set; }

		/// <summary>
		/// Accessor for the underlying System.Net.HttpWebRequest request object 
		/// </summary>
        public HttpWebRequest Request { get; private set; }

        /// <summary>
        /// Gets error or processing message.
        /// </summary>
        public String ErrorMsg { get; private set; }
        /// <summary>
        /// Gets payload
        /// </summary>

       public String Payload { get; private set; }

		/// <summary>
		/// These three are set by the entry methods and cleared by Reset.
		/// </summary>
		public VersionDataBase VersionData { get; private set; }
        public Uri Uri { get; private set; }
		public UserProfile UserProfile { get; private set; }

		/// <summary>
		/// Does a simple HttpGet on the url
		/// </summary>
		/// <param name="url">address</param>
		public void HttpCheck( String url )
		{
			Uri = new Uri( url + @"/1.0/Test" );
			Payload = null;
			VersionData = null;
			SendFn = HttpCheck;
			// Only queued here; no network traffic starts until Send runs the stored routine.
			SRManager.AddRequest( this );
		}

		private void HttpCheck()
		{
            // Clears text left by an earlier use of this instance.
            RequestData.Remove( 0, RequestData.Length );
			Request = (HttpWebRequest)WebRequest.Create(Uri.OriginalString);
			Request.Method = "GET";
			InternalStatus = RequestStatus.InProgress;
			// There is no body to upload, so this goes straight to RespCallback; passing this as
			// state lets the static callback find the instance.
			Request.BeginGetResponse( new AsyncCallback( RespCallback ), this );
		}

		public void Send()
		{
			SendFn();
		}

        /// <summary>
        /// logError is passed by reference to both handlers in turn, so a change made by
        /// CompletedCallback is seen by OnComplete, and the caller sees the final value.
        /// </summary>
        public void Complete(ref bool logError)
		{
			// Copied first so handlers see the final status and Running is already false when it
			// is Success, Failed or Timeout.
			Status = InternalStatus;

			if ( CompletedCallback != null )
			{
                CompletedCallback(this, ref logError);
			}

            if (OnComplete != null)
            {
                OnComplete(this, ref logError);
            }
		}

		/// <summary>
		/// Wakes one thread, if any, that is waiting in Monitor.Wait on this instance. Pulse must
		/// be called while holding the object's lock, hence the lock around it.
		/// </summary>
		private void PulseLock()
		{
			lock ( this )
			{
				System.Threading.Monitor.Pulse( this );
			}
		}

		/// <summary>
		/// Returns the request to Invalid with StatusCode BadRequest and drops per-request data and
		/// the instance callback. Uri, Body, StatusDescrition, GlobalErrorHandling and the static
		/// OnComplete keep their values.
		/// </summary>
		public void Reset()
		{
			Status = RequestStatus.Invalid;
			InternalStatus = RequestStatus.Invalid;
			StatusCode = HttpStatusCode.BadRequest;

			Request = null;
			Response = null;
			ExceptionResponse = null;
			ResponseStream = null;
			if ( RequestData.Length > 0 )
			{
				RequestData.Remove( 0, RequestData.Length );
			}
			ErrorMsg = null;
			Payload = null;
			VersionData = null;
			SendFn = null;
			Signature = null;
			Token = null;
			TokenSecret = null;
			UserProfile = null;
			CompletedCallback = null;
			FlagRefresh = false;
		}

		// commit any currently held writes
		public void Flush() {
            // FlushInternal does no network work, so the address set next is never contacted.
            SendFn = FlushInternal;
			Uri = new Uri("http://Flush");
            // Pending batches are pushed out before this flush request is added to the queue.
            SRManager.ForceAllBatches();
            SRManager.AddRequest(this);
		}

		/// <summary>
		/// Reports an immediate 200 success with the description "Flush - Complete" and wakes any
		/// waiter.
		/// </summary>
		private void FlushInternal() {
            StatusCode = HttpStatusCode.OK;
            StatusDescrition = "Flush - Complete";

            InternalStatus = RequestStatus.Success;
			PulseLock();
		}

		/// <summary>
		/// Add the latest payload to the current batch
		/// </summary>
		/// <param name="payload">the payload to add to the batch</param>
		/// <param name="userProfile">The profile associated with the user.</param>
		public void HttpPost2(Uri uri, string payload, VersionDataBase versionData, UserProfile userProfile, ServiceRequestOptions options)
		{
            // options is dereferenced here, so this overload needs a non-null options object. In
            // the batched path this instance is never queued and gets no SendFn; the batch posts
            // through a fresh ServiceRequest of its own.
            if (options.Batched)
            {
                // Lookup, creation, removal and sending of the batch for this uri all happen under
                // one lock, so threads locking the same object cannot interleave them.
                lock (SRManager.DelayedRequests)
                {
                    // retrieve the batch for the Uri
                    ServiceRequestBatch batch = SRManager.GetBatch(uri);

                    // else make one
                    if (batch == null)
                    {
                        // The batch keeps the versionData and userProfile of the payload that
                        // created it and posts with those, whatever later payloads pass in.
                        batch = new ServiceRequestBatch(uri, versionData, userProfile, options.BatchMaxSize, options.BatchMaxTime, options.BatchPayloadFinialiser);
                        SRManager.AddBatch(batch);
                    }

                    // then append the latest payload; 
                    if (!batch.AddPayload(payload))
                    {
                        // else batch is full so remove it, send it
                        SRManager.RemoveBatch(uri);
                        batch.Send();

                        // and then make a new batch and add this wite to it
                        batch = new ServiceRequestBatch(uri, versionData, userProfile, options.BatchMaxSize, options.BatchMaxTime, options.BatchPayloadFinialiser);
                        SRManager.AddBatch(batch);
                        // A new batch is empty and accepts any payload, even one larger than the
                        // limit, so the result needs no check.
                        batch.AddPayload(payload);
                    }

                    // Sends at once, including the payload just added, instead of waiting for size
                    // or time limits.
                    if (options.ForceBatchNow)
                    {
                        // then remove the batch as it is fully completed now; send it on its way
                        SRManager.RemoveBatch(uri);
                        batch.Send();
                    }
                }
            }
            else
            {
                // Unbatched posts use the profile's credentials and join the back of the queue.
                HttpPost2(uri, payload, versionData, userProfile, null, null, false, options);
            }
		}

        /// <summary>
        /// Post a JSON document to an endpoint
        /// </summary>
        /// <param name="uri">The endpoint to post to</param>
        /// <param name="payload">The JSON document to post</param>
        /// <param name="versionData">Version information</param>
        /// <param name="userProfile">Profile of the person doing the request</param>
        /// <param name="addToHead">Flag indicating that this request should be processed early</param>
        public void HttpPost2(Uri uri, String payload, VersionDataBase versionData, UserProfile userProfile, bool addToHead = false, ServiceRequestOptions options = null)
        {
            // Null token and secret make HttpPost2() sign with the user profile's credentials.
            HttpPost2(uri, payload, versionData, userProfile, null, null, addToHead, options);
        }

        /// <summary>
        /// Post a JSON document to a private endpoint with optional overidden credentials
        /// </summary>
        /// <param name="uri">The URL to post to</param>
        /// <param name="payload">The JSON document to post</param>
        /// <param name="versionData">Version information</param>
        /// <param name="userProfile">Profile of the person doing the request</param>
        /// <param name="token">The token to use for this request instead of the User Profile's credentials</param>
        /// <param name="secret">The secret to use for this request instead of the User Profile's credentials</param>
        /// <param name="addToHead">Flag indicating that this request should be processed early</param>
        public void HttpPost2(Uri uri, String payload, VersionDataBase versionData, UserProfile userProfile, String token, String secret, bool addToHead = false, ServiceRequestOptions options = null)
		{
			// Starts at BadRequest until a response, mock or failure path sets the real code.
			StatusCode = HttpStatusCode.BadRequest;
			Payload = payload;
			Uri = uri;
			SendFn = HttpPost2;
			VersionData = versionData;
			UserProfile = userProfile;
			Token = token;
			TokenSecret = secret;
			// addToHead puts the request at the front of the manager's queue instead of the back.
			if ( addToHead )
			{
				SRManager.AddFront( this );
			}
			else
			{
				SRManager.AddRequest( this );
			}
		}

		/// <summary>
		/// Runs when Send is called after a post was queued: it picks credentials, signs the body,
		/// then lets a mock, an expiry flag or the real network call decide the outcome.
		/// </summary>
		private void HttpPost2()
		{
            String userSecret;
            String name;
			// Example: Token null or "" uses UserProfile.AccessToken and AccessSecret; any other
			// Token uses Token and TokenSecret as given.
			if ( String.IsNullOrEmpty( Token ) )
			{
                userSecret = UserProfile.AccessSecret;
                name = UserProfile.AccessToken;
			}
			else
			{
                userSecret = TokenSecret;
                name = Token;
			}

            // Missing credentials fail with 401 without a network call; FlagRefresh is cleared so
            // a later post does not also report expiry.
            if (String.IsNullOrEmpty(userSecret) || String.IsNullOrEmpty(name))
            {
                FlagRefresh = false;
                StatusCode = HttpStatusCode.Unauthorized;
                InternalStatus = RequestStatus.Failed;
                PulseLock();
                return;
            }

            // A null Payload makes GetBytes throw ArgumentNullException out of Send.
            Body = Encoding.UTF8.GetBytes(Payload);
			
			// The signed fields include the lowercased path, so "/Api/Save" is signed as
			// "/api/save", plus the exact body bytes and a fresh 256-bit nonce per call.
			Signature = new SignatureInfo
			            	{
								Token = name,
			            		Timestamp = ServerTime.UtcNow.ToUniversalTime(),
			            		Nonce = SecretGenerator.Generate256BitBase64(),
			            		HttpMethod = HttpMethodType.POST.ToString(),
			            		HttpPath = Uri.AbsolutePath.ToLower(),
			            		HttpBody = Body,
			            		SignatureVersion = "1",
			            		DeviceId = UserProfile.DeviceName,
			            		GameVersion = VersionData.ClientVersion,
			            		AppID = VersionData.AppName
			            	};

            // Cleared before the mock check, because a mock appends its payload here.
            RequestData.Remove(0, RequestData.Length);

            // Mocked call?
            if (MockResponse())
            {
                // for when it always mocks
                PulseLock();
                // The mock is checked before FlagRefresh, so a matching mock is consumed even when
                // FlagRefresh is set, and the flag stays set.
                return;
            }

            if (FlagRefresh)
            {
                FlagRefresh = false;
                StatusCode = HttpStatusCode.Unauthorized;
                StatusDescrition = "Expired - access";
                InternalStatus = RequestStatus.Failed;
                PulseLock();
                return;
            }

			Request = (HttpWebRequest)WebRequest.Create(Uri.OriginalString);
			Request.Method = "POST";

			// The secret is used only here, to produce the Authorization value; the signature
			// object itself holds the token, not the secret.
			CompilerIssues.AddHeader(Request, "Authorization", Signature.ToSignatureHeader(userSecret));
			Request.ContentType = "application/json";
			// Set before the send starts, so it can't overwrite the end status a fast answer's callbacks set.
			InternalStatus = RequestStatus.InProgress;
			Request.BeginGetRequestStream( RequestCallback2, this );
		}

		/// <summary>
		/// Upload step of a POST: it writes Body to the request stream, then chains to
		/// RespCallback. Any failure sets Failed with the exception text and wakes the waiter.
		/// </summary>
		private static void RequestCallback2( IAsyncResult asyncResult )
		{
			ServiceRequest req = asyncResult.AsyncState as ServiceRequest;
			try
			{
				HttpWebRequest request = req.Request;
				using ( StreamWriter writer = new StreamWriter( request.EndGetRequestStream( asyncResult ) ) )
				{
					// Write the json data to the upload stream
					writer.Write( Encoding.UTF8.GetString( req.Body, 0, req.Body.Length ) );
					writer.Flush();
					writer.Close();
				}

				request.BeginGetResponse( RespCallback, req );
			}
			catch ( WebException wex )
			{
				// Only a ProtocolError carries an HTTP response whose code and description can be
				// reported.
				if ( wex.Status == WebExceptionStatus.ProtocolError )
				{
                    var resp = (HttpWebResponse)wex.Response;
					req.StatusCode = resp.StatusCode;
					req.StatusDescrition = resp.StatusDescription;
				}
				else {
					// Failures without a response, such as name resolution or connection errors,
					// use BadRequest as a generic code.
					req.StatusCode = HttpStatusCode.BadRequest;
				}

				req.InternalStatus = RequestStatus.Failed;
				req.ErrorMsg = wex.Message;
				req.PulseLock();
			}
			catch ( Exception ex )
			{
				req.StatusCode = HttpStatusCode.BadRequest;
				req.InternalStatus = RequestStatus.Failed;
				req.ErrorMsg = ex.Message;
				req.PulseLock();
			}
		}

		/// <summary>
		/// Response step for both HttpCheck and POST: it clears ExceptionResponse and the decoder
		/// left from earlier reads, then starts reading either the normal body or the body of an
		/// error response.
		/// </summary>
		private static void RespCallback( IAsyncResult asyncResult )
		{
			ServiceRequest sr = asyncResult.AsyncState as ServiceRequest;
            sr.ExceptionResponse = null;
            sr.ResponseDecoder.Reset();
			try
			{
				HttpWebRequest request = sr.Request;
				// EndGetResponse throws WebException for non-success status codes, so a 404 or 500
				// reaches the catch block with wex.Response set.
				sr.Response = (HttpWebResponse)request.EndGetResponse( asyncResult );
				sr.ResponseStream = sr.Response.GetResponseStream();
				sr.ResponseStream.BeginRead( sr.Buffer, 0, BufferSize, ReadCallback, sr );
			}
			catch ( WebException wex )
			{
				if ( wex.Status == WebExceptionStatus.RequestCanceled )
				{
					// A canceled request is reported as Timeout rather than Failed.
					sr.InternalStatus = RequestStatus.Timeout;
				}
				else if ( wex.Response != null )
				{
                    // Keeping the error response makes the code after the catch read its body.
                    // When the read ends, ReadCallback finds Response null and reports Failed with
                    // this code, with the server's error text in ResponseData.
                    sr.ExceptionResponse = (HttpWebResponse)wex.Response;
                    sr.StatusCode = ((HttpWebResponse)wex.Response).StatusCode;
                    sr.StatusDescrition = ((HttpWebResponse)wex.Response).StatusDescription;
					sr.ResponseStream = wex.Response.GetResponseStream();
				}
				else
				{
					if ( wex.Status == WebExceptionStatus.ProtocolError )
					{
						sr.StatusCode = ((HttpWebResponse)wex.Response).StatusCode;
						sr.StatusDescrition = ((HttpWebResponse)wex.Response).StatusDescription;
					}
					else
					{
						sr.StatusCode = HttpStatusCode.BadRequest;
					}
					sr.InternalStatus = RequestStatus.Failed;
					sr.PulseLock();
				}

				// ErrorMsg takes the exception text unless the status is Retrying.
				if ( sr.InternalStatus != RequestStatus.Retrying ) 
				{
                    if (sr.ExceptionResponse == null)
                    {
                        sr.ErrorMsg = wex.Message;
                    }
                    else
                    {
                        sr.ErrorMsg = wex.Message;
                    }
				}
			}
			catch ( Exception ex ) {
				sr.StatusCode = HttpStatusCode.BadRequest;
				sr.InternalStatus = RequestStatus.Failed;
				sr.ErrorMsg = ex.Message;
				sr.PulseLock();
			}
			// Read the Error message and get it's stream 
            if (sr.ExceptionResponse != null)
            {

                // Capture the Error
                sr.ResponseStream.BeginRead(sr.Buffer, 0, BufferSize, ReadCallback, sr);
            }
					
		}

		/// <summary>
		/// Each call consumes one chunk and starts the next read, so the body is read as a chain of
		/// callbacks. The zero-byte read marks the end: the decoder is flushed and the outcome is
		/// fixed.
		/// </summary>
		private static void ReadCallback( IAsyncResult asyncResult )
		{
			ServiceRequest req = asyncResult.AsyncState as ServiceRequest;
			try
			{
				Stream stream = req.ResponseStream;
				// EndRead returns 0 only at the end of the stream.
				int numBytes = stream.EndRead( asyncResult );

				// Each chunk is decoded through a decoder that keeps partial characters between
				// reads, and the next read reuses the same Buffer.
				if ( numBytes > 0 )
				{
					int numChars = req.ResponseDecoder.GetChars( req.Buffer, 0, numBytes, req.CharBuffer, 0, false );
					req.RequestData.Append( req.CharBuffer, 0, numChars );
					stream.BeginRead( req.Buffer, 0, BufferSize, ReadCallback, req );
				}
				else
				{
					stream.Close();
					// Flushing with no new bytes emits any bytes still held; an incomplete
					// trailing sequence comes out as the replacement character under
					// Encoding.UTF8's default fallback.
					int tailChars = req.ResponseDecoder.GetChars( req.Buffer, 0, 0, req.CharBuffer, 0, true );
					req.RequestData.Append( req.CharBuffer, 0, tailChars );
                    
					// Response is non-null only after EndGetResponse succeeded, which means a
					// success status, so this branch marks Success.
					if ( req.Response != null )
					{
                        req.StatusCode = req.Response.StatusCode;
                        req.InternalStatus = RequestStatus.Success;
					}
                    else {
                        // An error response that was read to the end becomes Failed with its own
                        // status code and description.
                        if (req.ExceptionResponse != null)
                        {
                            req.StatusCode = req.ExceptionResponse.StatusCode;
                            req.StatusDescrition = req.ExceptionResponse.StatusDescription;
                        }
                        else
                        {
                            req.StatusCode = HttpStatusCode.BadRequest;
                        }
                        req.InternalStatus = RequestStatus.Failed;	
                    }
					req.PulseLock();
				}
			}
			catch ( WebException wex )
			{
				// RequestCanceled will mean Unread data is 
				// available for this request.  
				// there is also a inappropriate re-use issue. 
				// RequestCanceled will mean the pervious request got canceled but it raced 
				// data into the bug
				if ( wex.Status == WebExceptionStatus.RequestCanceled || wex.Status == WebExceptionStatus.Timeout )
				{
					// Timeout = we have attemped to read some data and received 0 bytes
					req.InternalStatus = RequestStatus.Timeout;
				}
				else
				{
					// A ProtocolError carries an HTTP response whose code and description are
					// reported.
					if ( wex.Status == WebExceptionStatus.ProtocolError )
					{
						req.StatusCode = ((HttpWebResponse)wex.Response).StatusCode;
						req.StatusDescrition = ((HttpWebResponse)wex.Response).StatusDescription;
					}
					else
					{
						req.StatusCode = HttpStatusCode.BadRequest;
					}
					req.InternalStatus = RequestStatus.Failed;
				}
				// Both Timeout and Failed keep the exception text in ErrorMsg.
				req.ErrorMsg = wex.Message;
				req.PulseLock();
			}
			catch ( Exception ex )
			{
				req.StatusCode = HttpStatusCode.BadRequest;
				req.InternalStatus = RequestStatus.Failed;
				req.ErrorMsg = ex.Message;
				req.PulseLock();
			}
		}

		/// <summary>
		/// Answers the POST from the next mock in the list when its ExpectedUrl equals the
		/// request's local path and MockCall is set. A mock that does not match leaves
		/// NextMockResponse unchanged, so it blocks the mocks after it until a matching call
		/// arrives.
		/// </summary>
		private Boolean MockResponse()
		{
			Boolean ret = false;
			if ( MockResponses != null && NextMockResponse < MockResponses.Length )
			{
				ServiceRequestMock mock = MockResponses[NextMockResponse];
				if ( mock.ExpectedUrl == Uri.LocalPath && mock.MockCall )
				{
					StatusCode = mock.StatusCode;
                    StatusDescrition = mock.StatusDescription;
					if (!string.IsNullOrEmpty(mock.Payload))
					{
                        RequestData.Append(mock.Payload);
					}
					// Every mocked call ends as Failed, whatever StatusCode the mock carries.
					InternalStatus = RequestStatus.Failed;
					Payload = "{\"Dummy\":\"--Mocked--\"}";
					// Example: StatusCode NotFound with description "Missing" gives "NotFound
					// Missing".
					ErrorMsg = String.Format( "{0} {1}", StatusCode, StatusDescrition );
					ret = true;
					NextMockResponse++;
				}
			}
			return ret;
		}


		/// <summary>
		/// Static, so every instance draws from the same list and index; nothing in this class
		/// rewinds NextMockResponse.
		/// </summary>
		public static ServiceRequestMock[] MockResponses;
		public static int NextMockResponse;

    /// <summary>
    /// Skips the public constructor's body, so GlobalErrorHandling keeps the enum's zero value
    /// instead of All; field initializers still run.
    /// </summary>
    protected internal ServiceRequest(System.UIntPtr dummy) { }

    /// <summary>
    /// Each bridge gets the object from the GC handle in instance and reads its arguments from args
    /// in 8-byte slots; those with nothing to return give -1.
    /// </summary>
    public static unsafe long BridgeAddCompletedCallback(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).CompletedCallback += (global::Lift.Infrastructure.ServiceRequest.ServiceRequestComplete)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeAddOnComplete(long instance, long* args)
    {
      // Static event, so instance is not used.
      global::Lift.Infrastructure.ServiceRequest.OnComplete += (global::Lift.Infrastructure.ServiceRequest.ServiceRequestComplete)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeAddSendFn(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SendFn += (global::Lift.Infrastructure.ServiceRequest.SendFunction)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeFlush(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Flush();
      return -1L;
    }

    public static unsafe long BridgeFlushInternal(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).FlushInternal();
      return -1L;
    }

    public static unsafe long GetErrorMsgHandle(long instance, long* args)
    {
      // Getters return a GC handle to the current value, not the value itself.
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ErrorMsg);
    }

    public static unsafe long GetInternalStatusHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).InternalStatus);
    }

    public static unsafe long GetPayloadHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Payload);
    }

    public static unsafe long GetRequestHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Request);
    }

    public static unsafe long GetResponseDataHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResponseData);
    }

    public static unsafe long GetSRManagerHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(global::Lift.Infrastructure.ServiceRequest.SRManager);
    }

    public static unsafe long GetStatusHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Status);
    }

    public static unsafe long GetStatusCodeHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).StatusCode);
    }

    public static unsafe long GetStatusDescritionHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).StatusDescrition);
    }

    public static unsafe long GetUriHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Uri);
    }

    public static unsafe long GetUserProfileHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UserProfile);
    }

    public static unsafe long GetVersionDataHandle(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).VersionData);
    }

    public static unsafe long BridgeHttpCheckUrl(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpCheck(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)args));
      return -1L;
    }

    public static unsafe long BridgeHttpCheckInternal(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpCheck();
      return -1L;
    }

    public static unsafe long BridgeHttpPost2(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpPost2((global::System.Uri)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)((long)(args) + 8)), (global::Lift.Infrastructure.VersionDataBase)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 16))), (global::Lift.Infrastructure.UserProfile)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 24))), (global::Lift.Infrastructure.ServiceRequestOptions)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 32))));
      return -1L;
    }

    public static unsafe long BridgeHttpPost2WithHead(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpPost2((global::System.Uri)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)((long)(args) + 8)), (global::Lift.Infrastructure.VersionDataBase)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 16))), (global::Lift.Infrastructure.UserProfile)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 24))), *(sbyte*)((long)(args) + 32) != 0, (global::Lift.Infrastructure.ServiceRequestOptions)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 40))));
      return -1L;
    }

    public static unsafe long BridgeHttpPost2WithToken(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpPost2((global::System.Uri)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)((long)(args) + 8)), (global::Lift.Infrastructure.VersionDataBase)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 16))), (global::Lift.Infrastructure.UserProfile)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 24))), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)((long)(args) + 32)), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)((long)(args) + 40)), *(sbyte*)((long)(args) + 48) != 0, (global::Lift.Infrastructure.ServiceRequestOptions)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((long)(args) + 56))));
      return -1L;
    }

    public static unsafe long BridgeHttpPost2Internal(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HttpPost2();
      return -1L;
    }

    public static unsafe long BridgeMockResponse(long instance, long* args)
    {
      return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).MockResponse());
    }

    public static unsafe long BridgePulseLock(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).PulseLock();
      return -1L;
    }

    public static unsafe long BridgeReadCallback(long instance, long* args)
    {
      // The callbacks are static, so only the IAsyncResult handle in args is used; its AsyncState
      // must be the ServiceRequest.
      global::Lift.Infrastructure.ServiceRequest.ReadCallback((System.IAsyncResult)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
      return -1L;
    }

    public static unsafe long BridgeRemoveCompletedCallback(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).CompletedCallback -= (global::Lift.Infrastructure.ServiceRequest.ServiceRequestComplete)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeRemoveOnComplete(long instance, long* args)
    {
      global::Lift.Infrastructure.ServiceRequest.OnComplete -= (global::Lift.Infrastructure.ServiceRequest.ServiceRequestComplete)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeRemoveSendFn(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SendFn -= (global::Lift.Infrastructure.ServiceRequest.SendFunction)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long BridgeRequestCallback(long instance, long* args)
    {
      global::Lift.Infrastructure.ServiceRequest.RequestCallback2((System.IAsyncResult)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
      return -1L;
    }

    public static unsafe long BridgeReset(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Reset();
      return -1L;
    }

    public static unsafe long BridgeRespCallback(long instance, long* args)
    {
      global::Lift.Infrastructure.ServiceRequest.RespCallback((System.IAsyncResult)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
      return -1L;
    }

    public static unsafe long BridgeSend(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Send();
      return -1L;
    }

    public static unsafe long SetErrorMsgFromString(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ErrorMsg = global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)args);
      return -1L;
    }

    public static unsafe long SetInternalStatusValue(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).InternalStatus = (global::Lift.Infrastructure.ServiceRequest.RequestStatus)(*(int*)args);
      return -1L;
    }

    public static unsafe long SetPayloadFromString(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Payload = global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)args);
      return -1L;
    }

    public static unsafe long SetRequestHandle(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Request = (global::System.Net.HttpWebRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long SetSRManagerHandle(long instance, long* args)
    {
      // Replaces the manager that every instance queues through.
      global::Lift.Infrastructure.ServiceRequest.SRManager = (global::Lift.Infrastructure.ServiceRequestManager)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long SetStatusValue(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Status = (global::Lift.Infrastructure.ServiceRequest.RequestStatus)(*(int*)args);
      return -1L;
    }

    public static unsafe long SetStatusCodeValue(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).StatusCode = (global::System.Net.HttpStatusCode)(*(int*)args);
      return -1L;
    }

    public static unsafe long SetStatusDescritionFromString(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).StatusDescrition = global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)args);
      return -1L;
    }

    public static unsafe long SetUriHandle(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Uri = (global::System.Uri)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long SetUserProfileHandle(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UserProfile = (global::Lift.Infrastructure.UserProfile)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }

    public static unsafe long SetVersionDataHandle(long instance, long* args)
    {
      ((global::Lift.Infrastructure.ServiceRequest)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).VersionData = (global::Lift.Infrastructure.VersionDataBase)(global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return -1L;
    }
	}
}
