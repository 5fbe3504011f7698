namespace RenreNex.PCL
{
    /// <summary>
    /// The current user's custom attributes, staged and sent with the next flush; each call
    /// returns true when the change was staged.
    /// </summary>
    public interface IGarriniaUser
    {
        bool SetCustomAttribute(string key, bool value);
        bool SetCustomAttribute(string key, int value);
        bool SetCustomAttribute(string key, double value);
        bool SetCustomAttribute(string key, long value);
        bool SetCustomAttribute(string key, string value);
        bool UnsetCustomAttribute(string key);
        bool IncrementCustomAttribute(string key, int amount);
        bool IncrementCustomAttribute(string key);
    }
}
