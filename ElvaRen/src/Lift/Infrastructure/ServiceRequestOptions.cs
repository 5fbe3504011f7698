using System;

namespace Lift.Infrastructure
{
    /// <summary>
    /// Optional parameters for sending a request through the infrastructure library.
    /// These parameters allow full control over the headers to be added to the request.
    /// </summary>
    public class ServiceRequestOptions
    {
        /// <summary>
        /// Enable request batching.
        /// </summary>
		public bool Batched = false;

        /// <summary>
        /// The maximum size (bytes) allowed before the batch will be sent.
        /// </summary>
        public int BatchMaxSize = 0;

        /// <summary>
        /// The maximum time the batch will wait before being sent.
        /// </summary>
		public TimeSpan BatchMaxTime;

        /// <summary>
        /// The callback that allows finalization of the batch body.
        /// </summary>
		public ServiceRequestBatch.FinalisePayload BatchPayloadFinialiser = null;

		public bool ForceBatchNow = false;

		/// <summary>
		/// This is the only constructor, so every instance has Batched set to true.
		/// maxTimeInSeconds is whole seconds: 30 gives a BatchMaxTime of 30 s.
		/// </summary>
		public ServiceRequestOptions( int maxSize, int maxTimeInSeconds, ServiceRequestBatch.FinalisePayload payloadFinialiser )
        {
            this.Batched = true;
			this.BatchMaxSize = maxSize;
			this.BatchMaxTime = TimeSpan.FromSeconds( maxTimeInSeconds );
			this.BatchPayloadFinialiser = payloadFinialiser;
			this.ForceBatchNow = false;
        }
    }
}
