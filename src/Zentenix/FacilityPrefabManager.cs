/*
 * Caches home-town and ball-club facility prefabs and finds them three ways: by lower-cased image
 * name, by facility id, and by a type-and-level pair. Awake indexes the serialized Prefabs and
 * Specs lists. The loader coroutines try those lookups first; otherwise they load the asset
 * through AssetLoader, convert its atlases with UIAtlasCacheManager, keep an instantiated copy
 * under the hidden CachePlace object and register it in all three lookups. ClearAllCache empties
 * everything and rebuilds CachePlace, and Init then runs LoadFirstFacilities to reseed a fixed
 * set. Separate helpers flip a facility's facing and re-pivot or toggle its particles, sprite
 * animations and tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zentenix
{
    /// <summary>
    /// ホームタウン施設のプレハブ管理
    /// </summary>
    public class FacilityPrefabManager : MonoBehaviourSingleton<FacilityPrefabManager>
    {
        /// <summary>
        /// ホームタウン施設用アトラスキャッシュ種別
        /// </summary>        
        readonly string UIAtlasCacheManagerName = "HomeTownFacility";

        /// <summary>
        /// ボール倶楽部施設用アトラスキャッシュ種別
        /// </summary>        
        readonly string UIAtlasCacheManagerBallClubName = "HomeTownBallClubFacility";

        /// <summary>
        /// Used only as the facility id under which LoadFirstFacilities registers
        /// "St_009_01_a_Park". Being public, it can be changed in the inspector before that call.
        /// </summary>
        public int MonumentStartId = -900;

        /// <summary>
        /// Holds the prefabs assigned in the inspector plus the Instantiate copies that the
        /// AddPrefabChache overloads append and parent under GameObjectCachePlace. ClearAllCache
        /// empties the list but keeps it, while OnDestroy sets it to null.
        /// </summary>
        [SerializeField]
        public List<GameObject> Prefabs;

        /// <summary>
        /// UpdateDictonary indexes each entry by FacilityId and by (TypeId, Level). When two
        /// entries share a FacilityId, the later one replaces the earlier in specDictionary.
        /// </summary>
        [SerializeField]
        public List<Spec> Specs;

        /// <summary>
        /// CoLoadFacility hands this back when no building spec exists for the id. The loaders also
        /// use it whenever an asset load returns null, and those fallback paths rename this shared
        /// object to "ht_01".
        /// </summary>
        public GameObject DummyFacilityPrefab;

        /// <summary>
        /// アセットロード用ダミーGameObject類
        /// </summary>
        public GameObject GameObjectCachePlace;

        /// <summary>
        /// Keys are lower-cased image names. UpdateDictonary strips a trailing "_ef" before
        /// lower-casing, but the AddPrefabChache overloads key by the whole lower-cased model name.
        /// So an inspector prefab "Shop_ef" is found as "shop", while a loaded model "Shop_ef" is
        /// found as "shop_ef".
        /// </summary>
        private Dictionary<string, Spec> nameDictionary = new Dictionary<string, Spec>();
        /// <summary>
        /// Keyed by FacilityId. The BaseballBuildingSpec and string overloads of AddPrefabChache
        /// use Dictionary.Add, so registering an id that is already present under a different image
        /// name throws ArgumentException.
        /// </summary>
        private Dictionary<int, Spec> specDictionary = new Dictionary<int, Spec>();

        /// <summary>
        /// Keyed by (TypeId, Level) through the two-key indexer. Every caching path writes here by
        /// assignment and none checks for an existing entry first.
        /// </summary>
        MultipleDictionary<int, int, Spec> CompanyLevelDictionary = new MultipleDictionary<int, int, Spec>();

        /// <summary>
        /// UpdateDictonary iterates Prefabs and Specs directly, so both lists must be assigned
        /// before Awake runs.
        /// </summary>
        public override void Awake()
        {
            UpdateDictonary();
        }
        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Clears the lookups and drops the lists. When GameObjectCachePlace was created by
        /// ClearAllCache it is a child of this object, so Unity destroys the cached copies along
        /// with it.
        /// </summary>
        private void OnDestroy()
        {
            nameDictionary.Clear();
            specDictionary.Clear();
            CompanyLevelDictionary.Clear();

            if (Prefabs != null)
            {
                Prefabs.Clear();
                Prefabs = null;
            }

            if (Specs != null)
            {
                Specs.Clear();
                Specs = null;
            }

            GameObjectCachePlace = null;
        }

        /// <summary>
        /// 再更新
        /// </summary>
        private void UpdateDictonary()
        {
            // Inspector prefabs become Spec entries with only Prefab and WithAnimation set. Their
            // FacilityId, TypeId and Level stay 0, so they are reachable only through
            // nameDictionary. Null slots are skipped.
            foreach (GameObject prefab in Prefabs)
            {
                Spec spec = new Spec();
                if (prefab == null)
                {
                    continue;
                }

                string name_key;
                // A "_ef" suffix marks a prefab with effects, and its three characters are removed
                // before lower-casing. For example, "Hotel_ef" gives key "hotel" with
                // WithAnimation true, and "Hotel" gives "hotel" with false; if both are listed,
                // the later one wins. The check is case-sensitive, so "Hotel_EF" keeps its suffix
                // in the key.
                if (prefab.name.EndsWith("_ef"))
                {
                    spec.Prefab = prefab;
                    spec.WithAnimation = true;
                    name_key = prefab.name.Substring(0, prefab.name.Length - 3).ToLower();
                }
                else
                {
                    spec.Prefab = prefab;
                    spec.WithAnimation = false;
                    name_key = prefab.name.ToLower();
                }
                nameDictionary[name_key] = spec;
            }

            // Here Spec entries are indexed only by id and by type and level, not by name.
            // GetPrefab(string) cannot reach them unless their prefab was also listed in Prefabs.
            foreach (Spec spec in Specs)
            {
                specDictionary[spec.FacilityId] = spec;

                CompanyLevelDictionary[spec.TypeId, spec.Level] = spec;
            }
        }

        /// <summary>
        /// キャッシュを破棄して初期施設を読み込み直す
        /// </summary>
        public IEnumerator Init()
        {
            // The order matters. The lookups and CachePlace are emptied first, then a garbage
            // collection and Resources.UnloadUnusedAssets run while this manager no longer holds
            // the old copies. Only after that are the starting facilities reloaded.
            MonoBehaviourSingleton<FacilityPrefabManager>.Instance.ClearAllCache();
            System.GC.Collect();
            yield return Resources.UnloadUnusedAssets();
            yield return StartCoroutine(MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFirstFacilities());
        }

        /// <summary>
        /// プレハブキャッシュを削除
        /// </summary>
        public void ClearAllCache()
        {
            nameDictionary.Clear();
            specDictionary.Clear();
            CompanyLevelDictionary.Clear();

            // The lists are emptied rather than set to null because the AddPrefabChache overloads
            // call Add on them after a reset.
            if (Prefabs != null)
            {
                Prefabs.Clear();
            }

            if (Specs != null)
            {
                Specs.Clear();
            }

            // DestroyImmediate removes the old holder and its cached copies at once, before the
            // new holder is created in the same frame.
            if (GameObjectCachePlace != null)
            {
                GameObjectCachePlace.DestroyChildren();
                DestroyImmediate(GameObjectCachePlace);
            }

            // The new holder is an inactive child named "CachePlace", so copies parented under it
            // stay inactive in the hierarchy. Because it starts with no children, CoLoadFacility
            // and CoLoadBallClub run LoadFirstFacilities before their next load.
            GameObjectCachePlace = NGUITools.AddChild(this.gameObject);
            GameObjectCachePlace.name = "CachePlace";
            NGUITools.SetActive(GameObjectCachePlace, false);

            // Drops the atlas caches under both cache type names, the same names the loaders pass
            // to ConvertCacheAtlases.
            MonoBehaviourSingleton<UIAtlasCacheManager>.Instance.RemoveCacheFromType(UIAtlasCacheManagerName);
            MonoBehaviourSingleton<UIAtlasCacheManager>.Instance.RemoveCacheFromType(UIAtlasCacheManagerBallClubName);

			// Both asset loaders are released and set to null. CoLoadFacility recreates them
			// lazily, and the atlas preload runs again on the next load when it is enabled.
			UnloadFacility();
			UnloadFacilityAtlas();
        }

        /// <summary>
        /// イメージ名から対応するPrefabを取得
        /// </summary>
        public GameObject GetPrefab(string prefabName)
        {
            Spec spec;
            // The argument is lower-cased before the lookup, so "Shop" and "shop" hit the same
            // entry. A missing name returns null, and a null argument throws
            // NullReferenceException.
            return (nameDictionary.TryGetValue(prefabName.ToLower(), out spec)) ? spec.Prefab : null;
        }

        /// <summary>
        /// 施設IDから対応するPrefabを取得
        /// </summary>
        public GameObject GetPrefab(int facilityId)
        {
            Spec spec;
            // Includes the negative ids seeded by LoadFirstFacilities. Returns null when the id
            // was never cached.
            return (specDictionary.TryGetValue(facilityId, out spec)) ? spec.Prefab : null;
        }

        /// <summary>
        /// 施設IDから対応タイプとレベルのPrefabを取得
        /// </summary>
        public GameObject GetPrefab(int typeId, int level)
        {
            Spec spec;
            // Returns null when no entry exists for that type and level.
            return (CompanyLevelDictionary.TryGetValue(typeId, level, out spec)) ? spec.Prefab : null;
        }

        /// <summary>
        /// Reports the cached WithAnimation flag, which comes from a "_ef" image-name suffix.
        /// Unknown names give false. The int overloads below do the same by id and by type and
        /// level.
        /// </summary>
        public bool IsEffectFacility(string prefabName)
        {
            Spec spec;
            return (nameDictionary.TryGetValue(prefabName.ToLower(), out spec)) ? spec.WithAnimation : false;
        }

        public bool IsEffectFacility(int facilityId)
        {
            Spec spec;
            return (specDictionary.TryGetValue(facilityId, out spec)) ? spec.WithAnimation : false;
        }

        public bool IsEffectFacility(int typeId, int level)
        {
            Spec spec;
            return (CompanyLevelDictionary.TryGetValue(typeId, level, out spec)) ? spec.WithAnimation : false;
        }

        /// <summary>
        /// On the sprite path, direction 0 selects the "_a" facing and any other value the "_b"
        /// facing.
        /// </summary>
        public static bool ChangeFacilityDirection(GameObject go, int direction, bool isEffectFacility = false)
        {
            if (isEffectFacility == true)
            {
                // An effect facility must have exactly two children. They are sorted by name, and
                // only the child whose index equals direction stays active. Direction 0 shows the
                // name that sorts first and 1 the other; any other value hides both and still
                // returns true.
                if (go.transform.childCount != 2)
                {
                    return false;
                }

                List<Transform> transforms = new List<Transform>();
                foreach (Transform t in go.transform.Cast<Transform>().OrderBy(t=>t.name))
                {
                    transforms.Add(t);
                }

                for (int i = 0; i < transforms.Count; i++)
                {
                    NGUITools.SetActive(transforms[i].gameObject, i == direction);
                }

                return true;
            }

            // GetChild(0) needs at least one child under go.
            Transform child = go.transform.GetChild(0);
            if (!child)
            {
                return false;
            }

            UISprite sprite = child.GetComponent<UISprite>();
            if (!sprite)
            {
                return false;
            }


            // Rewrites every "_a" or "_b" that is not followed by a lowercase letter or digit.
            // With direction 1, "shop_a" becomes "shop_b" and "shop_a_big" becomes "shop_b_big",
            // while "shop_ab" is left as is. The method then returns the sprite's isValid after
            // the rename.
            string pattern = (direction == 0) ? "_a" : "_b";
            sprite.spriteName = Regex.Replace(sprite.spriteName, @"_[ab](?![a-z0-9])", pattern);

            return sprite.isValid;
        }

        /// <summary>
        /// Prepares a loaded effect facility for display. It resets sprite pivots to BottomLeft,
        /// wraps each particle system in a stopped, looping TweenParticle, disables sprite
        /// animations, and moves each effect to match the re-pivoted building. The effects stay
        /// stopped until ChangeActiveFacilityEffect starts them. Always returns true.
        /// </summary>
        public bool CustomEffectFacility(GameObject go, bool isUseOrderController = true)
        {
            var prevSpriteLocalPosition = Vector3.zero;
            // Only direct children are visited here. prevSpriteLocalPosition keeps the position of
            // the last such sprite after its pivot change and before it is zeroed; the correction
            // steps below use it.
            foreach (Transform t in go.transform)
            {
                UISprite sprite = t.GetComponent<UISprite>();
                if (sprite == null)
                {
                    continue;
                }

                // こいつビルの底辺でピボットをビルの底辺にして座標指定していた
                sprite.pivot = UIWidget.Pivot.BottomLeft;
                prevSpriteLocalPosition = sprite.transform.localPosition;

                // t and sprite.transform are the same transform, so both lines move that child to
                // the origin.
                t.localPosition = Vector3.zero;
                sprite.transform.localPosition = Vector3.zero;
            }

            // for Particle
            var particles = go.GetComponentsInChildren<ParticleSystem>();
            foreach (var particle in particles)
            {
                // When isUseOrderController is false, an order controller is added that draws the
                // particle relative to its nearest parent UISprite. In that case the depth
                // controller is removed at the end of the loop.
                if (isUseOrderController == false)
                {
                    // 描画順が親となるRenderDepthControllerより奥に行くようにする
                    var orderController = particle.gameObject.AddComponent<UIRenderOrderController>();
                    orderController.Target = particle.GetComponentInParent<UISprite>();
                    orderController.Order = UIRenderOrderController.OrderType.Front;
                }

                // The tween loops for the particle's duration and is stopped at once, so nothing
                // plays until ChangeActiveFacilityEffect calls ParticleStart.
                var tp = particle.gameObject.AddComponent<TweenParticle>();
                tp.enabled = true;
                tp.style = UITweener.Style.Loop;
                tp.duration = particle.duration;
                tp.ParticleStop();

                // Particleのlocalpoistionの補正
                var renderDepthController = tp.GetComponent<UIRenderDepthController>();
                // Needs a UIRenderDepthController on the tween's object. Setting its pivot to
                // BottomLeft moves the transform, and reading the position before and after
                // measures that move.
                var beforePos = renderDepthController.transform.localPosition;
                renderDepthController.pivot = UIWidget.Pivot.BottomLeft;
                var afterPos = renderDepthController.transform.localPosition;

                // 補正値が+ならそのまま、-なら反転させて足す
                float x = afterPos.x - beforePos.x;
                float y = afterPos.y - beforePos.y;

                // A non-negative shift on an axis is kept, and a negative one is replaced by the
                // negated last sprite position. For example, before (10, 20), after (-5, 20) and
                // prevSpriteLocalPosition (-64, -32) make x 64 and y 0, giving a new position of
                // (74, 20, 0).
                if (afterPos.x < beforePos.x)
                {
                    x = prevSpriteLocalPosition.x * -1;
                }
                if (afterPos.y < beforePos.y)
                {
                    y = prevSpriteLocalPosition.y * -1;
                }

                // The new position is the pre-pivot position plus the chosen offsets, with z set
                // to 0.
                Vector3 newPos = new Vector3(beforePos.x + x, beforePos.y + y);

                renderDepthController.transform.localPosition = newPos;

                // The depth controller is removed only after its position has been corrected.
                if (isUseOrderController == false && renderDepthController)
                {
                    GameObject.Destroy(renderDepthController);
                }
            }

            // for UISpriteAnimation
            var spriteAnimations = go.GetComponentsInChildren<UISpriteAnimation>();
            foreach (var anim in spriteAnimations)
            {
                //新規実装用
                UISprite sprite = anim.GetComponent<UISprite>();
                if (sprite == null)
                {
                    continue;
                }

                // Disabled so the frame animation waits for ChangeActiveFacilityEffect.
                anim.enabled = false;

                var beforePos = sprite.transform.localPosition;

                // こいつビルの底辺でピボットをビルの底辺にして座標指定していた
                sprite.pivot = UIWidget.Pivot.BottomLeft;
                var afterPos = sprite.transform.localPosition;

                // 補正値が+ならそのまま、-なら反転させて足す
                float x = afterPos.x - beforePos.x;
                float y = afterPos.y - beforePos.y;
                // Uses the same offset rule as the particles. A sprite that started at the origin
                // skips the move and keeps the position its pivot change produced.
                if (afterPos.x < beforePos.x)
                {
                    x = prevSpriteLocalPosition.x * -1;
                }
                if (afterPos.y < beforePos.y)
                {
                    y = prevSpriteLocalPosition.y * -1;
                }

                if (beforePos.x == 0 && beforePos.y == 0)
                {
                    continue;
                }

                // Unlike the particle path, x starts from the post-pivot position and y from the
                // pre-pivot one. For before (8, 4) and after (20, 10), the offsets are (12, 6) and
                // the result is (32, 10, 0).
                Vector3 newPos = new Vector3(afterPos.x + x, beforePos.y + y);

                anim.transform.localPosition = newPos;
            }


            // for UISpriteDeltaAnimation
            var spriteDelta = go.GetComponentsInChildren<UISpriteDeltaAnimation>();
            foreach (var anim in spriteDelta)
            {
                //新規実装用
                UISprite sprite = anim.GetComponent<UISprite>();
                if (sprite == null)
                {
                    continue;
                }

                // Handled the same way as the UISpriteAnimation loop above, including the origin
                // skip.
                anim.enabled = false;

                var beforePos = sprite.transform.localPosition;

                // こいつビルの底辺でピボットをビルの底辺にして座標指定していた
                sprite.pivot = UIWidget.Pivot.BottomLeft;
                var afterPos = sprite.transform.localPosition;

                // 補正値が+ならそのまま、-なら反転させて足す
                float x = afterPos.x - beforePos.x;
                float y = afterPos.y - beforePos.y;
                if (afterPos.x < beforePos.x)
                {
                    x = prevSpriteLocalPosition.x * -1;
                }
                if (afterPos.y < beforePos.y)
                {
                    y = prevSpriteLocalPosition.y * -1;
                }

                if (beforePos.x == 0 && beforePos.y == 0)
                {
                    continue;
                }

                // As above, x adds its offset to the post-pivot position, y adds its offset to the
                // pre-pivot position, and z becomes 0.
                Vector3 newPos = new Vector3(afterPos.x + x, beforePos.y + y);

                anim.transform.localPosition = newPos;
            }

            return true;
        }

        /// <summary>
        /// Starts or stops every effect anywhere under go, so it can toggle a facility prepared by
        /// CustomEffectFacility any number of times. Always returns true.
        /// </summary>
        public bool ChangeActiveFacilityEffect(GameObject go, bool isActive)
        {
            // for Particle
            var particles = go.GetComponentsInChildren<TweenParticle>();
            foreach (var particle in particles)
            {
                if (isActive == true)
                {
                    particle.ParticleStart();
                }
                else
                {
                    particle.ParticleStop();
                }
            }

            // for UISpriteAnimation
            var spriteAnimations = go.GetComponentsInChildren<UISpriteAnimation>();
            foreach (var anim in spriteAnimations)
            {
                anim.enabled = isActive;
            }

            // for TweenAlpha
            var tweenAlphas = go.GetComponentsInChildren<TweenAlpha>();
            foreach (var tweenAlpha in tweenAlphas)
            {
                // Each alpha tween is reset to its start before it is played or stopped. A stopped
                // ping-pong tween also has its value set back to from.
                tweenAlpha.ResetToBeginning();
                if (isActive == true)
                {
                    tweenAlpha.enabled = isActive;
                    tweenAlpha.Play();
                }
                else
                {
                    tweenAlpha.enabled = false;
                    if (tweenAlpha.style == UITweener.Style.PingPong)
                    {
                        tweenAlpha.value = tweenAlpha.from;
                    }
                }

            }

            // for TweenRotation
            var tweenRotations = go.GetComponentsInChildren<TweenRotation>();
            foreach (var tweenRotation in tweenRotations)
            {
                if (isActive == true)
                {
                    tweenRotation.enabled = isActive;
                    tweenRotation.Play();
                }
                else
                {
                    // When stopping, a rotation tween is disabled before the reset; when starting,
                    // it is enabled and then played.
                    tweenRotation.enabled = false;
                    tweenRotation.ResetToBeginning();
                }
            }

            // for UISpriteDeltaAnimation
            var spriteDelta = go.GetComponentsInChildren<UISpriteDeltaAnimation>();
            foreach (var anim in spriteDelta)
            {
                anim.enabled = isActive;
            }

            return true;
        }

        /// <summary>
        /// Loads the ids one after another, waiting for each load before starting the next, then
        /// passes the collected map to action. A repeated id keeps the first object it loaded.
        /// </summary>
        public IEnumerator CoLoadFacilityObjects(List<long> facilityIds, System.Action<Dictionary<long, GameObject>> action = null)
        {
            Dictionary<long, GameObject> ret = new Dictionary<long, GameObject>();
            foreach (long facilityId in facilityIds)
            {
                // StartCoroutine on the AssetManager instance runs each load on that object rather
                // than on this one.
                yield return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(this.CoLoadFacilityObject(facilityId, (long f_id, GameObject facilityObject) =>
                {
                    if (ret.ContainsKey(facilityId))
                    {
                        return;
                    }

                    ret.Add(facilityId, facilityObject);
                }));
            }

            if (action != null)
            {
                action(ret);
            }
        }

        public IEnumerator CoLoadFacilityObject(long facilityId, System.Action<long, GameObject> action)
        {
            // Adds the id to the callback of CoLoadFacility.
            yield return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(this.CoLoadFacility(facilityId, (GameObject facilityObject) =>
            {
                GameObject customObject = facilityObject;

                action(facilityId, customObject);
            }));
        }

        /// <summary>
        /// Starts every load without waiting. Unity runs a coroutine up to its first yield at once,
        /// so only loads served from the cache call back before the Debug.Log. Later completions
        /// still call action, but their text never reaches the log. In the lambda, the parameter
        /// named go carries the id and f_id carries the GameObject.
        /// </summary>
        public void LoadFacilityObjects(List<long> facilityIds, System.Action<long, GameObject> action)
        {
            string debugStr = "||||| LoadFacilityObjects \n";

            foreach (long facilityId in facilityIds)
            {
                LoadFacilityObject(facilityId, (long go, GameObject f_id) =>
                {
                    action(go, f_id);
                    debugStr += "facilityId : " + f_id + "\n";
                });
            }
            Debug.Log(debugStr);
        }

        public void LoadFacilityObject(long facilityId, System.Action<long, GameObject> action)
        {
            // Returns before the load finishes; the coroutine runs on the AssetManager instance.
            MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(this.CoLoadFacility(facilityId, (GameObject facility) =>
            {
                PrimitiveExtension.Call(action, facilityId, facility);
            }));
        }

        /// <summary>
        /// Resolves a town facility id to a GameObject. It first reseeds an empty CachePlace, then
        /// tries the id cache, then falls back to DummyFacilityPrefab when ApplicationModel has no
        /// spec. Otherwise it loads the spec's model asset and caches a copy.
        /// </summary>
        private IEnumerator CoLoadFacility(long facilityId, System.Action<GameObject> action, bool isChache = true)
        {
            // An empty CachePlace, as ClearAllCache leaves it, triggers reseeding first. A null
            // CachePlace skips this, and AddPrefabChache then caches nothing.
            if (GameObjectCachePlace != null && GameObjectCachePlace.transform.childCount < 1)
            {
                yield return StartCoroutine(MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFirstFacilities());
            }

            GameObject chache = this.GetPrefab((int)facilityId);
            if (chache != null)
            {
                action(chache);
                yield break;
            }

            TownInstitutionSpec model = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec((int)facilityId);
            if (model == null)
            {
                // The dummy is returned without being cached, so the same unknown id takes this
                // path again next time.
                action(DummyFacilityPrefab);
                yield break;
            }

            // Atlases are converted to the town cache type before the null check, so the
            // conversion sees the raw load result.
            yield return CoLoadFacility(model.Model, (GameObject go) =>
            {
                MonoBehaviourSingleton<UIAtlasCacheManager>.Instance.ConvertCacheAtlases(go, UIAtlasCacheManagerName, true);

                if (go == null)
                {
                    go = DummyFacilityPrefab;
                    go.name = "ht_01";
                    // When the load gave null, the dummy is passed on but not cached.
                    isChache = false;
                }

                if (isChache == true)
                {
                    // The caller gets the loaded object, while the cache holds its own Instantiate
                    // copy or reuses one already known by name.
                    AddPrefabChache(model, go);
                }

                action(go);
            });
        }

        /// <summary>
        /// Registers a town facility under its name, its id and (CompanyId, Level). If both the
        /// name and the id are known, nothing happens. If only the name is known, a new Spec for
        /// this id shares the existing copy. Otherwise a new copy is instantiated, named after the
        /// model and parented under CachePlace.
        /// </summary>
        private void AddPrefabChache(TownInstitutionSpec model, GameObject go)
        {
            bool isLoadedPrefab = this.nameDictionary.ContainsKey(model.Model.ToLower());
            bool isLoadedSpec = this.specDictionary.ContainsKey(model.InstitutionId);
            if (isLoadedPrefab && isLoadedSpec)
            {
                return;
            }

            if (this.GameObjectCachePlace == null)
            {
                return;
            }

            GameObject prefab = null;
            if (!isLoadedPrefab)
            {
                var tmp = GameObject.Instantiate<GameObject>(go);
                tmp.name = model.Model;

                this.Prefabs.Add(tmp);
                tmp.transform.parent = this.GameObjectCachePlace.transform;
                prefab = tmp;
            }
            else
            {
                prefab = this.nameDictionary[model.Model.ToLower()].Prefab;
            }

            bool isAnimation = model.Model.ToLower().EndsWith("_ef");
            Spec facility = new Spec
            {
                FacilityId = model.InstitutionId,
                TypeId = model.CompanyId,
                Level = model.Level,
                Prefab = prefab,
                WithAnimation = isAnimation,
            };
            // Only plain facilities are checked. The first child's UISprite width should be
            // (Length + Width) * 64 / 2, so Length 2 and Width 3 expect 160. A mismatch is only
            // logged, and the entry is still cached.
            if (!isAnimation)
            {
                // サイズが正しいかチェック
                GameObject spriteObject = facility.Prefab.transform.GetChild(0).gameObject;
                UISprite sp = spriteObject.GetComponent<UISprite>();
                int spWidth = (int)((model.Length + model.Width) * 64f / 2f);
                if (Math.Abs(sp.width - spWidth) > 0)
                {
                    Debug.Log("施設データと画像サイズが不一致! " + model.InstitutionId + ":" + model.CompanyName + " image=" + facility.Prefab.name + " w=" + sp.width + " specW=" + spWidth);
                }
            }

            // Every call that reaches this point appends a new Spec, even when the name was
            // already known. Only the missing lookups are added, while the type-and-level entry is
            // always assigned.
            this.Specs.Add(facility);
            if (!isLoadedPrefab)
            {
                this.nameDictionary.Add(model.Model.ToLower(), facility);
            }
            if (!isLoadedSpec)
            {
                this.specDictionary.Add(model.InstitutionId, facility);
            }
            this.CompanyLevelDictionary[facility.TypeId, facility.Level] = facility;
        }

        /// <summary>
        /// ボール倶楽部の建物Prefab読み込み
        /// </summary>
        /// <param name="ballClubId">Ball club building identifier.</param>
        public void LoadBaseBallBuildingObject(long ballClubId, System.Action<long, GameObject> action)
        {
            // Returns before loading ends. action receives ballClubId and the loaded object.
            MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(this.CoLoadBaseBallBuildingObject(ballClubId, (long b_id, GameObject facility) =>
            {
                PrimitiveExtension.Call(action, ballClubId, facility);
            }));
        }

        /// <summary>
        /// ボールクラブ施設のプレファブを読み込み
        /// </summary>
        /// <param name="ballClubPattern">Key(family) Val(type) </param>
        public IEnumerator CoLoadBaseBallBuildingObjects(List<KeyValuePair<int, int>> ballClubPattern, System.Action<MultipleDictionary<int, int, GameObject>> action = null)
        {
            // Each (family, type) pair is resolved through ApplicationModel, and pairs with no
            // spec are skipped. Results are keyed by the spec's Type and Level; when two pairs
            // resolve to the same key, the first object is kept. action runs once, after all
            // loads.
            MultipleDictionary<int, int, GameObject> ret = new MultipleDictionary<int, int, GameObject>();
            foreach (KeyValuePair<int, int> pattern in ballClubPattern)
            {
                BaseballBuildingSpec model = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(pattern.Key, pattern.Value);

                if (model == null)
                {
                    continue;
                }

                yield return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(
                    this.CoLoadBaseBallBuildingObject(model.BuildingId, (long b_id, GameObject facilityObject) =>
                    {
                        if (ret.ContainsKey(model.Type, model.Level))
                        {
                            return;
                        }

                        ret.Add(model.Type, model.Level, facilityObject);
                    }));
            }

            if (action != null)
            {
                action(ret);
            }
        }

        /// <summary>
        /// ボール倶楽部の施設のプレファブを読み込み
        /// </summary>
        /// <param name="id"></param>
        /// <param name="action"></param>
        public IEnumerator CoLoadBaseBallBuildingObject(long id, System.Action<long, GameObject> action)
        {
            // Adds the id to the callback of CoLoadBallClub.
            yield return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(this.CoLoadBallClub(id, (GameObject facilityObject) =>
            {
                GameObject customObject = facilityObject;

                action(id, customObject);
            }));
        }

        /// <summary>
        /// Resolves a ball-club building id. It reseeds an empty CachePlace, looks the building up
        /// in ApplicationModel, and returns a copy cached under its model name or loads and caches
        /// one.
        /// </summary>
        private IEnumerator CoLoadBallClub(long id, System.Action<GameObject> action, bool isChache = true)
        {
            if (GameObjectCachePlace != null && GameObjectCachePlace.transform.childCount < 1)
            {
                yield return StartCoroutine(MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFirstFacilities());
            }

            BaseballBuildingSpec model = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec((int)id);
            if (model == null)
            {
                // With no spec, the coroutine ends without calling action, so a caller waiting on
                // the callback receives nothing.
                yield break;
            }

            // Unlike the town path, the cache is checked by model name rather than by building id.
            GameObject chache = this.GetPrefab(model.Model.ToLower());
            if (chache != null)
            {
                action(chache);
                yield break;
            }

            yield return CoLoadFacility(model.Model, (GameObject go) =>
            {
                MonoBehaviourSingleton<UIAtlasCacheManager>.Instance.ConvertCacheAtlases(go, UIAtlasCacheManagerBallClubName, true);

                // This dummy fallback leaves isChache unchanged, so a failed load can still be
                // cached under the model name.
                if (go == null)
                {
                    go = DummyFacilityPrefab;
                    go.name = "ht_01";
                }

                if (isChache == true)
                {
                    AddPrefabChache(model, go);
                }
                action(go);
            });

            yield break;
        }

        /// <summary>
        /// Registers a ball-club building under its model name, its BuildingId and (Type, Level).
        /// It returns early when the name is already cached or CachePlace is null. A BuildingId
        /// already in specDictionary under another name makes Add throw.
        /// </summary>
        private void AddPrefabChache(BaseballBuildingSpec model, GameObject go)
        {
            if (this.nameDictionary.ContainsKey(model.Model.ToLower()))
            {
                return;
            }

            if (this.GameObjectCachePlace == null)
            {
                return;
            }

            var tmp = GameObject.Instantiate<GameObject>(go);
            tmp.name = model.Model;
            this.Prefabs.Add(tmp);
            tmp.transform.parent = this.GameObjectCachePlace.transform;

            bool isAnimation = model.Model.ToLower().EndsWith("_ef");

            Spec facility = new Spec
            {
                FacilityId = model.BuildingId,
                TypeId = model.Type,
                Level = model.Level,
                Prefab = tmp,
                WithAnimation = isAnimation,
            };

            if (!isAnimation)
            {
                // サイズが正しいかチェック
                GameObject spriteObject = facility.Prefab.transform.GetChild(0).gameObject;
                UISprite sp = spriteObject.GetComponent<UISprite>();
                // Uses the same width rule as the town overload; for example, Width 1 and Length 1
                // expect 64. Mismatches are only logged.
                int spWidth = (int)((model.Width + model.Length) * 64f / 2f);
                if (Math.Abs(sp.width - spWidth) > 0)
                {
                    Debug.Log("施設データと画像サイズが不一致! " + model.BuildingId + ":" + model.Name + " image=" + facility.Prefab.name + " w=" + sp.width + " specW=" + spWidth);
                }
            }

            this.Specs.Add(facility);
            this.nameDictionary.Add(model.Model.ToLower(), facility);
            this.specDictionary.Add(model.BuildingId, facility);
            this.CompanyLevelDictionary[facility.TypeId, facility.Level] = facility;
        }

        /// <summary>
        /// Loads by image name using the ids the caller supplies instead of a spec. A name that is
        /// already cached returns that copy at once. It does not check CachePlace for children, so
        /// LoadFirstFacilities can call it without re-entering itself. kind picks the atlas cache
        /// type name.
        /// </summary>
        public IEnumerator CoLoadFacilityCommon(string imageName, int facilityId = 0, int typeId = 0, int level = 0, HomeTown.FacilityKind kind = HomeTown.FacilityKind.Capitalized, System.Action<GameObject> action = null, bool isChache = true)
        {
            GameObject chache = this.GetPrefab(imageName.ToLower());
            if (chache != null)
            {
                if (action != null)
                {
                    action(chache);
                }
                yield break;
            }

            yield return CoLoadFacility(imageName, (GameObject go) =>
            {
                string cacheManager = (kind == HomeTown.FacilityKind.BallClub) ? UIAtlasCacheManagerBallClubName : UIAtlasCacheManagerName;
                MonoBehaviourSingleton<UIAtlasCacheManager>.Instance.ConvertCacheAtlases(go, cacheManager, true);

                if (go == null)
                {
                    go = DummyFacilityPrefab;
                    go.name = "ht_01";
                }

                if (isChache == true)
                {
                    AddPrefabChache(imageName, facilityId, typeId, level, kind, go);
                }
                if (action != null)
                {
                    action(go);
                }
            });

            yield break;
        }

        /// <summary>
        /// Registers the entry like the other overloads, keyed by the given name and ids, but
        /// without the sprite width check. facilityId goes through Dictionary.Add, so an id already
        /// registered under a different name throws.
        /// </summary>
        private void AddPrefabChache(string imageName, int facilityId, int typeId, int level, HomeTown.FacilityKind kind, GameObject go)
        {
            if (this.nameDictionary.ContainsKey(imageName.ToLower()))
            {
                return;
            }

            if (this.GameObjectCachePlace == null)
            {
                return;
            }

            var tmp = GameObject.Instantiate<GameObject>(go);
            tmp.name = imageName;
            this.Prefabs.Add(tmp);
            tmp.transform.parent = this.GameObjectCachePlace.transform;

            bool isAnimation = imageName.ToLower().EndsWith("_ef");
            Spec facility = new Spec
            {
                FacilityId = facilityId,
                TypeId = typeId,
                Level = level,
                Prefab = tmp,
                WithAnimation = isAnimation,
            };

            this.Specs.Add(facility);
            this.nameDictionary.Add(imageName.ToLower(), facility);
            this.specDictionary.Add(facilityId, facility);
            this.CompanyLevelDictionary[facility.TypeId, facility.Level] = facility;
        }

        /// <summary>
        /// Seeds the cache with a fixed set: "ht_01" as town facility 0, then ball-club buildings
        /// at ids -1 to -6, MonumentStartId and -7. Each load finishes before the next one starts,
        /// and action runs after the last.
        /// </summary>
        public IEnumerator LoadFirstFacilities(System.Action action = null)
        {
            yield return StartCoroutine(this.CoLoadFacilityCommon(
                "ht_01", 0, 0, 0, HomeTown.FacilityKind.Capitalized,
                (GameObject ret) => { }, true)
            );

			yield return StartCoroutine(this.CoLoadFacilityCommon(
				"St_002_00_a_Clubhouse", -1, 2, 0, HomeTown.FacilityKind.BallClub,
				(GameObject ret) => { }, true)
			);
			yield return StartCoroutine(this.CoLoadFacilityCommon (
				"St_004_00_a_Abroad", -2, 4, 0, HomeTown.FacilityKind.BallClub,
				(GameObject ret) => { }, true)
			);
	        yield return StartCoroutine(this.CoLoadFacilityCommon(
		        "St_005_00_a_Training", -3, 5, 0, HomeTown.FacilityKind.BallClub,
		        (GameObject ret) => { }, true)
	        );
	        yield return StartCoroutine(this.CoLoadFacilityCommon (
		        "St_006_00_a_Labo", -4, 6, 0, HomeTown.FacilityKind.BallClub,
		        (GameObject ret) => { }, true)
	        );
			yield return StartCoroutine(this.CoLoadFacilityCommon (
				"St_007_00_a_Fanclub", -5, 7, 0, HomeTown.FacilityKind.BallClub,
				(GameObject ret) => { }, true)
			);
	        yield return StartCoroutine(this.CoLoadFacilityCommon (
		        "St_008_01_a_Parking", -6, 8, 0, HomeTown.FacilityKind.BallClub,
		        (GameObject ret) => { }, true)
	        );
	        yield return StartCoroutine(this.CoLoadFacilityCommon(
		        "St_009_01_a_Park", MonumentStartId, 9, 0, HomeTown.FacilityKind.BallClub,
		        (GameObject ret) => { }, true)
	        );
	        // CoLoadFacilityCommon checks the name cache first. When the earlier "ht_01" load was
	        // cached, this request returns that copy and registers nothing for id -7 or type 9.
	        yield return StartCoroutine(this.CoLoadFacilityCommon(
		        "ht_01", -7, 9, 0, HomeTown.FacilityKind.BallClub,
		        (GameObject ret) => { }, true)
	        );


            if (action != null)
            {
                action();
            }
        }

		#region 汎用ロード処理

		/// <summary>
		/// ロードされた施設
		/// </summary>
        private AssetLoader cachedFacilities = null;

		/// <summary>
		/// ロードされた施設アトラス
		/// </summary>
		private AssetLoader loadedFacilityAtlas = null;

		/// <summary>
		/// 施設ロード処理
		/// </summary>
		private IEnumerator CoLoadFacility(string assetName, System.Action<GameObject> action)
		{
            // 施設アトラスロード処理
            if (SystemSetting.PreloadFacilityAtlasEnable && loadedFacilityAtlas == null)
            {
                // When atlas preloading is enabled, every listed atlas is loaded before the first
                // facility. loadedFacilityAtlas stays set until UnloadFacilityAtlas.
                yield return StartCoroutine(this.CoLoadFacilityAtlas());
            }

            // One loader is created lazily and reused for all facility loads until UnloadFacility.
            if (cachedFacilities == null)
            {
                cachedFacilities = AssetLoader.Create();
            }
            yield return cachedFacilities.LoadAsync<GameObject>(AssetLoader.Type.HomeTownFacility, assetName);
            GameObject go = cachedFacilities.GetAsset<GameObject>();

            // The callback runs before the unload below; the cache paths make their Instantiate
            // copy inside it.
            if (action != null)
            {
                action(go);
            }

            if (cachedFacilities != null)
            {
                // With preloading on, the loader unloads everything it holds after each facility;
                // otherwise only this asset is unloaded.
                if (SystemSetting.PreloadFacilityAtlasEnable)
                {
                    cachedFacilities.UnLoadAll();
                }
                else {
                    cachedFacilities.UnLoad(AssetLoader.Type.HomeTownFacility, assetName);
                }
            }
		}

		/// <summary>
		/// アセットのアンロード処理
		/// </summary>
		private void UnloadFacility()
		{
            // After this, CoLoadFacility builds a new loader on its next call.
            if (cachedFacilities != null)
            {
                cachedFacilities.UnLoadAll();
            }
			cachedFacilities = null;
		}

		/// <summary>
		/// 施設アトラスロード処理
		/// </summary>
		private IEnumerator CoLoadFacilityAtlas()
		{
			List<AtlasLoadedInfoSpec> atlass = MonoBehaviourSingleton<ApplicationModel>.Instance.atlasLoadedInfoSpec;
			if (atlass != null)
			{
				// The loader is assigned before the loop, so a caller arriving during the preload
				// sees it as non-null and does not start another preload. If the spec list is
				// null, the field stays null and the check runs again on the next load.
				loadedFacilityAtlas = AssetLoader.Create();

				// アトラスを全部読み込んでおく
                foreach (AtlasLoadedInfoSpec atlas in atlass)
				{
					yield return loadedFacilityAtlas.LoadAsync<GameObject>(AssetLoader.Type.Atlas, atlas.AtlasTextureName);
				}
			}
		}

		/// <summary>
		/// アセットのアンロード処理
		/// </summary>
		private void UnloadFacilityAtlas()
		{
			if (loadedFacilityAtlas != null )
			{
				// Resetting to null lets the next facility load run the preload again.
				loadedFacilityAtlas.UnLoadAll();
			}
			loadedFacilityAtlas = null;
		}

		#endregion

        /// <summary>
        /// One cache entry linking an id, a type, a level and the effect flag to a prefab. Several
        /// entries can share one Prefab, as happens when AddPrefabChache finds only the name
        /// already known.
        /// </summary>
        [Serializable]
        public class Spec
        {
            public int FacilityId;
            public int TypeId;
            public int Level;
            public bool WithAnimation;
            public GameObject Prefab;
        }
    }

}
