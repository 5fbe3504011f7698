using UnityEngine;// Needed for monobehaviour


public class GeometryChunkPack :
    MonoBehaviour
{
    /// <summary>
    /// The class has no members and only tags a pack of chunks.
    /// </summary>
    public GeometryChunkPack()
        : base()
    {
    }
}
