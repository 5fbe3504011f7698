// Runs the stand-ins of the SDK's server (port 8765, as GarriniaConfiguration.xml names it) and of the game's
// backend (port 8766, as TitleSpecificSettings.xml names it) on 127.0.0.1, beside the program, until ended, printing each call
// it receives.
using System;
using System.Threading;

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
                        Console.WriteLine("SDK server: POST " + received[sdkSeen].Endpoint);
                    var calls = backend.Calls;
                    for (; backendSeen < calls.Count; backendSeen++)
                        Console.WriteLine("game backend: " + calls[backendSeen]);
                }
            }
        }
    }
}
