// Stands in for the Xbox Live SDK for Windows Phone 8 (Microsoft.Xbox): the sign-in service and the signed-in
// user's profile and achievements. Xbox Live cannot be reached from here, so no player is signed in: signing in
// fails, and so does every call that needs a signed-in player.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xbox
{
    public static class XboxLIVEService
    {
        private static readonly ServiceClient serviceClient = new ServiceClient();

        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public static ServiceClient ServiceClient { get { return serviceClient; } }

        /// <summary>Fails: Xbox Live is not reachable, so no player can sign in.</summary>
        public static Task<UserIdentity> SignInAsync()
        {
            Console.WriteLine("[xbox live] sign-in failed: Xbox Live is not reachable");
            return Task.FromException<UserIdentity>(NotSignedIn.Error());
        }

        /// <summary>No player is signed in, so there is no one to sign out and SignedOut is not raised.</summary>
        public static Task SignOutAsync()
        {
            return Task.CompletedTask;
        }

        public static Task ShowGamesApplicationAsync(LaunchAction action)
        {
            Console.WriteLine("[xbox live] would open the games hub (" + action + ")");
            return Task.CompletedTask;
        }
    }

    public sealed class ServiceClient
    {
        /// <summary>The signed-in player's token: none, as no one is signed in.</summary>
        public string Token { get { return null; } }
    }

    public sealed class SignedOutEventArgs : EventArgs
    {
    }

    public enum LaunchAction
    {
        None,
    }

    public sealed class UserIdentity
    {
        public ulong Xuid { get; private set; }
        public string Gamertag { get; private set; }
    }

    public sealed class UserProfile
    {
        public string GamerPictureUrl { get; private set; }
    }

    public sealed class Achievement
    {
        public uint Id { get; private set; }
        public bool IsEarned { get; private set; }
        public int Gamerscore { get; private set; }
        public string PictureUrl { get; private set; }
        public string Name { get; private set; }
        public string LockedDescription { get; private set; }
        public string Description { get; private set; }
        public DateTimeOffset TimeUnlocked { get; private set; }
    }

    public sealed class AchievementCollection
    {
        public IReadOnlyList<Achievement> Items { get; private set; }
    }

    /// <summary>The signed-in player. Each call fails, as no player is signed in.</summary>
    public sealed class User
    {
        public Task<UserProfile> GetProfileAsync()
        {
            return Task.FromException<UserProfile>(NotSignedIn.Error());
        }

        public Task<AchievementCollection> GetAchievementsAsync(int startIndex, int maxItems)
        {
            return Task.FromException<AchievementCollection>(NotSignedIn.Error());
        }

        public Task UnlockAchievementAsync(uint achievementId)
        {
            return Task.FromException(NotSignedIn.Error());
        }
    }

    internal static class NotSignedIn
    {
        internal static Exception Error()
        {
            return new InvalidOperationException("Xbox Live is not reachable: no player is signed in.");
        }
    }
}
