using System;

namespace Lift.Infrastructure
{
	/// <summary>
	/// Collects payloads for one Uri into a JSON array until it is full, forced or out of time,
	/// then posts them as one request.
	/// </summary>
	public class ServiceRequestBatch
	{
		public delegate String FinalisePayload( string payload );
		public const int PayloadOverhead = 5; // json overhead - comma and [] brackets around payloads. % '['ch ']' ',' and two more for deimiters

		public Uri Uri;
		public VersionDataBase VersionData;
		public UserProfile UserProfile;
		public String Payload;
		public int CurrentSize;
		public int MaxSize;
		public DateTime TimeStarted;
		public DateTime TimeToEnd;
        public FinalisePayload PayloadFinialiser;

		public ServiceRequestBatch( Uri uri, VersionDataBase versionData, UserProfile profile, int maxSize, TimeSpan maxTime, FinalisePayload finalisePayload )
		{
			Uri = uri;
			VersionData = versionData;
			UserProfile = profile;
			Payload = String.Empty;
			CurrentSize = 0;
			MaxSize = maxSize;
			TimeStarted = ServerTime.UtcNow; // can't use Environment.TickCount is not available on WP7
			TimeToEnd = TimeStarted + maxTime;
			PayloadFinialiser = finalisePayload;
		}

		public Boolean NeedsSending {
			get {
				// Compared against ServerTime, the same clock used to set TimeStarted.
				return ServerTime.UtcNow >= TimeToEnd;
			}
		}

		public Boolean AddPayload( String payload )
		{
			// The size already held and the incoming payload are checked together. Example: with
			// MaxSize 100 and Payload.Length 50, a payload is accepted while its length is at
			// most 45, so the batch stays within 100. An empty batch takes any payload, so one
			// larger than MaxSize goes alone.
			Int32 newSize = Payload.Length + payload.Length + PayloadOverhead;
			if ( newSize > MaxSize && Payload.Length > 0 )
			{
                // return the current batch
				return false;
			}

            // add it to the current batch
            if ( Payload.Length == 0 )
            {
                Payload = payload;
            }
            else
            {
                Payload = Payload + "," + payload; 
            }
            return true;
		}

		/// <summary>
		/// Whatever was writing it to the batch is committed, we send it to the server and do
		/// whatever we have to do to be able to start a new batch (it should be cleared)
		/// </summary>
		public void Send()
		{
			// Call once: Payload is wrapped in place, so a second call would wrap it again.
			ServiceRequest request = new ServiceRequest();

			// wrap the payloads within an array
			Payload = "[" + Payload + "]";

            String finalisedPayload;
			if ( PayloadFinialiser == null )
			{
				finalisedPayload = Payload;
			}
            else
            {
                // The finaliser receives the complete bracketed array.
                finalisedPayload = PayloadFinialiser( Payload );
            }

			// Posted on a new ServiceRequest at the tail of the queue, using the batch profile's
			// credentials.
			request.HttpPost2( Uri, finalisedPayload, VersionData, UserProfile, false, null );
		}

		protected internal ServiceRequestBatch( System.UIntPtr dummy ) { }

		public static unsafe long BridgeAddPayload( long instance, long* args ) {
			return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle( ((global::Lift.Infrastructure.ServiceRequestBatch)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddPayload(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)args)) );
		}

		public static unsafe long GetNeedsSendingHandle( long instance, long* args ) {
			return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle( ((global::Lift.Infrastructure.ServiceRequestBatch)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).NeedsSending );
		}

		public static unsafe long BridgeSend( long instance, long* args ) {
			((global::Lift.Infrastructure.ServiceRequestBatch)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Send();
			return -1;
		}
		}
}
