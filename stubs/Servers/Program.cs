// Runs the stand-ins of the SDK's server (port 8765, as GarriniaConfiguration.xml names it) and of the game's
// backend (port 8766, as TitleSpecificSettings.xml names it) on 127.0.0.1, beside the program, until ended, printing each call
// it receives.
using System;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            using (var sdk = new SdkServer.GarriniaServer(8765))
            using (var backend = new GameServer.GameBackend(8766))
            {
                Console.WriteLine("SDK server stand-in at " + sdk.BaseUrl + ", game backend stand-in at " + backend.BaseUrl);
                // Prints each call as it arrives.
                for (int sdkSeen = 0, backendSeen = 0; ; Thread.Sleep(500))
                {
                    var received = sdk.Received;
                    for (; sdkSeen < received.Count; sdkSeen++)
                        Console.WriteLine("SDK server: POST " + received[sdkSeen].Endpoint + Sessions(received[sdkSeen].Body));
                    var calls = backend.Calls;
                    for (; backendSeen < calls.Count; backendSeen++)
                        Console.WriteLine("game backend: " + calls[backendSeen]);
                }
            }
        }

        /// <summary>The sessions a payload carries: each one's id, its events, and whether it is still open or has ended.</summary>
        private static string Sessions(JObject payload)
        {
            string line = "";
            foreach (JToken session in payload.SelectToken("extras.sessions") as JArray ?? new JArray())
            {
                line += ", session " + session["guid"] + " (" + (session["events"] as JArray ?? new JArray()).Count + " event(s), "
                    + (SdkServer.GarriniaServer.Ended(session) ? "closed" : "open") + ")";
            }
            return line;
        }
    }
}
