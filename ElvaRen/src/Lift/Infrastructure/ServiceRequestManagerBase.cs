/*
 * Queues service requests and sends them one at a time on a background thread, spacing sends by a
 * throttle interval. A second store holds delayed batches keyed by the hash of their URI string;
 * the worker flushes a batch when it reports it needs sending and sleeps no longer than the
 * nearest batch deadline. Producers add requests under a lock on the queue and pulse it to wake
 * the worker. A failed request may trigger an access-token refresh, which leaves it queued for
 * another try, or a server-time resync.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lift.Infrastructure
{
    public abstract class ServiceRequestManagerBase
    {
        /// <summary>
        /// Shared between producer threads and the worker thread; every change is made under a lock
        /// on this list, which is also the monitor the worker waits on.
        /// </summary>
        protected List<ServiceRequest> Requests { get; set; }
        /// <summary>
        /// Keyed by the string hash of each batch's URI, so adding a second batch for the same URI
        /// string replaces the first.
        /// </summary>
        public Dictionary<int, ServiceRequestBatch> DelayedRequests { get; protected set; }

		protected const float DefaultThrottle = 0.1f;                       //	Min time (in seconds) between requests
		protected const float DefaultBatchTimeout = 15f;

		public TimeSpan Throttle { get; set; }
		public TimeSpan BatchTimeout { get; set; }
		protected DateTime LastRequestTime { get; set; }

		protected int TokenRefreshFailureCount = 0;


        public ServiceRequestManagerBase()
        {
            Requests = new List<ServiceRequest>();
			Throttle = TimeSpan.FromSeconds(DefaultThrottle);
            LastRequestTime = DateTime.MinValue;
			DelayedRequests = new Dictionary<int, ServiceRequestBatch>();
			BatchTimeout = TimeSpan.FromSeconds(DefaultBatchTimeout);
        }

        public void AddRequest(ServiceRequest request)
        {
            lock(Requests)
            {
                Requests.Add(request);
                
                // Pulse needs the lock held; it wakes the worker if it is blocked in Monitor.Wait
                // on an empty queue.
                System.Threading.Monitor.Pulse(Requests);
            }
        }

        public void AddFront(ServiceRequest request)
        {
            lock(Requests)
            {
                // Index 0 is the next request the worker reads, so this one goes ahead of
                // everything already queued.
                Requests.Insert(0, request);
                
                System.Threading.Monitor.Pulse(Requests);
            }
        }

		/// <summary>
		/// The request is removed only after Complete returns, so it stays at the head of the queue
		/// while its callbacks run.
		/// </summary>
		protected void CompleteRequest(ServiceRequest request, ref bool logError)
		{
			request.Complete(ref logError);
			lock(Requests)
			{
				Requests.Remove(request);
			}
		}

        public bool QueueEmpty()
        {
            // Reads the count without taking the lock, so the answer can be out of date when the
            // caller uses it.
            return Requests.Count == 0;
        }

		public ServiceRequestBatch GetBatch(Uri uri)
		{
			int hash = uri.ToString().GetHashCode();

			ServiceRequestBatch batch;
			lock(DelayedRequests)
			{
				DelayedRequests.TryGetValue(hash, out batch);
			}
			return batch;
		}
        
        public void AddBatch(ServiceRequestBatch srBatch)
        {
			lock(DelayedRequests)
			{
				int hash = srBatch.Uri.ToString().GetHashCode();
				DelayedRequests[hash] = srBatch;
			}
        }

        public void RemoveBatch(Uri uri)
        {
			lock(DelayedRequests)
			{
				int hash = uri.ToString().GetHashCode();
				DelayedRequests.Remove(hash);
			}
        }
        
		/// <summary>
		/// Returns how long the worker may sleep before a batch falls due, never more than
		/// BatchTimeout. For example, with a 15 s timeout and batches ending in 4 s and 9 s, it
		/// returns 4 s.
		/// </summary>
		protected TimeSpan CheckBatchTimeout()
		{
			TimeSpan minTime = BatchTimeout;

			List<Uri> batchedForSend = new List<Uri>();
			
			//  Lock it so we can safely remove values
			lock (DelayedRequests)
			{
				foreach (var kvp in DelayedRequests)
				{
					if (kvp.Value.NeedsSending)
					{
						//  Force it to send all the events it contains
                        kvp.Value.Send();
						//  We can't remove from our dictionary here since we're iterating over it...
						batchedForSend.Add(kvp.Value.Uri);
					}
					else
					{
					    TimeSpan timeToEnd = kvp.Value.TimeToEnd - ServerTime.UtcNow;
						if (timeToEnd < minTime)
							minTime = timeToEnd;
					}
				}

				foreach (Uri uri in batchedForSend)
                {
                    // RemoveBatch takes the same lock again; this works because Monitor locks are
                    // re-entrant for the owning thread.
                    RemoveBatch(uri);
                }
            }
			return minTime;
		}
		
		public void ForceAllBatches()
		{
			lock(DelayedRequests)
			{
                foreach (var kvp in DelayedRequests)
                {
                    //  Force it to send all the events it contains
                    kvp.Value.Send();
                }

				// Every batch has already been sent, so the whole dictionary is emptied at once.
				DelayedRequests.Clear();
			}
		}

        /// <summary>
        /// Incremented by the worker for each send, so a retried request counts again each time it
        /// goes out.
        /// </summary>
        public int RequestCount { get; protected set; }
    }

    public class ServiceRequestManager : ServiceRequestManagerBase
    {
        System.Threading.Thread ServiceThread = null;

        public ServiceRequestManager() : base()
        {
            // The base constructor has already created the queue and the batch store before this
            // thread starts reading them.
            ServiceThread = new System.Threading.Thread(Process);
            // A background thread does not keep the process alive when other threads end.
            ServiceThread.IsBackground = true;
            ServiceThread.Start();
        }

        public void UpdateSettings(KeyValueStorage config)
        {
            float cfgThrottle;
            // Falls back to the default when the key is missing, so each setting can be given on
            // its own.
            config.Value("SRThrottle", out cfgThrottle, DefaultThrottle);
			Throttle = TimeSpan.FromSeconds(cfgThrottle);

			float cfgTimeout;
			config.Value("SRBatchTimeout", out cfgTimeout, DefaultBatchTimeout);
			BatchTimeout = TimeSpan.FromSeconds(cfgTimeout);
        }

		//  Send any pending comms out
        private void Process()
        {
            bool done = true;
            ServiceRequest next = null;
            // Nothing sets done to false, so the loop runs for the life of the thread.
            while (done)
            {
                next = null;

                //  If we still need to wait
				if (ServerTime.UtcNow - LastRequestTime < Throttle)
				{
					TimeSpan waitFor = Throttle - (ServerTime.UtcNow - LastRequestTime);
					float left = (float)waitFor.TotalMilliseconds;
					if( left > 0 )
					{
						// If LastRequestTime is later than the current server time, waitFor
						// exceeds Throttle and the sleep is skipped. Otherwise, with a 100 ms
						// throttle and a send 30 ms ago, the thread sleeps 70 ms.
						if( left < Throttle.TotalMilliseconds)
						{
							System.Threading.Thread.Sleep( (int)left );
						}
					}
				}

                //  Check to see if it still might be in the queue - queue up any pending batches that have timed out
				TimeSpan timeToWait = CheckBatchTimeout();

				lock(Requests)
                {
					//  Wait for a signal that a request has been addded or our batch times out...
                    if (Requests.Count == 0)
                    {
						// Wait releases the lock while blocked. It returns on a Pulse from
						// AddRequest or AddFront, or after timeToWait, so due batches are checked
						// again.
						System.Threading.Monitor.Wait(Requests, (int)timeToWait.TotalMilliseconds );
                    }

                    if( Requests.Count > 0 )
                        next = Requests[0];
	       		}

                if (next != null)
                {
                    RequestCount++;

                    //  We lock the request to ensure the thread isn't removed early
                    lock (next)
                    {
                        next.Send();
                        
                        LastRequestTime = ServerTime.UtcNow;        //  Mark when we did this, so we don't do anything until the specified throttle period...
                    
                        //  Wait for the request to end - pause the thread until we can process it again
                        if (next.InternalStatus == ServiceRequest.RequestStatus.InProgress)
                        {
                            bool waitDone = false;
                            while (!waitDone)
                            {
                                // Monitor.Wait with no timeout returns true once it gets the lock
                                // back, so this ends after the first pulse on the request object.
                                waitDone = System.Threading.Monitor.Wait(next);
                            }
                        }
                    }

                    bool doComplete = true;
                    bool logError = true;
                    switch (next.InternalStatus)
                    {
                        case ServiceRequest.RequestStatus.Failed:
                            //  Check error codes...
                            if (next.StatusCode == System.Net.HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(next.StatusDescrition) )
                            {
                                // The request is not completed and stays at the head of the queue.
                                // The next pass sends it again once the throttle has elapsed,
                                // while the refresh request goes out separately.
                                if (next.StatusDescrition == "Expired - access" && (next.GlobalErrorHandling & ErrorHandling.ExpiredAccess)== ErrorHandling.ExpiredAccess )
                                {
                                    //  Request a new token first, then try this one over again
                                    ServiceRequest request = new ServiceRequest();

									Uri refreshUri = new Uri(next.VersionData.BaseUrl + "/2.0/refresh");

									string payload = string.Format("{{\"refreshToken\":\"{0}\",\"factoryToken\":\"{1}\",\"factorySecret\":\"{2}\",\"newVersion\":\"{3}\"}}",
                                        new object[] { next.UserProfile.RefreshToken, next.VersionData.Token, next.VersionData.TokenSecret, next.VersionData.ClientVersion } );
                                    request.CompletedCallback += OnTokenRefresh;
                                    //  Send it async...
                                    request.HttpPost2(refreshUri, payload, next.VersionData, next.UserProfile, true, null);

                                    doComplete = false;
                                    logError = false;
                                    
                                }
                                else if (next.StatusDescrition == "Clock skew detected" && (next.GlobalErrorHandling & ErrorHandling.ClockSkew) == ErrorHandling.ClockSkew )
                                {
                                    //  Sync our service time to what it says...
                                    try
                                    {
                                        // Any parse failure, or a missing ServerTime key, is
                                        // caught. In that case logError stays true and the request
                                        // still completes.
                                        Dictionary<string, object> result = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(next.ResponseData);
                                        string dateTime = result[ "ServerTime" ] as string;
                                        ServerTime.SyncTo( dateTime, true );

                                        logError = false;
                                    }
                                    catch(Exception) {}
                                }
                            }
                            break;
                        case ServiceRequest.RequestStatus.Success:
                            logError = false;
                            break;
                        default:
                            break;
                    }

                    if (doComplete)
                    {
                        CompleteRequest(next, ref logError);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs as the refresh request's completion callback and updates the profile shared with
        /// the retried request.
        /// </summary>
        private void OnTokenRefresh(ServiceRequest request, ref bool logError)
        {
            if (request.InternalStatus == ServiceRequest.RequestStatus.Success)
            {
                //  Grab old data - update new data

                //  {"accessToken":"accesstoken","accessSecret":"accesssecret","newTokenNeeded":false,"refreshToken":"refreshtoken"}'
                UserProfile profile = request.UserProfile;
                // Reads the accessToken, accessSecret and refreshToken fields of the JSON reply
                // into the profile. It also stamps the profile with the client version that
                // requested them.
                Dictionary<string, object> result = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(request.ResponseData);
                profile.AccessToken = result["accessToken"] as string;
                profile.AccessSecret = result["accessSecret"] as string;
                profile.RefreshToken = result["refreshToken"] as string;
                profile.AccessTokenVersion = request.VersionData.ClientVersion;

                profile.Store(null);

                TokenRefreshFailureCount = 0;
            }
            else
            {
                TokenRefreshFailureCount++;
            }
        }
    }
}
