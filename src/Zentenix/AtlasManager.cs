/*
 * Component built on MonoBehaviourSingleton that stays across scene loads and reference-counts UI
 * atlases in two tables. Reference atlases are keyed by the placeholder UIAtlas on a prefab: the
 * first Load starts a coroutine that loads the real atlas prefab through AssetLoader, instantiates
 * it as a child and sets it as the placeholder's replacement, and later loads only raise the
 * count. Non-reference atlases are keyed by a normalized name, are fetched the same way and can be
 * read through GetLoadedAtlas. UnLoad lowers a count and at zero destroys the instance and drops
 * the entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    public class AtlasManager : MonoBehaviourSingleton<AtlasManager>
    {
        #region Const

        public const string ReferenceAtlasPath = "Assets/Operation/Resources/ReferenceAtlas";

        #endregion

        #region Type

        // ロードを必要としないアトラスの管理用クラス
        [Serializable]
        public class LoadedAtlas
        {
            /// <summary>
            /// Atlas is the instantiated copy and stays null until the load coroutine finishes;
            /// Count is the number of Load calls not yet matched by an UnLoad.
            /// </summary>
            public UIAtlas Atlas;
            public int Count;
            public bool referencedFirst;
        }

        #endregion

        #region Property

        /// <summary>
        /// False when no manager exists, and counts only reference-atlas loads still running.
        /// </summary>
        public static bool IsLoading
        {
            get { return IsExist && Instance.loadingCount > 0; }
        }

        #endregion

        #region MonoBehaviour

        public override void Awake()
        {
            base.Awake();

            DontDestroyOnLoad(gameObject);
        }

        private IEnumerator Start()
        {
            yield break;
        }

        private void Update()
        {
        }

        /// <summary>
        /// Loaded atlases are children of this object and are destroyed with it, so only the
        /// bookkeeping is cleared here.
        /// </summary>
        private void OnDestroy()
        {
            loadedTable.Clear();
            nonRefLoadedTable.Clear();
        }

        #endregion

        /// <summary>
        /// For each name, unloads the sprite material of only the first atlas with that exact name.
        /// FindObjectsOfTypeAll also returns assets that are not in the scene, names with no match
        /// are skipped, and neither table is updated.
        /// </summary>
        public void DestroyAtlas(params string[] atlasNames)
        {
            var atlasList = Resources.FindObjectsOfTypeAll<UIAtlas>();

            foreach (var atlasName in atlasNames)
            {
                foreach (var atlas in atlasList.Where(a => a.name == atlasName))
                {
                    Resources.UnloadAsset(atlas.spriteMaterial);
                    break;
                }
            }
        }

        #region Ref Atlas

        public void Load(GameObject prefab)
        {
            var atlas = prefab.GetComponent<UIAtlas>();
            var helper = prefab.GetComponent<ReferenceAtlasHelper>();
            // Prefabs without both a UIAtlas and a ReferenceAtlasHelper are ignored.
            if (!atlas || !helper)
            {
                return;
            }

            LoadedAtlas loaded;
            if (!loadedTable.TryGetValue(atlas, out loaded))
            {
                // An untracked atlas that already has a replacement is neither counted nor loaded,
                // so a later UnLoad for it finds no entry.
                if (atlas.replacement)
                {
                    if (DebugLog)
                    {
                        Debug.Log(string.Format("Already Loaded: Atlas \"{0}\" is already replaced by \"{1}\"", atlas.name, atlas.replacement.name));
                    }
                    return;
                }

                // The entry is stored before the coroutine starts, so loads that arrive during the
                // download only raise Count.
                loadedTable[atlas] = new LoadedAtlas
                {
                    Count = 1,
                    referencedFirst = (atlas.replacement != null),
                };
                if (DebugLog)
                {
                    Debug.Log(string.Format("Load: Atlas \"{0}\"", atlas.name));
                }
                StartCoroutine(CoLoad(atlas, helper.AtlasName));
            }
            else
            {
                loaded.Count++;
                if (DebugLog)
                {
                    Debug.Log(string.Format("Reload: Atlas \"{0}\" Count=\"{1}\"", atlas.name, loaded.Count));
                }
            }
        }

        public void UnLoad(GameObject prefab)
        {
            var atlas = prefab.GetComponent<UIAtlas>();
            // Unlike Load, this path does not require a ReferenceAtlasHelper; untracked atlases
            // are ignored.
            if (!atlas)
            {
                return;
            }

            LoadedAtlas loaded;
            if (!loadedTable.TryGetValue(atlas, out loaded))
            {
                if (DebugLog)
                {
                    Debug.Log(string.Format("Already UnLoaded: Atlas \"{0}\"", atlas.name));
                }
                return;
            }
            loaded.Count--;

            if (DebugLog)
            {
                Debug.Log(string.Format("UnLoad: Atlas \"{0}\" Count=\"{1}\"", atlas.name, loaded.Count));
            }

            // At zero the instance, if it has loaded, is destroyed and the placeholder's
            // replacement cleared so it no longer points at a destroyed atlas.
            if (loaded.Count <= 0)
            {
                if (DebugLog)
                {
                    Debug.Log(string.Format("Destroy: Atlas \"{0}\"", atlas.name));
                }
                if (loaded.Atlas)
                {
                    Destroy(loaded.Atlas.gameObject);
                }
                loadedTable.Remove(atlas);
                atlas.replacement = null;
            }
        }

        /// <summary>
        /// Raises loadingCount at the start and lowers it on each of its three exit paths.
        /// </summary>
        IEnumerator CoLoad(UIAtlas atlas, string atlasName)
        {
            loadingCount++;
            if (DebugLog)
            {
                Debug.Log(string.Format("Start Loading: atlas \"{0}\" loadingCount={1}", atlasName, loadingCount));
            }

            var loader = AssetLoader.Create();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Atlas, atlasName);

            var prefab = loader.GetAsset<GameObject>();
            if (prefab == null)
            {
                loader.UnLoadAll();

                loadingCount--;
                if (DebugLog)
                {
                    Debug.Log(string.Format("Finish Loading: atlas \"{0}\" loadingCount={1}", atlasName, loadingCount));
                }
                yield break;
            }

            LoadedAtlas entry;
            // A missing entry means UnLoad took the count to zero during the download, so the
            // asset is released and nothing is instantiated.
            if (!loadedTable.TryGetValue(atlas, out entry))
            {
                loader.UnLoadAll();

                loadingCount--;
                yield break;
            }

            // Instantiated as a child of the manager, so its lifetime follows the manager's
            // object.
            var go = NGUITools.AddChild(gameObject, prefab);
            var loadedAtlas = go.GetComponent<UIAtlas>();
            atlas.replacement = loadedAtlas;
            if (DebugLog)
            {
                Debug.Log(string.Format("ReplacementAtlas: From={0}, To={1}", atlas.name, loadedAtlas.name));
            }
            // The entry was looked up above, before the atlas was instantiated.
            entry.Atlas = loadedAtlas;

            // The loader is released once the instance exists; the instance stays.
            loader.UnLoadAll();

            loadingCount--;
        }

        #endregion

        #region Non Ref Atlas

        /// <summary>
        /// Returns a coroutine in both branches so callers can always yield on it. For an existing
        /// entry it ends at once without waiting for a load still running, so Atlas may still be
        /// null.
        /// </summary>
        public Coroutine Load(string atlasName)
        {
            atlasName = NormalizeAtlasName(atlasName);

            LoadedAtlas loaded;
            if (!nonRefLoadedTable.TryGetValue(atlasName, out loaded))
            {
                nonRefLoadedTable[atlasName] = new LoadedAtlas
                {
                    Count = 1,
                };

                return StartCoroutine(CoLoad(atlasName));
            }
            loaded.Count++;

            return StartCoroutine(CoEmpty());
        }

        public void UnLoad(string atlasName)
        {
            atlasName = NormalizeAtlasName(atlasName);
            LoadedAtlas loaded;
            if (!nonRefLoadedTable.TryGetValue(atlasName, out loaded))
            {
                // Names that are not tracked are ignored.
                return;
            }
            loaded.Count--;

            if (loaded.Count <= 0)
            {
                if (loaded.Atlas)
                {
                    Destroy(loaded.Atlas.gameObject);
                }
                nonRefLoadedTable.Remove(atlasName);
            }
        }

        /// <summary>
        /// Returns null when the name is not tracked, or when it is tracked but its load has not
        /// finished or failed.
        /// </summary>
        public UIAtlas GetLoadedAtlas(string atlasName)
        {
            atlasName = NormalizeAtlasName(atlasName);
            LoadedAtlas loaded;
            if (nonRefLoadedTable.TryGetValue(atlasName, out loaded))
            {
                return loaded.Atlas;
            }
            return null;
        }

        IEnumerator CoLoad(string atlasName)
        {
            var loader = AssetLoader.Create();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Atlas, atlasName);

            var prefab = loader.GetAsset<GameObject>();
            // On a failed load the entry stays in the table with a null Atlas and its count
            // unchanged.
            if (prefab == null)
            {
                loader.UnLoadAll();
                yield break;
            }

            LoadedAtlas loaded;
            if (!nonRefLoadedTable.TryGetValue(atlasName, out loaded))
            {
                loader.UnLoadAll();
                yield break;
            }

            var go = NGUITools.AddChild(gameObject, prefab);
            var atlas = go.GetComponent<UIAtlas>();
            // The entry was looked up above, before the atlas was instantiated.
            loaded.Atlas = atlas;

            loader.UnLoadAll();
        }

        IEnumerator CoEmpty()
        {
            yield break;
        }

        #endregion

        #region Util

        /// <summary>
        /// Only in Resources mode is the prefix swapped, so UIAtlas_Top becomes UIAtlas_Ref_Top. In
        /// every mode "(Clone)" is removed, so an instance named UIAtlas_Top(Clone) maps to the
        /// same key as UIAtlas_Top.
        /// </summary>
        static string NormalizeAtlasName(String atlasName)
        {
            if (SystemSetting.IsExist && SystemSetting.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources)
            {
                if (atlasName.StartsWith("UIAtlas_") && !atlasName.StartsWith("UIAtlas_Ref_"))
                {
                    atlasName = atlasName.Replace("UIAtlas_", "UIAtlas_Ref_");
                }
            }
            atlasName = atlasName.Replace("(Clone)", string.Empty);
            return atlasName;
        }

        #endregion

        #region Field

        /// <summary>
        /// Turns the Debug.Log tracing on; defaults to false.
        /// </summary>
        bool DebugLog;

        /// <summary>
        /// Keyed by the placeholder UIAtlas object, not by name.
        /// </summary>
        Dictionary<UIAtlas, LoadedAtlas> loadedTable = new Dictionary<UIAtlas, LoadedAtlas>();
        Dictionary<string, LoadedAtlas> nonRefLoadedTable = new Dictionary<string, LoadedAtlas>();

        /// <summary>
        /// Number of reference-atlas load coroutines currently running.
        /// </summary>
        int loadingCount;

        #endregion
    }
}
