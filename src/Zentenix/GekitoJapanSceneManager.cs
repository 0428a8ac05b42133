/*
 * Runs the Gekito Japan event scene. It builds each window from panels under the scene root,
 * subscribes to their events, and re-raises through its own public events the ones that leave the
 * scene or start a match. It holds the event-info response that the ranking window reads through
 * EventInfo and IsRankIn, so that data has to be loaded with RequestGetExciteMatchEventInfo, or
 * set through EventInfo, before OpenWindow or the ranking window is used. After a match, the
 * result, treasure box and bonus time windows are chained through close handlers, and Update polls
 * a team-logo loader each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
	public class GekitoJapanSceneManager : AppUIScene
	{	
        public enum WindowType
        {
            Top,
            Ranking,
            SelectDifficulty,
            GameResult,
            Quest,
            RivalTeamAppear,
            MatchResult,
            QualificationConfirm,
            PointDetail,
            TreasureBox,
            BonusTime,
            Continue
        }

        private GameObject m_cameraObject = null;
		private GekitoJapanTopWindow m_topWindow;
        private GekitoJapanRankingWindow m_rankingWindow;
        private GekitoJapanSelectDifficultyWindow m_selectDifficultyWindow;
        private GekitoJapanGameResultWindow m_gameResultWindow;
        private EventQuestWindow m_questWindow;
        private GekitoJapanEnemyAppearWindow m_enemyAppearWindow;
        private GekitoJapanMatchResultWindow m_matchResultWindow;
        private GekitoJapanQualificationConfirmationWindow m_qualificationConfirmationWindow;
        private GekitoJapanPointDetailWindow m_pointDetailWindow;
        private GekitoJapanTreasureBoxWindow m_treasureBoxWindow;
        private GekitoJapanBonusTimeWindow m_bonusTimeWindow;
        private GekitoJapanContinueWindow m_continueWindow;

        /// <summary>
        /// Kept when the match result closes with its reopen flag set. OnOpenedTopWindow hands it
        /// to the bonus time window once and then clears it.
        /// </summary>
        private Zentenix.ProtocolService.StartExciteMatchEventGame.Response m_achievedCheckData = null;
        /// <summary>
        /// Cleared at the start of each info request and set by its callback, so readers such as
        /// IsRankIn and OpenWindow see null while a request is pending.
        /// </summary>
        private Zentenix.ProtocolService.GetExciteMatchEventInfo m_eventInfo;

		public event AppUIEventHandler onStartMatch;
		public event AppUIEventHandler onBackToMain;
		public event AppUIEventHandler onBackToExciteMatch;
		public event AppUIEventHandler onCloseExciteMatchResultPanel;

		public event AppUIEventHandler onRecieveGetExciteMatchEventInfo;

        public event AppUIEventHandler onLoadedNpbTeamLogoMiddleTexture;

		public event AppUIEventHandler onGotoAnotherScene;

		public event AppUIEventHandler onVictoryRoadContinueMatch;

        /// <summary>
        /// Non-null only while a logo load is running. Update drops it once the load is done.
        /// </summary>
        AssetLoader m_npbTeamLogoMiddleLoader = null;   // アセット担当.


        protected Zentenix.Define.CommonDefine.BaseballTeamType m_loadingNpbTeamId;
        private Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, Texture> m_npbTeamIDToLogoMiddleTextureTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, Texture>();

        public GekitoJapanSceneManager(GameObject go) : base(go)
		{
			// UI付与
			InitializeUI();
		}

		public Zentenix.ProtocolService.GetExciteMatchEventInfo EventInfo
		{
			get
			{
				return m_eventInfo;
			}
			set
			{
				m_eventInfo = value;
			}
		}
		

		// ■UI設定.
		public void InitializeUI()
		{
			GameObject window;

			// The scene's own camera object is switched off as soon as the UI is built.
			m_cameraObject = UnityExtention.FindChild(this.SceneRoot, "Camera", true);
			if(m_cameraObject != null){
				m_cameraObject.gameObject.SetActive(false);
			}

			// トップ画面
			if ((window = GetPanelSetObject("Panel_Set_EventGekitoJapan_Top")) != null)
			{
				m_topWindow = new GekitoJapanTopWindow(this, window);
				m_topWindow.onOpen += OnOpenedTopWindow;
                m_topWindow.onGotoAnotherScene += OnTopWindowToAnotherScene;
				m_topWindow.onClose += OnCloseTopWindow;
				m_topWindow.onCloseByStatusError += OnCloseTopWindowByStatusError;
				m_topWindow.onStartMatch += OnStartMatchFromTopWindow;
			}			

			// ランキング画面
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set＿Ranking", true)) != null)
			{
				m_rankingWindow = new GekitoJapanRankingWindow(this, window);
				// The ranking window's close argument carries the updated rank info back to
				// OnCloseRankingWindow.
				m_rankingWindow.onClose += OnCloseRankingWindow;
			}

			// リザルト画面
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Result", true)) != null)
			{
                m_gameResultWindow = new GekitoJapanGameResultWindow(this, window);
			}

			// マッチリザルト画面
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Resut_EventGekitoJapan", true)) != null)
			{
				m_matchResultWindow = new GekitoJapanMatchResultWindow(this, window);
				m_matchResultWindow.onClose += OnCloseMatchResultWindow;
			}

			// クエストダイアログ
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set＿Quest", true)) != null)
			{
				m_questWindow = new EventQuestWindow(this, window);
			}
			
			// 参加チーム発表ダイアログ
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Enemy_Appear", true)) != null)
			{
				m_enemyAppearWindow = new GekitoJapanEnemyAppearWindow(this, window);
			}
			
			// 予選試合結果ダイアログ
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Qualification_Confirmation", true)) != null)
			{
                m_qualificationConfirmationWindow = new GekitoJapanQualificationConfirmationWindow(this, window);
			}
			
			// ポイント詳細プレビュー情報
			if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Pt_Detail", true)) != null)
			{
				m_pointDetailWindow = new GekitoJapanPointDetailWindow(this, window);
			}

            // 宝箱画面
            if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Box_Open", true)) != null)
            {
                m_treasureBoxWindow = new GekitoJapanTreasureBoxWindow(this, window);
                m_treasureBoxWindow.onClose += OnCloseTreasureBoxWindow;
            }

            // ボーナスタイム画面
            if ((window = UnityExtention.FindChild(this.SceneRoot, "Panel_Set_Bonus_Time", true)) != null)
            {
                m_bonusTimeWindow = new GekitoJapanBonusTimeWindow(this, window);
                m_bonusTimeWindow.onClose += OnCloseBonusTimeWindow;
            }

			// 連戦画面を作成
			// 入れ物はあまり大きく変わらないので、動的生成をしない
			m_continueWindow = new GekitoJapanContinueWindow(this, null);
			m_continueWindow.onVictoryRoadContinueMatch += OnVictoryRoadContinueMatch;
		}

		// UIの終了処理.
		private void FinalizeUI()
		{
		}

		/// <summary>
		/// 更新.
		/// </summary>
		/// <param name="elapsedTime">経過時間.</param>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);

            // Polled every frame. When the loader reports done, listeners get the loaded texture
            // once, and the loader is then dropped so the event is not raised again.
            if(m_npbTeamLogoMiddleLoader != null)
            {
                if(m_npbTeamLogoMiddleLoader.isDone)
                {
                    if(onLoadedNpbTeamLogoMiddleTexture != null)
                    {
                        onLoadedNpbTeamLogoMiddleTexture(this, m_npbTeamLogoMiddleLoader.GetAsset<Texture>());
                    }

                    m_npbTeamLogoMiddleLoader = null;
                }
            }
		}


		/// <summary>
		/// 胴元情報取得リクエスト.
		/// </summary>
		public void RequestGetExciteMatchEventInfo()
		{
			// Nulled before sending, so anything that reads EventInfo during the request sees no
			// data rather than the previous response.
			m_eventInfo = null;
			Zentenix.ProtocolService.GetExciteMatchEventInfo exciteMatchEventInfo = new Zentenix.ProtocolService.GetExciteMatchEventInfo();
			ProtocolManager.RequestSimple<Zentenix.ProtocolService.GetExciteMatchEventInfo>(exciteMatchEventInfo, OnRecieveGetExciteMatchEventInfo);
		}

		/// <summary>
		/// 胴元情報保存
		/// </summary>
		/// <param name="info">Info.</param>
		private void OnRecieveGetExciteMatchEventInfo(Zentenix.ProtocolService.GetExciteMatchEventInfo info)
		{
		   	// The new response is stored before listeners are told, so handlers of
		   	// onRecieveGetExciteMatchEventInfo can already read EventInfo.
		   	m_eventInfo = info;

			if (onRecieveGetExciteMatchEventInfo != null)
			{
				onRecieveGetExciteMatchEventInfo(this, info);
			}
		}


	   private Zentenix.ProtocolService.GetExciteMatchEventInfo getExciteMatchEventInfoFromServer()
		{
		    Zentenix.ProtocolService.GetExciteMatchEventInfo info = new Zentenix.ProtocolService.GetExciteMatchEventInfo();
		   
		    Zentenix.ProtocolService.GetExciteMatchEventInfo.Response resInfo = info.response;


			resInfo.eventInfo = new Zentenix.ProtocolService.Param.ExciteMatchEventInfo();
			resInfo.eventInfo.eventId = 100;
			resInfo.eventInfo.eventName = "日本代表大会";
			resInfo.eventInfo.eventPointName = "大会ポイント";


			resInfo.ticketInfo = new Zentenix.ProtocolService.Param.SimpleItemInfo();
			resInfo.ticketInfo.itemNum = 8;

			resInfo.teamPower = 59630;
			resInfo.eventPowerPlayerNum = 2;
			resInfo.loopCount = 2;

			resInfo.clearNpbTeamIds = new List<int>() { 2, 4, 7, 8, 9, 10 };
			

				
			resInfo.eventNpbTeamId = 0;
			resInfo.isEventRareBattle = 0;
			resInfo.bonusTimeRate = 2.0;// double
			resInfo.bonusTimeRemaingSec = 30 * 60;// int


           resInfo.conditions = new List< Zentenix.ProtocolService.Param.ExciteMatchCondition>();

			resInfo.conditions.Add(new Zentenix.ProtocolService.Param.ExciteMatchCondition());
			resInfo.conditions[0].level = 0;
		    resInfo.conditions[0].isClear = 1;

			resInfo.conditions.Add(new Zentenix.ProtocolService.Param.ExciteMatchCondition());
			resInfo.conditions[1].level = 1;
			resInfo.conditions[1].isClear = 1;
			
			resInfo.conditions.Add(new Zentenix.ProtocolService.Param.ExciteMatchCondition());
			resInfo.conditions[2].level = 2;
			resInfo.conditions[2].isClear = 0;

            return info;

		}


		/// <summary>
		/// True only for ranks from 1 up to one below the event's ranking limit, and always false
		/// while no event info is stored. With rankingLimit 101, ranks 1 to 100 are in, and 0 and
		/// 101 are out.
		/// </summary>
		public bool IsRankIn(int rank)
		{
            bool isRankIn = false;
            if (m_eventInfo != null)
            {
                isRankIn = (1 <= rank && rank < m_eventInfo.response.rankInfo.rankingLimit);
            }

            return isRankIn;
		}

        public void LoadNpbTeamLogoMiddle(Zentenix.Define.CommonDefine.BaseballTeamType npbTeamId)
        {
            // Each call replaces the loader. If an earlier load is still running, only the newest
            // loader is polled and reported by Update.
            m_npbTeamLogoMiddleLoader = AssetLoader.Create();
            TeamLogoManager.LoadNpbTeamLogoMiddleAsync(m_npbTeamLogoMiddleLoader, npbTeamId);
        }

        /// <summary>
        /// ウィンドウ取得.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public AppUIWindow GetWindow(WindowType type)
        {
            AppUIWindow window = null;

            // Mapped types return their field, which is itself null if its panel was not found.
            // Ranking, GameResult, QualificationConfirm and TreasureBox fall to the default case
            // and return null.
            switch (type)
            {
                case WindowType.Top:
                    window = m_topWindow;
                    break;

                case WindowType.SelectDifficulty:
                    window = m_selectDifficultyWindow;
                    break;

                case WindowType.RivalTeamAppear:
                    window = m_enemyAppearWindow;
                    break;

                case WindowType.MatchResult:
                    window = m_matchResultWindow;
                    break;

                case WindowType.PointDetail:
                    window = m_pointDetailWindow;
                    break;

				case WindowType.Quest:
					window = m_questWindow;
					break;
                case WindowType.BonusTime:
                    window = m_bonusTimeWindow;
                    break;
				case WindowType.Continue:
					window = m_continueWindow;
					break;

                default:
                    break;
            }

            return window;
        }

        /// <summary>
        /// 日時文字列から時刻文字列を取得する.
        /// </summary>
        /// <param name="srcText"></param>
        /// <returns></returns>
        public static string GetTimeStringFromDateTimeString(string srcText)
        {
        	// Splits on single spaces, and exactly two parts returns the second: a "yyyy/MM/dd
        	// HH:mm:ss" value gives "HH:mm:ss". No space, or more than one space, returns "????".
        	// A null argument throws NullReferenceException.
        	string timeString = "????";
        	string[] splitParams = srcText.Split(new char[] { ' ' });
        	switch(splitParams.Length)
        	{
        		case 1:
        		break;
        		case 2:
        		timeString = splitParams[1];
        		break;
        		default:
        		break;
        	}
        	return timeString;
        }

        /// <summary>
        /// 日時文字列から月時分文字列を取得する.
        /// </summary>
        /// <param name="srcText"></param>
        /// <returns></returns>
        public static string GetMonthDayHourMinitesStringFromDateTimeString(string srcText)
        {
        	// For a two-part value, the date part is split on '/' and its second and third fields
        	// are kept, so "yyyy/MM/dd HH:mm:ss" becomes "MM/dd HH:mm:ss". A date part with fewer
        	// than three fields gives "???? HH:mm:ss", and input that is not exactly two
        	// space-separated parts returns "????".
        	string timeString = "????";
        	string[] splitParams = srcText.Split(new char[] { ' ' });
        	switch(splitParams.Length)
        	{
        		case 1:
        		break;
        		case 2:
				string timeWord = splitParams[1];
				splitParams = splitParams[0].Split(new char[] { '/' });
				if(splitParams.Length>=3)
				{
					timeString = splitParams[1] + '/' + splitParams[2];
				}				
				timeString += " " + timeWord;
        		break;
        		default:
        		break;
        	}
        	return timeString;
        }

		public static string GetRareTeamRateText(double rate)
		{
			// Formats with one decimal place using the current culture's separator, so 2.0 gives
			// "2.0" and 1.26 gives "1.3".
			return rate.ToString("F1");
		}

		private void OnClickAppearRival(object sender, object args)
		{
			m_enemyAppearWindow.Open();
		}

		private void OnClickPointDetail(object sender, object args)
		{
			m_pointDetailWindow.Open(args);
		}

        public void OpenWindow(int type)
        {
            // ランキング取得リクエストを出すために胴元IDも一緒に渡す
            var openArgs = new object[2] { m_eventInfo.response.eventInfo.eventId, true };
            m_rankingWindow.Open(openArgs);
		}

		public void Start()
		{
			//最初にトップ画面を開く
			m_topWindow.Open();
		}

		void OnOpenedTopWindow(object sender, object args)
		{
			// Set only by OnCloseMatchResultWindow when the result asked to reopen the top window.
			// The bonus time window then opens over the fresh top window, with the same argument
			// shape as the direct path.
			if(m_achievedCheckData != null)
			{
				var openArgs = new object[3] {m_achievedCheckData, null, false};

				// ボーナスタイムウィンドウ表示
				m_bonusTimeWindow.Open(openArgs);

				m_achievedCheckData = null;
			}
		}

		void OnCloseTopWindow(object sender, object args)
		{
			if(args != null){
				// args must be a boxed GekitoJapanTopWindow.EventType. Only GotoMain and
				// GotoExciteMatch are relayed, and a null argument is ignored.
				var eventType = (GekitoJapanTopWindow.EventType) args;
				switch (eventType)
				{
						case GekitoJapanTopWindow.EventType.GotoMain:

						if (onBackToMain != null)
						{
							onBackToMain(this, args);
						}

                        break;

                        case GekitoJapanTopWindow.EventType.GotoExciteMatch:

						if (onBackToExciteMatch != null)
						{
							onBackToExciteMatch(this, args);
						}

                        break;

                    default:
                        break;
                }
			}			
		}

        // プロトコルのステータスが原因で「プレイ詳細(ポイント詳細プレビュー)」を開けなくなった.
        void OnCloseTopWindowByStatusError(object sender, object args)
        {
            // 報酬獲得ダイアログを開けなくしたので代わりに胴元トップ画面に戻ると
	        if (onBackToExciteMatch != null)
	        {
		        // Passes GotoExciteMatch so listeners receive the same argument as a normal close
		        // toward the excite match screen.
		        onBackToExciteMatch(this, GekitoJapanTopWindow.EventType.GotoExciteMatch);
	        }
        }

		// ■トップから試合開始されたとき.
		void OnStartMatchFromTopWindow(object sender, object args)
		{
			//自分を閉じる
			if(m_topWindow != null)
			{
				// The top window closes before the match-start event is raised upward with the
				// same arguments.
				m_topWindow.Close();
			}

			//直上に投げる
			if (onStartMatch != null)
			{
				onStartMatch(this, args);
			}
		}


		void OnCloseRankingWindow(object sender, object args)
		{
			// Null args leave the stored event info untouched. The top window is refreshed only
			// when both the rank info and the stored event info exist.
			if(args != null){
				var rankInfo = (Zentenix.ProtocolService.Param.ExciteMatchEventRankInfo)args;
 				if((rankInfo != null)&&(m_eventInfo != null)){
			    	// ランキング情報をコピー.
					m_eventInfo.response.rankInfo = DeepCopyHelper.DeepCopy<Zentenix.ProtocolService.Param.ExciteMatchEventRankInfo>(rankInfo);
					// トップウィンドウ更新.
					m_topWindow.RefleshUI(m_eventInfo.response);
				}
			}
		}

		void OnTopWindowToAnotherScene(object sender, object args)
		{
			// args is taken as a QuestLink and relayed upward after the top window closes.
			var window = (GekitoJapanTopWindow) sender;
			if (window != null)
			{
				var questLink = (Zentenix.Define.CommonDefine.QuestLink)args;

				//自分を閉じる
				if(m_topWindow != null)
				{
					m_topWindow.Close();
				}

                //直上に投げる
				if (onGotoAnotherScene != null)
				{
					onGotoAnotherScene(this, questLink);
				}
	        }
		}

		// ■クエスト画面終了ハンドラ.
		void OnCloseQuestWindow(object sender, object args)
		{
			var window = (EventQuestWindow) sender;
			var objecs = (object[])args;

			if (window != null && objecs != null)
			{
				var type = (EventQuestWindow.EventType) objecs[0];
				var scenePatten = (ScenePattern) objecs[1];

				//自分を閉じる
				if(m_topWindow != null)
				{
					m_topWindow.Close();
				}

                //直上に投げる
				if (onGotoAnotherScene != null)
				{
					onGotoAnotherScene(this, scenePatten);
				}
	        }
		}

        /// <summary>
        /// リザルト画面終了ハンドラ.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnCloseMatchResultWindow(object sender, object args)
        {
            // 終了通知
            if (args is object[])
            {
	           var objs = (object[]) args;
	
	           // objs[0] is a bool and objs[1] the match-start response. True reopens the top
	           // through the scene worker and defers the bonus time window to OnOpenedTopWindow,
	           // while false opens the bonus time window at once.
	           if ((bool)objs[0])
	           {
		           EventGekitoJapanSceneWorker eventGekitoJapanWorker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
		           eventGekitoJapanWorker.OpenTop();
					
		 		  m_achievedCheckData = (Zentenix.ProtocolService.StartExciteMatchEventGame.Response)objs[1];
	           }
	           else
	           {
			  	  var openArgs = new object[3] {	(Zentenix.ProtocolService.StartExciteMatchEventGame.Response)objs[1],
			  											null,
														false};

				  // ボーナスタイムウィンドウ表示
				  m_bonusTimeWindow.Open(openArgs);
			   }
            }
            else
            {
                // 大会トップから伝播されたら
                object[] param = new object[2] { m_eventInfo.response.eventInfo.eventId, args };
                // Any args that are not an array open the treasure box with the event id and the
                // original args. The box's close handler then opens the bonus time window with
                // whatever the box passes back.
                m_treasureBoxWindow.Open(param);
            }
        }

        /// <summary>
        /// 宝箱画面終了ハンドラ.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnCloseTreasureBoxWindow(object sender, object args)
		{
			m_bonusTimeWindow.Open(args);
        }

        void OnCloseBonusTimeWindow(object sender, object args)
        {
		    // args must be a boxed bool. Only true raises onCloseExciteMatchResultPanel, which
		    // passes the same value on.
		    bool isIterate = (bool) args;
		    if(isIterate)
		    {
			    if (onCloseExciteMatchResultPanel != null)
				{
					onCloseExciteMatchResultPanel(this, args);
				}
		    }
        }

		/// <summary>
		/// Relays the continue window's match request upward unchanged.
		/// </summary>
		void OnVictoryRoadContinueMatch(object sender, object args)
		{
			if (onVictoryRoadContinueMatch != null)
			{
				onVictoryRoadContinueMatch(this, args);
			}
		}
	}
}
