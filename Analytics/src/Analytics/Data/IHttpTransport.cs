using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface IHttpTransport
    {
        /// <summary>
        /// The response body arrives as a string, and callers parse it themselves.
        /// </summary>
        Task<string> SendRequest(Uri url, Dictionary<string, string> parameters, string name, string userId);
    }
}
