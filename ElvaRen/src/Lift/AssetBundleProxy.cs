using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

namespace Lift
{
    /// <summary>
    /// This AssetBundleProxy implements caching of downloaded bundles, and should work for Web as well as iOS
    /// </summary>
    public class AssetBundleProxy : MonoBehaviour
    {
        protected internal AssetBundleProxy(System.UIntPtr dummy) : base(dummy)
        {
        }



        /// <summary>
        /// Slashes in asset names are replaced with this before loading, e.g. "ui/button" becomes
        /// "ui|button".
        /// </summary>
        public const char FolderSeparator = '|';
        public const string ManifestFileName = "LiftManifest.txt";
        /// <summary>
        /// Flow is PreLoad, then Requested, then Loaded or Failed. Unloaded is set by
        /// DoUnloadBundle from any state it is called in.
        /// </summary>
        public enum BundleStatusType { PreLoad, Requested, Loaded, Failed, Unloaded };

        public string BundleName { get; private set; }
        public string RootUrl { get; private set; }
        public int Version { get; private set; }

        private AssetBundle _loadedBundle;
        private BundleStatusType _bundleStatus;

        /// <summary>
        /// Incremented at the start of each load enumerator and decremented once in
        /// HandleLoadComplete.
        /// </summary>
        private int _pendingLoadCount;
        public int PendingLoadCount
        {
            get { return _pendingLoadCount; }
        }
        public bool DestroyAfterLastPendingLoad { get; set; }

        private int _loadSuccessCount;
        public int LoadSuccessCount
        {
            get { return _loadSuccessCount; }
        }

        private int _loadFailCount;
        public int LoadFailCount
        {
            get { return _loadFailCount; }
        }

        public BundleStatusType BundleStatus
        {
            get { return _bundleStatus; }
        }

        /// <summary>
        /// Fires every time a finished load brings the pending count to zero or below, so it can
        /// fire more than once per proxy.
        /// </summary>
        public delegate void AllPendingAssetsLoadedCallback(AssetBundleProxy bundleProxy, int successCount, int failCount);
        public event AllPendingAssetsLoadedCallback OnAllLoadedCallback;

        public delegate void DestroyedCallback(AssetBundleProxy bundleProxy);
        public event DestroyedCallback OnDestroyedCallback;

        /// <summary>
        /// success is false when the bundle failed or was unloaded, or when the callback threw
        /// AssetLoadedCallbackException.
        /// </summary>
        public delegate void AssetLoadedCallback <T>(AssetBundleProxy bundleProxy, T asset, string assetName, bool success);


        public class AssetLoadedCallbackException : Exception
        {
            public AssetLoadedCallbackException(string message, Exception innerException = null) : base(message, innerException) { }
        }

        public AssetBundleProxy()
        {
        }

        /// <summary>
        /// Called automatically when the game object is destroyed (Unity does this).
        /// </summary>
        void OnDestroy()
        {
            // Passing false keeps objects already loaded from the bundle alive after this proxy
            // goes away.
            UnloadBundle(false);

            // call the registered callback
            if (OnDestroyedCallback != null)
            {
                OnDestroyedCallback(this);
            }
        }

        /// <summary>
        /// Helper to load a bundle and load a prefab from it,
        /// creating a bundle proxy object that destroys itself after its asset loads
        /// </summary>
        /// <param name="bundleName"></param>
        /// <param name="bundleUrl"></param>
        /// <param name="prefabName"></param>
        public static void LoadPrefabAssetHelper(string bundleName, string bundleUrl, string prefabName, AssetLoadedCallback<GameObject> callback = null, string cacheCategory = null)
        {
            // This may return an existing proxy for the same bundle name. In that case bundleUrl
            // is not used, and the destroy flag is set on the shared proxy.
            AssetBundleProxy bundleProxy = AssetBundleProxy.CreateProxyObject(bundleName, bundleUrl);
            bundleProxy.DestroyAfterLastPendingLoad = true;
            bundleProxy.LoadPrefabAssetCoroutine(prefabName, callback, cacheCategory);
        }

        /// <summary>
        /// These are live proxies looked up by bundle name. An entry leaves the list on
        /// UnloadBundle or DestroyIfNoPendingLoads.
        /// </summary>
        private static System.Collections.Generic.List<AssetBundleProxy> AssetBundleProxies = new System.Collections.Generic.List<AssetBundleProxy>();

        /// <summary>
        /// Creates a new AssetBundleProxy object that attaches itself to a new GameObject, returns the AssetBundleProxy
        /// </summary>
        /// <param name="bundleName"></param>
        /// <param name="rootUrl">If this is omitted the bundle is loaded from the streaming assets path</param>
        /// <returns></returns>
        public static AssetBundleProxy CreateProxyObject(string bundleName, string rootUrl, int version = -1)
        {
            // Only the name is compared. A reused proxy keeps its own RootUrl and Version even if
            // different ones are passed.
            var currentProxy = AssetBundleProxies.Find(x => x.BundleName == bundleName);
            if (currentProxy != null && currentProxy.BundleName == bundleName)
                return currentProxy;

            
            var bundleGameObject = new GameObject("BundleProxy:" + bundleName);
            // The component added is always the GlobalAssetBundleProxy subclass.
            var bundleProxy = bundleGameObject.AddComponent<GlobalAssetBundleProxy>();
            bundleProxy.BundleName = bundleName;
            bundleProxy.RootUrl = rootUrl;
            bundleProxy.Version = version;

            // don't use constructor, to better accomodate script serialization
            bundleProxy._loadSuccessCount = 0;
            bundleProxy._loadFailCount = 0;
            bundleProxy._pendingLoadCount = 0;
            bundleProxy._bundleStatus = BundleStatusType.PreLoad;
            bundleProxy.DestroyAfterLastPendingLoad = false;

            AssetBundleProxies.Add(bundleProxy);
            
            return bundleProxy;
        }

        /// <summary>
        /// Unloads the bundle, unless it has not been loaded yet or is still being requested
        /// </summary>
        /// <param name="unloadAllObjects">When true, unloads all objects, even if they are referenced elsewhere</param>
        public void UnloadBundle(bool unloadAllObjects)
        {
            // The proxy leaves the registry even when the bundle is not unloaded, so a later
            // CreateProxyObject for this name makes a new proxy.
            AssetBundleProxies.Remove(this);
            // While PreLoad or Requested, the status is left alone. A pending request will still
            // set Loaded or Failed afterwards.
            if(BundleStatus != BundleStatusType.PreLoad 
            && BundleStatus != BundleStatusType.Requested)
                DoUnloadBundle(unloadAllObjects);
        }

        /// <summary>
        /// Destroys this AssetBundleProxy Unity GameObject if it is not waiting for any asset load to complete
        /// </summary>
        public bool DestroyIfNoPendingLoads()
        {
            // Removing from the registry first stops name lookups from returning a proxy that is
            // being destroyed.
            if (_pendingLoadCount <= 0)
            {
                AssetBundleProxies.Remove(this);
                Destroy(gameObject);
                return true;
            }

            return false;
        }

        /// <summary>
        /// An asynchronous call to load an asset that does not ever return anything.
        /// The entire function is handled by a callback so just "fire and forget":
        /// Example:
        /// AssetBundleProxy bp = AssetBundleProxy.CreateProxyObject("bundleName", "https://cdn.example/myBundle/");
        /// bp.LoadAssetCoroutine<GameObject>("MyPrefab.prefab", "prefab", (b, o, s, s) => { myCallBackFunction(b, o, s, s); });
        /// </summary>
        /// <typeparam name="ASSETTYPE"></typeparam>
        /// <param name="assetName"></param>
        /// <param name="ext"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public Coroutine LoadAssetCoroutine<ASSETTYPE>(string assetName, string ext,  AssetLoadedCallback<ASSETTYPE> callback, string prefabCacheCategory = null) where ASSETTYPE : UnityEngine.Object
        {
            // The callback runs later from the coroutine, never before this returns, because every
            // path yields at least once.
            return StartCoroutine(LoadAssetEnumerator(assetName, ext, callback, prefabCacheCategory));
        }

        public Coroutine LoadTextAssetCoroutine(string assetName, AssetLoadedCallback<TextAsset> callback)
        {return LoadAssetCoroutine<TextAsset>(assetName, "txt", callback);}

        public Coroutine LoadJsonAssetCoroutine<T>(string assetName, AssetLoadedCallback<T> callback)
        {
            return StartCoroutine(LoadJsonAssetEnumerator(assetName, callback));
        }

        public Coroutine LoadPrefabAssetCoroutine(string assetName, AssetLoadedCallback<GameObject> callback, string prefabCacheCategory = null)
        {
            return LoadAssetCoroutine<GameObject>(assetName, "prefab", callback, prefabCacheCategory);
        }

        public System.Collections.IEnumerator LoadAssetEnumerator<ASSETTYPE>(string assetName, string ext, AssetLoadedCallback<ASSETTYPE> callback, string prefabCacheCategory = null)  where ASSETTYPE : UnityEngine.Object
                
        {
            // The nested coroutine makes this enumerator finish only when the bundle-mode load has
            // finished.
            yield return StartCoroutine(LoadAssetEnumeratorBundleMode(assetName, ext, callback, prefabCacheCategory));
        }


        public System.Collections.IEnumerator LoadTextAssetEnumerator(string assetName, AssetLoadedCallback<TextAsset> callback)
        {
            yield return StartCoroutine(LoadAssetEnumerator( assetName,  "txt", callback));
        }


        public IEnumerator LoadJsonAssetEnumerator<T>(string assetName, AssetLoadedCallback<T> callback)
        {
            // Text is loaded first and parsed in the callback. A parse failure throws
            // AssetLoadedCallbackException, which HandleLoadComplete counts as a failed load.
            yield return StartCoroutine(LoadTextAssetEnumerator(assetName, (bundle, asset, loadedAssetName, success) =>
                                                                           { HandleLoadJsonTextAsset(bundle, asset, loadedAssetName, success, callback); }));
        }


        /// <summary>
        /// Returns true only when a cached prefab was found. In that case the callback has already
        /// run and the pending count is already decremented.
        /// </summary>
        private bool TryToLoadFromPrefabCache(string assetName, string prefabCacheCategory, AssetLoadedCallback<GameObject> callback)
        {
            var prefabCache = PrefabCache.Instance;   
            if(prefabCache != null)
            {
                var prefabFromCache = prefabCache.Find(assetName,  prefabCacheCategory);
                if(prefabFromCache != null)
                {
                    HandleLoadComplete(callback, prefabFromCache, assetName, true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is a bundle mode enumerator which is more complex as it can download the bundle from the internet and cache it depending on our bundlemode
        /// </summary>
        /// <typeparam name="ASSETTYPE"></typeparam>
        /// <param name="assetName"></param>
        /// <param name="callback"></param>
        /// <param name="prefabCacheCategory">If non-null, will attempt to insert object to cache if it's prefab type</param>
        /// <returns></returns>
        private System.Collections.IEnumerator LoadAssetEnumeratorBundleMode<ASSETTYPE>(string assetName, string ext, AssetLoadedCallback<ASSETTYPE> callback, string prefabCacheCategory = null) where ASSETTYPE : UnityEngine.Object
        {
            // set state to show a load is pending.  We set this to false later when the operation is complete
            _pendingLoadCount++;

            // Check PrefabCache
            if (typeof(ASSETTYPE) == typeof(GameObject) && TryToLoadFromPrefabCache(assetName, prefabCacheCategory, callback as AssetLoadedCallback<GameObject>))
                yield break;

            // Load Bundle
            if (_bundleStatus == BundleStatusType.PreLoad)
            {
                // Indicate we're requesting bundle, so other load asset calls are held
                _bundleStatus = BundleStatusType.Requested;

                // Only the first load on a proxy gets here. Loads started while the status is
                // Requested skip ahead and poll once per frame until it changes.
                bool doCacheBundle = false;

                string bundleRootUrl = null;
                if (string.IsNullOrEmpty(RootUrl))
                {
                    bundleRootUrl = Application.streamingAssetsPath;
                    doCacheBundle = false;
                }
                else
                {
                    bundleRootUrl = RootUrl;
                    doCacheBundle = true;
                }

                if (!bundleRootUrl.Contains("://"))
                {
                    bundleRootUrl = "file:///" + bundleRootUrl;
                }
                bundleRootUrl = bundleRootUrl.TrimEnd('/', '\\');

                // find the bundle file
                string bundlePath = string.Format("{0}/{1}.unity3d", bundleRootUrl, BundleName);

                // Tune bundle cache behavior
                doCacheBundle = doCacheBundle && Caching.enabled && Version >= 0;

                // Streaming-assets bundles are never cached. Remote ones are cached only when
                // Caching is enabled and Version is 0 or more.
                WWW download;
                if (doCacheBundle)
                {
                    // Wait for Caching system for loading 
                    while (!Caching.ready)
                    {
                        // LoadFromCacheOrDownload needs the cache system ready, so this waits one
                        // frame at a time.
                        yield return null;
                    }

                    // A cached copy is used only if it was stored under the same Version. Raising
                    // Version forces a new download.
                    download = WWW.LoadFromCacheOrDownload(bundlePath, Version);
                }
                else
                {
                    download = new WWW(bundlePath);
                }
                yield return download;

                // handle basic load errors
                var error = download.error;
                // An empty error with a null assetBundle still counts as a failure, e.g. a file
                // that is not a bundle for this platform.
                if (string.IsNullOrEmpty(error))
                {
                    if (download.assetBundle == null)
                        error = "Asset bundle corrupt or incorrect build target";
                    else
                    {
                        // The bundle stays valid after the WWW object is disposed below.
                        _loadedBundle = download.assetBundle;
                        _bundleStatus = BundleStatusType.Loaded;
                    }
                }
                if (!string.IsNullOrEmpty(error))
                {
                    _bundleStatus = BundleStatusType.Failed;
                }

                // release the WWW object
                download.Dispose();
                download = null;
            }

            // wait until bundle loaded or if load is currently in progress - so we only finish this when the bundle is done.
            while(_bundleStatus == BundleStatusType.Requested)
                yield return new WaitForEndOfFrame();

            // Check PrefabCache, once again, after waiting for previous load request to succeed or fail
            if (typeof(ASSETTYPE) == typeof(GameObject) && TryToLoadFromPrefabCache(assetName, prefabCacheCategory, callback as AssetLoadedCallback<GameObject>))
                yield break;

            // did we get error?  if so bail out early
            if (_bundleStatus == BundleStatusType.Failed || _bundleStatus == BundleStatusType.Unloaded)
            {
                // Unloaded covers a bundle unloaded while loads were waiting. The failure is
                // reported after a frame wait, like success.
                yield return new WaitForEndOfFrame();
                HandleLoadComplete<ASSETTYPE>(callback, null, assetName, false);                  // alert callback that we couldn't load the asset
                yield break;
            }

            // e.g. "ui/button" is looked up as "ui|button".
            string internalName = assetName.Replace('/', FolderSeparator);       // support for really old-skool versions of the bundling system.
            
            // load the requested asset from the bundle
            ASSETTYPE obj = this._loadedBundle.Load(internalName, typeof(ASSETTYPE)) as ASSETTYPE;
            
            // if cache category was provided, add the object to the cache
            if (typeof(ASSETTYPE) == typeof(GameObject))
            {
                // This runs for every GameObject load, even when prefabCacheCategory is null. The
                // category is passed on unchanged.
                var prefabCache = PrefabCache.Instance;
                if(prefabCache != null) prefabCache.Add(obj as GameObject, assetName, prefabCacheCategory);
            }

            yield return new WaitForEndOfFrame();
            // success is true whenever the bundle loaded, so obj can still be null if the name or
            // type did not match.
            HandleLoadComplete<ASSETTYPE>(callback, obj, assetName, true);                  // alert callback that we got the bundle OK

            yield break;
        }

        /// <summary>
        /// General helper for the end of an async asset load operation
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="success"></param>
        /// <param name="bundle"></param>
        /// <param name="obj"></param>
        private void HandleLoadComplete<ASSETTYPE>(AssetLoadedCallback<ASSETTYPE> callback, ASSETTYPE obj, string assetName, bool success) where ASSETTYPE : UnityEngine.Object
        {
            // A callback can throw AssetLoadedCallbackException to have the load counted as
            // failed. Any other exception skips the counting and the pending decrement below.
            if (callback != null)
            {
                try
                {
                    callback(this, obj, assetName, success);
                }
                catch (AssetLoadedCallbackException)
                {
                    success = false;
                }
            }

            if (success)
            {
                _loadSuccessCount++;
            }
            else
            {
                _loadFailCount++;
            }

            // With two loads pending, the first completion goes 2 to 1 with no event. The second
            // goes 1 to 0 and reports the totals.
            _pendingLoadCount--;
            if (_pendingLoadCount <= 0)
            {
                // check for any all done callback
                if (OnAllLoadedCallback != null)
                {
                    OnAllLoadedCallback(this, _loadSuccessCount, _loadFailCount);
                }
            }

            // destroy if needed
            if (DestroyAfterLastPendingLoad)
            {
                // Nothing is destroyed while another load is still pending.
                DestroyIfNoPendingLoads();
            }

        }

        /// <summary>
        /// Performs the actual unload of the AssetBundle as called from OnDestroy/Unload
        /// </summary>
        private void DoUnloadBundle(bool unloadAllObjects)
        {
            // The null check lets a second unload, or an unload after a failed download, just set
            // the status.
            if (_loadedBundle != null)
            {
                _loadedBundle.Unload(unloadAllObjects);
                _loadedBundle = null;
            }

            _bundleStatus = BundleStatusType.Unloaded;
        }

        /// <summary>
        /// General helper for the end of an async asset load operation
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="asset"></param>
        /// <param name="assetName"></param>
        /// <param name="success"></param>
        /// <param name="callback"></param>
        private void HandleLoadJsonTextAsset<T>(AssetBundleProxy bundle, TextAsset asset, string assetName, bool success, AssetLoadedCallback<T> callback)
        {
            // A failed text load is passed on as a failure with default(T).
            if (!success)
            {
                if (callback != null)
                {
                    callback(bundle, default(T), assetName, false);
                }
                return;
            }
            
            T temp = default(T);
            try
            {
                var reader = new JsonFx.Json.JsonReader(asset.text);
                temp = reader.Deserialize<T>();
            }
            catch (Exception e)
            {
                if (callback != null)
                {
                    callback(bundle, default(T), assetName, false);
                }
                // The callback has already been told of the failure. The throw makes
                // HandleLoadComplete count it as failed too.
                throw new AssetLoadedCallbackException(string.Format("Failed parsing Json text for asset {0}", assetName), e);
            }
            if (callback != null)
            {
                callback(bundle, temp, assetName, success);
            }
        }

        #region Serialization

        /// <summary>
        /// Nothing of the proxy is persisted. Its state is set by CreateProxyObject at runtime.
        /// </summary>
        public override void Unity_Serialize()
        {
        }

        public override void Unity_Deserialize()
        {
        }

        public override void Unity_RemapPPtrs()
        {
        }
        #endregion
    }
}
