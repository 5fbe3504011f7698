/*
 * Holds a chunk's MeshFilter, which Awake fills from the children when the Inspector leaves it
 * empty, plus a path position that is not serialized.
 */
using System;
using UnityEngine;


public class GeometryChunk :
    MonoBehaviour
{
    public GeometryChunk()
    {
    }

    protected internal GeometryChunk(System.UIntPtr dummy) : base(dummy)
    {
    }

    [SerializeField]
    protected MeshFilter _meshFilter;
    public MeshFilter MeshFilter
    {
        get
        {
            // Before Awake runs, or when no MeshFilter was found, every call searches the children
            // again without caching the result.
            if (_meshFilter == null)
            {
                return GetComponentInChildren<MeshFilter>();
            }


            return _meshFilter;
        }
    }


    /// <summary>
    /// Starts as NaN, so any comparison with it is false until a value is assigned.
    /// </summary>
    [NonSerialized]
    public float pathPosition = Single.NaN;
    void Awake()
    {
        if (_meshFilter == null)
        {
            _meshFilter = GetComponentInChildren<MeshFilter>();
        }
    }
}
