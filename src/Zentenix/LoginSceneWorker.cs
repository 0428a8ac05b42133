/*
 * Runs the login screen. Awake disables the login button, destroys every scene worker except the
 * one named ApplicationCore, and hides the tween objects and some UI parts. The Start coroutine
 * waits for the asset bundle URL and the asset load, then shows those parts, fills the host list
 * and enables login. onClickLogin starts CoLogin, which sends a LoginService request.
 * OnReceiveLoginServiceResponse then either copies the response into ApplicationModel and changes
 * to the Top scene, or shows an error and re-enables input. Team registration follows the same
 * request, response and scene-change path through RegistryUser, with m_Registering blocking repeat
 * taps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class LoginSceneWorker : SceneWorker
    {
        public GameObject ErrorWindow;        // オブジェクト：エラーウインドウ
        public GameObject LoginPanel;         // オブジェクト：ログインパネル
        public UILabel ErrorLabel;            // ラベル：通知エラー

        public GameObject TeamAndOwnerPanel;  // オブジェクト：チーム名、オーナー名入力パネル
        public GameObject RegisterButton;     // オブジェクト：オーナー登録ボタン
        public WidgetCollection Widgets;      // オブジェクト：各UI登録

        // ホスト先切り替え
        public GameObject HostPopupListContainer;
        public UIPopupList HostPopupList;

        /// <summary>
        /// These objects are deactivated in Awake and reactivated in Start once the assets are
        /// ready.
        /// </summary>
        public TweenCollection[] twnCollection;   // オブジェクト：ログインパネルのUIの表示Tween

        //debug Tween再生をとめるもの
        public GameObject stopObj;
  
        /// <summary>
        /// When true, a successful login calls SaveDebugPref(true) before leaving the scene.
        /// </summary>
        bool debugLoginAutoSave;
        /// <summary>
        /// Index into the SystemSetting host list for the initial popup selection. When that list
        /// is not empty, it must be less than the list's count.
        /// </summary>
        int defaultHostPopupIndex;

        [System.Serializable]
        public class WidgetCollection
        {
            public UIInput InputId;
            public UIInput InputPassword;
            public UIInput InputTeam;
            public UIInput InputOwner;

            public UIButton ButtonClearCache;
        }

        [System.Serializable]
        public class TweenCollection
        {
            public GameObject TweenObj;
        }

        // ステート
        enum STATE
        {
            Initialize,     // 初期化
            Idle,           // 通信待ち
            Connecting,     // 通信中
            CacheCleaning,  // キャッシュクリア処理
        }

        STATE m_state;

        /// <summary>
        /// Gates onClickLogin. It is false until Start finishes and while a login request is
        /// pending, and it becomes true again on an input error or a failed response.
        /// </summary>
        bool m_UIEnabled;
        UIButton m_ButtonLogin;
        /// <summary>
        /// True from sending a registration request until a failed response. After a successful
        /// response it stays true, so no second request goes out while the scene changes.
        /// </summary>
        bool m_Registering;

        // リストから除外したいオブジェクト
        List<GameObject> hideObjects;

        /// <summary>
        /// Maps server status codes to error text ids. Codes not listed here fall back to the
        /// general protocol error in ErrorName.
        /// </summary>
        Dictionary<ProtocolStatusCode, string> statusDict = new Dictionary<ProtocolStatusCode, string>()
        {
            {ProtocolStatusCode.PROTOCOL_STATUS_MAINTENANCE, TextId.E_MAINTENANCE},
            {ProtocolStatusCode.PROTOCOL_STATUS_INVALID_SESSION, TextId.E_SESSION_NG},
            {ProtocolStatusCode.PROTOCOL_STATUS_INVALID_DEBUG, TextId.E_SESSION_NG},
            {ProtocolStatusCode.PROTOCOL_STATUS_INVALID_VERSION, TextId.E_VERSION_INVALID},
            {ProtocolStatusCode.PROTOCOL_STATUS_ERROR, TextId.ERROR_PROTOCOL_GENERAL},
            {ProtocolStatusCode.LOGIN_FAIL, TextId.ERROR_LOGIN_GENERAL},
        };

        public override void Awake()
        {
            // ログインボタンが押せるようにする前にアセットダウンロードするので、事前にボタンを無効にする
            GameObject loginButton = GameObject.Find("Button_Login");
            // If no object named Button_Login exists, m_ButtonLogin stays null. The response
            // handlers check for that, but Start enables the button without a check.
            if (loginButton != null)
            {
                m_ButtonLogin = loginButton.GetComponent<UIButton>();
                m_ButtonLogin.isEnabled = false;
            }

            // 念のため、ログインシーン以外にコアとリソースのワーカーが残っていたら削除しておく
            List<SceneWorker> registered = SceneManager.GetWorkerList();
            // Every registered worker other than the one named ApplicationCore is destroyed,
            // before base.Awake runs.
            foreach (var worker in registered)
            {
                if (worker.name == "ApplicationCore")
                {
                    //debug ApplicationCoreはAwakeより前に登録できていた場合に破棄されてしまうのを防ぐ
                    continue;
                }
                Destroy(worker.gameObject);
            }

            base.Awake();

            foreach (TweenCollection twn in twnCollection)
            {
                twn.TweenObj.SetActive(false);
            }
            EventDelegate.Add(Widgets.ButtonClearCache.onClick, CleanCache);

            GameObject loginRootObj = GameObject.Find("UI Root : Login");
            // Without the login UI root, hideObjects stays null and Start skips re-showing it.
            // FindChild can return null for a missing child, so each entry is checked before use.
            if (loginRootObj != null)
            {
                hideObjects = new List<GameObject>();
                hideObjects.Add(loginRootObj.FindChild("Button_ClearCache", includeInactive: true));
                hideObjects.Add(loginRootObj.FindChild("ErrorPanel", includeInactive: true));
                hideObjects.Add(loginRootObj.FindChild("Input_Parts", includeInactive: true));
                hideObjects.Add(loginRootObj.FindChild("QualitySettingsPopup", includeInactive: true));
                hideObjects.Add(loginRootObj.FindChild("Revision", includeInactive: true));

                foreach (GameObject obj in hideObjects)
                {
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: wait for the asset bundle URL, then for the assets, then show the hidden
        /// UI, start the BGM, fill the host list and enable login last.
        /// </summary>
        private IEnumerator Start()
        {
            //アセットバンドルURL取得のプロトコル受信待ち
            while (!ApplicationCore.assetbundleURLReady)
            {
                yield return null;
            }
            // アセット読み込み待ち
            yield return WaitForLoadAsset();

            if (hideObjects != null)
            {
                foreach (GameObject obj in hideObjects)
                {
                    if (obj != null)
                    {
                        obj.SetActive(true);
                    }
                }
            }

            // 認証するのでBGMを再生する
            BGMHandler.DownloadAndPlayBgm(1);
            
            LoadDebugPref();

            // With a non-empty host list, HostList[popupIndex] throws if the index is out of
            // range. With an empty list, the popup just shows the current domain.
            int popupIndex = defaultHostPopupIndex;
            HostPopupList.items.Clear();
            if (MonoBehaviourSingleton<SystemSetting>.Instance.HostList.Count > 0)
            {
                foreach (SystemSetting.Host host in MonoBehaviourSingleton<SystemSetting>.Instance.HostList)
                {
                    HostPopupList.items.Add(host.Name);
                }
                HostPopupList.value = MonoBehaviourSingleton<SystemSetting>.Instance.HostList[popupIndex].Name;
            }
            else
            {
                HostPopupList.value = MonoBehaviourSingleton<SystemSetting>.Instance.domain;
            }

            foreach (TweenCollection twn in twnCollection)
            {
                twn.TweenObj.SetActive(true);
            }

            // 英数字のみ入力可能フィールドへの全角文字入力を防止する
            Input.imeCompositionMode = IMECompositionMode.Off;
            // Only the id and password fields get the ASCII-only filter; the team and owner inputs
            // do not.
            Widgets.InputId.onValidate = OnValidateInput;
            Widgets.InputPassword.onValidate = OnValidateInput;

            m_ButtonLogin.isEnabled = true;
            m_UIEnabled = true;
        }

        /// <summary>
        /// Keeps printable ASCII from space (0x20) to tilde (0x7E). For example, 'a' is kept, while
        /// a full-width letter or a control character returns (char)0 and is dropped from the
        /// input.
        /// </summary>
        private char OnValidateInput(string text, int charIndex, char addedChar)
        {
            // 半角英数字と記号以外の入力を無効にする
            if (' ' <= addedChar && addedChar <= '~')
            {
                return addedChar;
            }
            return (char)0;
        }

        void Update()
        {

        }

        // ログインボタンイベント
        public void onClickLogin()
        {
            // Stops a second login from starting while one is still being set up or sent.
            if (! m_UIEnabled)
            {
                return;
            }

            // Cleared before CoLogin starts so that a second tap is ignored while the connection is
            // being set up.
            m_UIEnabled = false;
            StartCoroutine(CoLogin());
        }

        /// <summary>
        /// The connection is initialized before anything else, so a host picked in the popup just
        /// before tapping is the one used. Both id and password must be non-empty; otherwise the
        /// error window is shown and m_UIEnabled is set back to true.
        /// </summary>
        private IEnumerator CoLogin()
        {
            // ホストURLが変更される可能性があるので、ログインボタンを押してからURLを決定する
            yield return StartCoroutine(MonoBehaviourSingleton<SystemSetting>.Instance.CoInitializeConnection());

            if (!string.IsNullOrEmpty(Widgets.InputId.value) && !string.IsNullOrEmpty(Widgets.InputPassword.value))
            {
                m_state = STATE.Connecting;
                m_UIEnabled = false;
                if (m_ButtonLogin != null)
                {
                    m_ButtonLogin.isEnabled = false;
                }

                // プロトコル通信：login
                var service = new LoginService();

                // リクエストパラメータの設定
                service.request.type = (int)LoginService.LoginType.UI;    // UI接続
                service.request.key = string.Empty;
                service.request.id = Widgets.InputId.value;
                service.request.pw = Widgets.InputPassword.value;

                var core = MonoBehaviourSingleton<ApplicationCore>.Instance;
                service.request.os = core.GetOperatingSystem();
                service.request.device = core.GetDeviceName();
                service.request.macAddress = string.Empty;
                service.request.line = core.GetNetworkConnectionType();

                // Once the request is sent, the button stays disabled until
                // OnReceiveLoginServiceResponse handles the reply.
                ProtocolManager.Request(service);
                service.onReceiveResponse +=
                    new ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnReceiveLoginServiceResponse);
            }
            else
            {
                // The error text is set and m_UIEnabled is restored so the user can correct the
                // input and tap again.
                ErrorWindow.SetActive(true);
                ErrorLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.ERROR_LOGIN_GENERAL);
                m_UIEnabled = true;
            }
        }

        // エラーメッセージクリアボタンイベント
        public void onClickClearErrorMassage()
        {
            ErrorWindow.SetActive(false);
        }

        // チーム作成ボタンイベント
        public void onClickMakeTeam()
        {
            // Ignores taps while a registration request is pending.
            if (m_Registering)
            {
                return;
            }

            // 登録値チェック
            if (!string.IsNullOrEmpty(Widgets.InputTeam.value) && !string.IsNullOrEmpty(Widgets.InputOwner.value))
            {
                // プロトコル通信：registryUser
                var service = new RegistryUser();

                // リクエストパラメータの設定
                service.request.teamname = Widgets.InputTeam.value;
                service.request.ownername = Widgets.InputOwner.value;

                // Further taps are ignored until the response arrives.
                m_Registering = true;
                ProtocolManager.Request(service);
                service.onReceiveResponse += new ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnReceiveRegistryUserResponse);
                
            }
            else
            {
                // エラーウインドウ表示
                ErrorWindow.SetActive(true);
            }
        }

        /// <summary>
        /// ApplicationCore.OnLogin must finish before the response is copied into ApplicationModel
        /// and the scene changes to Top.
        /// </summary>
        private IEnumerator CoGoToMain(LoginService.Response response)
        {
            yield return MonoBehaviourSingleton<ApplicationCore>.Instance.OnLogin();
            ImportLoginServiceResponce(response);
            SceneManager.ChangeScene(ScenePattern.Top);
        }

        /// <summary>
        /// Same steps as the login path, but before changing scene it plays the RegisterButton
        /// tween and waits for its finish callback. The loop also covers the case where the
        /// coroutine returns before the callback fires.
        /// </summary>
        private IEnumerator CoGoToMain(RegistryUser.Response response)
        {
            yield return MonoBehaviourSingleton<ApplicationCore>.Instance.OnLogin();
            ImportLoginServiceResponce(response);

            // 初期化アニメーション
            bool isFinish = false;
            UIPlayTween playTween = RegisterButton.GetComponent<UIPlayTween>();
            playTween.enabled = true;
            yield return StartCoroutine(playTween.CoAnimationPlay(() => isFinish = true));
            while (!isFinish)
            {
                yield return null;
            }

            SceneManager.ChangeScene(ScenePattern.Top);
        }

        // プロトコル：login レスポンス処理
        public void OnReceiveLoginServiceResponse(ProtocolService.ProtocolServiceBase service)
        {
            // The cast assumes the service is the LoginService this handler was attached to.
            LoginService.Response res = (LoginService.Response)service.responseObject;

            // レスポンス解析
            if (res.status == (int)ProtocolStatusCode.PROTOCOL_STATUS_SUCCESS)
            {
                if (debugLoginAutoSave)
                {
                    SaveDebugPref(true);
                }

                // Start turned IME off for the ASCII fields, so it is set back to Auto before
                // leaving the scene.
                Input.imeCompositionMode = IMECompositionMode.Auto;
                StartCoroutine(CoGoToMain(res));
                return;
            }

            // On failure, the state goes back to Idle and the button and m_UIEnabled are
            // re-enabled, so login can be retried.
            ErrorLabel.text = ErrorName((ProtocolStatusCode)res.status);
            ErrorWindow.SetActive(true);

            m_state = STATE.Idle;
            m_UIEnabled = true;
            if (m_ButtonLogin != null)
            {
                m_ButtonLogin.isEnabled = true;
            }
        }

        //api LoginServiceのresponseをapplicationModelに取り込む処理
        public static void ImportLoginServiceResponce(LoginService.Response response)
        {
            // Overwrites the ApplicationModel fields with the login response, then applies derived
            // settings: level info, the home town timer speed, pruning of empty event groups and
            // tutorial adjustments.
            MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo = response.mapInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo = response.roadInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo = response.facilityInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = response.taskInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo = response.effectInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = response.eventGroupInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.scoutBonusInfo = response.scoutBonusInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.nextGameInfo = response.nextGameInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo = response.mainIconInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel = response.preownerlevel;
            MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialInfo = response.tutorialInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin = true;
            MonoBehaviourSingleton<ApplicationModel>.Instance.monumentStatus = response.monument;
            MonoBehaviourSingleton<ApplicationModel>.Instance.exciteEventEndTime = response.exciteMatchEventRemaingSec;
            MonoBehaviourSingleton<ApplicationModel>.Instance.beginnersLeagueState = response.beginnersLeagueState;
            // ログイン時はレベルデータは最後の1つと最後から2つめの2つしかきていないので保存しておく
            if (!PrimitiveExtension.IsNullOrEmpty<OwnerLevelUpInfo>(response.ownerLevelUpInfoList))
            {
                // Index 0 becomes the current level and index 1 the next level. With one element,
                // next is null; with a null or empty list, both are null.
                MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = response.ownerLevelUpInfoList[0];
                MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo = (response.ownerLevelUpInfoList.Count > 1 ? response.ownerLevelUpInfoList[1] : null);
            }
            else
            {
                MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = null;
                MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo = null;
            }
            // This reads teamInfo.magnification, so the response must carry a non-null teamInfo.
            VariableSpeedTime.ChangeHomeTownTimer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.magnification);

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo != null)
            {
                // Removes, in place, every event group whose eventInfoList is null or empty.
                MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.RemoveAll(x =>
                {
                    return x.eventInfoList.IsNullOrEmpty();
                });
            }
			// チュートリアルでは報酬+LVAP表示が無いのでここで仕様を合わせておく
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialInfo.checkPoint >= 1 && MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialInfo.checkPoint <= 2)
            {
                // At tutorial checkpoint 1 or 2, the real ap and vm values are saved in
                // tutorialRealYp and tutorialRealYc. The shown values are then reset: ap and vm to
                // 0, owner level to 1, previous level to 0.
                MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialRealYp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap;
                MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialRealYc = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap = 0;
                MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel = 1;
                MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel = 0;
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm = 0;
            }
            // チュートリアル中かつチーム作成後にクライアント落ちした場合、エンブレムが設定されていないので設定
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.tutorialInfo.checkPoint > 0 && string.IsNullOrEmpty(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerName))
            {
                // A team icon of -1 marks the emblem as unset when the tutorial has started but no
                // owner name exists yet.
                MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon = -1;
            }
        }

        //api RegistryServiceのresponseをapplicationModelに取り込む処理
        public static void ImportLoginServiceResponce(RegistryUser.Response response)
        {
            // Copies a subset of what the login import copies. Fields such as preOwnerLevel,
            // tutorialInfo and the level info keep their previous values.
            MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo = response.mapInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo = response.roadInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo = response.facilityInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = response.taskInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo = response.effectInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = response.eventGroupInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.scoutBonusInfo = response.scoutBonusInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.nextGameInfo = response.nextGameInfo;
            MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin = true;
            VariableSpeedTime.ChangeHomeTownTimer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.magnification);
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo != null)
            {
                MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.RemoveAll(x =>
                {
                    return x.eventInfoList.IsNullOrEmpty();
                });
            }
        }

        // プロトコル：registryUser レスポンス処理
        public void OnReceiveRegistryUserResponse(ProtocolService.ProtocolServiceBase service)
        {
            // The cast assumes the service is the RegistryUser this handler was attached to.
            RegistryUser.Response res = (RegistryUser.Response)service.responseObject;

            // レスポンス解析
            if (res.status == (int)ProtocolStatusCode.PROTOCOL_STATUS_SUCCESS)
            {
                StartCoroutine(CoGoToMain(res));
            }
            else
            {
                ErrorLabel.text = ErrorName((ProtocolStatusCode)res.status);
                ErrorWindow.SetActive(true);
                // Only a failed response clears the flag, which lets the user edit the names and
                // retry.
                m_Registering = false;
            }
        }

        /// <summary>
        /// Looks the code up in statusDict, falling back to the general protocol error. For
        /// example, PROTOCOL_STATUS_INVALID_DEBUG gives E_SESSION_NG, and an unlisted code gives
        /// ERROR_PROTOCOL_GENERAL.
        /// </summary>
        string ErrorName(ProtocolStatusCode code)
        {
            string text;
            return GetText(statusDict.TryGetValue(code, out text) ? text : TextId.ERROR_PROTOCOL_GENERAL);
        }

        public void OnChangeHost()
        {
            // The popup position is used as an index into HostList, which relies on Start having
            // filled the popup in HostList order. A value not in the list gives -1 and changes
            // nothing.
            int currentIndex = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
            if (currentIndex >= 0)
            {
                // クラスを使わないリストを使った時の対応
                MonoBehaviourSingleton<SystemSetting>.Instance.isDummy = false;

                // A host URL takes precedence: it sets the domain and the default host pattern and
                // clears ConnectEnvironment. Only when Url is null is the host's Environment used.
                if (MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].Url != null)
                {
                    MonoBehaviourSingleton<SystemSetting>.Instance.domain = MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].Url;
                    MonoBehaviourSingleton<ProtocolManager>.Instance.SetHostPattern(ProtocolManager.HostPattern.Default, MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].Url);
                    MonoBehaviourSingleton<SystemSetting>.Instance.ConnectEnvironment = null;
                }
                else if (MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].Environment != null)
                {
                    // Environment
                    MonoBehaviourSingleton<SystemSetting>.Instance.ConnectEnvironment = MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].Environment;
                }

                // アセットバンドル取得先URL
                if (!string.IsNullOrEmpty(MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].AssetUrl))
                {
                    // The asset bundle domain changes only when the host gives a non-empty
                    // AssetUrl; otherwise the previous one stays.
                    MonoBehaviourSingleton<SystemSetting>.Instance.AssetBundleDomain = MonoBehaviourSingleton<SystemSetting>.Instance.HostList[currentIndex].AssetUrl;
                }
            }
        }

        //debug Tween再生をとめるもの
        public void FinishCheck()
        {
            // Hides the sprite on stopObj.
            UISprite spr = stopObj.GetComponent<UISprite>();

            spr.enabled = false;
        }

        public void LoadDebugPref()
        {
        }

        public void SaveDebugPref(bool isEnable)
        {
        }

        public void OnChangeAutoSave()
        {
        }

        public void CleanCache()
        {
            // Clears Unity's asset bundle cache and the sound effect cache, shows a confirmation
            // dialog, then deletes the stored home town prefs.
            Caching.CleanCache();
            // AssetStorageのキャッシュも消しておく
            SeHandler.Instance.ClearCache();
            MonoBehaviourSingleton<SystemDialogManager>.Instance.Show("キャッシュクリア完了");
            MonoBehaviourSingleton<PrefsManager>.Instance.DeleteHomeTown();
        }
    }
}
