/*
 * Sends JSON data with the given headers and media type to an endpoint and returns the response
 * text asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface IHttpTransport
    {
        Task<string> SendRequest(Uri endpoint, Dictionary<string, string> headers, string jsonData, string mediaType);
    }
}
