// Stands in for the Xbox Live SDK's Microsoft.Xbox.Foundation on Windows Phone 8: the SDK's own messages for
// sign-in failures, looked up by id. The SDK's texts are not here, so a message is its id's name.
namespace Microsoft.Xbox.Foundation
{
    public enum StringId
    {
        SignUp_InvalidEmail,
        Partition_AgeGroupRegionUpgrade,
        Partition_CountryUnavailable,
        FirstSignIn_GamertagPendingVerificationMessage,
        Partition_Unavailable,
    }

    public static class ResourceLoader
    {
        public static string GetStringById(StringId id)
        {
            return id.ToString();
        }
    }
}
