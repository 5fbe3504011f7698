/*
 * Requests a service flush through ServiceRequest and waits, yielding null once per pass, until
 * its status reads Success, then calls the optional FlushComplete callback.
 */
using System.Collections;

namespace Lift.Infrastructure
{
	public class Flush
	{
		public delegate void FlushComplete ();

		public Flush ()
		{
		}

		public static System.Collections.IEnumerator FlushAll (FlushComplete callback)
		{
			ServiceRequest sr = new ServiceRequest ();

			sr.Flush ();
			
			while (true) 
			{
				if (sr.Status == ServiceRequest.RequestStatus.Success) 
				{
					if (callback != null) 
					{
						callback ();
					}
					break;
				}

				yield return null;
			}
		}
	}
}
