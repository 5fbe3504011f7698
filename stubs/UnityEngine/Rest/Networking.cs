// Stand-in for the Unity 4 engine's web access (WWW), asset bundles and their cache. WWW makes the real
// request (HttpClient, or the file for a file:// address) in the background; a coroutine that yields it waits until it
// is done. Images are not decoded (the texture is the engine's small "?" placeholder) and no bundle format is read,
// so a download never gives an asset bundle.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Yielded from a coroutine, it keeps the coroutine waiting until the request is done (isDone).
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();

        private volatile bool _done;
        private byte[] _bytes = new byte[0];
        private string _error;

        public WWW(string url) : this(url, null, null) { }

        // With a body the request is a POST, else a GET; it starts at once.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Task.Run(() => Fetch(url, postData, headers));
        }

        public bool isDone { get { return _done; } }
        public string error { get { return _done ? _error : null; } }
        public string text { get { return _done ? System.Text.Encoding.UTF8.GetString(_bytes) : ""; } }

        public Texture2D texture { get { return _done && _error == null ? new Texture2D(8, 8) : null; } }

        public AssetBundle assetBundle { get { return null; } }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        private async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    _bytes = System.IO.File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    string contentType = null;
                    if (headers != null)
                        foreach (var h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        if (contentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false))
                    {
                        _bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                // A failed request gives its reason in error, as the engine's does.
                _error = e.Message;
            }
            finally
            {
                _done = true;
            }
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object Load(string name, Type type) { return null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Downloads are not kept: the cache is there and ready, and holds nothing.
    public static class Caching
    {
        public static bool enabled { get; set; } = true;
        public static bool ready { get { return true; } }
    }
}
