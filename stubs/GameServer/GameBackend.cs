// Stands in for the game's backend server: an HTTP listener on 127.0.0.1 (a free port, or the one given) that
// answers the calls the game's Lift client and the app's receipt check make under {BaseUrl}/2.0/, with the
// smallest reply each client reads. Every POST must carry the Lift signature of a token this server issued
// (or of the game's factory token), checked with the secret that goes with it. What it is sent is kept in memory:
//   factory   {deviceId}                  -> request token and secret (once), ServerTime
//   register  {social fields?}            -> a new player: access token and secret, refresh token
//   login     {configHash?, social?}      -> ServerTime and Config (sys holds the telemetry address, game is empty)
//   refresh   {refreshToken, factory...}  -> new tokens; the old access and refresh tokens stop working
//   telemetry {payload: base64 of [events]} -> the batch is recorded
//   gamestate/store {slotkey, payload, version}; gamestate/load {slotkey, localpayloadhash} -> what was stored
//     (an empty reply when the hash matches the stored payload's SHA-256)
//   tombstone/create {PH_levelId, playHistoryEndState}; tombstone/load {PH_levelId, friendSeenNameList} -> the
//     markers in that level left by the caller or by the named friends, not yet seen by the caller;
//   tombstone/update {PH_uniqueReference, ...} marks one seen
//   receipt/validate {deviceType, receipt}  -> refused, unless a test has the store's receipts accepted
//   GET /1.0/Test -> OK
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Lift.Services.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[assembly: InternalsVisibleTo("Tests")]

namespace GameServer
{
    public class GameBackend : IDisposable
    {
        /// <summary>The game's factory credentials that the shipped TitleSpecificSettings.xml gives the client.</summary>
        public const string DefaultFactoryToken = "local-factory-token";
        public const string DefaultFactorySecret = "local-factory-secret";

        private enum Kind { Factory, Request, Access }

        private class Credential
        {
            public Kind Kind;
            public string Secret;
            public string DeviceId;
            public Player Player;
        }

        private class Player
        {
            public string Id;
            public string DeviceId;
            public string SocialName;
            public string AccessToken;
            public string RefreshToken;
            public readonly Dictionary<string, JObject> Slots = new Dictionary<string, JObject>();
        }

        private class Tombstone
        {
            public string Reference;
            public Player Owner;
            public string LevelId;
            public string EndState;
            public readonly HashSet<Player> SeenBy = new HashSet<Player>();
        }

        /// <summary>An answer other than 200: its status code and reason phrase, which the client tests.</summary>
        private class Refusal : Exception
        {
            public readonly int Status;
            public Refusal(int status, string reason) : base(reason) { Status = status; }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly Dictionary<string, Credential> credentials = new Dictionary<string, Credential>();
        private readonly List<Player> players = new List<Player>();
        private readonly List<Tombstone> tombstones = new List<Tombstone>();
        private readonly List<string> calls = new List<string>();
        private readonly List<JArray> telemetryBatches = new List<JArray>();
        private readonly string factoryToken;
        private readonly string factorySecret;

        public GameBackend(int port = 0, string factoryToken = DefaultFactoryToken, string factorySecret = DefaultFactorySecret)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.factoryToken = factoryToken;
            this.factorySecret = factorySecret;
            credentials[factoryToken] = new Credential { Kind = Kind.Factory, Secret = factorySecret };
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The address the client's VersionData.BaseUrl points at.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>The path of each call received, in order (e.g. "/2.0/login").</summary>
        public List<string> Calls
        {
            get { lock (sync) return calls.ToList(); }
        }

        /// <summary>Each telemetry batch received: the array of events the client posted at once.</summary>
        public List<JArray> TelemetryBatches
        {
            get { lock (sync) return telemetryBatches.ToList(); }
        }

        /// <summary>Test hook: set only by a test, to have the store's receipts found valid.</summary>
        internal bool AcceptReceipts { get; set; }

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
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string path = context.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            string reply;
            int status = 200;
            string reason = "OK";
            lock (sync)
            {
                calls.Add(path);
                try
                {
                    if (context.Request.HttpMethod == "GET" && path == "/1.0/test")
                        reply = "OK";
                    else if (context.Request.HttpMethod == "POST")
                        reply = Post(path, Signer(context.Request, path, body), JObject.Parse(Encoding.UTF8.GetString(body)))?.ToString(Formatting.None) ?? "";
                    else
                        throw new Refusal(404, "Not Found");
                }
                catch (Refusal refusal)
                {
                    status = refusal.Status;
                    reason = refusal.Message;
                    reply = "{}";
                }
                catch (Exception malformed) when (malformed is FormatException || malformed is JsonException || malformed is ArgumentException)
                {
                    status = 400;
                    reason = "Bad Request";
                    reply = "{}";
                }
                catch (Exception fault)
                {
                    // As a server does: the fault is the answer (the client retries a 500), and the next call is served.
                    Console.Error.WriteLine("GameBackend: " + path + ": " + fault);
                    status = 500;
                    reason = "Internal Server Error";
                    reply = "{}";
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            try
            {
                context.Response.StatusCode = status;
                context.Response.StatusDescription = reason;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
                // The caller has gone away.
            }
        }

        /// <summary>
        /// The credential whose secret signed the request ("LIFT-HMAC-SHA256 Version=..,Token=..,...,Signature=.."),
        /// or null when the token is unknown or the signature does not match the method, path and body.
        /// </summary>
        private Credential Signer(HttpListenerRequest request, string path, byte[] body)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("LIFT-HMAC-SHA256 "))
                return null;
            var fields = new Dictionary<string, string>();
            string last = null;
            foreach (string part in header.Substring("LIFT-HMAC-SHA256 ".Length).Split(','))
            {
                int equals = part.IndexOf('=');
                string key = equals > 0 ? part.Substring(0, equals) : null;
                if (key != null && new[] { "Version", "Token", "Timestamp", "Nonce", "DeviceId", "GameVersion", "AppID", "Signature" }.Contains(key))
                    fields[last = key] = part.Substring(equals + 1);
                else if (last != null)
                    fields[last] += "," + part;
            }
            Credential credential;
            string token, timestamp;
            if (!fields.TryGetValue("Token", out token) || !credentials.TryGetValue(token, out credential)
                || !fields.TryGetValue("Timestamp", out timestamp))
                return null;
            var signature = new SignatureInfo
            {
                Token = token,
                Timestamp = DateTime.Parse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                Nonce = fields.GetValueOrDefault("Nonce"),
                HttpMethod = request.HttpMethod,
                HttpPath = path,
                HttpBody = body,
                SignatureVersion = fields.GetValueOrDefault("Version"),
                DeviceId = fields.GetValueOrDefault("DeviceId"),
                GameVersion = fields.GetValueOrDefault("GameVersion"),
                AppID = fields.GetValueOrDefault("AppID")
            };
            return signature.ToSignatureHeader(credential.Secret) == header ? credential : null;
        }

        private static Credential Need(Credential signer, Kind kind)
        {
            if (signer == null || signer.Kind != kind)
                throw new Refusal(401, "Unauthorized");
            return signer;
        }

        private string Issue(Kind kind, string deviceId, Player player, out string secret)
        {
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            secret = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            credentials[token] = new Credential { Kind = kind, Secret = secret, DeviceId = deviceId, Player = player };
            return token;
        }

        /// <summary>New access and refresh tokens for the player; the earlier ones stop working.</summary>
        private JObject IssueAccess(Player player)
        {
            if (player.AccessToken != null)
                credentials.Remove(player.AccessToken);
            string accessSecret;
            player.AccessToken = Issue(Kind.Access, player.DeviceId, player, out accessSecret);
            player.RefreshToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            return new JObject(new JProperty("accessToken", player.AccessToken), new JProperty("accessSecret", accessSecret),
                new JProperty("newTokenNeeded", false), new JProperty("refreshToken", player.RefreshToken));
        }

        private static string Now()
        {
            return DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
        }

        private JObject Post(string path, Credential signer, JObject json)
        {
            Player player;
            switch (path)
            {
                case "/2.0/factory":
                    Need(signer, Kind.Factory);
                    string requestSecret;
                    string requestToken = Issue(Kind.Request, (string)json["deviceId"], null, out requestSecret);
                    return new JObject(new JProperty("requestToken", requestToken), new JProperty("requestSecret", requestSecret),
                        new JProperty("ServerTime", Now()));
                case "/2.0/register":
                    Credential request = Need(signer, Kind.Request);
                    credentials.Remove(credentials.First(pair => pair.Value == request).Key);
                    player = new Player { Id = Guid.NewGuid().ToString(), DeviceId = request.DeviceId, SocialName = (string)json["socialName"] };
                    players.Add(player);
                    return IssueAccess(player);
                case "/2.0/login":
                    player = Need(signer, Kind.Access).Player;
                    player.SocialName = (string)json["socialName"] ?? player.SocialName;
                    var config = new JObject(
                        new JProperty("sys", new JObject(new JProperty("LiftTelemetryUrl", BaseUrl + "/2.0/telemetry"))),
                        new JProperty("service", new JObject()),
                        new JProperty("game", new JObject()));
                    return new JObject(new JProperty("ServerTime", Now()), new JProperty("Config", config.ToString(Formatting.None)));
                case "/2.0/refresh":
                    player = Need(signer, Kind.Access).Player;
                    if ((string)json["refreshToken"] != player.RefreshToken || (string)json["factoryToken"] != factoryToken
                        || (string)json["factorySecret"] != factorySecret)
                        throw new Refusal(401, "Unauthorized");
                    return IssueAccess(player);
                case "/2.0/telemetry":
                    Need(signer, Kind.Access);
                    telemetryBatches.Add(JArray.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)json["payload"]))));
                    return new JObject();
                case "/2.0/gamestate/store":
                    player = Need(signer, Kind.Access).Player;
                    player.Slots[(string)json["slotkey"] ?? ""] = new JObject(new JProperty("payload", (string)json["payload"]),
                        new JProperty("savetime", Now()), new JProperty("version", (string)json["version"]));
                    return new JObject();
                case "/2.0/gamestate/load":
                    player = Need(signer, Kind.Access).Player;
                    JObject slot;
                    if (!player.Slots.TryGetValue((string)json["slotkey"] ?? "", out slot))
                        return new JObject(new JProperty("payload", ""), new JProperty("savetime", ""), new JProperty("version", ""));
                    string hash = Microsoft.Lift.Services.Hash.CalculateSHA256Hash((string)slot["payload"] ?? "");
                    return string.Equals(hash, (string)json["localpayloadhash"], StringComparison.OrdinalIgnoreCase) ? null : slot;
                case "/2.0/tombstone/create":
                    player = Need(signer, Kind.Access).Player;
                    tombstones.Add(new Tombstone { Reference = Guid.NewGuid().ToString(), Owner = player, LevelId = (string)json["PH_levelId"],
                        EndState = (string)json["playHistoryEndState"] });
                    return new JObject();
                case "/2.0/tombstone/load":
                    player = Need(signer, Kind.Access).Player;
                    string level = (string)json["PH_levelId"];
                    List<string> friends = Names(json["friendSeenNameList"]);
                    var found = tombstones.Where(t => t.LevelId == level && !t.SeenBy.Contains(player)
                            && (t.Owner == player || friends.Contains(t.Owner.SocialName ?? t.Owner.Id)))
                        .Select(t => new JObject(new JProperty("UniqueReference", t.Reference), new JProperty("FriendName", t.Owner.SocialName ?? t.Owner.Id),
                            new JProperty("LevelId", t.LevelId), new JProperty("EndState", t.EndState)));
                    var info = new JObject(new JProperty(level ?? "", new JArray(found)));
                    return new JObject(new JProperty("PlayerInfoList", info.ToString(Formatting.None)));
                case "/2.0/tombstone/update":
                    player = Need(signer, Kind.Access).Player;
                    Tombstone seen = tombstones.FirstOrDefault(t => t.Reference == (string)json["PH_uniqueReference"]);
                    if (seen == null)
                        throw new Refusal(404, "Not Found");
                    seen.SeenBy.Add(player);
                    return new JObject();
                case "/2.0/receipt/validate":
                    Need(signer, Kind.Access);
                    if (!AcceptReceipts || !ProductReceipt((string)json["receipt"]))
                        throw new Refusal(403, "Receipt - not valid");
                    return new JObject();
                default:
                    throw new Refusal(404, "Not Found");
            }
        }

        /// <summary>The names in a friend list ({"xboxlive": [names]}), which the client sends as a JSON string.</summary>
        private static List<string> Names(JToken list)
        {
            if (list != null && list.Type == JTokenType.String)
                list = JToken.Parse((string)list);
            var names = new List<string>();
            if (list is JObject)
                foreach (JProperty service in ((JObject)list).Properties())
                    names.AddRange(service.Value.Values<string>());
            return names;
        }

        /// <summary>A store receipt names the product it was given for.</summary>
        private static bool ProductReceipt(string receipt)
        {
            try
            {
                return XElement.Parse(receipt ?? "").DescendantsAndSelf("ProductReceipt").Any(e => e.Attribute("ProductId") != null);
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
