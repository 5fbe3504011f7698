/*
 * Holds one social account's service, ID and name, plus a private string map; the constructor is
 * private.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lift.Infrastructure
{
	public class SocialData
	{
		private SocialData()
		{
			Data = new Dictionary<string, string>();
		}

		public SocialAccount ServiceName { get; private set; }
		public string SocialID { get; private set; }		
		public string SocialName { get; private set; }

		private Dictionary<string, string> Data { get; set; }
	}
}
