// Replacement for the Garrinia SDK's server: an HTTP listener on 127.0.0.1 (a free port) taking POST {base}/data and
// {base}/feedback. It records each payload and answers {"extras": {...}, "result": {"error": null}}: an ack for every
// session received with events or ended (sealed once the session has ended), and, when the payload asks for them in "only_respond_with",
// the feed cards and the next slideup put into it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SdkServer
{
    /// <summary>One POST the server received.</summary>
    public class ReceivedPayload
    {
        /// <summary>"data" or "feedback": the last segment of the path.</summary>
        public string Endpoint { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public JObject Body { get; set; }
    }

    public class GarriniaServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<ReceivedPayload> received = new List<ReceivedPayload>();
        private readonly List<JObject> cards = new List<JObject>();
        private readonly Queue<JObject> slideups = new Queue<JObject>();

        public GarriniaServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            BaseUrl = "http://127.0.0.1:" + port + "/api/v2";
            Task.Run(Serve);
        }

        /// <summary>The base address the SDK's settings point at; the SDK posts to {BaseUrl}/data.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>A card sent in the feed of every reply that asks for the feed.</summary>
        public void PutCard(JObject card)
        {
            lock (received) cards.Add(card);
        }

        /// <summary>A slideup sent, once, in the next reply that asks for a slideup.</summary>
        public void PutSlideup(JObject slideup)
        {
            lock (received) slideups.Enqueue(slideup);
        }

        public List<ReceivedPayload> Received
        {
            get { lock (received) return received.ToList(); }
        }

        /// <summary>
        /// Waits until a payload matching the test has arrived (from the after-th received on), or the timeout passes
        /// (then null).
        /// </summary>
        public async Task<ReceivedPayload> WaitFor(Func<ReceivedPayload, bool> match, int after = 0, int timeoutMs = 10000)
        {
            for (int waited = 0; waited < timeoutMs; waited += 50)
            {
                ReceivedPayload found = Received.Skip(after).FirstOrDefault(match);
                if (found != null)
                    return found;
                await Task.Delay(50);
            }
            return null;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            string endpoint = context.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
            if (context.Request.HttpMethod != "POST" || (endpoint != "data" && endpoint != "feedback"))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            JObject payload = JObject.Parse(body);
            var extras = new JObject();
            lock (received)
            {
                received.Add(new ReceivedPayload
                {
                    Endpoint = endpoint,
                    Headers = context.Request.Headers.AllKeys.ToDictionary(key => key, key => context.Request.Headers[key]),
                    Body = payload
                });
                // Sessions with nothing new (no events, not ended) are not acked.
                var sessions = (payload.SelectToken("extras.sessions") as JArray ?? new JArray())
                    .Where(session => (session["events"] as JArray ?? new JArray()).Count > 0 || Ended(session));
                extras["acks"] = new JArray(sessions.Select(session => new JObject(
                    new JProperty("session_id", session["guid"]),
                    new JProperty("sealed", Ended(session)),
                    new JProperty("event_count", (session["events"] as JArray ?? new JArray()).Count))));
                var wanted = (payload["only_respond_with"] as JArray ?? new JArray()).Select(value => (string)value).ToList();
                if (wanted.Contains("feed"))
                    extras["feed"] = new JArray(cards);
                if (wanted.Contains("slideup") && slideups.Count > 0)
                    extras["slideup"] = slideups.Dequeue();
            }
            byte[] reply = Encoding.UTF8.GetBytes(new JObject(new JProperty("extras", extras), new JProperty("result", new JObject(new JProperty("error", null)))).ToString());
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        /// <summary>Whether the session a payload carries has ended (it has an end time).</summary>
        public static bool Ended(JToken session)
        {
            return session["end_time"] != null && (double)session["end_time"] != 0;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
