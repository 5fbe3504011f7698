// Stand-in for the Unity 4 engine's web access (WWW, WWWForm), asset bundles and their cache. WWW makes the real
// request (HttpClient, or the file for a file:// address) in the background; a coroutine that yields it waits until it
// is done. Images are not decoded (the texture is the engine's small "?" placeholder) and no bundle format is read,
// so a download never gives an asset bundle.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (var f in _fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""));
                return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }

    // Yielded from a coroutine, it keeps the coroutine waiting until the request is done (isDone).
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();

        private volatile bool _done;
        private byte[] _bytes = new byte[0];
        private string _error;
        private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        // With a body the request is a POST, else a GET; it starts at once.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData, headers));
        }

        public string url { get; private set; }
        public bool isDone { get { return _done; } }
        public float progress { get { return _done ? 1f : 0f; } }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get { return _done ? _responseHeaders : new Dictionary<string, string>(); } }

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
                        Dictionary<string, string> received = new Dictionary<string, string>();
                        foreach (var h in response.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (var h in response.Content.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        _responseHeaders = received;
                        if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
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
        public Object mainAsset { get { return null; } }
        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Downloads are not kept: the cache is there and ready, and holds nothing.
    public static class Caching
    {
        public static bool enabled { get; set; } = true;
        public static bool ready { get { return true; } }
        public static bool CleanCache() { return true; }
    }
}
