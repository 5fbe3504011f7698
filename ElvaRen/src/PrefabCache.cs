using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Lift;

/// <summary>
/// Use this singleton to cache UniqueId keyed prefabs if you have objects you don't want to retain on a scene change but
/// you want to put back into a scene some other way.  This is useful so that those objects in the other scene don't
/// have to reference the first scene.  The prefabs are cached based on a caching policy which can be changed on the fly.
/// </summary>
public class PrefabCache : Lift.ManualSingleton<PrefabCache>, IUnitySerializable
{
    /// <summary>
    /// Singleton that keeps prefabs in named categories, each a SimpleCache limited to its own
    /// maximum item count.
    /// </summary>
    public PrefabCache() { }

    /// <summary>
    /// Setup a new category of items being cached where different policies apply.  Call this to make a new category or change the
    /// cache size of an existing one.
    /// </summary>        
    public void CreateCategory( string categoryName, int maxItems=100)
    {
        Lift.SimpleCache<string, CacheEntry> category = null;
            
        if (Caches.TryGetValue( categoryName, out category ))
        {
            // Calling again for an existing category only changes its limit; the items already
            // cached are kept.
            category.MaxItems = maxItems;
        }
        else
        {
            category = new Lift.SimpleCache<string,CacheEntry>(categoryName, maxItems);
            Caches.Add( categoryName, category );
        }
    }

    public void RemoveCategory( string categoryName )
    {
        Caches.Remove(categoryName);
    }

    public void ClearCache( bool removeCategoriesToo )
    {
        if (removeCategoriesToo)
        {
            // Dropping the dictionary discards every category; the Caches property builds an empty
            // one on next use.
            _Caches = null;
        }
        else
        {
            foreach ( var cache in Caches )
            {
                cache.Value.Clear();
            }
        }
    }

    public void Add( GameObject prefab, string uniqueName, string category=null )
    {
        // Add does nothing when the category cannot be resolved, including a null category while
        // zero or several categories exist.
        Lift.SimpleCache<string, CacheEntry> dontUseCache = GetCategory(category);

        if (dontUseCache != null)
        {
            // Passing true includes inactive children, so behaviours on disabled objects are
            // recorded as well.
            MonoBehaviour[] behaviours = prefab.GetComponentsInChildren<MonoBehaviour>(true);

            CacheEntry cE = new CacheEntry();

            cE.Prefab = prefab;
            cE.Behaviours = new List<MonoBehaviour>( behaviours );

            dontUseCache.AddItem( uniqueName, cE );
        }
    }

    public GameObject Find( string uniqueName, string category=null )
    {
        Lift.SimpleCache<string,CacheEntry> dontUseCache = GetCategory(category);

        if (dontUseCache != null)
        {
            var cacheEntry = dontUseCache.GetItem(uniqueName);

            // Returns null both when the name is missing and when the category cannot be resolved.
            return cacheEntry != null ? cacheEntry.Prefab : null;
        }

        return null;
    }

    public void Touch( string uniqueName, string category=null  )
    {
        Lift.SimpleCache<string, CacheEntry> dontUseCache = GetCategory(category);

        if (dontUseCache != null)
        {
            dontUseCache.TouchItem(uniqueName);
        }
    }

    public void EvictItemByName( string uniqueName, string category=null  )
    {
        Lift.SimpleCache<string, CacheEntry> cache = GetCategory(category);

        if (cache != null)
        {
            cache.RemoveItem(uniqueName);
        }
    }

    public void EvictItemsByName( System.Predicate<string> nameFilter, string category=null  )
    {
        Lift.SimpleCache<string, CacheEntry> cache = GetCategory(category);

        if (cache != null)
        {
            cache.RemoveItems(nameFilter);
        }
    }

    public void EvictItemsByCategory( System.Predicate<string> categoryFilter  )
    {
        // Categories that match are emptied but not removed, so their limits and modes are kept.
        foreach (var caches in Caches.GetMatches( (c) => categoryFilter(c.Key)) )
        {
            caches.Value.Clear();
        }
    }

    public void SetCacheMode( Lift.SimpleCache<string, CacheEntry>.CacheMode mode, string category=null)
    {
        Lift.SimpleCache<string,CacheEntry> cache = GetCategory(category);

        if (cache != null )
        {
            cache.Mode = mode;
        }
    }

    /// <summary>
    /// Get a category based on the passed in name.  If the passed in name
    /// is null, then simply check to see if there is only 1 category, and return that.  This
    /// gives you a short hand to get a known category if all you want is the other category (sometimes
    /// used to evict something).
    /// </summary>        
    protected Lift.SimpleCache<string, CacheEntry> GetCategory( string categoryName  )
    {
        // Null is only accepted as shorthand when there is exactly one category; with zero or
        // several it returns null and callers silently do nothing.
        if (categoryName == null)
        {
            if (Caches.Count == 1)
            {
                return Caches.Values.GetFirst((c) => true);
            }
            else
            {
                return null;
            }
        }
        else
        {
            Lift.SimpleCache<string, CacheEntry> category = null;

            // A name that is not found leaves category null, which callers treat as a no-op.
            Caches.TryGetValue(categoryName, out category);

            return category;
        }
    }


    protected Dictionary<string,Lift.SimpleCache<string,CacheEntry>> Caches { get { if( _Caches == null ) { _Caches = new Dictionary<string, Lift.SimpleCache<string, CacheEntry>>(); } return _Caches; } }

    protected Dictionary<string,Lift.SimpleCache<string,CacheEntry>> _Caches;

    public override void Unity_Serialize()
    {
        // Only DestroyOnSceneChange is written; the cached contents are never serialized.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(DestroyOnSceneChange);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        DestroyOnSceneChange = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs() { }


    #region Warp API
    protected internal PrefabCache(UIntPtr dummy) : base(dummy) { }

    public static unsafe long AddNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Add((UnityEngine.GameObject)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)), Marshal.PtrToStringUni(*(IntPtr*)(args + 2)));
        return -1L;
    }

    public static unsafe long ClearCacheNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ClearCache(*(SByte*)args != 0);
        return -1L;
    }

    public static unsafe long CreateCategoryNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CreateCategory(Marshal.PtrToStringUni(*(IntPtr*)args), *(Int32*)(args + 1));
        return -1L;
    }

    public static unsafe long EvictItemByNameNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).EvictItemByName(Marshal.PtrToStringUni(*(IntPtr*)args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)));
        return -1L;
    }

    public static unsafe long FindNative(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Find(Marshal.PtrToStringUni(*(IntPtr*)args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1))));
    }

    public static unsafe long RemoveCategoryNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RemoveCategory(Marshal.PtrToStringUni(*(IntPtr*)args));
        return -1L;
    }

    public static unsafe long TouchNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Touch(Marshal.PtrToStringUni(*(IntPtr*)args), Marshal.PtrToStringUni(*(IntPtr*)(args + 1)));
        return -1L;
    }

    public static unsafe long UnityDeserializeNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long UnityRemapPPtrsNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long UnitySerializeNative(long instance, long* args)
    {
        ((PrefabCache)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
    #endregion
}
