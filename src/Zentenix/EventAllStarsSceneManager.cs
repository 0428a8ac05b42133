/*
 * Builds and manages the windows of the all-stars event UI scene. Each window wraps a named panel
 * set found under SceneRoot, and callers reach it through GetWindow by WindowType. The GameObject
 * constructor builds the UI at once; the asset constructor waits for onAssetInitialized and then
 * runs the same InitializeUI. Start and Dispose work as a pair: Start raises the top bar depth,
 * pushes the help URL and posts cues that hide the town camera and root, and Dispose undoes each
 * of these. When the top window closes, the scene removes itself from the UI system and raises
 * either onBackToMain or onGotoAnotherScene. Helpers map team conditions to icon sprites and
 * convert GvG scene responses into baseball scene info.
 */
using Param = Zentenix.ProtocolService.Param;
namespace Zentenix
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
    using Zentenix.Define;
    using Zentenix.ProtocolService;

    public class EventAllStarsSceneManager : AppUIScene
    {
        public enum ConfirmType
		{
            RecoverSelect,
            Stone,
            Buy,
            RecoverSelectLack,
            ItemSelect,
            BoostSelect,
            BoostConfirm
        };

        /// <summary>
        /// GetWindow has no case for Game or TotalResult, so asking for either returns null.
        /// </summary>
        public enum WindowType
        {
            Top,
            GpSelect,
            Game,
            GameResult,
            TotalResult,
            Confirm,
            Reward,
            RewardDetail,
	        BonusTime,
	        BoostTime,
	        Quest,
            CrushEvent,
            AppearanceEvent,
            RentalResult,
            GameLog,
            Ranking,
            Drumroll,
        }

        // 画面
        public const string m_uiRootEventAllStarsPrefabName = "ui_root_eventallstars";
        /// <summary>
        /// These names, together with the root prefab name, make up the extra prefab list in
        /// CreateSceneManager, and the scene worker loads several of them one by one.
        /// </summary>
        public const string m_ownGuildTeamListPrefabName = "ownguildteamlist";
        public const string m_enemyGuildTeamListPrefabName = "enemyguildteamlist";
        public const string m_logListPrefabName = "loglist";
        public const string m_rankingtListPrefabName = "ranking_list";
        public const string m_rewardListPrefabName = "reward_list";
        public const string m_labelPrefabName = "label_1";
        public const string m_dragAreaPrefabName = "drag_area";
        public const string m_labelTimeNamePrefabName = "label_item_name";
        public const string m_teamOrderPrefabName = "panel_team_order";

        /// <summary>
        /// Set in InitializeUI from a child named "Camera" under SceneRoot; it stays null if no
        /// such child exists.
        /// </summary>
        GameObject m_cameraObject;

        // ウィンドウ
        EventAllStarsTopWindow m_topWindow;
        EventQuestWindow m_questWindow;
        EventAllStarsRankingWindow m_rankingWindow;
	    EventAllStarsBonusTimeWindow m_bonusTimeWindow;
        EventAllStarsBoostTimeWindow m_boostTimeWindow;
        EventAllStarsGpSelectWindow m_gPSelectWindow;
	    EventAllStarsRewardWindow m_rewardWindow;
	    EventAllStarsPointRewardDetailWindow m_rewardDetailWindow;
        EventAllStarsRentalResultWindow m_rentalResultWindow;
        EventAllStarsGameResultWindow m_gameResultWindow;
	    EventAllStarsGameLogWindow m_gameLogWindow;
	    EventAllStarsConfirmWindow m_confirmWindow;
        EventAllStarsCrushGuildEventWindow m_crushGuildEventWindow;
        EventAllStarsAppearanceGuildEvent m_appearanceGuildEventWindow;
        OwnerGuildDrumRollWindow m_drumrollWindow;

        int m_currentEventId;

        public readonly static Color32 m_colorGpDefault = new Color32(255, 255, 255, 255); //ゲージの色
	    public readonly static Color32 m_colorGpOver = new Color32(254, 240, 84, 255); //ゲージの色

	    //コンディション変更時アイコン切り替え
	    //jsonから飛んでくるんではなく全ページで変更がないので動的に出す必要はないので
	    //定数にいれておく
	    Dictionary<CommonDefine.TeamCondition, string> m_dicConditionSpriteName = new Dictionary<CommonDefine.TeamCondition, string>()
	    {
		    { CommonDefine.TeamCondition.Slump,					"UIParts_icon_condition_slump" },
		    { CommonDefine.TeamCondition.Bad,					"UIParts_icon_condition_slump" },
		    { CommonDefine.TeamCondition.Weakness,				"UIParts_icon_condition_5" },
		    { CommonDefine.TeamCondition.SlightlyWeakness,		"UIParts_icon_condition_4" },
		    { CommonDefine.TeamCondition.Normal,				"UIParts_icon_condition_3" },
		    { CommonDefine.TeamCondition.SlightlyGood,			"UIParts_icon_condition_2" },
		    { CommonDefine.TeamCondition.Firney,				"UIParts_icon_condition_1" },
		    { CommonDefine.TeamCondition.unrivaled,				"UIParts_icon_condition_1" },
	    };

        /// <summary>
        /// Raised at the end of InitializeUI; with the GameObject constructor that happens inside
        /// the constructor, so no handler can be attached yet and the event is skipped.
        /// </summary>
        public event AppUIEventHandler onInitialized;
        /// <summary>
        /// Both events are raised from OnCloseTop, which picks one by the close argument.
        /// </summary>
        public event AppUIEventHandler onBackToMain;
        public event AppUIEventHandler onGotoAnotherScene;

        /// <summary>
        /// Builds the UI straight away from an existing scene object, with no asset loading.
        /// </summary>
        public EventAllStarsSceneManager(GameObject go) : base(go)
        {
            InitializeUI();
        }

        /// <summary>
        /// Asset-loading path: InitializeUI is deferred until the base class reports the loaded
        /// assets through onAssetInitialized.
        /// </summary>
        public EventAllStarsSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) : base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
        {
            onAssetInitialized += OnAssetInitialized;
        }

        /// <summary>
        /// args is cast to GameObject, so a value of another type throws here, while null skips
        /// initialization.
        /// </summary>
        void OnAssetInitialized(object sender, object args)
        {
            GameObject obj = (GameObject)args;
            if (obj != null)
            {
                InitializeUI();
            }
        }

        /// <summary>
        /// The root prefab name is passed both as the scene prefab and as the first entry of the
        /// extra list, next to the list, label, drag area and team order prefabs.
        /// </summary>
        public static EventAllStarsSceneManager CreateSceneManager(GameObject parentObject)
        {
            string[] etcPrefabNameList =
		    {
                m_uiRootEventAllStarsPrefabName,
			    m_ownGuildTeamListPrefabName,
                m_enemyGuildTeamListPrefabName,
                m_logListPrefabName,
                m_rankingtListPrefabName,
                m_rewardListPrefabName,
                m_labelPrefabName,
                m_dragAreaPrefabName,
                m_labelTimeNamePrefabName,
		        m_teamOrderPrefabName,
		    };
            return new EventAllStarsSceneManager(parentObject, AssetLoader.Type.EventAllStars, m_uiRootEventAllStarsPrefabName, etcPrefabNameList);
        }

        /// <summary>
        /// Each window is created only when its panel set is found, so a missing panel leaves its
        /// field null and GetWindow returns null for it. PopUp windows are opened as popups;
        /// result, timer and guild event windows use Type.None. Only the top window gets a close
        /// handler, which drives OnCloseTop.
        /// </summary>
        public void InitializeUI()
        {
            m_cameraObject = SceneRoot.FindChild("Camera", true);
            if (m_cameraObject != null)
            {
                // SetupCamera deactivates the camera object whatever argument it gets, so the
                // scene's own camera never renders.
                SetupCamera(false);
            }

            GameObject panelSet = GetPanelSetObject("Panel_Set_Battle");
            if (panelSet != null)
            {
                m_topWindow = new EventAllStarsTopWindow(this, panelSet);
                m_topWindow.onClose += OnCloseTop;
                m_topWindow.WindowType = AppUIWindow.Type.PopUp;
                m_topWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Quest");
            if (panelSet != null)
            {
                m_questWindow = new EventQuestWindow(this, panelSet);
                m_questWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            panelSet = GetPanelSetObject("Panel_Set_Ranking");
            if (panelSet != null)
            {
                m_rankingWindow = new EventAllStarsRankingWindow(this, panelSet);
                m_rankingWindow.WindowType = AppUIWindow.Type.PopUp;
                m_rankingWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Point_Get");
            if (panelSet != null)
            {
                m_rentalResultWindow = new EventAllStarsRentalResultWindow(this, panelSet);
                m_rentalResultWindow.WindowType = AppUIWindow.Type.PopUp;
            }

            panelSet = GetPanelSetObject("Panel_Set_GP_Select");
            if (panelSet != null)
            {
                m_gPSelectWindow = new EventAllStarsGpSelectWindow(this, panelSet);
                m_gPSelectWindow.WindowType = AppUIWindow.Type.PopUp;
                m_gPSelectWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Reward");
            if (panelSet != null)
            {
                m_rewardWindow = new EventAllStarsRewardWindow(this, panelSet);
                m_rewardWindow.WindowType = AppUIWindow.Type.PopUp;
                m_rewardWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Reward_Detail");
            if (panelSet != null)
            {
                m_rewardDetailWindow = new EventAllStarsPointRewardDetailWindow(this, panelSet);
                m_rewardDetailWindow.WindowType = AppUIWindow.Type.PopUp;
                m_rewardDetailWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Game_Log");
            if (panelSet != null)
            {
                m_gameLogWindow = new EventAllStarsGameLogWindow(this, panelSet);
                m_gameLogWindow.WindowType = AppUIWindow.Type.PopUp;
                m_gameLogWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Game_Result");
            if (panelSet != null)
            {
                m_gameResultWindow = new EventAllStarsGameResultWindow(this, panelSet);
                m_gameResultWindow.WindowType = AppUIWindow.Type.None;
            }

            panelSet = GetPanelSetObject("Panel_Set_Bonus_Time");
            if (panelSet != null)
            {
                m_bonusTimeWindow = new EventAllStarsBonusTimeWindow(this, panelSet);
                m_bonusTimeWindow.WindowType = AppUIWindow.Type.None;
            }

            panelSet = GetPanelSetObject("Panel_Set_Boost_Time");
            if (panelSet != null)
            {
                m_boostTimeWindow = new EventAllStarsBoostTimeWindow(this, panelSet);
                m_boostTimeWindow.WindowType = AppUIWindow.Type.None;
            }

            // The confirm window is built only if the inner confirmation panel exists. The
            // layered-window and caption components are stripped from that panel before the outer
            // panel set is wrapped.
            GameObject commonConfirm = SceneRoot.FindChildPath("Panel_Set_Common_Confirmation/Panel_Common_Confirmation");
            if (commonConfirm != null)
			{
				commonConfirm.RemoveComponentsAll<UILayeredWindow>();
				commonConfirm.RemoveComponentsAll<OrderMatchBpCaption>();

                panelSet = GetPanelSetObject("Panel_Set_Common_Confirmation");
				if (panelSet != null)
				{
					m_confirmWindow = new EventAllStarsConfirmWindow(this, panelSet);
					m_confirmWindow.WindowType = AppUIWindow.Type.PopUp;
                    m_confirmWindow.CloseSeEnabled = false;
				}
			}

            panelSet = GetPanelSetObject("Panel_Set_Event_Crush_Guild");
            if (panelSet != null)
			{
                m_crushGuildEventWindow = new EventAllStarsCrushGuildEventWindow(this, panelSet);
                m_crushGuildEventWindow.WindowType = AppUIWindow.Type.None;
                m_crushGuildEventWindow.CloseSeEnabled = false;
			}

            panelSet = GetPanelSetObject("Panel_Set_Event_Appearance_Guild");
            if (panelSet != null)
            {
                m_appearanceGuildEventWindow = new EventAllStarsAppearanceGuildEvent(this, panelSet);
                m_appearanceGuildEventWindow.WindowType = AppUIWindow.Type.None;
                m_appearanceGuildEventWindow.CloseSeEnabled = false;
            }

            panelSet = GetPanelSetObject("Panel_Set_Drumroll_Window");
            if (panelSet != null)
            {
                // The drumroll window also receives the label prefab, looked up by name from this
                // scene's loaded prefabs.
                m_drumrollWindow = new OwnerGuildDrumRollWindow(this, panelSet, GetPrefabFromName(m_labelPrefabName));
                m_drumrollWindow.WindowType = AppUIWindow.Type.PopUp;

            }
            // Subscribers see every window field already assigned or left null.
            if (onInitialized != null)
            {
                onInitialized(this, null);
            }
        }

        public void ChangeRootActive(bool active)
        {
            SceneRoot.SetActive(active);
        }

        /// <summary>
        /// active is ignored; the camera object is always deactivated. m_cameraObject must be
        /// non-null, which InitializeUI checks before calling.
        /// </summary>
        public void SetupCamera(bool active = false)
        {
            m_cameraObject.gameObject.SetActive(false);
		}

        void FinalizeUI()
        {
        }

        /// <summary>
        /// Initialize処理
        /// </summary>
        public void Start()
        {
	        // Depth 20 stays in force until Dispose calls UndoTopBarDepth.
	        WindowManager.ChangeTopBarDepth(20, false);

	        //ヘルプボタンを出す
	        TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
	        // The help URL pushed here is popped again in Dispose, so the top bar's help stack
	        // stays balanced.
	        if (worker != null)
	        {
		        worker.HelpButton.Push(UnifiedUrl.Id.limit_event_help_url);
	        }

            //トップを開く
            m_topWindow.Open(null);

            // Each cue is posted only when its matching prefs flag is set and CueManager exists;
            // Dispose checks the same flags and posts true to restore what was hidden here with
            // false.
            if( MonoBehaviourSingleton<CueManager>.IsExist == true)
			{
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera == true)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
				}
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot == true)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
				}
			}
        }

        /// <summary>
        /// Closing is left to the top window, whose onClose then reaches OnCloseTop.
        /// </summary>
        public void CloseEventAllStars()
        {
            m_topWindow.CloseEventAllStars();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// Reverses Start in turn: it restores the town camera and root, restores top bar depth and
        /// pops the help button. After that it destroys SceneRoot, then runs base disposal last.
        /// </summary>
        public override void Dispose()
        {
            if (MonoBehaviourSingleton<CueManager>.IsExist == true)
            {
                if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera == true)
                {
                    MonoBehaviourSingleton<CueManager>.Instance.Post(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(true));
                }
                if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot == true)
                {
                    MonoBehaviourSingleton<CueManager>.Instance.Post(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(true));
                }
            }

            WindowManager.UndoTopBarDepth();
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.Pop();
            }

            GameObject.Destroy(SceneRoot);

            base.Dispose();
        }

        /// <summary>
        /// The scene is removed from the UI system before either event is raised. args is unboxed
        /// to int, so it must hold a boxed integer value. For example, -1 raises onBackToMain, and
        /// any other value such as 3 goes unchanged to onGotoAnotherScene.
        /// </summary>
        public void OnCloseTop(object sender, object args)
        {
            AppUISystem appUISystem = ApplicationCore.Instance.GetAppUISystem();
            if (appUISystem != null)
            {
                appUISystem.RemoveUIScene(this);
            }

            if ((int)args == -1)
            {
                onBackToMain(this, null);
            }
            else
            {
                onGotoAnotherScene(this, args);
            }
        }

        /// <summary>
        /// Returns the window field for type, or null when the type has no case or its panel set
        /// was not found.
        /// </summary>
        public AppUIWindow GetWindow(WindowType type)
        {
            AppUIWindow window = null;
            switch (type)
            {
                case WindowType.Top:
                    window = m_topWindow;
                    break;
                case WindowType.Quest:
                    window = m_questWindow;
                    break;
                case WindowType.Ranking:
                    window = m_rankingWindow;
                    break;
                case WindowType.RentalResult:
                    window = m_rentalResultWindow;
                    break;
                case WindowType.GpSelect:
                    window = m_gPSelectWindow;
                    break;
                case WindowType.GameResult:
                    window = m_gameResultWindow;
                    break;
                case WindowType.Reward:
                    window = m_rewardWindow;
                    break;
                case WindowType.RewardDetail:
                    window = m_rewardDetailWindow;
                    break;
                case WindowType.BonusTime:
                    window = m_bonusTimeWindow;
                    break;
                case WindowType.BoostTime:
                    window = m_boostTimeWindow;
                    break;
                case WindowType.GameLog:
                    window = m_gameLogWindow;
                    break;
                case WindowType.Confirm:
                    window = m_confirmWindow;
                    break;
                case WindowType.CrushEvent:
                    window = m_crushGuildEventWindow;
                    break;
                case WindowType.AppearanceEvent:
                    window = m_appearanceGuildEventWindow;
                    break;
                case WindowType.Drumroll:
                    window = m_drumrollWindow;
                    break;
            }

            return window;
        }

        /// <summary>
        /// Reads the id from the top window's event info rather than from a stored field.
        /// </summary>
        public int GetCurrentEventId()
        {
            return m_topWindow.GetEventInfo().eventId;
        }

	    /// <summary>
	    /// Plain dictionary lookup; a condition missing from the table throws KeyNotFoundException.
	    /// </summary>
	    public string GetConditionSpriteName(CommonDefine.TeamCondition condition)
	    {
		    return m_dicConditionSpriteName[condition];
	    }

	    /// <summary>
	    /// Compares sprite names, not enum values, so Slump to Bad or Firney to unrivaled counts as
	    /// no change, while Normal to SlightlyGood does.
	    /// </summary>
	    public bool IsConditionChange(CommonDefine.TeamCondition prevCondition, CommonDefine.TeamCondition afterCondition)
	    {
		    if( m_dicConditionSpriteName[prevCondition] != m_dicConditionSpriteName[afterCondition] )
		    {
			    return true;
		    }

		    return false;
	    }

        /// <summary>
        /// The first team becomes visitor and the second becomes home. Player, color and training
        /// lists are copied into new lists. The scene binary comes from the scoreboard cache for
        /// gameId, or null if the cache has no entry. Both Npb fields are fixed at -1.
        /// </summary>
        public static GetBaseballSceneInfo.Response ConvertSceneData(GetGvgGameSceneData.Response response, long gameId)
        {
            return new GetBaseballSceneInfo.Response()
            {
                status = response.status,
                staduimType = response.stadiumLevel,
                spectator = response.spectator,
                sceneData = ScoreBoardWorker.cacheCollection.GvgSceneBinary.ContainsKey(gameId) ? ScoreBoardWorker.cacheCollection.GvgSceneBinary[gameId] : null,
                visitorManagerId = response.firstTeam.managerCardId,
                visitorPlayerList = new List<Param.ViewMatchPlayer>(response.firstTeam.players),
                visitorTeamColor = new List<int>(response.firstTeam.teamcolorNos),
                visitorTeamName = response.firstTeam.teamName,
                visitorTraining = new List<int>(response.firstTeam.trainingIds),

                homeManagerId = response.secondTeam.managerCardId,
                homePlayerList = new List<Param.ViewMatchPlayer>(response.secondTeam.players),
                homeTeamColor = new List<int>(response.secondTeam.teamcolorNos),
                homeTeamName = response.secondTeam.teamName,
                homeTraining = new List<int>(response.secondTeam.trainingIds),
                homeOwnerLevel = response.homeOwnerLevel,


                visitorUniform = response.firstTeam.uniform,
                homeUniform = response.secondTeam.uniform,
                homeNpb = -1,
                visitorNpb = -1,
            };
        }
    }
}
