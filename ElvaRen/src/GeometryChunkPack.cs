/*
 * An empty MonoBehaviour with no fields or methods, only its two constructors.
 */
using UnityEngine;// Needed for monobehaviour


public class GeometryChunkPack :
    MonoBehaviour
{
    protected internal GeometryChunkPack(System.UIntPtr dummy) : base(dummy)
    {
    }

    public GeometryChunkPack()
        : base()
    {
    }
}
