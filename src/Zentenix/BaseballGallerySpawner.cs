/*
 * Places spectator and cheering-flag objects in a stadium from per-level location data. Spawn runs
 * as a coroutine: it replaces the two parent objects, reads the materials under "Gallery
 * Animator", loads the location asset and hands the team colours to SpawnGallery. That method
 * colours the procedural crowd textures and lowers render queues. It then splits each area's seats
 * between home and visitor by UniformRatio, draws distinct seat indices at random and passes them
 * to the array-based SpawnGallery, which creates a person, and sometimes a flag, per index when
 * both prefabs are set. Spawn fills referenceLocationData and galleryAnimators, and both
 * SpawnGallery overloads read them, so those overloads must only run after Spawn has set them.
 */
namespace Zentenix
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class BaseballGallerySpawner : MonoBehaviour
    {
        /// <summary>
        /// Both SpawnGallery overloads read this. They index its position, rotation, shadowId,
        /// flagId and modelId arrays by a global seat index, which is built from the running total
        /// of priorityNum.
        /// </summary>
        private BaseballGalleryLocationData referenceLocationData = null;   // リファレンスデータ

        [SerializeField]
        private GameObject galleryPrefab = null;                            // 観客用プレハブ
        [SerializeField]
        private GameObject flagPrefab = null;                               // 旗用プレハブ
        [SerializeField]
        private MeshFilter[] meshs = null;                                  // 観客の影メッシュ
        [SerializeField]
        private Material[] flagMaterials = null;                            // 旗の素材

        private GameObject galleryObjectParent;                             // 観客親オブジェクト
        private GameObject flagObjectParent;                                // 旗親オブジェクト
        /// <summary>
        /// Holds every Transform under the "Gallery Animator" object, with the root itself at index
        /// 0. That is why person type t reads element t + 1 and the render-queue loops start at 1.
        /// </summary>
        private Transform[] galleryAnimators;                               // 観客アニメーション

        [SerializeField]
        private ProceduralMaterial proceduralMaterialHome = null;           // アニメーション素材(ホーム)
        [SerializeField]
        private ProceduralMaterial proceduralMaterialVisitor = null;        // アニメーション素材(ビジター)

        [SerializeField]
        private BaseballGallerySpriteAnimator spriteAnimator = null;        // アニメーション素材

        /// <summary>
        /// These three values also bound the render-queue loops and the type ranges. Home people
        /// take types 0 to 13, visitor people take types 32 to 47, and home people at positive x
        /// are shifted by 15 into types 15 to 28.
        /// </summary>
        private const int galleryTypeHome = 15;                             // 観客種類数:ホーム
        private const int galleryTypeVisitor = 32;                          // 観客種類数:ビジター
        private const int galleryTypeSuit = 49;                             // 観客種類数:補助席

        public enum StudiumAreaType
        {
            None = -1,
            Home_Backnet = 0,
            Home_1stSide = 1,
            Home_InSide = 2,
            Home_OutSide = 3,
            Visitor_Backnet = 4,
            Visitor_1stSide = 5,
            Visitor_InSide = 6,
            Visitor_OutSide = 7,
        }

        /// <summary>
        /// Gives the home share of each area's spectators. The Values are copied into an array and
        /// read by position, so element i pairs with location area i, and the visitor side gets one
        /// minus it. For example, 0.3 means 30 percent home and 70 percent visitor before
        /// truncation.
        /// </summary>
        private Dictionary<StudiumAreaType, float> UniformRatio = new Dictionary<StudiumAreaType, float>()
        {
            // ホーム側
            { StudiumAreaType.Home_Backnet, 0.3f },
            { StudiumAreaType.Home_1stSide, 0.4f }, 
            { StudiumAreaType.Home_InSide, 0.6f },
            { StudiumAreaType.Home_OutSide, 0.7f },
            // ビジター側
            { StudiumAreaType.Visitor_Backnet, 0.3f },
            { StudiumAreaType.Visitor_1stSide, 0.4f },
            { StudiumAreaType.Visitor_InSide, 0.6f },
            { StudiumAreaType.Visitor_OutSide, 0.7f },
        };

        /// <summary>
        /// アタッチ
        /// </summary>
        private void Start()
        {

        }

        /// <summary>
        /// メインループ
        /// </summary>
        private void Update()
        {
        }

        /// <summary>
        /// 削除だぜ★ｗｗｗｗ★
        /// </summary>
        private void OnDestroy()
        {
            // Only references are dropped here; the spawned parents are children of this transform
            // and are destroyed along with it.
            this.galleryPrefab = null;
            this.flagPrefab = null;
            this.meshs = null;
            this.flagMaterials = null;
            this.galleryObjectParent = null;
            this.flagObjectParent = null;
            this.galleryAnimators = null;
            this.proceduralMaterialHome = null;
            this.proceduralMaterialVisitor = null;
            this.spriteAnimator = null;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public IEnumerator Spawn(int stadiumLevel, int numGallery)
        {
            // 親オブジェクトが存在しないこと
            if (this.galleryObjectParent != null)
            {
                // Destroying the old parent removes every person from the previous call, so a
                // repeated Spawn replaces the crowd instead of adding to it.
                GameObject.Destroy(this.galleryObjectParent);
                this.galleryObjectParent = null;
            }

            // 旗親オブジェクトが存在しないこと
            if (this.flagObjectParent != null)
            {
                // Flags live under their own parent, so they are cleared separately.
                GameObject.Destroy(this.flagObjectParent);
                this.flagObjectParent = null;
            }

            // Both parents are recreated before loading, so they exist, empty, even when the
            // loader or the asset is missing.
            this.galleryObjectParent = new GameObject("GalleryParent");
            this.galleryObjectParent.transform.parent = this.transform;

            // 旗親オブジェクト作成
            this.flagObjectParent = new GameObject("FlagParent");
            this.flagObjectParent.transform.parent = this.transform;

            // 観客コンポーネント配列取得
            this.galleryAnimators = GameObject.Find("Gallery Animator").transform.GetComponentsInChildren<Transform>();

            // ロケーションデータをロードする
            AssetLoader loader = AssetLoader.Create();
            if (loader != null)
            {
                // The asset name is built from the level, so stadiumLevel 3 loads
                // "lv3_gallery_pos". The coroutine resumes here once the load has finished.
                yield return loader.LoadAsync<BaseballGalleryLocationData>(AssetLoader.Type.BaseballGallery, string.Format("lv{0}_gallery_pos", stadiumLevel));

                // The asset is read out of the loader before UnLoadAll is called.
                this.referenceLocationData = loader.GetAsset<BaseballGalleryLocationData>();
                loader.UnLoadAll();

                // Without location data nothing is spawned and the flag colours stay as they were.
                if (this.referenceLocationData != null)
                {
                    // 旗の色はダイレクトに設定
                    BaseballTeamAppearanceData visitorTeamData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
                    BaseballTeamAppearanceData homeTeamData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;

                    // 観客アニメーションの色は、マテリアルを生成して設定
                    SpawnGallery(numGallery, homeTeamData.UITeamColor, visitorTeamData.UITeamColor);

                    this.flagMaterials[0].color = visitorTeamData.UITeamColor;
                    this.flagMaterials[1].color = homeTeamData.UITeamColor;
                }
            }
        }

        /// <summary>
        /// ギャラリー作成
        /// </summary>
        private void SpawnGallery(int numGallery, Color homeColor, Color visitorColor)
        {
            // アニメーションの色設定
            ProceduralUtility.SetColor(proceduralMaterialHome, "First_Color", homeColor);
            // Rebuild runs after SetColor and before the generated texture is fetched for the
            // sprite animator's home renderers; the visitor material below repeats the same three
            // steps.
            ProceduralUtility.Rebuild(proceduralMaterialHome, true);
            spriteAnimator.SetProceduralTexture(ProceduralUtility.GetGeneratedTexture(proceduralMaterialHome, "GalleryHome_anim_diffuse"), ConstBaseballCommon.TeamSide.Home);

            ProceduralUtility.SetColor(proceduralMaterialVisitor, "First_Color", visitorColor);
            ProceduralUtility.Rebuild(proceduralMaterialVisitor, true);
            spriteAnimator.SetProceduralTexture(ProceduralUtility.GetGeneratedTexture(proceduralMaterialVisitor, "GalleryVisitor_anim_diffuse"), ConstBaseballCommon.TeamSide.Visitor);

            // ギャラリーアニメーションの設定
            // 球団ブロック毎に描画順序を下げる
            var order = 1;
            // Each child's render queue is lowered by its own index: child 1 by 1 and child 15 by
            // 15. The second loop continues the count through child 32, so later children draw
            // earlier, and children past 32 keep their queue.
            for (; order <= galleryTypeHome; order++)
            {
                Material material = this.galleryAnimators[order].GetComponent<Renderer>().sharedMaterial;
                // sharedMaterial is the material asset itself, so this change affects every
                // renderer using it, including the people spawned below that share it.
                material.renderQueue -= order;
            }
            for (; order <= galleryTypeVisitor; order++)
            {
                Material material = this.galleryAnimators[order].GetComponent<Renderer>().sharedMaterial;
                material.renderQueue -= order;
            }

            // 全体数がリファレンスデータの範囲を上回った場合、リファレンスデータの最大数に補正する
            if (numGallery > this.referenceLocationData.dataSize)
            {
                // The clamp keeps each area's baseCount at most its priorityNum, so the random
                // draws below never take more seats than the area holds.
                numGallery = this.referenceLocationData.dataSize;
            }

            int totalCount = 0;   // 座標最大数を加算する

            // 各エリア内の座標最大数から均等率を元にランダムで人数を配置する
            float[] values = new float[UniformRatio.Values.Count];
            UniformRatio.Values.CopyTo(values, 0);

            // Areas are walked in order, and totalCount marks where each area's seats start in the
            // location arrays. With priorityNum 100 and then 50, area 1 covers indices 100 to 149.
            for (int i = 0; i < this.referenceLocationData.areaSize; i++)
            {
                int priorityNum = this.referenceLocationData.priorityNum[i];
                // Each area gets its proportional share of numGallery. For example, priorityNum
                // 200, dataSize 1000 and numGallery 500 give 200 / 1000 * 500 = 100.
                int baseCount = Mathf.RoundToInt((float)priorityNum / this.referenceLocationData.dataSize * numGallery);

                if (baseCount > 0)
                {
                    // ランダムで配置する数を均等率の元計算
                    int baseHome = (int)(baseCount * values[i]);
                    // Both shares are truncated, so their sum can fall below baseCount. For
                    // example, baseCount 5 at ratio 0.3 gives 1 home and 3 visitor, 4 in all.
                    int baseVisitor = (int)(baseCount * (1.0f - values[i]));

                    // ランダムで選択するための配列を生成 (一度も選ばれなかった数を除外する)
                    int[] pickupIndexRange = new int[priorityNum];
                    for (int j = 0; j < priorityNum; j++)
                    {
                        // The candidates are this area's global seat indices, from totalCount to
                        // totalCount + priorityNum - 1.
                        pickupIndexRange[j] = totalCount + j;
                    }

                    // ランダムで配置する数を計算
                    int space = priorityNum;

                    // 観客集合
                    int[] bigaku = new int[baseHome];
                    int[] wa = new int[baseVisitor];

                    // ホーム側のランダムに選んだ観客の配置情報を保存する
                    for (int j = 0; j < baseHome; j++)
                    {
                        // A taken slot is overwritten with the last live entry and space shrinks,
                        // so no seat index is handed out twice. The visitor loop draws from what
                        // remains, so home and visitor seats never overlap.
                        int index = UnityEngine.Random.Range(0, space - 1);
                        bigaku[j] = pickupIndexRange[index];
                        pickupIndexRange[index] = pickupIndexRange[space - 1];
                        space--;
                    }

                    // ビジター側のランダムに選んだ観客の配置情報を保存する
                    for (int j = 0; j < baseVisitor; j++)
                    {
                        int index = UnityEngine.Random.Range(0, space - 1);
                        wa[j] = pickupIndexRange[index];
                        pickupIndexRange[index] = pickupIndexRange[space - 1];
                        space--;
                    }

                    // 選んだ観客を生成する
                    this.SpawnGallery(bigaku, baseHome, 0, galleryTypeHome - 1);
                    this.SpawnGallery(wa, baseVisitor, galleryTypeVisitor, galleryTypeSuit - 1);
                }
                else
                {
                    // 描画対象なし
                }

                // This is added even when baseCount is 0, so skipped areas still advance the seat
                // offset.
                totalCount += priorityNum;
            }
        }

        // 本来であれば、1フレームずつ生成するといいのだが、
        // アセットロードの都合上スポナーが破棄されないようにする仕様を
        // 緩和しないといけない。
        private void SpawnGallery(int[] Indexs, int numGallery, int rangeMin, int rangeMax)
        {
            // If either prefab is missing, nothing is created for this batch.
            if (this.galleryPrefab == null)
            {
                return;
            }

            if (this.flagPrefab == null)
            {
                return;
            }

            // 登録プレハブリストの初期化
            List<int> pickupRangePrefabs = new List<int>();
            // restIndex counts the types left in the pool, and the pool is refilled when it
            // reaches 0. With bounds 0 and 14 a cycle is 15 people: the refill person gets type 0,
            // and the next 14 take types 0 to 13 in random order without repeats.
            int restIndex = 0;
            int restPrefabs = rangeMax - rangeMin;

            int index = 0;

            for (int i = 0; i < numGallery; i++)
            {
                // index is a global seat index, so every per-seat array of the location data is
                // read at it.
                index = Indexs[i];

                // プロトタイプ生成
                GameObject gallery = null;

                // 観客アニメーションセットの取得
                int type = rangeMin;

                // 種類の登録
                if (restIndex == 0)
                {
                    for (int j = rangeMin; j < rangeMax; j++)
                    {
                        pickupRangePrefabs.Add(j);
                    }

                    // The person who triggers a refill keeps type rangeMin rather than drawing one.
                    restIndex = restPrefabs; // 登録上限
                }
                else
                {
                    // ランダム抽出
                    int restNum = UnityEngine.Random.Range(0, restIndex);
                    type = pickupRangePrefabs[restNum];
                    // Removing by value is enough because the pool never holds a value twice. This
                    // keeps the list size equal to restIndex for the next Range draw.
                    pickupRangePrefabs.Remove(type);
                    restIndex--; // 登録上限 - 1
                }

                // 第1単点、第3単点ならシート補正して観客を入れ替える
                if (this.referenceLocationData.position[index].x > 0.0f)
                {
                    // Only the home call passes a rangeMax below 15, so only home people at
                    // positive x move to types 15 to 28; for example, type 4 becomes 19.
                    if (rangeMax < BaseballGallerySpawner.galleryTypeHome) // ホームのみ下げる
                    {
                        type += BaseballGallerySpawner.galleryTypeHome;
                    }
                }

                // プロトタイプ生成
                gallery = GameObject.Instantiate(this.galleryPrefab);
                // Names use the child index, so type 4 is named "gallery 5", matching
                // galleryAnimators[5], whose material it shares.
                gallery.name = "gallery " + (type + 1).ToString();
                BaseballGalleryPerson galleryModel = gallery.GetComponent<BaseballGalleryPerson>();
                // Every person of a type shares one material, which already has the render queue
                // and texture set earlier in this pass.
                galleryModel.meshRenderer.sharedMaterial = this.galleryAnimators[type + 1].GetComponent<Renderer>().sharedMaterial;

                // 観客の影の設定
                int shadowID = this.referenceLocationData.shadowId[index] - 1;
                // shadowId is stored one-based, so shadowId 3 selects meshs[2]. Any result outside
                // 1 to meshs.Length - 1, including shadowId 1 or 0, uses meshs[0].
                if (shadowID > 0 && shadowID < this.meshs.Length)
                {
                    galleryModel.meshFilter.sharedMesh = this.meshs[shadowID].sharedMesh;
                }
                else
                {
                    galleryModel.meshFilter.sharedMesh = this.meshs[0].sharedMesh;     // 影の設定がない場合は多目的シートの影になる
                }

                gallery.transform.parent = this.galleryObjectParent.transform;
                // These are world-space values from the seat data; the flag below is placed at the
                // same pose.
                gallery.transform.position = this.referenceLocationData.position[index];
                gallery.transform.rotation = this.referenceLocationData.rotation[index];

                // 応援旗の生成
                if ((referenceLocationData.flagId != null) && (referenceLocationData.flagId.Length > 0) && (this.referenceLocationData.flagId[index] != -1))
                {
                    // The flag takes the person's seat pose and is named from modelId rather than
                    // flagId.
                    GameObject flag = GameObject.Instantiate(this.flagPrefab);
                    flag.name = "flag" + this.referenceLocationData.modelId[index].ToString();
                    flag.transform.parent = this.flagObjectParent.transform;

                    flag.transform.position = this.referenceLocationData.position[index];
                    flag.transform.rotation = this.referenceLocationData.rotation[index];

                    Animator animator = flag.GetComponent<Animator>();
                    // A random normalized start time on layer 0 keeps the flags from waving in
                    // step.
                    float rate = UnityEngine.Random.Range(0f, 1f);
                    animator.Play("Flag_gallery2", 0, rate);

                    // 応援旗の色設定
                    if (flag.transform.position.x > 0f)
                    {
                        flag.FindChild("flag_mesh01", true)
                            .GetComponent<Renderer>().sharedMaterial = this.flagMaterials[0];   // ビジター側の旗の色を設定
                    }
                    else
                    {
                        flag.FindChild("flag_mesh01", true)
                            .GetComponent<Renderer>().sharedMaterial = this.flagMaterials[1];   // ホーム側の旗の色を設定
                    }
                }
            }
        }
    }
}
