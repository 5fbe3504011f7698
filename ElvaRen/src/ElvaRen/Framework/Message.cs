namespace ElvaRen.Framework
{
    /// <summary>
    /// Marker for every message struct that MessageSystem carries. It has no members; a message's
    /// payload is its public fields.
    /// </summary>
    public interface Message
    {
    }
}
