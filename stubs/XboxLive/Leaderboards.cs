// Stands in for the Xbox Live SDK's Microsoft.Xbox.Leaderboards on Windows Phone 8: the title's leaderboards.
// They need a signed-in player, and none is, so each call fails.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Microsoft.Xbox.Leaderboards
{
    public enum LeaderboardAggregation
    {
        Sum,
    }

    public sealed class LeaderboardMetadata
    {
        public uint LeaderboardId { get; private set; }
    }

    public sealed class LeaderboardMetadataCollection
    {
        public IReadOnlyList<LeaderboardMetadata> Items { get; private set; }
    }

    public sealed class LeaderboardAttribute
    {
        public string Value { get; private set; }
    }

    public sealed class LeaderboardEntry
    {
        public ulong Xuid { get; private set; }
        public string Gamertag { get; private set; }
        public uint Rank { get; private set; }
        public IReadOnlyList<LeaderboardAttribute> Attributes { get; private set; }
    }

    public sealed class LeaderboardResult
    {
        public uint TotalRecords { get; private set; }
        public IReadOnlyList<LeaderboardEntry> UserList { get; private set; }
    }

    public sealed class LeaderboardService
    {
        public Task<LeaderboardMetadataCollection> GetLeaderboardsAsync()
        {
            return Task.FromException<LeaderboardMetadataCollection>(NotSignedIn());
        }

        public Task<LeaderboardResult> GetLeaderboardAsync(uint startIndex, uint maxItems, uint leaderboardId, bool includeSelf, ReadOnlyCollection<uint> properties)
        {
            return Task.FromException<LeaderboardResult>(NotSignedIn());
        }

        public Task PostResultAsync(uint leaderboardId, LeaderboardAggregation aggregation, int value)
        {
            return Task.FromException(NotSignedIn());
        }

        private static Exception NotSignedIn()
        {
            return new InvalidOperationException("Xbox Live is not reachable: no player is signed in.");
        }
    }
}
