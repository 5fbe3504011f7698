using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using RenreNex.PCL;

namespace Analytics.Data
{
  /// <summary>
  /// Helper class for HTTP requests to Garrinia.
  /// </summary>
  public class HttpTransport : IHttpTransport
  {
    /// <summary>
    /// The timeout to wait until any HTTP call has responded before an error is thrown.
    /// </summary>
    public static TimeSpan Timeout = TimeSpan.FromMilliseconds(5000);
    public static Encoding Utf8 = Encoding.UTF8;

        /// <summary>
        /// Makes an HTTP POST request.
        /// </summary>
        /// <param name="endpoint">The endpoint to make the HTTP POST request to.</param>
        /// <param name="headers">A dictionary of headers to add to the HTTP request.</param>
        /// <param name="jsonData">A string of data compatible with application/json.</param>
        /// <param name="mediaType">The media type of the request content.</param>
        /// <returns>A task returning a string representing the content of the response.</returns>
        public async Task<string> SendRequest(Uri endpoint, Dictionary<string, string> headers, string jsonData, string mediaType)
        {
            // The empty relative URI resolves against the client's BaseAddress, so the request
            // goes to the endpoint itself.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "");
            request.Content = new StringContent(jsonData, Utf8, mediaType);
            var response = await SendWithHeadersAsync(endpoint, request, headers);
            return response;
        }

        /// <summary>
        /// Asynchronously makes a request to an Garrinia API endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint to make the HTTP POST request to.</param>
        /// <param name="request">The HTTP request to set the headers on and send.</param>
        /// <param name="headers">A dictionary of headers to add to the HTTP request.</param>
        /// <returns>A task returning a string representing the content of the response.</returns>
        public async Task<string> SendWithHeadersAsync(Uri endpoint, HttpRequestMessage request, Dictionary<string, string> headers)
        {
            // Headers go on the request, not the content, so content headers such as Content-Type
            // cannot be added here; Add throws on an invalid or content-only name, and a null
            // dictionary throws before any request is sent.
            foreach (KeyValuePair<string, string> pair in headers)
            {
                request.Headers.Add(pair.Key, pair.Value);
            }
            var response = await ExecuteRequestAsync(endpoint, request);
            return response;
        }

        /// <summary>
        /// Asynchronously sends the given request to the given endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint to send the request to.</param>
        /// <param name="request">The request to send to the endpoint.</param>
        /// <returns>Asynchronously returns the content of the HTTP response from the garrinia server.</returns>
        public async Task<string> ExecuteRequestAsync(Uri endpoint, HttpRequestMessage request)
        {
            String retVal;
            // A new handler and client are built per call, so no cookies, connections or settings
            // carry over between requests.
            HttpClientHandler handler = new HttpClientHandler();
            // Gzip and deflate responses are decompressed before ReadAsStringAsync reads them as
            // text.
            handler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            try
            {
                // The client owns the handler and disposes it at the end of the using block; the
                // later Dispose in finally also covers a failure before the client exists.
                using (var client = new HttpClient(handler: handler, disposeHandler: true))
                {
                    // Timeout is read on every call, so changing the static field affects later
                    // requests only.
                    client.Timeout = Timeout;
                    client.BaseAddress = endpoint;
                    var response = await client.SendAsync(request);
                    // Any non-2xx status becomes an ApiException carrying the status and reason
                    // phrase; the response body is not read in that case.
                    if (response.IsSuccessStatusCode)
                    {
                        retVal = await response.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        throw new ApiException(
                            String.Format("Failed with status code: {0} and message: {1}", response.StatusCode, response.ReasonPhrase));
                    }
                }
            }
            finally
            {
                // Disposing twice is harmless, so this runs whether or not the client already
                // released the handler.
                handler.Dispose();
            }
            return retVal;
        }
  }

  /// <summary>
  /// Exception specific for network errors.
  /// </summary>
  public class ApiException : Exception
  {
    public ApiException(string message) : base(message)
    {
    }
  }
}
