/*
 * Lets the user pick a training-camp player whose experience is then allocated in the
 * exp-allocation window, and shows experience values on labels. Open stores the ExpList argument
 * and fires three server requests (fielders, pitchers, parameter-up players). Update polls m_state
 * each frame and calls base.Open to show the window only once all three lists have arrived; the
 * onOpen handler then hands the lists to the shared AppUIPlayerSelectList. Tapping a mini card
 * opens the allocation window, whose UpdateAction callback writes back the edited exp lists and
 * player, re-requests the parameter-up list and moves to a state that refreshes labels and the
 * tab. A failed response from any of these requests routes through the OpenStatusErrorDialog
 * state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/////////////////////////
	// 選手選択ウインドウ
	/////////////////////////
	public class TrainingCampPlayerSelectWindow : AppUIWindow
	{
        /// <summary>
        /// Filled only by OnClickChangeList with the list handed over by the change-list event.
        /// </summary>
        private List<SelectPlayerListItem> selectPlayerListItem = new List<SelectPlayerListItem>();
        /// <summary>
        /// Experience values passed in as the Open argument; UpdateAction replaces both lists after
        /// each allocation and then invokes topAct.
        /// </summary>
        public class ExpList
        {
            public List<int>  fielderExpList;// 野手経験値
            public List<int>  pitcherExpList;// 投手経験値

            public Action topAct;
        }
        
        // コンポーネント
        private AppUIButton m_backButton;							// 戻るボタン
        AppUIPlayerSelectList m_playerSelectList;
        List<PlayerInfo>  m_fielderInfoList = null;
        List<PlayerInfo>  m_pitcherInfoList = null;
        List<ManagerCard> m_managerInfoList = null;
        /// <summary>
        /// Null while a parameter-up request is in flight; Update treats non-null as the sign that
        /// the response arrived.
        /// </summary>
        List<TrainingCampParameterUpPlayer> parameterUpPlayer = null;
        /// <summary>
        /// Labels of Parameter_1 through Parameter_11 found in InitializeUI, in path order;
        /// SetExpList writes into them by index.
        /// </summary>
        List<UILabel> expLabels = null;
        private StatusCode m_errorDialogStatusCode;
        
        private State m_state = State.Idle;

        private EventTrainingCampSceneWorker worker;
        private ExpList m_expList = null;

        /// <summary>
        /// Set by UpdateAction from the edited player, so the same tab is reselected once refreshed
        /// data arrives.
        /// </summary>
        bool isPitcherList = false;
        PlayerInfo selectPlayer;

        /// <summary>
        /// The two Waiting states are polled by Update until the awaited lists become non-null;
        /// Sleep is held while the window is disabled for an error.
        /// </summary>
        enum State
		{
			Idle,
			Sleep,
			WaitingResponsePlayerInfoList,
            WaitingResponsePlayerInfoListUpdate,
			OpenStatusErrorDialog,
		}
		/////////////////////////////
		// ウィンドウ共通処理ゾーン
		/////////////////////////////

		// コンストラクタ
        public TrainingCampPlayerSelectWindow(AppUIControl parent, GameObject go, AppUIPlayerSelectList playerSelectList) : 
						       base(parent, go, AppUIWindow.Type.None, true, true)
		{
            m_playerSelectList = playerSelectList;
			InitializeUI();
			// onOpen fires only when base.Open runs from Update after all lists arrived, so
			// OnOpenWindow sees filled lists.
			onOpen += OnOpenWindow;
		}

		// UIの初期化
		public void InitializeUI()
		{
            worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
	
            UILayeredWindow layeredWindow = PanelRoot.GetComponent<UILayeredWindow>();
            if (layeredWindow != null) {
                layeredWindow.IsBlur = false;
            }
			//コンポーネント取得
			m_backButton = GetButton("Panel_Player_Select/Button_Return");	// ×ボタン

			//初期化
            if (m_backButton != null)
			{
				m_backButton.SetType(AppUIButton.Type.Cancel);
				m_backButton.onClick += OnClickBack;
			}

			if (m_playerSelectList != null)
            {
                m_playerSelectList.onSelectPlayerMiniPanel += OnSelectPlayerMiniPanel;
                m_playerSelectList.onOpenPlayerMiniPanel   += OnOpenPlayerMiniPanel;
                m_playerSelectList.onOpenChangeListButton  += OnClickChangeList;
			}
            AppUIButton fielderButton = GetButton("Panel_Player_Select/Panel_Select_Player/Panel_Toggle/Toggle_Player_Pitcher");
			if (fielderButton != null)
            {
                fielderButton.SetType(AppUIButton.Type.None);
            }
            AppUIButton pitcherButton = GetButton("Panel_Player_Select/Panel_Select_Player/Panel_Toggle/Toggle_Player_Batter");
			if (pitcherButton != null)
            {
                pitcherButton.SetType(AppUIButton.Type.None);
            }

            GameObject go;
            expLabels = new List<UILabel>();
            // i runs from 1 to 11; a missing path is skipped, which moves every later label down
            // one index.
            for (int i = 1; i < 12; i++)
            {
                if ((go = UnityExtention.FindChildPath(gameObject, "Panel_Player_Select/Own_Exp/Exp/Parameter_" + i + "/Label_Exp")) != null)
                {
                    expLabels.Add(go.GetComponent<UILabel>());
                }
            }
        }

		// UIの更新
		public override void Update(float elapsedTime)
		{
            switch (m_state)
            {
            case State.WaitingResponsePlayerInfoList:
                // A failed request leaves its list null, so this never completes and the window is
                // not shown; the error state replaces this one instead.
                if (m_fielderInfoList != null && m_pitcherInfoList != null && parameterUpPlayer != null) {
                    base.Open();
                    m_state = State.Idle;
                }
                break;
            case State.WaitingResponsePlayerInfoListUpdate:
                // Only the parameter-up list is re-requested after an allocation; the player lists
                // were already patched in UpdateAction.
                if (parameterUpPlayer != null) {
                    SetExpList();
                    if (isPitcherList) {
                        m_playerSelectList.SelectTabCategory(AppUIPlayerSelectList.TabCategory.Pitcher, false);
                    } else {
                        m_playerSelectList.SelectTabCategory(AppUIPlayerSelectList.TabCategory.Fielder, false);
                    }
                    m_state = State.Idle;
                }
                break;
            case State.OpenStatusErrorDialog:
                // An OK code here just returns to Idle without a dialog.
                if (m_errorDialogStatusCode != StatusCode.OK) {
                    Enabled = false;
                    m_state = State.Sleep;

                    // For a player-not-exist error no dialog is shown; the top window finishes the
                    // event and this window stays disabled in Sleep.
                    if (m_errorDialogStatusCode == StatusCode.ErrorTrainingCampPlayerIsNotExist) {
                        TrainingCampSceneManager sceneManager = (TrainingCampSceneManager)ParentScene;
                        TrainingCampTopWindow topWindow = null;
                        if (sceneManager != null) {
                            topWindow = (TrainingCampTopWindow)sceneManager.GetWindow(TrainingCampSceneManager.WindowType.Top);
                        }
                        if (topWindow != null) {
                            topWindow.FinishedEventWindow(true);
                            return;
                        }
                    }

                    // When the dialog closes, OnCloseStatusErrorDialog re-enables the window and
                    // returns to Idle.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(m_errorDialogStatusCode, OnCloseStatusErrorDialog, false);
                } else {
                    m_state = State.Idle;
                }
                break;
			}
		}

        // ウインドウを開く
        public override void Open(object args)
        {
            // args must be an ExpList; SetExpList at the end of this method dereferences it.
            m_expList = (ExpList)args;
            m_fielderInfoList = null;
            //野手取得
            ProtocolCommon.GetMiniFieldPlayersList(0, OnRecieveFielderInfoList);
            m_pitcherInfoList = null;
            //投手取得
            ProtocolCommon.GetMiniPitchersList(0, OnRecievePitcherInfoList);
            parameterUpPlayer = null;
            ProtocolService.GetTrainingCampParameterUpPlayers apiGetParameterUpPlayers = new ProtocolService.GetTrainingCampParameterUpPlayers();
            apiGetParameterUpPlayers.onReceiveResponse += OnRecieveParameterUpPlayersList;
            ProtocolManager.Request(apiGetParameterUpPlayers);

            // Must be set after the requests are issued; Update then waits for all three lists
            // before showing the window.
            m_state = State.WaitingResponsePlayerInfoList;
            // Labels are filled at once from the ExpList, before the window itself is shown.
            SetExpList();
        }

        /// <summary>
        /// Example: fielder [a,b,c] and pitcher [p0,p1,p2,p3] give the copy [p0,p1,p3,p2], then
        /// [a,b] plus that copy, so labels 0..5 show a,b,p0,p1,p3,p2.
        /// </summary>
        private void SetExpList() {
            // Copies are edited so the swap and removal below never change the lists held in
            // m_expList.
            List<int> fielderExpList = (List<int>)DeepCopyUtils.DeepCopy(m_expList.fielderExpList);
            List<int> pitcherExpList = (List<int>)DeepCopyUtils.DeepCopy(m_expList.pitcherExpList);
            // 順番が打力,構え,投力のため
            pitcherExpList[2] = m_expList.pitcherExpList[3];
            pitcherExpList[3] = m_expList.pitcherExpList[2];
            // 前の12番目の野手と一つずれるため
            fielderExpList.RemoveAt(fielderExpList.Count - 1);
            fielderExpList.AddRange(pitcherExpList);
            int i = 0;
            foreach (var exp in fielderExpList)
            {
                // The combined count (fielder count minus one plus pitcher count) must not exceed
                // the labels found.
                expLabels[i].text = exp.ToString();
                i++;
            }
        }

        // 一覧取得のコールバック
        private void OnRecieveFielderInfoList(GetMiniFieldPlayersList.Response res)
        {
            StatusCode status = (StatusCode)res.status;

            if (status == StatusCode.OK)
            {
                // Only a successful response fills the list that Update waits on.
                m_fielderInfoList = MiniCardInfo.ToPlayerInfos(res.fieldPlayers);
            }
            else
            {
                m_errorDialogStatusCode = (StatusCode)res.status;
                m_state = State.OpenStatusErrorDialog;
            }
        }

        private void OnRecievePitcherInfoList(GetMiniPitchersList.Response res)
        {
            StatusCode status = (StatusCode)res.status;

            if (status == StatusCode.OK)
            {
                m_pitcherInfoList = MiniCardInfo.ToPlayerInfos(res.pitchers);
            }
            else
            {
                m_errorDialogStatusCode = (StatusCode)res.status;
                m_state = State.OpenStatusErrorDialog;
            }
        }

        private void OnRecieveParameterUpPlayersList(ProtocolServiceBase res)
        {
            GetTrainingCampParameterUpPlayers.Response response = res.responseObject as GetTrainingCampParameterUpPlayers.Response;
            StatusCode status = (StatusCode)response.status;

            if (status == StatusCode.OK)
            {
                parameterUpPlayer = response.players;
                // The select list gets the parameter-up data directly, both on the first open and
                // after each allocation.
                m_playerSelectList.OnAdditionInfoSet(parameterUpPlayer);
            }
            else
            {
                m_errorDialogStatusCode = (StatusCode)response.status;
                m_state = State.OpenStatusErrorDialog;
            }
        }

        // エラーダイアログを閉じた時のコールバック
        private void OnCloseStatusErrorDialog(SystemDialogManager.Button button)
        {
            Enabled = true;
            m_state = State.Idle;
        }

        // UI.Windowが表示された時の更新処理
        private void OnOpenWindow(System.Object sender, System.Object args)
        {
            // Lists are pushed only when both arrived; the fielder tab is selected either way.
            if (m_playerSelectList != null && m_fielderInfoList != null && m_pitcherInfoList != null) 
            {
                m_playerSelectList.SetFielderInfoList(m_fielderInfoList);
                m_playerSelectList.SetPitcherInfoList(m_pitcherInfoList);
            }

            m_playerSelectList.SelectTabCategory(AppUIPlayerSelectList.TabCategory.Fielder, true);
        }

        void OnClickMiniCard(object sender, object args)
        {
            SeHandler.Instance.Play(SystemSeID.Click);

            TrainingCampSceneManager sceneManager = (TrainingCampSceneManager)ParentScene;
            if (sceneManager != null) {
                AppUIWindow window = sceneManager.GetWindow(TrainingCampSceneManager.WindowType.ExpAllocation);
                if (window != null) {
                    selectPlayer = (PlayerInfo)args;
                    // Passes the m_expList lists themselves, not copies, together with
                    // UpdateAction as the callback.
                    TrainingCampExpAllocationWindow.ExpAllocationParam param = new TrainingCampExpAllocationWindow.ExpAllocationParam() {
                        pitcherExpList = m_expList.pitcherExpList,
                        fielderExpList = m_expList.fielderExpList,
                        selectPlayer = selectPlayer,
                        updateAction = UpdateAction
                    };
                    window.Open(param);
                }
            }
        }

        void UpdateAction(TrainingCampExpAllocationWindow.ExpAllocationParam p) {
            // Remembered so Update can reselect the pitcher or fielder tab after the refresh.
            isPitcherList = p.selectPlayer.IsPitcher();
            m_expList.pitcherExpList = p.pitcherExpList;
            m_expList.fielderExpList = p.fielderExpList;

            parameterUpPlayer = null;
            ProtocolService.GetTrainingCampParameterUpPlayers apiGetParameterUpPlayers = new ProtocolService.GetTrainingCampParameterUpPlayers();
            apiGetParameterUpPlayers.onReceiveResponse += OnRecieveParameterUpPlayersList;
            ProtocolManager.Request(apiGetParameterUpPlayers);

            if (isPitcherList) {
                // The edited player replaces the entry with the same playerId, and the whole list
                // is pushed back to the select list.
                int idx = m_pitcherInfoList.FindIndex(m => m.playerId == p.selectPlayer.playerId);
                m_pitcherInfoList[idx] = p.selectPlayer;
                m_playerSelectList.SetPitcherInfoList(m_pitcherInfoList);
            } else {
                int idx = m_fielderInfoList.FindIndex(m => m.playerId == p.selectPlayer.playerId);
                m_fielderInfoList[idx] = p.selectPlayer;
                m_playerSelectList.SetFielderInfoList(m_fielderInfoList);
            }
            // Drops cached big-card data for this player, so a later big-card view loads it again.
            BigCardSceneWorker.DeleteCachePlayer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, p.selectPlayer.playerId);
            m_expList.topAct();

            // Update will refresh labels and the tab once OnRecieveParameterUpPlayersList sets
            // parameterUpPlayer.
            m_state = State.WaitingResponsePlayerInfoListUpdate;
        }

		// 戻るボタン押下イベントリスナ
		void OnClickBack(object sender, object args)
		{
			base.Close();
		}

		void OnSelectPlayerMiniPanel( object sender, object args )
		{
			object[] data = (object[])args;
			if (data != null)
			{
				// args layout from the select list: [0] tab category as int, [1] mini-card
				// GameObject, [2] PlayerInfo; only the PlayerInfo is used.
				AppUIPlayerSelectList.TabCategory category = (AppUIPlayerSelectList.TabCategory)(int)data[0];
				GameObject miniCard = (GameObject)data[1];
				PlayerInfo playerInfo = (PlayerInfo)data[2];

                OnClickMiniCard(sender, playerInfo);
            }
		}

		void OnOpenPlayerMiniPanel( object sender, object args )
		{
			object[] data = (object[])args;
			if (data != null)
			{
				AppUIPlayerSelectList.TabCategory category = (AppUIPlayerSelectList.TabCategory)(int)data[0];
				GameObject miniCard                        = (GameObject)data[1];
				PlayerInfo playerInfo                      = (PlayerInfo)data[2];
				// Opens the full big-card view for this player of the user's own team.
				BigCardSceneWorker.AddBigCardScene(
					MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId,
					playerInfo.playerId,
					true,
					BigCardDispType.Full
				);
			}
		}

		void OnClickChangeList( object sender, object args )
		{
            selectPlayerListItem = (List<SelectPlayerListItem>)args;
        }
	}
}
