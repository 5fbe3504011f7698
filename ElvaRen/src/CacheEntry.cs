/*
 * Pairs a cached prefab with the MonoBehaviours collected from its hierarchy when PrefabCache adds
 * it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Lift;

public class CacheEntry
{
    public GameObject Prefab;
    public List<MonoBehaviour> Behaviours;

    public CacheEntry() { }

    #region Warp API
    protected internal CacheEntry(UIntPtr dummy) { }
    #endregion
}
