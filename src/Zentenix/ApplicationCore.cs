/*
 * A persistent central component that boots the app and holds app-wide services. Awake records the
 * start time, takes the launch mutex, and loads the built-in error-code table. It then sets up the
 * Android platform utility, runs the singleton check, and creates helper children (IAP on mobile
 * platforms, clipboard) plus local notifications. The Start coroutine waits for the Android
 * permission check, builds the AccountInfo and, in Resources load mode, loads assets before
 * raising the static dataReady flag; assetbundleURLReady is raised in either mode. Update handles
 * the back key, the elapsed-time counter and the UI system's frame update, and OnDestroy and
 * OnApplicationQuit undo the setup.
 */
using System;
using System.Collections;
using com.dorbetor.Unity.Utility;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// アプリケーション共通機能を提供する
    /// </summary>
    public class ApplicationCore : MonoBehaviourSingleton<ApplicationCore>
    {
        /// <summary>
        /// ネットワーク接続タイプ
        /// </summary>
        public enum NetworkConnectionType
        {
            /// <summary>
            /// GetNetworkConnectionType returns these as ints: -1 for no connection, then 0, 1 and
            /// 2 in declaration order.
            /// </summary>
            Not_Connect = -1,
            LAN,
            Wi_Fi,
            CarrierNet,
        }

        #region param
        /// <summary>
        /// UIシステム情報
        /// </summary>
        private AppUISystem m_appUISystem = null;

        /// <summary>
        /// 破棄時に削除するUIルートオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject[] uiRootObjects;

        /// <summary>
        /// 終了確認ダイアログを開いているかどうか
        /// </summary>
        private bool applicationQuitDialogOpened;

        /// <summary>
        /// データ準備フラグを管理するインスタンス
        /// </summary>
        private static ApplicationCore dataFlagOwner = null;
        #endregion

        #region public methord
        /// <summary>
        ///  UIシステム情報取得
        /// </summary>
        /// <returns></returns>
        public AppUISystem GetAppUISystem()
        {
            return m_appUISystem;
        }

        /// <summary>
        /// ゲームデータが使用できるかどうか
        /// </summary>
        public static bool dataReady
        {
            get;
            private set;
        }

        /// <summary>
        /// URLが取得されたかどうか
        /// </summary>
        public static bool assetbundleURLReady
        {
            get;
            private set;
        }

		/// <summary>
		/// アプリケーション起動からの経過時間
		/// </summary>
		private static float sinceStartup = 0;
		/// <summary>
		/// アプリケーション起動からの経過時間を取得する
		/// </summary>
		public static float SinceStartup
		{
			// Seconds since Awake, recomputed each frame by UpdateSinceStartUp; it is 0 before the
			// first Update and is set back to 0 in OnDestroy.
			get { return sinceStartup; }
		}

        /// <summary>
        /// デバイスがモバイルかどうか
        /// </summary>
        public static bool isMobile
        {
			// Hard-coded to true, so GetNetworkConnectionType reports local-network reachability
			// as Wi_Fi.
			get { return true; }
        }
        /// <summary>
        ///  アプリケーション多重起動禁止情報
        /// </summary>
        public global::ApplicationMutex applicationMutex
        {
            get;
            private set;
        }

        /// <summary>
        /// ローカル通知プロパティ
        /// </summary>
        public LocalNotificationHelper Notifications
        {
            get;
            private set;
        }

        /// <summary>
        /// クリップボードヘルパー
        /// </summary>
        public ClipboardHelper Clipboard
        {
            get;
            private set;
        }

        /// <summary>
        /// エラーコード管理
        /// </summary>
        private ErrorCodeManager m_errorCodeManager = new ErrorCodeManager();

        /// <summary>
        /// エラーコード管理を参照します。
        /// </summary>
        public ErrorCodeManager ErrorCodeManager
        {
            // The manager is created with the component by its field initializer; Awake fills it
            // from the built-in TSV.
            get { return m_errorCodeManager; }
        }

        /// <summary>
        /// プラットフォーム固有のユーティリティを参照します。
        /// </summary>
        public ICommonPlatformUtility PlatformUtility
        {
            get;
            private set;
        }

        /// <summary>
        /// Quit App on Device
        /// </summary>
        public static void Quit()
        {
            Application.Quit();
        }
        #endregion

        #region internal var
        /// <summary>
        /// ゲーム画面へのパス
        /// </summary>
        public UnityEngine.GameObject AfterLogin;
        #endregion

        #region UnityOverride method

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Awake()
        {
            // Recorded first, so UpdateSinceStartUp measures from this point; while it is
            // DateTime.MinValue the counter is not updated.
            AppAwakeTime = System.DateTime.UtcNow;

            // A mutex is created on every Awake; it is released only through
            // CleanupApplicationCore, which OnApplicationQuit calls.
            applicationMutex = new global::ApplicationMutex();
            applicationMutex.Create();

            // The static ready flags belong to the first instance to wake. A later duplicate does
            // not reset them, and only the owner clears them in OnDestroy.
            if (dataFlagOwner == null)
            {
                dataFlagOwner = this;
                dataReady = false;
                assetbundleURLReady = false;
            }

            isOpenQuitDialog = false;

            //エラーコードの定義/実装を読込
            if (ErrorCodeManager != null)
            {
                // The error-code definitions ship as a TSV text asset in Resources; if the asset
                // is missing, nothing is registered and no error is raised.
                var errorCodeListTsv = Resources.Load("BuiltIn_MasterData/ClientInnerErrorCode") as TextAsset;
                if (errorCodeListTsv != null && errorCodeListTsv.text != null)
                {
                    ErrorCodeManager.AddErrorCodeSpecListTsvImage(errorCodeListTsv.text);
                }
            }

            var utility = AndroidUtility.Instance;
            // The platform utility is initialised with a file name here, before Start builds
            // AccountInfo, which asks it for the unique identifier.
            utility.Initialize("uuid.dat");
            PlatformUtility = utility;

            // Runs the base singleton check after the fields above are set.
            base.Awake();

            // Keeps this object alive across scene loads, together with the helper children
            // created below.
            DontDestroyOnLoad(this.gameObject);

            if (Application.isMobilePlatform)
            {
                // IAPヘルパー
                new GameObject("IAPHelper") { transform = { parent = base.transform } }.AddComponent<IAPHelper>();
            }

            var clPasteObject = new GameObject("ClipboardHelper");
            clPasteObject.transform.parent = this.transform;
            Clipboard = clPasteObject.AddComponent<ClipboardHelper>();

            // for keyboard navi
            UICamera.disableController = true;
            // onSchemeChangeUICamera has an empty body, so input-scheme changes trigger no action.
            UICamera.onSchemeChange = this.onSchemeChangeUICamera;

            m_appUISystem = new AppUISystem();

            // Notifications is a component on this same object rather than on a child.
            Notifications = base.gameObject.AddComponent<LocalNotificationHelper>();
        }

        /// <summary>
        /// 開始
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
            // Account setup waits until the Android permission check has finished.
            yield return base.StartCoroutine(CoCheckAndroidPermission());

            // AccountInfo failures are caught and logged inside this call, so the rest of Start
            // still runs.
            InitializeAcountInfo();

            FoxPlugin.sendConversion("default");
            FoxPlugin.sendStartSession();

            SeHandler.Instance.ClearCache();

            // Resources から読み込む場合はここでアセットをロードする
            if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources)
            {
                // In Resources mode the assets are loaded now and dataReady is raised here; in
                // other modes dataReady stays false until CoOnLogin loads them.
                yield return StartCoroutine(CoLoadAsset());
                dataReady = true;
            }
            // Raised in either load mode once the steps above are done.
            assetbundleURLReady = true;

            // The audio server's pause hooks are attached last; both handlers have empty bodies.
            CriAtomServer.instance.onApplicationPausePreProcess += OnApplicationPausePreProcess;
            CriAtomServer.instance.onApplicationPausePostProcess += OnApplicationPausePostProcess;
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Unity reports the Android back button as Escape. It opens a quit confirmation, and
            // isOpenQuitDialog keeps a second dialog from opening until a button is pressed.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!isOpenQuitDialog)
                {
                    // A cue asks open web views to close before the dialog appears.
                    PostCue(new WebViewCue(Cue.Category.UI, WebViewCue.Id.RequestCloseAll));
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
                        GetText(TextId.TITLE_ANDROID_BACKKEY_TITLE),
                        GetText(TextId.TITLE_ANDROID_BACKKEY_TEXT),
                        GetText(TextId.COMM_OK), GetText(TextId.COMM_CANCEL),
                        OnClickDialogButton, true, false);
                    isOpenQuitDialog = true;
                }
            }

            UpdateSinceStartUp();

            float deltaTime = Time.deltaTime;
            if (m_appUISystem != null)
            {
                // The UI system is driven from here with Unity's frame delta; it is null once
                // OnDestroy has disposed it.
                m_appUISystem.ExecuteFrameUpdate(deltaTime);
            }
        }

        /// <summary>
        /// アプリケーション破棄時処理
        /// </summary>
        private void OnDestroy()
        {
            // Serialized UI roots are destroyed explicitly together with this object.
            foreach (var item in uiRootObjects)
            {
                UnityEngine.Object.Destroy(item);
            }

            UIButtonCustom.ClearClickWait();
            // Only the instance that owns the flags resets them, so destroying a duplicate does
            // not make loaded data look unloaded.
            if (dataFlagOwner == this)
            {
                dataFlagOwner = null;
                dataReady = false;
                assetbundleURLReady = false;
            }

            // Resetting the start time stops UpdateSinceStartUp until a new Awake sets it again.
            AppAwakeTime = DateTime.MinValue;
            sinceStartup = 0.0f;

            if (m_appUISystem != null)
            {
                m_appUISystem.Dispose();
                m_appUISystem = null;
            }
        }

        /// <summary>
        /// OnApplicationQuit 
        /// </summary>
        private void OnApplicationQuit()
        {
            CleanupApplicationCore();
        }
        #endregion

        /// <summary>
        /// ApplicationCore の終了処理
        /// </summary>
        public void CleanupApplicationCore()
        {
            // Releases the mutex created in Awake, so Awake must have run first for
            // applicationMutex to be set.
            applicationMutex.Release();
        }

        #region Event Handring

        /// <summary>
        /// アプリケーション一時停止の前処理
        /// </summary>
        void OnApplicationPausePreProcess(bool pause) { }

        /// <summary>
        /// アプリケーション一時停止の後処理
        /// </summary>
        void OnApplicationPausePostProcess(bool pause) { }

        /// <summary>
        /// アプリケーション終了ダイアログのボタン押下時処理
        /// </summary>
        /// <param name="button">押下ボタン</param>
        private void OnClickDialogButton(SystemDialogManager.Button button)
        {
            // Clearing the flag first lets Escape open the dialog again after Cancel.
            this.isOpenQuitDialog = false;
            switch (button)
            {
            case SystemDialogManager.Button.Left:
                // Left is the OK button, matching the order passed to ShowDialog_TwoButton in
                // Update; Right (Cancel) only closes the dialog.
                Application.Quit();
                break;
            case SystemDialogManager.Button.Right:
                break;
            default:
                break;
            }
        }

        #endregion

        #region Load Resource

        /// <summary>
        /// ログイン後に処理する
        /// 読み込み中に画面が白くならないように、続きの画面を表示する
        /// </summary>
        public UnityEngine.Coroutine OnLogin()
        {
            // The Unity coroutine is returned so callers can yield on it until login loading is
            // done.
            return StartCoroutine(CoOnLogin());
        }

        /// <summary>
        /// ログイン後に処理する
        /// 継続データがあった場合の処理
        /// </summary>
        private System.Collections.IEnumerator CoOnLogin()
        {
            //ゲーム画面のPrefabを有効化する
            NGUITools.SetActive(AfterLogin, true);

            // Outside Resources mode nothing was loaded in Start, so the assets are loaded now and
            // dataReady is raised.
            if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode != SystemSetting.LoadAssetModeType.Resources)
            {
                //まだロードしていないので、ロードを行う
                yield return StartCoroutine(CoLoadAsset());
                dataReady = true;
            }
            else
            {
                //すでにロードされている
                while (!ApplicationCore.dataReady)
                {
                    // In Resources mode Start raises dataReady. This loop waits a frame at a time
                    // until it has, then CoLoadAsset runs once more.
                    yield return null;
                }
                yield return StartCoroutine(CoLoadAsset());
            }
        }

        /// <summary>
        /// マスターデータの先行ロードをする
        /// </summary>
        public UnityEngine.Coroutine PreloadMasterData()
        {
            return StartCoroutine(CoPreloadMasterData());
        }

        /// <summary>
        /// マスターデータの先行ロードをする
        /// </summary>
        private System.Collections.IEnumerator CoPreloadMasterData()
        {
            //ゲーム画面のPrefabを有効化する
            NGUITools.SetActive(AfterLogin, true);
            // The master-data preload finishes before add-on text loads, and the notification
            // message is set only after both.
            yield return MonoBehaviourSingleton<ApplicationModel>.Instance.PreloadMasterData();
            yield return MonoBehaviourSingleton<TextManager>.Instance.LoadAddOnText();
            MonoBehaviourSingleton<ApplicationModel>.Instance.SetNotificationMpMessage();
        }

        /// <summary>
        /// アセットローダなどのロード
        /// </summary>
        private System.Collections.IEnumerator CoLoadAsset()
        {
            // The steps run in sequence: master data, then the Sim sound-effect category, then the
            // preload atlas setup.
            yield return MonoBehaviourSingleton<ApplicationModel>.Instance.LoadMasterData();

            yield return SeHandler.Instance.DownloadAddSe(SeID.CueCategory.Sim);
            // UIのアセットを初期設定として読み込む
            SystemSetting.SetupPreloadFacilityAtlas();
        }

        #endregion

        /// <summary>
        /// ネットワークが使用できるかを取得する
        /// </summary>
        /// <returns>使用できる状況かのフラグ</returns>
        public static bool IsReachableInternet()
        {
            //通信状態確認を行う。
            return !(Application.internetReachability == NetworkReachability.NotReachable);
        }

        /// <summary>
        /// OSのバージョン情報を取得する
        /// </summary>
        /// <returns>バーション情報</returns>
        public string GetOperatingSystem()
        {
            return SystemInfo.operatingSystem;
        }

        /// <summary>
        /// 端末名を取得する
        /// </summary>
        /// <returns>端末名</returns>
        public string GetDeviceName()
        {
            string ret = "PC";
            ret = SystemInfo.deviceModel;
            return ret;
        }

        /// <summary>
        /// ネットワーク接続状態を取得する
        /// </summary>
        /// <returns>接続状態</returns>
        public int GetNetworkConnectionType()
        {
            // Maps Unity's reachability to NetworkConnectionType as an int. Example:
            // ReachableViaLocalAreaNetwork gives Wi_Fi (1) because isMobile is true; NotReachable
            // and any unlisted value give -1.
            switch (Application.internetReachability)
            {
            case NetworkReachability.NotReachable:
                return (int)NetworkConnectionType.Not_Connect;

            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return (int)NetworkConnectionType.CarrierNet;

            case NetworkReachability.ReachableViaLocalAreaNetwork:
                NetworkConnectionType tmp = (isMobile)
                    ? NetworkConnectionType.Wi_Fi
                    : NetworkConnectionType.LAN;
                return (int)tmp;

            default:
                break;
            }
            return (int)NetworkConnectionType.Not_Connect;
        }

        /// <summary>
        /// Application Quit
        /// </summary>
        private IEnumerator CoApplicationQuit()
        {
            // applicationQuitDialogOpened stops dialogs from stacking. It stays true after OK,
            // since the app is quitting, and is cleared on any other button.
            if (applicationQuitDialogOpened) { yield break; }

            string title = GetText(TextId.OTHER_END_TITLE);
            string message = GetText(TextId.OTHER_END_CAPTION);
            string buttonLeft = GetText(TextId.COMM_OK);
            string buttonRight = GetText(TextId.COMM_CANCEL);

            applicationQuitDialogOpened = true;

            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, 
                buttonLeft, buttonRight, (SystemDialogManager.Button button) =>
                {
                    if (button == SystemDialogManager.Button.Left)
                    {
                        ApplicationQuitUtility.Quit();
                    }
                    else
                    {
                        applicationQuitDialogOpened = false;
                    }
                }, false, false);
            yield break;
        }

        /// <summary>
        /// Wall-clock UTC time, so the elapsed time also counts periods when the app was paused and
        /// Update did not run.
        /// </summary>
        private DateTime AppAwakeTime = DateTime.MinValue;	//	起動時間

        /// <summary>
        /// アプリケーションが起動してからどれぐらい経過したかの時間を更新する。
        /// </summary>
        void UpdateSinceStartUp()
        {
            // 起動時間が未設定なら何もしない
            if (AppAwakeTime == DateTime.MinValue)
            {
                return;
            }

            DateTime currentTime = DateTime.UtcNow;		//	現在の時間

            TimeSpan diffTime = currentTime - AppAwakeTime;	//	経過時間

            // Days are folded into hours, so runs longer than a day keep counting.
            int hours = (diffTime.Days) * 24 + diffTime.Hours;

            int minutes = diffTime.Minutes;

            int seconds = diffTime.Seconds;

            int milliseconds = diffTime.Milliseconds;

            // Example: 1 day 2 h 3 min 4 s 500 ms gives hours = 26, and 26*3600 + 3*60 + 4 + 0.5 =
            // 93784.5 seconds.
            sinceStartup = hours * 60 * 60 + minutes * 60 + seconds + milliseconds * 0.001f;
        }

        #region UICamera method

        /// <summary>
        ///  入力方法が変更されたら呼ばれる
        /// </summary>
        void onSchemeChangeUICamera()
        {

        }

        #endregion

        #region Account

        /// <summary>
        /// アカウント情報を初期化します。
        /// </summary>
        private void InitializeAcountInfo()
        {
            try
            {
                // Uses the PlatformUtility set in Awake; the new AccountInfo is published on
                // ApplicationModel only if its constructor succeeds.
                var accountInfo = new AccountInfo(ApplicationCore.Instance.PlatformUtility);
                ApplicationModel.Instance.AccountInfo = accountInfo;
            }
            catch (Exception ex)
            {
                // A failed constructor, such as one that could not get a key, is logged and leaves
                // ApplicationModel's AccountInfo as it was.
                CCLog.Error(ex.ToString());
            }
        }

        #endregion

        #region AndroidHelper
        /// <summary>
        /// True while the back-key quit dialog opened from Update is showing; Awake and
        /// OnClickDialogButton clear it.
        /// </summary>
        private bool isOpenQuitDialog;
        /// <summary>
        /// Androidのパーミッション確認を行う
        /// </summary>
        private IEnumerator CoCheckAndroidPermission()
        {
            // The check runs only when no AndroidPermissionManager exists yet; if one already
            // does, Start continues at once without waiting for it.
            if (FindObjectOfType<AndroidPermissionManager>() == null)
            {
                var go = new GameObject("AndroidPermissionManager");
                var permmisionManager = go.AddComponent<AndroidPermissionManager>();
                if (permmisionManager != null)
                {
                    bool isBusy = true;
                    // The callback clears isBusy, and the loop yields one frame at a time until it
                    // does, so Start does not continue until the callback fires.
                    permmisionManager.CheckPermissions(() => { isBusy = false; });

                    while (isBusy){ yield return null; }
                }
            }
        }
        #endregion
    }
}
