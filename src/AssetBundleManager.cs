/*
 * Keeps asset bundles loaded and reference-counted as a singleton that survives scene loads. A
 * request goes through LoadAssetBundle, which remaps the name to a variant, starts a download in
 * m_DownloadingWWWs unless the bundle is loaded or already downloading, and queues the
 * dependencies the manifest lists; an operation is then added to m_InProgressOperations. Each
 * frame Update moves finished downloads into m_LoadedAssetBundles or records an error string, then
 * ticks the operations and drops those that report completion. The manifest must come first
 * through Initialize, since hashes, variants and dependencies are read from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

public class AssetBundleManager : MonoBehaviourSingleton<AssetBundleManager>
{
    public const string DownloadingErrorTimeout = "Timeout";
    public const string DownloadingErrorMainAssetEmpty = "MainAssetEmpty";

    /// <summary>
    /// Result codes for the retry dialog and for stored error strings; web errors add the HTTP
    /// status to the base, so a 503 becomes 210503.
    /// </summary>
    const int ResultCodeDownloadTimeout = 200001;
    const int ResultCodeDownloadFailed = 200002;
    const int ResultCodeWebErrorBase = 210000;

    string m_BaseDownloadingURL = string.Empty;
    string[] m_Variants = new string[] { };
    AssetBundleManifest m_AssetBundleManifest = null;
    /// <summary>
    /// Counts consecutive retried requests from Initialize or loadAssetAsync; it scales the timeout
    /// of new downloads and any non-retry request resets it to zero.
    /// </summary>
    int retryCount = 0;
    public bool OutputLeakLog;

    /// <summary>
    /// Bundle name to loaded bundle and its reference count; entries are added only by Update,
    /// after a download finished without error.
    /// </summary>
    Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
    /// <summary>
    /// Downloads in flight; Update removes and disposes each one once it errors, finishes or times
    /// out.
    /// </summary>
    Dictionary<string, WWWExtend> m_DownloadingWWWs = new Dictionary<string, WWWExtend>();
    /// <summary>
    /// Error strings in the form "code:text" per bundle; while an entry exists GetLoadedAssetBundle
    /// returns null for that bundle, and entries stay until ClearDownloadError empties the whole
    /// dictionary.
    /// </summary>
    Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
    List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();
    /// <summary>
    /// Dependency lists recorded when a bundle is first downloaded, used to check readiness and to
    /// release the dependencies on unload.
    /// </summary>
    Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();
    /// <summary>
    /// Extra requests made while a bundle was still downloading; Update adds them to the new
    /// reference count so each request holds its own reference.
    /// </summary>
    Dictionary<string, int> m_DownloadingWWWsDuplicatedCount = new Dictionary<string, int>();

    /// <summary>
    /// Timeouts in seconds; the retry loop uses them directly, while LoadAssetBundleInternal
    /// multiplies the default by the retry count and caps it at the maximum.
    /// </summary>
    public static float TimeoutSecondDefault = 60f;
    public static float TimeoutSecondMax = 60f;

    /// <summary>
    /// AssetBundleManifestが設定されたらtrue
    /// </summary>
    public bool Initialized { get; private set; }

    public string BaseDownloadingURL
    {
        get
        {
            return m_BaseDownloadingURL;
        }

        set
        {
            m_BaseDownloadingURL = value;
        }
    }

    public string[] Variants
    {
        get
        {
            return m_Variants;
        }

        set
        {
            m_Variants = value;
        }
    }

    /// <summary>
    /// The manifest load operation sets this once its asset is read, which also marks the manager
    /// initialized for CoDownloadAssetBundle.
    /// </summary>
    public AssetBundleManifest AssetBundleManifestObject
    {
        set
        {
            Initialized = true;
            m_AssetBundleManifest = value;
        }
        get
        {
            return m_AssetBundleManifest;
        }
    }

    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// True only while OnDestroy runs; it makes GetLoadedAssetBundle return bundles whose
    /// dependencies are already gone so they can still be unloaded.
    /// </summary>
    private bool IsFinalize = false;
    void OnDestroy()
    {
        IsFinalize = true;
        try
        {
            // Keys are copied because unloading removes entries from the dictionary being walked.
            List<string> findKeyList = new List<string>(m_LoadedAssetBundles.Keys);
            foreach (var key in findKeyList)
            {
                LoadedAssetBundle bundle;
                if (m_LoadedAssetBundles.TryGetValue(key, out bundle) && bundle != null)
                {
                    // Forcing a positive count down to one lets the following unload drop it to
                    // zero and actually free the bundle, however many references remained.
                    if (bundle.m_ReferencedCount >= 1)
                    {
                        bundle.m_ReferencedCount = 1;
                    }
                }
                unloadAssetBundle(key);
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            try
            {
                // Second pass over whatever the first pass left, such as bundles whose count was
                // zero or below or those skipped after an exception; exceptions are swallowed at
                // each stage so the later stages still run.
                List<string> unloadKeyList = new List<string>(m_LoadedAssetBundles.Keys);
                foreach (var key in unloadKeyList)
                {
                    LoadedAssetBundle bundle;
                    if (m_LoadedAssetBundles.TryGetValue(key, out bundle) && bundle != null)
                    {
                        // Unload(false) frees the bundle but keeps assets already loaded from it.
                        bundle.m_AssetBundle.Unload(false);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Downloads still in flight are disposed, unloading any bundle they had already
                // produced.
                foreach (var www in m_DownloadingWWWs)
                {
                    if (www.Value != null)
                    {
                        var wwwEx = www.Value;
                        if (wwwEx.assetBundle != null)
                        {
                            wwwEx.assetBundle.Unload(false);
                        }
                        wwwEx.Dispose();
                    }
                }
                IsFinalize = false;
            }
        }
    }

    // Load AssetBundleManifest.
    public AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName, bool retry = false)
    {
        // A retry raises the counter that lengthens download timeouts; a fresh call resets it.
        if (retry)
            retryCount++;
        else
            retryCount = 0;
        // The manifest skips variant remapping and dependency loading, since both need the
        // manifest itself.
        LoadAssetBundle(manifestAssetBundleName, true);
        var operation = new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
        m_InProgressOperations.Add(operation);
        return operation;
    }

    // Get loaded AssetBundle, only return vaild object when all the dependencies are downloaded successfully.
    public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
    {
        // A recorded error makes the bundle count as unavailable, and error carries that message
        // back.
        if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
        {
            return null;
        }

        LoadedAssetBundle bundle = null;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        if (bundle == null)
        {
            return null;
        }

        // No dependencies are recorded, only the bundle itself is required.
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
        {
            return bundle;
        }

        // Make sure all dependencies are loaded
        foreach (var dependency in dependencies)
        {
            // Wait all the dependent assetBundles being loaded.
            if (m_DownloadingErrors.TryGetValue(dependency, out error))
            {
                // When a dependency has a recorded error the bundle is still returned, with error
                // set to the dependency's message.
                return bundle;
            }

            LoadedAssetBundle dependentBundle;
            m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
            if (dependentBundle == null)
            {
                // Upon Finalize OnDestory, other bundles are also being destroyed at this time and inconsistent states may occur.
                // Return the already loaded asset bundle to reduce the player's discomfort.
                // 
                // If only return is used, the coroutines that are in the middle of calling CoLoadLevel or CoLoadAssetFull etc. will never return.
                return IsFinalize ? bundle : null;
            }
        }

        return bundle;
    }

    // Returns true when the bundle holding the asset is already in the cache or no download is needed.
    public bool IsVersionCached(AssetLoader.Type type, string assetName)
    {
        // In Resources mode, and for types without a path table entry, nothing is fetched from
        // bundles, so the answer is true.
        if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources)
        {
            return true;
        }

        AssetLoader.DualPath dualPath;
        if (!AssetLoader.pathTable.TryGetValue(type, out dualPath))
        {
            return true;
        }

        // For OneOnOne bundles the asset name is appended to the path. Bundle names are compared
        // in lower case.
        string path = dualPath.AssetBundleType == AssetLoader.ABType.OneOnOne
            ? dualPath.AssetBundlePath + assetName
            : dualPath.AssetBundlePath;
        string assetBundleName = path.ToLower();
        string url = m_BaseDownloadingURL + assetBundleName;
        // Uses the same URL and manifest hash as the download, so a changed hash counts as not
        // cached. Example: path "ui/" with asset "Icon" on a OneOnOne type gives bundle "ui/icon"
        // and URL base plus "ui/icon".
        return Caching.IsVersionCached(url, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName));
    }

    public Coroutine DownloadAssetBundle(AssetLoader.Type type, string assetName)
    {
        return StartCoroutine(CoDownloadAssetBundle(type, assetName));
    }

    /// <summary>
    /// Downloads into the cache the bundle holding one asset, initializing the manager first if
    /// needed, and loops through a retry dialog until the download succeeds or the player declines.
    /// </summary>
    IEnumerator CoDownloadAssetBundle(AssetLoader.Type type, string assetName)
    {
        if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources)
        {
            yield break;
        }

        AssetLoader.DualPath dualPath;
        if (!AssetLoader.pathTable.TryGetValue(type, out dualPath))
        {
            yield break;
        }

        // Without a manifest there is no hash to download against, so initialization runs first
        // behind a loading indicator.
        if (!MonoBehaviourSingleton<AssetBundleManager>.Instance.Initialized)
        {
            MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
            yield return MonoBehaviourSingleton<AssetManager>.Instance.InitializeAssetBundleManager();
            MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
        }

        if (IsVersionCached(type, assetName))
        {
            yield break;
        }

        string path = dualPath.AssetBundleType == AssetLoader.ABType.OneOnOne
            ? dualPath.AssetBundlePath + assetName
            : dualPath.AssetBundlePath;
        string assetBundleName = path.ToLower();
        string url = m_BaseDownloadingURL + assetBundleName;

        int downloadRetryCount = 0;
        while (true)
        {
            int resultCode = 0;
            string errorMessage = string.Empty;

            // Each pass builds a fresh request and hands it the attempt number through retryCount.
            var download = WWWExtend.LoadFromCacheOrDownload(url, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
            if (download == null)
            {
                resultCode = ResultCodeDownloadFailed;
            }
            else
            {
                download.timeoutSecond = TimeoutSecondDefault;
                download.timeoutSecondMax = TimeoutSecondMax;
                download.retryCount = downloadRetryCount;

                // Polls once per frame until the request finishes or reports a timeout.
                while (!download.isDone && !download.IsTimeout())
                {
                    yield return null;
                }

                // A timeout gives 200001 with the bundle name as message; any other error except
                // 404 gives 210000 plus the HTTP status; a 404 or no error leaves resultCode at
                // zero, which ends the loop as a success.
                if (download.IsTimeout())
                {
                    resultCode = ResultCodeDownloadTimeout;
                    errorMessage = assetBundleName;
                }
                else if (!string.IsNullOrEmpty(download.error) && !ErrorUtility.Is404NotFound(download.error))
                {
                    resultCode = ResultCodeWebErrorBase + download.GetResponseStatusCode();
                    errorMessage = download.error;
                }
                download.Dispose();
            }

            if (resultCode == 0)
            {
                break;
            }

            bool isRetry = false;
            // The error is saved and the player asked whether to retry; the dialog callback sets
            // isRetry.
            MonoBehaviourSingleton<PrefsManager>.Instance.SaveHttpError(resultCode, errorMessage);
            yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowRetryDialog(resultCode, ret => isRetry = ret);

            if (!isRetry)
            {
                // Declining sends the game back to the login scene and ends the coroutine.
                SceneManager.ResetScene(ScenePattern.Login);
                break;
            }

            downloadRetryCount++;
            // All recorded download errors are cleared, not only this bundle's, before the next
            // attempt.
            ClearDownloadError();
        }
    }

    protected void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest = false)
    {
        if (!isLoadingAssetBundleManifest)
        {
            assetBundleName = RemapVariantName(assetBundleName);
        }

        // True means the bundle was already loaded or downloading, so the earlier request already
        // queued its dependencies.
        bool alreadyRequested = LoadAssetBundleInternal(assetBundleName, isLoadingAssetBundleManifest);

        // Load dependencies.
        if (!alreadyRequested && !isLoadingAssetBundleManifest)
        {
            LoadDependencies(assetBundleName);
        }
    }

    // Remaps the asset bundle name to the best fitting asset bundle variant.
    protected string RemapVariantName(string assetBundleName)
    {
        string[] bundlesWithVariant = m_AssetBundleManifest.GetAllAssetBundlesWithVariant();

        if (Array.IndexOf(bundlesWithVariant, assetBundleName) < 0)
        {
            return assetBundleName;
        }

        // Get base bundle name
        string baseName = assetBundleName.Split('.')[0];

        // Picks, among variants sharing the base name, the one whose variant comes earliest in
        // m_Variants. Example: m_Variants {"hd","sd"}, request "ui.sd", candidates "ui.sd" (index
        // 1) and "ui.hd" (index 0) give "ui.hd".
        int bestFit = int.MaxValue;
        int bestFitIndex = -1;
        // Loop all the assetBundles with variant to find the best fit variant assetBundle.
        for (int i = 0; i < bundlesWithVariant.Length; i++)
        {
            string[] curSplit = bundlesWithVariant[i].Split('.');
            string curBaseName = curSplit[0];
            // Names in this list carry a variant, so the part after the dot is the variant.
            string curVariant = curSplit[1];

            if (curBaseName != baseName)
                continue;

            int found = Array.IndexOf(m_Variants, curVariant);

            if (found != -1 && found < bestFit)
            {
                bestFit = found;
                bestFitIndex = i;
            }
        }

        if (bestFitIndex != -1)
        {
            return bundlesWithVariant[bestFitIndex];
        }
        else
        {
            // No variant of this base appears in m_Variants, so the requested name is kept.
            return assetBundleName;
        }
    }

    protected bool IsAlreadyLoadedAssetBundle(string assetBundleName)
    {
        LoadedAssetBundle bundle = null;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        if (bundle != null)
        {
            return true;
        }
        return false;
    }

    // Where we actuall call WWW to download the assetBundle.
    protected bool LoadAssetBundleInternal(string assetBundleName, bool isLoadingAssetBundleManifest)
    {
		// Already loaded.
		LoadedAssetBundle bundle = null;
		m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        if (bundle != null)
        {
            bundle.m_ReferencedCount++;
            return true;
        }

        // A bundle still downloading has no entry to count on yet, so extra requests are tallied
        // here. Example: three requests during one download end with a reference count of 1 + 2 =
        // 3.
        if (m_DownloadingWWWs.ContainsKey(assetBundleName))
        {
            if (!m_DownloadingWWWsDuplicatedCount.ContainsKey(assetBundleName))
            {
                m_DownloadingWWWsDuplicatedCount[assetBundleName] = 0;
            }
            m_DownloadingWWWsDuplicatedCount[assetBundleName]++;
            return true;
        }

        WWWExtend downloadingWww = null;
        var url = m_BaseDownloadingURL + assetBundleName;

        // For manifest assetbundle, always download it as we don't have hash for it.
        if (isLoadingAssetBundleManifest)
        {
            downloadingWww = new WWWExtend(url);
        }
        else
        {
            downloadingWww = WWWExtend.LoadFromCacheOrDownload(url, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
        }
        // Grows with retries but is capped: a default and maximum of 60 always give 60; with a
        // maximum of 180 and retryCount 1, min(120, 180) gives 120.
        downloadingWww.timeoutSecond = Mathf.Min(TimeoutSecondDefault * (retryCount + 1), TimeoutSecondMax);

        m_DownloadingWWWs.Add(assetBundleName, downloadingWww);

        return false;
    }

    protected void LoadDependencies(string assetBundleName)
    {
        if (m_AssetBundleManifest == null)
        {
            Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
            return;
        }

        // Get dependecies from the AssetBundleManifest object..
        var dependencies = m_AssetBundleManifest.GetAllDependencies(assetBundleName);
        if (dependencies.Length == 0)
            return;

        // Dependencies are remapped to variants the same way as the requested bundle.
        for (int i = 0; i < dependencies.Length; ++i)
            dependencies[i] = RemapVariantName(dependencies[i]);

        // Record and load all dependencies.
        if (!m_Dependencies.ContainsKey(assetBundleName))
            m_Dependencies.Add(assetBundleName, dependencies);
        // Each dependency gets one reference per parent download, which UnloadDependencies gives
        // back once the parent is fully unloaded; only the first recorded list is kept.
        for (int i = 0; i < dependencies.Length; i++)
            LoadAssetBundleInternal(dependencies[i], false);
    }

	public static void UnloadAssetBundle(string assetBundleName)
	{
        if (MonoBehaviourSingleton<AssetBundleManager>.IsExist)
        {
            MonoBehaviourSingleton<AssetBundleManager>.Instance.unloadAssetBundle(assetBundleName);
        }
    }

    void unloadAssetBundle(string assetBundleName)
    {
        UnloadAssetBundleInternal(assetBundleName);
        // Dependencies are released only after the bundle's own count reached zero and its entry
        // was removed.
        if (!IsAlreadyLoadedAssetBundle(assetBundleName))
        {
            UnloadDependencies(assetBundleName);
        }
    }

    protected void UnloadDependencies(string assetBundleName)
    {
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
        {
            return;
        }

        foreach (var dependency in dependencies)
        {
            UnloadAssetBundleInternal(dependency);
        }

        // Dropping the list keeps a later unload of the same name from releasing the dependencies
        // twice.
        m_Dependencies.Remove(assetBundleName);
    }

    protected void UnloadAssetBundleInternal(string assetBundleName)
    {
        string error;
        // Goes through GetLoadedAssetBundle, so a bundle with a recorded error, or with a missing
        // dependency outside OnDestroy, is not decremented.
        var bundle = GetLoadedAssetBundle(assetBundleName, out error);
        if (bundle == null)
        {
            return;
        }

        // At zero the bundle is unloaded, keeping assets already taken from it, and forgotten.
        if (--bundle.m_ReferencedCount == 0)
        {
            Debug.Log("AssetBundleに依存しているassetが存在しなくなったので破棄 bundle = " + assetBundleName);
            bundle.m_AssetBundle.Unload(false);
            m_LoadedAssetBundles.Remove(assetBundleName);
            DebugLoadedAssetBundle.Remove(assetBundleName);
        }
    }

    public HashSet<string> DebugLoadedAssetBundle = new HashSet<string>();

    void Update()
    {
        // Collect all the finished WWWs.
        var keysToRemove = new List<string>();
        // Errors are checked before completion, so a finished request with an error is recorded as
        // a failure. Example: HTTP 500 stores "210500:" followed by the error text.
        foreach (var keyValue in m_DownloadingWWWs)
        {
            var downloadingWww = keyValue.Value;
            if (downloadingWww.error != null)
            {
                int code = downloadingWww.GetResponseStatusCode();
                var result = ResultCodeWebErrorBase + code;
                var err = result + ":" + downloadingWww.error;

                m_DownloadingErrors[keyValue.Key] = err;
                if (ErrorUtility.Is404NotFound(downloadingWww.error))
                {
                    Debug.Log("404! = " + keyValue.Key);
                }
                keysToRemove.Add(keyValue.Key);
            }
            else if (downloadingWww.isDone)
            {
                // to set NOT to back up the file saved in Cache folder to iCloud
                if (downloadingWww.assetBundle != null)
                {
                    SetNoBackupFlagForCacheDir();
                }

                // The new entry starts at one reference plus any requests made during the
                // download.
                m_LoadedAssetBundles.Add(keyValue.Key, new LoadedAssetBundle(downloadingWww.assetBundle));
                int countDuplicated = 0;
                if (m_DownloadingWWWsDuplicatedCount.TryGetValue(keyValue.Key, out countDuplicated))
                {
                    m_LoadedAssetBundles[keyValue.Key].m_ReferencedCount += countDuplicated;
                    m_DownloadingWWWsDuplicatedCount.Remove(keyValue.Key);
                }
                keysToRemove.Add(keyValue.Key);
            }
            else if (downloadingWww.IsTimeout())
            {
                // Timeouts are recorded as "200001:" plus the bundle name.
                m_DownloadingErrors[keyValue.Key] = ResultCodeDownloadTimeout + ":" + keyValue.Key;
                keysToRemove.Add(keyValue.Key);
            }
        }

        // Remove the finished WWWs.
        foreach (var key in keysToRemove)
        {
            // Removal happens after the loop because a dictionary cannot change while it is being
            // enumerated.
            var wwwEx = m_DownloadingWWWs[key];
            m_DownloadingWWWs.Remove(key);
            wwwEx.Dispose();
        }

        // Update all in progress operations
        for (int i = 0; i < m_InProgressOperations.Count;)
        {
            // An operation returning false is finished and dropped; the index advances only when
            // it stays, so none is skipped.
            if (!m_InProgressOperations[i].Update())
            {
                m_InProgressOperations.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    // Load asset from the given assetBundle.


    public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type, bool retry = false)
    {
        if (!MonoBehaviourSingleton<AssetBundleManager>.IsExist)
        {
            return null;
        }
        return MonoBehaviourSingleton<AssetBundleManager>.Instance.loadAssetAsync(assetBundleName, assetName, type, retry);
    }

    AssetBundleLoadAssetOperation loadAssetAsync(string assetBundleName, string assetName, Type type, bool retry = false)
    {
        AssetBundleLoadAssetOperation operation = null;
        if (retry)
            retryCount++;
        else
            retryCount = 0;
        // Starts or reuses the bundle download, then queues an operation that Update ticks each
        // frame.
        LoadAssetBundle(assetBundleName);
        operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type);
        m_InProgressOperations.Add(operation);
        return operation;
    }

    // Load level from the given assetBundle.
    public AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
    {
        AssetBundleLoadOperation operation = null;

        // Level loads leave retryCount alone, so they keep the timeout scaling the last asset
        // request set.
        LoadAssetBundle(assetBundleName);
        operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);

        m_InProgressOperations.Add(operation);

        return operation;
    }

    public static AssetBundleLoadAssetOperation LoadAsync<T>(string assetBundleName, string assetName = null)
    {
        // With no asset name given, the asset is looked up under the bundle's own name.
        if (assetName == null) assetName = assetBundleName;
        return LoadAssetAsync(assetBundleName, assetName, typeof(T));
    }    
    
    public static void ClearDownloadError()
    {
        MonoBehaviourSingleton<AssetBundleManager>.Instance.clearDownloadError();
    }

    public void clearDownloadError()
    {
        // Clears errors for every bundle; until then GetLoadedAssetBundle reports a failed bundle
        // as unavailable.
        m_DownloadingErrors.Clear();
    }

    public static void SetNoBackupFlagForCacheDir()
    {
    }
}
