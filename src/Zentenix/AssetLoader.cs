/*
 * Loads Unity assets by category and name, either from Resources or from AssetBundles, and keeps
 * reference counts so that repeated loads share one asset and matching unloads release it.
 * pathTable maps each category to a Resources folder, a bundle path, a bundle layout and an
 * encryption flag. CoLoadAsync builds the path from that entry, runs on the AssetManager
 * singleton, and records the result in the per-loader assetTable, which UnLoad and UnLoadAll later
 * count down. Encrypted bundles are downloaded as a TextAsset, decrypted and loaded from memory.
 * The decrypted bundle is kept in static tables shared by all loaders, and concurrent loads of the
 * same bundle wait for the first one to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

namespace Zentenix
{
    /// <summary>
    /// One instance keeps its own reference counts, so an asset must be released through the same
    /// loader that loaded it. The decrypted-bundle caches are static and shared by every instance.
    /// </summary>
    public class AssetLoader
    {
        // 主に開発用
        // Atlasの読み込みに意図的に遅延を入れて、読み込みが重なった時の挙動を確認する。
        private static bool DebugSlowLoadAtlas = false;

        /// <summary>
        /// Chosen once per loader. It decides whether CoLoadAsync and UnLoad use the Resources
        /// branch or the AssetBundle branch.
        /// </summary>
        public enum LoaderMode
        {
            Resources,
            AssetBundle,
        }

        /// <summary>
        /// Controls how the bundle path is built in CoLoadAsync and UnLoad. For example, Text with
        /// asset "foo" gives bundle "operation/text/foo".
        /// </summary>
        public enum ABType
        {
            /// <summary>
            /// One bundle per asset: the bundle path is AssetBundlePath followed by the asset name.
            /// </summary>
            OneOnOne,
            /// <summary>
            /// All assets of the category sit in one bundle whose path is AssetBundlePath itself.
            /// When the bundle is encrypted, its file name (for Spec, "speclist") names the
            /// encrypted TextAsset.
            /// </summary>
            Pack,
        }

        /// <summary>
        /// One pathTable row, giving a category's Resources folder prefix, its bundle path or
        /// prefix, its layout and whether the bundle is encrypted.
        /// </summary>
        public class DualPath
        {
            public string ResourcesPath;
            public string AssetBundlePath;
            public ABType AssetBundleType;
            /// <summary>暗号化</summary>
            public bool IsEncrypted;

            /// <summary>
            /// isEncrypted defaults to false, so only rows that pass true go through the
            /// decrypt-and-cache branch.
            /// </summary>
            public DualPath(string resourcesPath, string assetBundlePath, ABType assetBundleType, bool isEncrypted = false)
            {
                ResourcesPath = resourcesPath;
                AssetBundlePath = assetBundlePath;
                AssetBundleType = assetBundleType;
                IsEncrypted = isEncrypted;
            }
        }

        /// <summary>
        /// Per-loader bookkeeping for one loaded asset, keyed in assetTable by category and final
        /// asset name.
        /// </summary>
        public class AssetReference
        {
            /// <summary>
            /// Goes up by one for each successful CoLoadAsync of the key on this loader and down by
            /// one for each UnLoad. At zero the entry is removed and, in AssetBundle mode, its
            /// bundle is unloaded.
            /// </summary>
            public int Count;
            public UnityEngine.Object Asset;
            /// <summary>
            /// The Resources path or bundle path used at load time. UnLoad lower-cases it to
            /// release the bundle and, for OneOnOne encrypted bundles, uses it to find the shared
            /// cache key.
            /// </summary>
            public string Path;
        }

        /// <summary>
        /// メモリ上に展開した暗号化AssetBundleの参照。
        /// </summary>
        public class MemoryAssetReference
        {
            /// <summary>
            /// Shared count across loaders: set to 1 by the loader that decrypts the bundle and
            /// raised on cache hits. UnLoad, UnLoadAll and ClearMemoryAssetBundle lower it.
            /// </summary>
            public int                              Count;
            public AssetBundle                      Asset;
            /// <summary>
            /// Set only while AssetBundle.LoadFromMemoryAsync is running, so
            /// CoClearLoadingEncryptAssetBundle can wait for it and unload the result. Entries
            /// still downloading have it null.
            /// </summary>
            public AssetBundleCreateRequest         AbcRequest;
        }

        /// <summary>
        /// Categories accepted by the load and unload methods. A member with no pathTable entry,
        /// such as HomeTown, SE or None, makes CoLoadAsync end at once and UnLoad return without
        /// doing anything.
        /// </summary>
        public enum Type
        {
            /// <summary>スペックDB</summary>
            Spec,
            SpecUpdate,
            Text,
            PlayerImageSpecial,
            PlayerImageLarge,
            PlayerImageMiddle,
            PlayerImageSmall,
            Card,
            EventPanel,
            TeamLogo,
            NpbTeamLogo,
            HomeTown,
            BGM,
            SE,
            Atlas,
            Secretary,
            Configuration,
            Function,
            HomeTownFlightObject,
            HomeTownFacility,
            Scout,
            SecretaryImage,
            OriginalPlayer,
            UI,
            Develop,
            Common,
            Advertisement,
            AdvertisementMobile,
            Scoreboard,
            AnimBall,
            AnimBatter,
            AnimCatcher,
            AnimCoach,
            AnimEvent,
            AnimFielder,
            AnimManager,
            AnimPitcher,
            AnimRunner,
            AnimUmpire,
            BaseballChara,
            BaseballCharaMobile,
            BaseballCharaMaterial,
            BaseballCharaMaterialMobile,
            BaseballProps,
            BaseballPropsMobile,
            BaseballMat,
            BaseballMatMobile,
            BaseballTexture,
            BaseballTextureMobile,
            BaseballCamera,
            BaseballCameraMobile,
            BaseballCharaCommon,
            BaseballCharaAvatar,
            BaseballEffect,
            BaseballFont,
            BaseballGallery,
            BaseballGalleryMobile,
            BaseballSpec,
            BaseballUniform,
            BaseballUniformMobile,
            BaseballAnimator,
            BaseballSubstance,
            BaseballGameUI,
            BaseballGameUIMoble,
            SpecTsv,
            EventGekitoJapan,
            EventTrainingCamp,
            EventDreamScout,
            BaseballStadiumScene,
            ContractFree, //契約フリー
            Information,// お知らせ
            PlayerSelectList, //野球盤選択リスト
            GraphicsSettings,
            Advice,
            ItemInventory,      //グッズ一括納品
            OwnerGuild,         //オーナー補佐制度。
            BBS,                // 掲示板
            BeginnersLeague, // 初心者リーグ。
            ScenePrefab,
            AtlasProxy,
            QuestDaily,
            PennantMedal,
            ShortCutMenu,
            EventAllStars,
            InfoGacha,
            InfoEventGekitoJapan,
            InfoEventDreamScout,
            InfoEventAllStars,
            InfoEventTrainingCamp,
            InfoTournament,
            AutomaticOrder,     // 戦略の自動配置
            TsukudamaPassport,
            CommonDrumroll,
            None = -1,          // 未指定 (AppUIScene の初期値)
        };

        /// <summary>
        /// Create derives the mode from the system settings; this constructor lets a caller force a
        /// mode.
        /// </summary>
        public AssetLoader(LoaderMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Fixed after construction, so a loader never mixes Resources and AssetBundle bookkeeping.
        /// </summary>
        public LoaderMode Mode
        {
            get;
            private set;
        }

        /// <summary>
        /// Result of the most recent load on this loader. Each load resets it to null when it
        /// reaches its loading branch, and sets it only when an asset was found.
        /// </summary>
        private UnityEngine.Object loadedAsset;

        /// <summary>
        /// Static lookup from category to paths. In Resources mode the ResourcesPath is a plain
        /// prefix, so an empty one, as for BGM, means the asset name alone is the Resources path.
        /// Common has an empty bundle path, so its bundle path is just the asset name.
        /// </summary>
        public static readonly Dictionary<AssetLoader.Type, AssetLoader.DualPath> pathTable = new Dictionary<AssetLoader.Type, AssetLoader.DualPath>()
        {
            { Type.Spec,            new DualPath("ScriptableObject/", "operation/spec/speclist", ABType.Pack , true) },
            { Type.SpecUpdate,      new DualPath("ScriptableObject", "operation/spec/speclist", ABType.Pack , true) },
            { Type.Text,            new DualPath("Text/", "operation/text/", ABType.OneOnOne) },
            { Type.PlayerImageSpecial,  new DualPath("PlayerImage/SpecialCard/", "operation/playerimage/specialcard/", ABType.OneOnOne , true) },
            { Type.PlayerImageLarge,    new DualPath("PlayerImage/LargeCard/", "operation/playerimage/largecard/", ABType.OneOnOne , true) },
            { Type.PlayerImageMiddle,   new DualPath("PlayerImage/MiddleCard/", "operation/playerimage/middlecard/", ABType.OneOnOne , true) },
            { Type.PlayerImageSmall,    new DualPath("PlayerImage/SmallCard/", "operation/playerimage/smallcard/", ABType.OneOnOne , true) },
            { Type.Card,            new DualPath("Card/", "operation/card/", ABType.OneOnOne) },
            { Type.EventPanel,      new DualPath("EventPanel/", "operation/eventpanel/", ABType.OneOnOne) },
            { Type.TeamLogo,        new DualPath("Logos/", "operation/logo/", ABType.OneOnOne) },
            { Type.NpbTeamLogo,     new DualPath("12TeamLogos/", "operation/12teamlogo/", ABType.OneOnOne) },
            { Type.BGM,             new DualPath(string.Empty, "common/bgm/", ABType.OneOnOne) },
            { Type.Atlas,           new DualPath("ReferenceAtlas/", "operation/atlas/", ABType.OneOnOne) },
            { Type.Secretary,       new DualPath("Secretary/", "operation/secretary/", ABType.OneOnOne) },
            { Type.Configuration,   new DualPath("Configuration/", "operation/configuration/", ABType.OneOnOne) },
            { Type.Function,        new DualPath("Function/", "operation/function/", ABType.OneOnOne) },
            { Type.HomeTownFlightObject, new DualPath("HomeTown/FlightObject/", "operation/hometown/flightobject/", ABType.OneOnOne) },
            { Type.Scout,           new DualPath("Scout/", "operation/scout/", ABType.OneOnOne) },
            { Type.HomeTownFacility,new DualPath("HomeTown/Facility/", "operation/hometown/facility", ABType.Pack) },
            { Type.SecretaryImage,  new DualPath("SecretaryImage/", "operation/secretaryimage/", ABType.OneOnOne) },
            { Type.OriginalPlayer,  new DualPath("OriginalPlayer/", "operation/originalplayer/", ABType.OneOnOne) },
            { Type.AtlasProxy,      new DualPath("AtlasProxy/", "operation/atlasproxy/", ABType.OneOnOne) },
            { Type.UI,              new DualPath("UI/", "operation/ui/", ABType.OneOnOne) },
            { Type.Develop,         new DualPath("Develop/", "operation/develop/", ABType.OneOnOne) },
            { Type.Common,          new DualPath("Common/", string.Empty, ABType.OneOnOne) },
            { Type.SpecTsv,         new DualPath("operation/spec/", "operation/spec/", ABType.OneOnOne) },
            { Type.EventGekitoJapan, new DualPath("operation/eventgekitojapan/", "operation/eventgekitojapan/", ABType.OneOnOne) },
            { Type.EventTrainingCamp, new DualPath("operation/eventtrainingcamp/", "operation/eventtrainingcamp/", ABType.OneOnOne) },
            { Type.EventDreamScout, new DualPath("operation/eventdreamscout/", "operation/eventdreamscout/", ABType.OneOnOne) },
            { Type.ContractFree,    new DualPath("operation/contractfree/", "operation/contractfree/", ABType.OneOnOne) },
            { Type.Information,     new DualPath("operation/information/", "operation/information/", ABType.OneOnOne) },
            { Type.PlayerSelectList,     new DualPath("operation/playerlist/", "operation/playerlist/", ABType.OneOnOne) },
            { Type.GraphicsSettings,    new DualPath("operation/graphicssettings/", "operation/graphicssettings/", ABType.OneOnOne) },
            { Type.Advice,              new DualPath("operation/advice/", "operation/advice/", ABType.OneOnOne) },
            { Type.ItemInventory,       new DualPath("operation/iteminventory/", "operation/iteminventory/", ABType.OneOnOne) },
            { Type.OwnerGuild,          new DualPath("operation/ownerguild/", "operation/ownerguild/", ABType.OneOnOne) },
            { Type.QuestDaily,          new DualPath("operation/questdaily/", "operation/questdaily/", ABType.OneOnOne) },
            { Type.BBS,                 new DualPath("operation/bbs/", "operation/bbs/", ABType.OneOnOne) },
            { Type.BeginnersLeague,     new DualPath("operation/beginnersleague/", "operation/beginnersleague/", ABType.OneOnOne) },
            { Type.ScenePrefab,         new DualPath("operation/sceneprefab/", "operation/sceneprefab/", ABType.OneOnOne) },
            { Type.PennantMedal,        new DualPath("operation/pennantmedal/", "operation/pennantmedal/", ABType.OneOnOne) },
            { Type.ShortCutMenu,        new DualPath("operation/shortcutmenu/", "operation/shortcutmenu/", ABType.OneOnOne) },
            { Type.EventAllStars,       new DualPath("operation/eventallstars/", "operation/eventallstars/", ABType.OneOnOne) },
            { Type.InfoGacha,           new DualPath("operation/infogacha/", "operation/infogacha/", ABType.OneOnOne) },
            { Type.InfoEventGekitoJapan,new DualPath("operation/infoeventgekitojapan/", "operation/infoeventgekitojapan", ABType.Pack) },
            { Type.InfoEventDreamScout,  new DualPath("operation/infoeventdreamscout/", "operation/infoeventdreamscout", ABType.Pack) },
            { Type.InfoEventAllStars,  new DualPath("operation/infoeventallstars/", "operation/infoeventallstars", ABType.Pack) },
            { Type.InfoEventTrainingCamp,  new DualPath("operation/infoeventtrainingcamp/", "operation/infoeventtrainingcamp", ABType.Pack) },
            { Type.InfoTournament,  new DualPath("operation/infotournament/", "operation/infotournament", ABType.Pack) },
            { Type.AutomaticOrder,  new DualPath("operation/automaticorder/", "operation/automaticorder/", ABType.OneOnOne) },
            { Type.CommonDrumroll,  new DualPath("operation/commondrumrollwindow/", "operation/commondrumrollwindow/", ABType.OneOnOne) },
            { Type.TsukudamaPassport,  new DualPath("operation/loginbonustsukutamapass/", "operation/loginbonustsukutamapass", ABType.Pack) },


            // 野球盤
            { Type.Advertisement, new DualPath("Advertisings/", "baseball/advertisings/", ABType.OneOnOne) },
            { Type.AdvertisementMobile, new DualPath("Advertisings_Mobile/", "baseball/advertisings_mobile/", ABType.OneOnOne) },
            { Type.Scoreboard, new DualPath("Scoreboard/", "baseball/scoreboard/", ABType.OneOnOne) },
            { Type.AnimBall,  new DualPath("Animations/Ball/", "baseball/animations/ball/", ABType.OneOnOne) },
            { Type.AnimBatter,  new DualPath("Animations/Batter/", "baseball/animations/batter/", ABType.OneOnOne) },
            { Type.AnimCatcher,  new DualPath("Animations/Catcher/", "baseball/animations/catcher/", ABType.OneOnOne) },
            { Type.AnimCoach,  new DualPath("Animations/Coach/", "baseball/animations/coach/", ABType.OneOnOne) },
            { Type.AnimEvent,  new DualPath("Animations/Event/", "baseball/animations/event/", ABType.OneOnOne) },
            { Type.AnimFielder,  new DualPath("Animations/Fielder/", "baseball/animations/fielder/", ABType.OneOnOne) },
            { Type.AnimManager,  new DualPath("Animations/Manager/", "baseball/animations/manager/", ABType.OneOnOne) },
            { Type.AnimPitcher,  new DualPath("Animations/Pitcher/", "baseball/animations/pitcher/", ABType.OneOnOne) },
            { Type.AnimRunner,  new DualPath("Animations/Runner/", "baseball/animations/runner/", ABType.OneOnOne) },
            { Type.AnimUmpire,  new DualPath("Animations/Umpire/", "baseball/animations/umpire/", ABType.OneOnOne) },
            { Type.BaseballChara,    new DualPath("CharacterModel/", "baseball/character", ABType.Pack) },
            { Type.BaseballCharaMobile,    new DualPath("CharacterModel_mobile/", "baseball/character_mobile", ABType.Pack) },
            { Type.BaseballCharaMaterial,    new DualPath("CharacterMaterials/", "baseball/charactermat/", ABType.OneOnOne) },
            { Type.BaseballCharaMaterialMobile,    new DualPath("CharacterMaterials_mobile/", "baseball/charactermat_mobile/", ABType.OneOnOne) },
            { Type.BaseballProps,    new DualPath("Character/Props/", "baseball/props/", ABType.OneOnOne) },
            { Type.BaseballPropsMobile,    new DualPath("Character_mobile/Props/", "baseball/props_mobile/", ABType.OneOnOne) },
            { Type.BaseballMat,     new DualPath("Character/Materials/", "baseball/materials/", ABType.OneOnOne) },
            { Type.BaseballMatMobile,     new DualPath("Character_mobile/Materials/", "baseball/materials_mobile/", ABType.OneOnOne) },
            { Type.BaseballTexture, new DualPath("CharacterTextures/", "baseball/textures/", ABType.OneOnOne) },
            { Type.BaseballTextureMobile, new DualPath("CharacterTextures_mobile/", "baseball/textures_mobile/", ABType.OneOnOne) },
            { Type.BaseballCamera, new DualPath("Camera/", "baseball/camera/", ABType.OneOnOne) },
            { Type.BaseballCameraMobile, new DualPath("Camera_mobile/", "baseball/camera_mobile/", ABType.OneOnOne) },
            { Type.BaseballCharaAvatar,   new DualPath("CharacterAvatar/", "baseball/avatars", ABType.Pack) },
            { Type.BaseballCharaCommon,    new DualPath("CharacterCommon/Prefabs/", "baseball/common/", ABType.OneOnOne) },
            { Type.BaseballEffect,  new DualPath("Effect/", "baseball/effect/", ABType.OneOnOne) },
            { Type.BaseballFont,    new DualPath("Font/", "baseball/font/", ABType.OneOnOne) },
            { Type.BaseballGallery, new DualPath("Gallery/", "baseball/gallery/", ABType.OneOnOne) },
            { Type.BaseballGalleryMobile, new DualPath("Gallery_mobile/", "baseball/gallery_mobile/", ABType.OneOnOne) },
            { Type.BaseballSpec,    new DualPath("Settings/", "baseball/settings", ABType.Pack) },
            { Type.BaseballUniform, new DualPath("Uniform/", "baseball/uniform/", ABType.OneOnOne) },
            { Type.BaseballUniformMobile, new DualPath("Uniform_mobile/", "baseball/uniform_mobile/", ABType.OneOnOne) },
            { Type.BaseballAnimator,new DualPath(string.Empty, "baseball/animators/", ABType.OneOnOne) },
            { Type.BaseballSubstance, new DualPath(string.Empty, "baseball/substance/", ABType.OneOnOne) },
            { Type.BaseballStadiumScene,     new DualPath(string.Empty, "baseball/stadium/", ABType.OneOnOne) },
            { Type.BaseballGameUI,    new DualPath("GameUI/", "baseball/gameUI/", ABType.OneOnOne) },
            { Type.BaseballGameUIMoble,    new DualPath("GameUI_mobile/", "baseball/gameUI_mobile/", ABType.OneOnOne) },
        };

        /// <summary>
        /// Keyed by category and the asset name after any folder part is stripped, so "a/b/icon"
        /// and "icon" of the same category share one entry.
        /// </summary>
        private MultipleDictionary<Type, string, AssetReference> assetTable = new MultipleDictionary<Type, string, AssetReference>();

        /// <summary>メモリ上に展開済みの暗号化AssetBundleのキャッシュ。</summary>
        private static MultipleDictionary<string, string, MemoryAssetReference> encryptAssetBundleTable = new MultipleDictionary<string, string, MemoryAssetReference>();
        /// <summary>
        /// Marks pairs of bundle path and encrypted name whose download or decryption is in
        /// progress. Other coroutines poll it and wait until the pair is removed, so a bundle is
        /// decrypted only once at a time.
        /// </summary>
        private static MultipleDictionary<string, string, MemoryAssetReference> loadingEncryptAssetBundleTable = new MultipleDictionary<string, string, MemoryAssetReference>();

        /// <summary>
        /// このローダーが読み込んだ暗号化AssetBundleのキー。
        /// </summary>
        private List<KeyValuePair<string, string>> memoryAssetBundleKey = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// False from the start of a load until its last step. The early exits (unknown category,
        /// declined retry, download error) leave it false.
        /// </summary>
        private bool m_isDone;
        public bool isDone { get { return m_isDone; } }

        public bool RequireNotFoundError = true;

        /// <summary>
        /// Any LoadAssetMode other than Resources selects AssetBundle mode.
        /// </summary>
        public static AssetLoader Create()
        {
            LoaderMode mode;
            if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources)
            {
                mode = LoaderMode.Resources;
            }
            else
            {
                mode = LoaderMode.AssetBundle;
            }

            return new AssetLoader(mode);
        }
        
        /// <summary>
        /// Casts the last loaded asset. It returns null if nothing was found, and throws
        /// InvalidCastException if T does not match the loaded object's type.
        /// </summary>
        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return (T)this.loadedAsset;
        }

        /// <summary>
        /// Runs on the AssetManager singleton; the returned Coroutine can be yielded to wait for
        /// the load, after which GetAsset returns the result.
        /// </summary>
        public Coroutine LoadAsync<T>(Type type, string assetName) where T : UnityEngine.Object
        {
            return StartCoroutine(CoLoadAsync<T>(type, assetName, string.Empty, false));
        }

        /// <summary>
        /// dateTime only affects the SpecUpdate category, where it is appended to the asset name
        /// and, in Resources mode, also used as a folder.
        /// </summary>
        public Coroutine LoadAsync<T>(Type type, string assetName, string dateTime) where T : UnityEngine.Object
        {
            return StartCoroutine(CoLoadAsync<T>(type, assetName, dateTime, false));
        }

        /// <summary>
        /// With backgroud true, the loading indicator is not shown or hidden around downloads and
        /// Resources loads.
        /// </summary>
        public Coroutine LoadAsync<T>(Type type, string assetName, bool backgroud) where T : UnityEngine.Object
        {
            return StartCoroutine(CoLoadAsync<T>(type, assetName, string.Empty, backgroud));
        }

        /// <summary>
        /// Resolves the category, then loads in the branch for Mode. If an asset was found, it
        /// stores the asset in loadedAsset and adds one to this loader's count for the category and
        /// name.
        /// </summary>
        private IEnumerator CoLoadAsync<T>(Type type, string assetName, string dateTime, bool backgroud) where T : UnityEngine.Object
        {
            m_isDone = false;

            DualPath dualPath;
            // An unmapped category stops here before any indicator is shown.
            if (!pathTable.TryGetValue(type, out dualPath))
            {
                yield break;
            }

            string path = null;
            UnityEngine.Object asset = null;

            switch (Mode)
            {
                case LoaderMode.Resources:
                    // The indicator shown here is hidden after the Resources request completes,
                    // unless the load runs in the background.
                    if (!backgroud)
                    {
                        MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
                    }
                    {
                        this.loadedAsset = null;

                        // For SpecUpdate with dateTime "abc" and asset "spec", the path becomes
                        // "ScriptableObject" + "abc/" + "spec" + "abc", that is
                        // "ScriptableObjectabc/specabc".
                        if (type == Type.SpecUpdate)
                        {
                            path = dualPath.ResourcesPath + dateTime + "/" + assetName + dateTime;
                        }
                        else
                        {
                            path = dualPath.ResourcesPath + assetName;
                        }
                        ResourceRequest request = Resources.LoadAsync<T>(path);
                        // The request is polled once per frame, so the coroutine does not block
                        // the main thread.
                        while (!request.isDone)
                        {
                            yield return null;
                        }

                        // Null when nothing exists at that path or the type does not match T; the
                        // final block then records nothing.
                        asset = request.asset;
                    }
                    if (!backgroud)
                    {
                        MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
                    }
                    break;

                // Waits for connectivity, initializes the bundle manager if needed, then builds
                // the bundle path before the asset name is shortened. The path keeps subfolders,
                // while the name used inside the bundle does not.
                case LoaderMode.AssetBundle:
                    // ネットワークに接続できない間はリトライを確認する
                    while (ApplicationCore.IsReachableInternet() == false)
                    {
                        bool isRetry = false;
                        // Records the fixed code 200000 before each retry dialog. The loop repeats
                        // for as long as the connection check fails and the user keeps choosing
                        // retry.
                        MonoBehaviourSingleton<PrefsManager>.Instance.SaveHttpError(200000, "AssetLoader");
                        yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowRetryDialog(200000, ret => isRetry = ret);

                        if (isRetry == false) // Never retry.
                        {
                            // Declining returns the app to the login scene and ends this load with
                            // isDone still false.
                            SceneManager.ResetScene(ScenePattern.Login);
                            yield break;
                        }
                    }
                    // The first load in AssetBundle mode triggers manager initialization, with the
                    // indicator shown even for background loads.
                    if (!MonoBehaviourSingleton<AssetBundleManager>.Instance.Initialized)
                    {
                        MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
                        yield return MonoBehaviourSingleton<AssetManager>.Instance.InitializeAssetBundleManager();
                        MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
                    }
                    {
                        // For SpecUpdate, dateTime is appended before the path is built, so it
                        // becomes part of both the OneOnOne bundle path and the asset name.
                        if (type == Type.SpecUpdate)
                        {
                            assetName += dateTime;
                        }

                        this.loadedAsset = null;

                        // For OneOnOne the bundle path includes the asset name with any
                        // subfolders; for Pack it is the shared bundle path alone.
                        if (dualPath.AssetBundleType == ABType.OneOnOne)
                        {
                            path = dualPath.AssetBundlePath + assetName;
                        }
                        else
                        {
                            path = dualPath.AssetBundlePath;
                        }

                        // Example: "chara/face01" keeps path ".../chara/face01" but loads and
                        // records the asset as "face01".
                        string[] splited = assetName.Split('/');
                        if (splited.Length > 1)
                        {
                            // スラッシュが含まれる場合は末尾のファイル名のみを取得
                            assetName = splited[splited.Length - 1];
                        }

                        if (dualPath.IsEncrypted)
                        {
                            // 暗号化されたAssetBundle
                            string encryptedName;
                            // For Pack bundles the encrypted TextAsset is named after the last
                            // segment of the bundle path. Spec gives "speclist", while OneOnOne
                            // uses the shortened asset name.
                            if (dualPath.AssetBundleType == ABType.OneOnOne)
                            {
                                encryptedName = assetName;
                            }
                            else
                            {
                                encryptedName = Path.GetFileName(path);
                            }

                            // Another coroutine is decrypting this pair, so wait until it
                            // finishes, fails or is cleared. The cache lookup below then sees its
                            // result.
                            while (loadingEncryptAssetBundleTable.ContainsKey(path, encryptedName))
                            {
                                yield return null;
                            }

                            MemoryAssetReference reference;
                            AssetBundle assetBundle;
                            // A miss means no loader holds the decrypted bundle yet, so this
                            // loader downloads and decrypts it.
                            if (!encryptAssetBundleTable.TryGetValue(path, encryptedName, out reference))
                            {
                                if (!backgroud)
                                {
                                    MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
                                }
                                if (DebugSlowLoadAtlas)
                                {
                                    // 開発用 Atlasの読み込みをあえて遅らせている。
                                    if (type == Type.Atlas)
                                    {
                                        yield return new WaitForSeconds(5f);
                                    }
                                }

                                MemoryAssetReference loadingReference = new MemoryAssetReference();

                                // The pair is registered before the first yield of the download,
                                // so any concurrent load of the same pair waits instead of
                                // starting a second download.
                                loadingEncryptAssetBundleTable[path, encryptedName] = loadingReference;

                                AssetBundleLoadAssetOperation asyncOperation = null;
                                // The downloaded bundle is asked for a TextAsset named
                                // encryptedName, which holds the encrypted bytes of the inner
                                // bundle.
                                yield return StartCoroutine(CoLoadAssetBundle<TextAsset>(path.ToLower(), encryptedName, backgroud, op => asyncOperation = op));

                                // On failure the in-progress marker is removed, so waiting
                                // coroutines resume and try the download themselves. This load
                                // ends with isDone false.
                                if (asyncOperation == null || asyncOperation.DownloadingError() != null)
                                {
                                    loadingEncryptAssetBundleTable.Remove(path, encryptedName);
                                    yield break;
                                }

                                var textAsset = asyncOperation.GetAsset<TextAsset>();
                                // AssetManager.Decrypt turns the TextAsset's contents into bytes,
                                // which are read as a bundle from memory below.
                                var bytes = MonoBehaviourSingleton<AssetManager>.Instance.Decrypt(textAsset);

                                // AbcRequest is stored on the in-progress entry so
                                // CoClearLoadingEncryptAssetBundle can wait for this request and
                                // unload its result if the tables are cleared meanwhile.
                                AssetBundleCreateRequest abcRequest = AssetBundle.LoadFromMemoryAsync(bytes);
                                loadingReference.AbcRequest = abcRequest;

                                yield return abcRequest;

                                assetBundle = abcRequest.assetBundle;
                                loadingReference.AbcRequest = null;

                                // Removing the marker before adding the cache entry does not open
                                // a gap for waiters: no yield happens in between, so a waiter next
                                // finds the cache entry.
                                loadingEncryptAssetBundleTable.Remove(path, encryptedName);

                                // The first holder starts the shared count at 1. Only this loader
                                // records the key in memoryAssetBundleKey; loaders with cache hits
                                // do not.
                                encryptAssetBundleTable[path, encryptedName] = new MemoryAssetReference() { Asset = assetBundle, Count = 1 };
                                memoryAssetBundleKey.Add(new KeyValuePair<string, string>(path, encryptedName));
                                if (!backgroud)
                                {
                                    MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
                                }
                            }
                            else
                            {
                                // Cache hit: the already decrypted bundle is shared, and the count
                                // records one more user unless this loader already holds the asset.
                                if (!assetTable.ContainsKey(type, assetName))
                                {
                                    reference.Count++;
                                }
                                assetBundle = reference.Asset;
                            }

                            if (assetBundle != null)
                            {
                                // The inner bundle is searched by the shortened asset name. If the
                                // bundle failed to load, asset stays null and nothing is recorded.
                                asset = assetBundle.LoadAsset<T>(assetName);
                            }
                        }
                        else
                        {
                            // 暗号化されていないAssetBundle
                            if (!backgroud)
                            {
                                MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
                            }
                            if (DebugSlowLoadAtlas)
                            {
                                // 開発用 Atlasの読み込みをあえて遅らせている。
                                if (type == Type.Atlas)
                                {
                                    yield return new WaitForSeconds(5f);
                                }
                            }                            
                            AssetBundleLoadAssetOperation asyncOperation = null;
                            // Unencrypted bundles are loaded through the bundle manager directly
                            // as type T, with no shared in-memory cache here.
                            yield return StartCoroutine(CoLoadAssetBundle<T>(path.ToLower(), assetName, backgroud, op => asyncOperation = op));

                            // The indicator shown above stays up on this error path.
                            // CoLoadAssetBundle hides it before showing its retry dialog.
                            if (asyncOperation == null || asyncOperation.DownloadingError() != null)
                            {
                                yield break;
                            }

                            asset = asyncOperation.GetAsset<T>();
                            if (!backgroud)
                            {
                                MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
                            }
                        }
                    }
                    break;
            }

            // Each successful load raises this loader's count by one, even on repeat loads of the
            // same key. Every load must therefore be matched by one UnLoad, or UnLoadAll must be
            // called.
            if (asset != null)
            {
                AssetReference reference;
                if (!assetTable.TryGetValue(type, assetName, out reference))
                {
                    reference = new AssetReference();
                    assetTable[type, assetName] = reference;
                }

                this.loadedAsset = asset;
                reference.Count++;
                reference.Asset = asset;
                // Overwritten on every load. For a SpecUpdate bundle the path depends on dateTime,
                // so the last load's path is the one UnLoad releases.
                reference.Path = path;
            }

            m_isDone = true;
            yield break;
        }

        /// <summary>
        /// Loads one asset from a bundle through the bundle manager. It retries while the user
        /// accepts the retry dialog, then passes the final operation, or null after a declined
        /// retry, to the callback.
        /// </summary>
        private IEnumerator CoLoadAssetBundle<T>(string assetBundleName, string assetName, bool background, Action<AssetBundleLoadAssetOperation> action)
        {
            AssetBundleLoadAssetOperation asyncOperation = null;

            // False on the first try and true on every later try. It is passed to LoadAssetAsync
            // so the manager can tell a retry from a first attempt.
            bool doRetry = false;
            while (true)
            {
                asyncOperation = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(T), doRetry);
                yield return StartCoroutine(asyncOperation);
                if (asyncOperation.DownloadingError() != null)
                {
                    bool isRetry = false;
                    if (!background)
                    {
                        MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
                    }
                    string error = asyncOperation.DownloadingError();
                    string[] errors = error.Split(':');
                    int resultCode;
                    string errorText;
                    // An error such as "503:busy" gives code 503 and text "busy". Text with no
                    // integer before the first colon keeps its full wording and uses code 210000.
                    if (error.Length > 1 && Int32.TryParse(errors[0], out resultCode))
                    {
                        errorText = error.Substring(error.IndexOf(':') + 1);
                    }
                    else
                    {
                        resultCode = 210000;
                        errorText = error;
                    }

                    // When ErrorUtility.Is404NotFound accepts the text, no dialog is shown. The
                    // operation is returned with its error still set, so the caller aborts.
                    if (!ErrorUtility.Is404NotFound(errorText))
                    {
                        MonoBehaviourSingleton<PrefsManager>.Instance.SaveHttpError(resultCode, errorText);
                        yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowRetryDialog(resultCode, ret => isRetry = ret);

                        if (isRetry == true) // Retry.
                        {
                            //インジケータ再生成
                            if (!background)
                            {
                                MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
                            }
                            // Clear error.
                            AssetBundleManager.ClearDownloadError();
                            // The manager's stored error is cleared first, so the next
                            // LoadAssetAsync does not report the same failure again.
                            doRetry = true;
                            continue;
                        }
                        else // Never retry.
                        {
                            // After a declined retry the app goes back to login, and the callback
                            // receives null so the caller takes its failure path.
                            SceneManager.ResetScene(ScenePattern.Login);
                            asyncOperation = null;
                        }
                    }
                }
                // Reached on success, on a 404-style error, or after a declined retry. Only an
                // accepted retry skips it through continue.
                break;
            }

            // The result goes to the caller through the callback, because a coroutine cannot
            // return a value to the caller that yields on it.
            action.Call(asyncOperation);
        }

        /// <summary>使い終わったアセットをアンロードする。</summary>
        public void UnLoad(Type type, string assetName)
        {
            DualPath dualPath;
            if (!pathTable.TryGetValue(type, out dualPath))
            {
                return;
            }

            AssetReference reference;
            if (!assetTable.TryGetValue(type, assetName, out reference))
            {
                return;
            }

            reference.Count--;

            // In Resources mode, reaching zero only drops the table entry; the asset object itself
            // is not unloaded here.
            if (reference.Count <= 0)
            {
                switch (Mode)
                {
                    case LoaderMode.Resources:
                        assetTable.Remove(type, assetName);
                        break;

                    case LoaderMode.AssetBundle:
                        assetTable.Remove(type, assetName);
                        // The bundle manager receives the lower-cased path, matching the
                        // lower-casing applied when the bundle was loaded.
                        AssetBundleManager.UnloadAssetBundle(reference.Path.ToLower());

                        // 暗号化AssetBundleのアンロード
                        if (dualPath.IsEncrypted)
                        {
                            string path;
                            // The cache key is rebuilt as at load time. OneOnOne uses the recorded
                            // path with the asset name; Pack uses the category's bundle path and
                            // its file name.
                            if (dualPath.AssetBundleType == ABType.OneOnOne)
                            {
                                path = reference.Path;
                            }
                            else
                            {
                                path = dualPath.AssetBundlePath;
                            }

                            string encryptedName;
                            if (dualPath.AssetBundleType == ABType.OneOnOne)
                            {
                                encryptedName = assetName;
                            }
                            else
                            {
                                encryptedName = Path.GetFileName(path);
                            }

                            MemoryAssetReference keyValue;
                            // The shared count drops by one for this loader. When it reaches zero
                            // the in-memory bundle is unloaded with false, so objects already
                            // loaded from it stay in memory, and the bundle leaves the cache.
                            if (encryptAssetBundleTable.TryGetValue(path, encryptedName, out keyValue))
                            {
                                keyValue.Count--;
                                if (keyValue.Count <= 0)
                                {
                                    if (keyValue.Asset)
                                    {
                                        keyValue.Asset.Unload(false);
                                    }
                                    encryptAssetBundleTable.Remove(path, encryptedName);
                                }
                            }


                            // Matches are gathered first and removed afterwards, because removing
                            // from memoryAssetBundleKey while enumerating it would throw.
                            var removeKeys = new List<KeyValuePair<string, string>>();

                            foreach (var key in this.memoryAssetBundleKey)
                            {
                                if (path.Equals(key.Key) && encryptedName.Equals(key.Value))
                                {
                                    removeKeys.Add(key);
                                }
                            }

                            foreach (var key in removeKeys)
                            {
                                this.memoryAssetBundleKey.Remove(key);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>このローダーが読み込んだデータをすべて破棄する。</summary>
        public void UnLoadAll()
        {
            // Each key gets UnLoad repeated until its entry disappears, so a key loaded several
            // times is fully released.
            var keys = this.assetTable.Keys;
            foreach (var kvp in keys)
            {
                while (this.assetTable.ContainsKey(kvp.Key, kvp.Value))
                {
                    UnLoad(kvp.Key, kvp.Value);
                }
            }

            // Then each decrypted bundle this loader originally decrypted, according to
            // memoryAssetBundleKey, gets one more count removed. Bundles that reach zero are
            // collected and unloaded after the loop.
            List<AssetBundle> unloadList = new List<AssetBundle>();
            foreach (var key in this.memoryAssetBundleKey)
            {
                MemoryAssetReference keyValue;
                if (encryptAssetBundleTable.TryGetValue(key.Key, key.Value, out keyValue))
                {
                    keyValue.Count--;
                    if (keyValue.Count <= 0 && keyValue.Asset)
                    {
                        unloadList.Add(keyValue.Asset);
                        encryptAssetBundleTable.Remove(key.Key, key.Value);
                    }
                }
            }

            foreach (var assetBundle in unloadList)
            {
                assetBundle.Unload(false);
            }
        }

        /// <summary>
        /// Unloads every cached decrypted bundle and empties the shared cache, whatever the counts
        /// of any loader.
        /// </summary>
        public static void ClearMemoryAssetBundle()
        {
            var keys = encryptAssetBundleTable.Keys;
            foreach (var kvp in keys)
            {
                MemoryAssetReference keyValue;
                if (encryptAssetBundleTable.TryGetValue(kvp.Key, kvp.Value, out keyValue))
                {
                    keyValue.Count--;
                    if (keyValue.Asset)
                    {
                        keyValue.Asset.Unload(false);
                    }
                }
            }
            // After clearing, loaders that still list keys in memoryAssetBundleKey find no cache
            // entry, so their unload calls skip the decrypted-bundle step.
            encryptAssetBundleTable.Clear();
        }

        /// <summary>loadingEncryptAssetBundleTableのリソースクリア</summary>
        public static IEnumerator CoClearLoadingEncryptAssetBundle()
        {
            var kvList = loadingEncryptAssetBundleTable.Keys;
            foreach (var kv in kvList)
            {
                MemoryAssetReference keyValue;

                if (loadingEncryptAssetBundleTable.TryGetValue(kv.Key, kv.Value, out keyValue) && keyValue.AbcRequest != null)
                {
                    // The request is polled each frame to finish, so its bundle exists and can be
                    // unloaded instead of being left loaded outside any table.
                    while (!keyValue.AbcRequest.isDone)
                    {
                        yield return null;
                    }

                    if (keyValue.AbcRequest.assetBundle != null)
                    {
                        keyValue.AbcRequest.assetBundle.Unload(false);
                    }
                }
            }
            // The table is cleared only after every pending request has been waited for and
            // unloaded.
            loadingEncryptAssetBundleTable.Clear();
        }

        /// <summary>
        /// Synchronous and independent of Mode and of the reference tables. It returns null for an
        /// unmapped category or a missing asset.
        /// </summary>
        public static T ResourcesLoad<T>(AssetLoader.Type type, string filename) where T : UnityEngine.Object
        {
            DualPath dualPath;
            return pathTable.TryGetValue(type, out dualPath)
                ? Resources.Load<T>(dualPath.ResourcesPath + filename)
                : null;
        }

        /// <summary>
        /// AssetLoader is not a MonoBehaviour, so every coroutine it starts runs on the
        /// AssetManager singleton and lasts as long as that object.
        /// </summary>
        private Coroutine StartCoroutine(
        System.Collections.IEnumerator ie)
        {
            return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(ie);
        }
    }
}
