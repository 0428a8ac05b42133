/*
 * Runs the Dream Scout event scene. It wraps each named panel set found under the scene in its
 * popup window and hands the windows out by WindowType through GetWindow. Navigation events from
 * the top window are re-raised as this scene's onBack, onBackToMain, onGotoAnotherScene and
 * onGotoShopScene. Player card data is fetched from the server on demand and cached in two
 * dictionaries, one keyed by team id and parameter type and one keyed by card id. That data is
 * shown either as a big card built inside a given area by a coroutine or as a separate BigCard
 * scene. The event info response arrives through SetDreamScoutInfoResponse, and EndAt, IsRankIn,
 * GetSpecialEffectTotal and GetEventStatus read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// 「ドリームスカウトシーン」消化シーン用の処理.
    /// </summary>
    public class DreamScoutSceneManager : AppUIScene
    {
        //---------------------------------------- 定数, 列挙体.

        public enum PlayerParamGetType
        {
            Event = 1,
            All = 2,
        }

        /// <summary>
        /// The number of a PlayerParamType is sent as paramType in the team player request. The
        /// enum value is also the second key of the team cache, so Default, Max and Own for one
        /// team are cached separately.
        /// </summary>
        public enum PlayerParamType
        {
            Default = 0,
            Max = 1,
            Own = 2,
        }

        //---------------------------------------- メンバー実装.

        private GameObject m_cameraObject;

        /// <summary>
        /// Each window field stays null when its panel set is not found in InitializeUI, and
        /// GetWindow then returns null for that type.
        /// </summary>
        private DreamScoutTopWindow m_topWindow;

        private EventQuestWindow m_questWindow;

        private DreamScoutRankingWindow m_rankingWindow;

        private DreamScoutSpecialEffectPlayerWindow m_specialEffectPlayerWindow;

        private DreamScoutAPSelectWindow m_aPSelectWindow;

        private DreamScoutHighAndLowGameWindow m_highAndLowGameWindow;

        private DreamScoutRewardWindow m_rewardWindow;

        private DreamScoutWinRewardDetailWindow m_winRewardDetailWindow;

        private DreamScoutGameResultWindow m_gameResultWindow;

        private DreamScoutTotalResultWindow m_totalResultWindow;

        private DreamScoutBonusTimeWindow m_bonusTimeWindow;

        private DreamScoutResultMiniCardWindow m_resultMiniCardWindow;

        private DreamScoutAPRecoverWindow m_aPRecoverWindow;

        private DreamScoutAPRecoverUseTicketNumWindow m_aPRecoverUseTicketNumWindow;

        private DreamScoutUseGrassesWindow m_useGrassesWindow;

        /// <summary>
        /// Set through SetDreamScoutInfoResponse. IsRankIn, GetSpecialEffectTotal and
        /// GetEventStatus dereference it without a check, so it must be set before they are called.
        /// EndAt returns an empty string while it is null.
        /// </summary>
        public ProtocolService.GetDreamScoutInfo.Response m_getDreamScoutInfoResponse;

        //---------------------------------------- プレイヤーカード

        private MultipleDictionary<int, PlayerParamType, ProtocolService.Param.PlayerInfo> dicEventPlayerInfo;
        /// <summary>
        /// Cache keyed by card id, separate from the team and param-type cache above it.
        /// ClearAllPlayerInfo empties only this one, and UpdateAllPlayerInfo writes directly into
        /// it.
        /// </summary>
        private Dictionary<int, ProtocolService.Param.PlayerInfo> dicAllPlayerInfo;

        //---------------------------------------- 機能実装.

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public DreamScoutSceneManager(GameObject go) : base(go)
        {
            // Construction builds every window and both caches, so GetWindow and the SetBigCard
            // lookups work as soon as the scene object exists.
            InitializeUI();
        }

        /// <summary>
        /// AP回復ボタンの通常の色.
        /// </summary>
        public static readonly Color32 m_colorApDefault = new Color32(255, 255, 255, 255);

        /// <summary>
        /// APが最大値の時のAP回復ボタンの色.
        /// </summary>
        public static readonly Color32 m_colorApOver = new Color32(254, 240, 84, 255);

        /// <summary>
        /// Keys for GetWindow, each mapped there to exactly one window field.
        /// </summary>
        public enum WindowType
        {
            /// <summary>
            /// ドリームスカウトトップウィンドウ
            /// </summary>
            Top,

            /// <summary>
            /// クエストウィンドウ
            /// </summary>
            Quest,

            Ranking,

            SpecialEffectPlayer,

            APSelect,

            HighAndLowGame,

            Reward,

            WinRewardDetail,

            GameResult,

            TotalResult,

            BonusTime,

            ResultMiniCard,

            APRecover,

            APRecoverUseTicktNum,

            UseGrasses,
        }

        #region AppUISceneのオーバーライド.
        public event AppUIEventHandler onCloseTopWindow;

        /// <summary>
        /// 「戻る」ボタンの選択イベント.
        /// 戻るボタンが押された場合はシーンを破棄する.
        /// </summary>
        public event AppUIEventHandler onBack;

        /// <summary>
        /// メインへ戻るイベント.
        /// </summary>
        public event AppUIEventHandler onBackToMain;

        /// <summary>
        /// 他のシーンへ移動する.
        /// </summary>
        public event AppUIEventHandler onGotoAnotherScene;

        /// <summary>
        /// ショップシーンへ移動する.
        /// </summary>
        public event AppUIEventHandler onGotoShopScene;
        #endregion // AppUISceneのオーバーライド.

        /// <summary>
        /// 終了日時.
        /// </summary>
        public string EndAt
        {
            // Returns endAt without its last three characters, so a 19-character string comes back
            // as its first 16 characters. endAt needs at least three characters, because Remove
            // with a negative start index throws ArgumentOutOfRangeException.
            get
            {
                if (m_getDreamScoutInfoResponse != null)
                {
                    return m_getDreamScoutInfoResponse.endAt.Remove(m_getDreamScoutInfoResponse.endAt.Length - 3);
                }
                return string.Empty;
            }
        }

        #region AppUIScene

        /// <summary>
        /// UIを初期化.
        /// </summary>
        public void InitializeUI()
        {
            // The scene camera object is deactivated here. CoSetBigCard finds it again under
            // SceneRoot and passes its Camera component to the big card loader.
            m_cameraObject = UnityExtention.FindChild(SceneRoot, "Camera");
            if (m_cameraObject != null)
            {
                m_cameraObject.gameObject.SetActive(false);
            }

            GameObject attachPanel;

            // ドリームスカウトトップウィンドウ.
            attachPanel = GetPanelSetObject("Panel_Set_DreamScout_Top");
            if (attachPanel != null)
            {
                m_topWindow = new DreamScoutTopWindow(this, attachPanel);
                // Top-window events go to private handlers that re-raise them with this scene as
                // sender; closing the top window is treated as Back.
                m_topWindow.onClose += OnBack;
                m_topWindow.onGotoMain += OnGotoMain;
                m_topWindow.onGotoAnotherScene += OnGotoAnotherScene;
                m_topWindow.onGotoShopScene += OnGotoShopScene;
                // Every window built here is set to PopUp after construction, replacing whatever
                // type its constructor passed to the base; the reward window, for example, passes
                // Type.None.
                m_topWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // クエストウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Quest");
            if (attachPanel != null)
            {
                m_questWindow = new EventQuestWindow(this, attachPanel);
                m_questWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // ランキングウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Ranking");
            if (attachPanel != null)
            {
                m_rankingWindow = new DreamScoutRankingWindow(this, attachPanel);
                m_rankingWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // プレイヤー確認ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Special_Effect_Player");
            if (attachPanel != null)
            {
                m_specialEffectPlayerWindow = new DreamScoutSpecialEffectPlayerWindow(this, attachPanel);
                m_specialEffectPlayerWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // AP選択ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_AP_Select");
            if (attachPanel != null)
            {
                m_aPSelectWindow = new DreamScoutAPSelectWindow(this, attachPanel);
                m_aPSelectWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // ハイアンドローゲームウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_High_And_Low_Game");
            if (attachPanel != null)
            {
                m_highAndLowGameWindow = new DreamScoutHighAndLowGameWindow(this, attachPanel);
                m_highAndLowGameWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // 報酬ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Reward");
            if (attachPanel != null)
            {
                // The reward window gets this scene as parent and, on an EVENT_END error, casts
                // its ParentScene to this class to call GoToMain.
                m_rewardWindow = new DreamScoutRewardWindow(this, attachPanel);
                m_rewardWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // 報酬詳細ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Win_Reward_Detail");
            if (attachPanel != null)
            {
                m_winRewardDetailWindow = new DreamScoutWinRewardDetailWindow(this, attachPanel);
                m_winRewardDetailWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // 試合結果ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Game_Result");
            if (attachPanel != null)
            {
                m_gameResultWindow = new DreamScoutGameResultWindow(this, attachPanel);
                m_gameResultWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // 合計結果ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Total_Result");
            if (attachPanel != null)
            {
                m_totalResultWindow = new DreamScoutTotalResultWindow(this, attachPanel);
                m_totalResultWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // ボーナスタイムウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Bonus_Time");
            if (attachPanel != null)
            {
                m_bonusTimeWindow = new DreamScoutBonusTimeWindow(this, attachPanel);
                m_bonusTimeWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // 勝者カード確認ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Result_Mini_Card");
            if (attachPanel != null)
            {
                m_resultMiniCardWindow = new DreamScoutResultMiniCardWindow(this, attachPanel);
                m_resultMiniCardWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // AP確認ウインドウ
            attachPanel = GetPanelSetObject("Panel_Set_Common_DreamScout_AP");
            if (attachPanel != null)
            {
                m_aPRecoverWindow = new DreamScoutAPRecoverWindow(this, attachPanel);
                m_aPRecoverWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // AP回復ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Common_DreamScout_Drumroll");
            if (attachPanel != null)
            {
                m_aPRecoverUseTicketNumWindow = new DreamScoutAPRecoverUseTicketNumWindow(this, attachPanel);
                m_aPRecoverUseTicketNumWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // スカウトグラス使用ウィンドウ
            attachPanel = GetPanelSetObject("Panel_Set_Common_DreamScout_Scout_Glasses");
            if (attachPanel != null)
            {
                m_useGrassesWindow = new DreamScoutUseGrassesWindow(this, attachPanel);
                m_useGrassesWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            // Both caches start empty and are filled lazily by the SetBigCard and AddBigCardScene
            // lookups.
            dicEventPlayerInfo = new MultipleDictionary<int, PlayerParamType, ProtocolService.Param.PlayerInfo>();
            dicAllPlayerInfo = new Dictionary<int, ProtocolService.Param.PlayerInfo>();
        }

        private void FinalizeUI()
        {
            // 特に無し.
        }

        /// <summary>
        /// Opens the top window with null args; m_topWindow is not checked here, so the Top panel
        /// set must have been found.
        /// </summary>
        public void Start()
        {
            m_topWindow.Open(null);
        }

        /// <summary>
        /// 更新.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            // Only the base update runs; this scene adds no per-frame work of its own.
            base.Update(elapsedTime);
        }

        /// <summary>
        /// Returns null both for a window whose panel set was absent and for any value outside the
        /// enum.
        /// </summary>
        public AppUIWindow GetWindow(WindowType type)
        {
            AppUIWindow window = null;
            switch (type)
            {
                case WindowType.Top: { window = m_topWindow; } break;
                case WindowType.Quest: { window = m_questWindow; } break;
                case WindowType.Ranking: { window = m_rankingWindow; } break;
                case WindowType.SpecialEffectPlayer: { window = m_specialEffectPlayerWindow; } break;
                case WindowType.APSelect: { window = m_aPSelectWindow; } break;
                case WindowType.HighAndLowGame: { window = m_highAndLowGameWindow; } break;
                case WindowType.Reward: { window = m_rewardWindow; } break;
                case WindowType.WinRewardDetail: { window = m_winRewardDetailWindow; } break;
                case WindowType.GameResult: { window = m_gameResultWindow; } break;
                case WindowType.TotalResult: { window = m_totalResultWindow; } break;
                case WindowType.BonusTime: { window = m_bonusTimeWindow; } break;
                case WindowType.ResultMiniCard: { window = m_resultMiniCardWindow; } break;
                case WindowType.APRecover: { window = m_aPRecoverWindow; } break;
                case WindowType.APRecoverUseTicktNum: { window = m_aPRecoverUseTicketNumWindow; } break;
                case WindowType.UseGrasses: { window = m_useGrassesWindow; } break;
                default: { window = null; } break;
            }
            return window;
        }

        /// <summary>
        /// m_topWindow must be non-null here, since it is used without a check.
        /// </summary>
        public void UpdateTopWindow()
        {
            m_topWindow.UpdateWindow();
        }

        /// <summary>
        /// Every SetBigCard overload ends here. The coroutine is started on the ApplicationCore
        /// singleton, and action, if given, runs only after the card has been built.
        /// </summary>
        public void SetBigCard(ProtocolService.Param.PlayerInfo info, GameObject area, System.Action action = null)
        {
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoSetBigCard(info, area, action));
        }

        /// <summary>
        /// Cache-or-fetch by team and param type. On the first call for team 12 with Max, the cache
        /// misses and GetPlayerInfo requests npbTeamId 12 with paramType 1. The result is stored
        /// under (12, Max) and then shown, and a later call for (12, Max) is served from the cache
        /// without a request.
        /// </summary>
        public void SetBigCard(long npbTeamId, PlayerParamType paramType, GameObject area)
        {
            if (dicEventPlayerInfo.ContainsKey((int)npbTeamId, paramType))
            {
                SetBigCard(dicEventPlayerInfo[(int)npbTeamId][paramType], area);
            }
            else
            {
                GetPlayerInfo(npbTeamId, paramType, (ProtocolService.Param.PlayerInfo playerInfo) =>
                {
                    dicEventPlayerInfo.Add((int)npbTeamId, paramType, playerInfo);
                    SetBigCard(dicEventPlayerInfo[(int)npbTeamId][paramType], area);
                });
            }
        }

        /// <summary>
        /// Same cache-or-fetch pattern keyed only by card id. A failed request never runs the
        /// callback, so nothing is cached and the next call asks the server again.
        /// </summary>
        public void SetBigCard(int cardId, GameObject area)
        {
            if (dicAllPlayerInfo.ContainsKey(cardId))
            {
                SetBigCard(dicAllPlayerInfo[cardId], area);
            }
            else
            {
                GetPlayerInfo(cardId, (ProtocolService.Param.PlayerInfo playerInfo) =>
                {
                    dicAllPlayerInfo.Add(cardId, playerInfo);
                    SetBigCard(dicAllPlayerInfo[cardId], area);
                });
            }
        }

        /// <summary>
        /// Any BigCardValues already under area is destroyed first, so the area ends up holding
        /// only the new card.
        /// </summary>
        IEnumerator CoSetBigCard(ProtocolService.Param.PlayerInfo info, GameObject area, System.Action action)
        {
            BigCardValues[] playerCards = area.GetComponentsInChildren<BigCardValues>();
            foreach (BigCardValues card in playerCards)
            {
                GameObject.Destroy(card.gameObject);
            }
            PlayerInfoExtends playerEx = new PlayerInfoExtends(info);
            BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
            // The coroutine waits here until the card assets have loaded before the card is
            // created.
            yield return loader.LoadAsset();

            GameObject m_cameraObject = UnityExtention.FindChild(SceneRoot, "Camera");
            GameObject bigCard = loader.CreateBigCard(area, m_cameraObject.GetComponent<Camera>());
            // NGUITools.SetLayer moves the card and all its children onto area's layer, matching
            // the rest of that area.
            NGUITools.SetLayer(bigCard, area.layer);

            BigCardValues bigCardValues = bigCard.GetComponent<BigCardValues>();
            // The loaded assets are handed to the card before its view data is set, and the card
            // is shown with the Base display type.
            bigCardValues.SetAssets(loader);
            bigCardValues.SetViewData(playerEx, null, Define.BigCard.BigCardDispType.Base);

            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// BigCardシーン追加.
        /// </summary>
        /// <param name="npbTeamId">球団ID.</param>
        /// <param name="paramType">パラメータ種別.</param>
        /// <param name="dispType">表示種別.</param>
        public void AddBigCardScene(long npbTeamId, PlayerParamType paramType, Define.BigCard.BigCardDispType dispType)
        {
            // Same lookup as the team SetBigCard overload, but the info found opens a new BigCard
            // scene with the given display type instead of building a card in an area.
            if (dicEventPlayerInfo.ContainsKey((int)npbTeamId, paramType))
            {
                SceneManager.AddScene(ScenePattern.BigCard, new object[1] { new BigCardParam(dicEventPlayerInfo[(int)npbTeamId][paramType], dispType, 0, true, false) });
            }
            else
            {
                GetPlayerInfo(npbTeamId, paramType, (ProtocolService.Param.PlayerInfo playerInfo) =>
                {
                    dicEventPlayerInfo.Add((int)npbTeamId, paramType, playerInfo);
                    SceneManager.AddScene(ScenePattern.BigCard, new object[1] { new BigCardParam(dicEventPlayerInfo[(int)npbTeamId][paramType], dispType, 0, true, false) });
                });
            }
        }

        /// <summary>
        /// Card-id counterpart of the method above, looking up and filling dicAllPlayerInfo.
        /// </summary>
        public void AddBigCardScene(int cardId, Define.BigCard.BigCardDispType dispType)
        {
            if (dicAllPlayerInfo.ContainsKey(cardId))
            {
                SceneManager.AddScene(ScenePattern.BigCard, new object[1] { new BigCardParam(dicAllPlayerInfo[cardId], dispType, 0, true, false) });
            }
            else
            {
                GetPlayerInfo(cardId, (ProtocolService.Param.PlayerInfo playerInfo) =>
                {
                    dicAllPlayerInfo.Add(cardId, playerInfo);
                    SceneManager.AddScene(ScenePattern.BigCard, new object[1] { new BigCardParam(dicAllPlayerInfo[cardId], dispType, 0, true, false) });
                });
            }
        }

        /// <summary>
        /// Requests one team player. The id is narrowed to int, and paramType is sent as its enum
        /// number, so Own is sent as 2. On SUCCESS the player is passed to action. On any other
        /// status an error dialog is shown and action is never called; pressing the dialog button
        /// returns to main only for EVENT_END.
        /// </summary>
        private void GetPlayerInfo(long npbTeamId, PlayerParamType paramType, System.Action<ProtocolService.Param.PlayerInfo> action)
        {
            var request = new ProtocolService.GetDreamScoutSpecialEffectPlayerDetailTeam();
            request.request.npbTeamId = (int)npbTeamId;
            request.request.paramType = (int)paramType;
            ProtocolManager.RequestUsual(request,
                (ProtocolService.GetDreamScoutSpecialEffectPlayerDetailTeam s) =>
                {
                    var response = s.responseObject as ProtocolService.GetDreamScoutSpecialEffectPlayerDetailTeam.Response;
                    if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
                    {
                        if (action != null)
                        {
                            action.Call(response.player);
                        }
                    }
                    else
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status,
                            (SystemDialogManager.Button button) =>
                            {
                                if (response.status == (int)ErrorCode.StatusCode.EVENT_END)
                                {
                                    GoToMain();
                                }
                            });
                    }
                });
        }

        /// <summary>
        /// Card-id counterpart: sends playerCardId and handles success and errors the same way as
        /// the team request above.
        /// </summary>
        private void GetPlayerInfo(int cardId, System.Action<ProtocolService.Param.PlayerInfo> action)
        {
            var request = new ProtocolService.GetDreamScoutSpecialEffectPlayerDetailCard();
            request.request.playerCardId = cardId;
            ProtocolManager.RequestUsual(request,
                (ProtocolService.GetDreamScoutSpecialEffectPlayerDetailCard s) =>
                {
                    var response = s.responseObject as ProtocolService.GetDreamScoutSpecialEffectPlayerDetailCard.Response;
                    if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
                    {
                        if (action != null)
                        {
                            action.Call(response.player);
                        }
                    }
                    else
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status,
                            (SystemDialogManager.Button button) =>
                            {
                                if (response.status == (int)ErrorCode.StatusCode.EVENT_END)
                                {
                                    GoToMain();
                                }
                            });
                    }
                });
        }

        /// <summary>
        /// Only the card-id cache is cleared; team entries in dicEventPlayerInfo stay cached.
        /// </summary>
        public void ClearAllPlayerInfo()
        {
            dicAllPlayerInfo.Clear();
        }

        /// <summary>
        /// Inserts or replaces the cached info for cardId, so later SetBigCard and AddBigCardScene
        /// calls for that card use it without a server request.
        /// </summary>
        public void UpdateAllPlayerInfo(int cardId, ProtocolService.Param.PlayerInfo playerInfo)
        {
            if (dicAllPlayerInfo.ContainsKey(cardId))
            {
                dicAllPlayerInfo[cardId] = playerInfo;
            }
            else
            {
                dicAllPlayerInfo.Add(cardId, playerInfo);
            }
        }

        /// <summary>
        /// Raises onBackToMain with this scene as sender and null args; the EVENT_END dialogs in
        /// this class and in the reward window call it.
        /// </summary>
        public void GoToMain()
        {
            onBackToMain(this, null);
        }

        /// <summary>
        /// ドリームスカウトランキングでの順位が制限内かどうか.
        /// </summary>
        /// <param name="rank">ドリームスカウトランキングでの順位</param>
        public bool IsRankIn(int rank)
        {
            // Zero and negative ranks are never in range.
            if (rank <= 0)
            {
                return false;
            }
            // The limit itself is included. With a limit of 100, ranks 1 to 100 are in and rank 101
            // is out.
            if (rank > m_getDreamScoutInfoResponse.rankingLimit)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// TotalResultWindowで使う値
        /// </summary>
        /// <returns></returns>
        public string GetSpecialEffectTotal()
        {
            // Returns the stored string unchanged; no formatting is applied here.
            return m_getDreamScoutInfoResponse.specialEffectTotalValue;
        }

        /// <summary>
        /// イベントをセットアップする情報を取り込む.
        /// </summary>
        /// <param name="response">イベント情報のResponse.</param>
        public void SetDreamScoutInfoResponse(ProtocolService.GetDreamScoutInfo.Response response)
        {
            // Stores the reference as given; every member that reads event data sees this response
            // from then on.
            m_getDreamScoutInfoResponse = response;
        }

        public ErrorCode.StatusCode GetEventStatus()
        {
            // The raw int status is cast to StatusCode without checking that it names a defined
            // value.
            return (ErrorCode.StatusCode)m_getDreamScoutInfoResponse.status;
        }

        /// <summary>
        /// 戻るボタン.
        /// </summary>
        private void OnBack(System.Object sender, System.Object args)
        {
            // Re-raises the top window's close as this scene's onBack, passing args through.
            onBack(this, args);
        }

        /// <summary>
        /// メインへ戻るボタンを押した時のコールバックです.
        /// </summary>
        private void OnGotoMain(System.Object sender, System.Object args)
        {
            onBackToMain(this, args);
        }

        private void OnGotoAnotherScene(System.Object sender, System.Object args)
        {
            onGotoAnotherScene(this, args);
        }

        private void OnGotoShopScene(System.Object sender, System.Object args)
        {
            onGotoShopScene(this, args);
        }

        /// <summary>
        /// ドリームスカウトトップウィンドウの別シーンへ移動する処理
        /// </summary>
        private void OnTopWindowToAnotherScene(System.Object sender, System.Object args)
        {
            // The sender is cast to DreamScoutTopWindow, and the method stops when that gives
            // null.
            DreamScoutTopWindow window = (DreamScoutTopWindow)sender;
            if (window == null)
            {
                return;
            }
            // args must hold a boxed int. It is unboxed, converted to a QuestLink, and forwarded
            // only when onGotoAnotherScene has subscribers.
            CommonDefine.QuestLink link = (CommonDefine.QuestLink)(int)args;
            if (onGotoAnotherScene != null)
            {
                onGotoAnotherScene(this, link);
            }
        }
        #endregion // AppUIScene
    }
}
