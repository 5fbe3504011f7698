/*
 * Holds one canned answer: when MockCall is set and ExpectedUrl equals a post's local path,
 * ServiceRequest reports these values instead of sending.
 */
using Lift.Infrastructure;
using System.Net;

namespace Lift.Infrastructure
{
	public class ServiceRequestMock
	{
		public string ExpectedUrl;
		public bool MockCall;
		public HttpStatusCode StatusCode;
		public string StatusDescription;
		public string Payload;


    public ServiceRequestMock() { }

    protected internal ServiceRequestMock(System.UIntPtr dummy) { }
	}
}
