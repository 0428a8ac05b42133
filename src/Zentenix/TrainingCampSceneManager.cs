/*
 * Builds and owns the training camp scene's windows and passes their results out of the scene as
 * events. The constructor runs InitializeUI. It hides the scene's Camera child and wraps each
 * panel set found under the scene root in its window class. It also wires the top window's close
 * and scene-change events, and the experience allocation window's big card event, to private
 * handlers. Windows reach one another through GetWindow instead of holding references to each
 * other. Start must follow construction; it opens the top window. The handlers turn top-window
 * results into onBackToMain, onBackToHometown or onGotoAnotherScene.
 */
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// 合宿シーンマネージャ.
	/// </summary>
	public class TrainingCampSceneManager : AppUIScene
	{
		#region PrivateMember

		/// <summary>
		/// カメラオブジェクト.
		/// </summary>
		private GameObject m_cameraObject = null;

		/// <summary>
		/// トップウィンドウ.
		/// </summary>
		private TrainingCampTopWindow m_topWindow = null;

		/// <summary>
		/// コーチ登場画面ウィンドウ.
		/// </summary>
		private TrainingCampCoachAppearWindow m_coachAppearWindow = null;

		/// <summary>
		/// 合宿参加チケット利用画面ウィンドウ.
		/// </summary>
		private TrainingCampTicketUseWindow m_ticketUseWindow = null;

		/// <summary>
		/// スタンプ獲得枚数画面ウィンドウ.
		/// </summary>
		private TrainingCampStampWindow m_stampWindow = null;
		
		/// <summary>
		/// 報酬獲得画面ウィンドウ.
		/// </summary>
		private TrainingCampRewardWindow m_rewardWindow = null;
		
		/// <summary>
		/// 説明画面ウィンドウ.
		/// </summary>
		private EventQuestWindow m_questWindow = null;
		
		/// <summary>
		/// トレーニング開始画面ウィンドウ.
		/// </summary>
		private TrainingCampTrainingStartWindow m_trainingStartWindow = null;
		
		/// <summary>
		/// トレーニング画面ウィンドウ.
		/// </summary>
		private TrainingCampTrainingWindow m_trainingWindow = null;
		
		/// <summary>
		/// トレーニング終了ウィンドウ.
		/// </summary>
		private TrainingCampTrainingEndWindow m_trainingEndWindow = null;
		
		/// <summary>
		/// ボーナスタイム画面ウィンドウ.
		/// </summary>
		private TrainingCampBonusTimeWindow m_bonusTimeWindow = null;

		/// <summary>
		/// 選手選択画面ウィンドウ.
		/// </summary>
		private TrainingCampPlayerSelectWindow m_playerSelectWindow = null;

		/// <summary>
		/// 経験値割り当て画面ウィンドウ.
		/// </summary>
		private TrainingCampExpAllocationWindow m_expAllocationWindow = null;

		/// <summary>
		/// 報酬イベント画面ウィンドウ.
		/// </summary>
		private TrainingCampRewardEventWindow m_rewardEventWindow = null;
		
		/// <summary>
		/// 招待画面ウィンドウ.
		/// </summary>
		private TrainingCampInvitaionWindow m_invitationWindow = null;

		/// <summary>
		/// 未起用選手リスト.
		/// </summary>
		AppUIPlayerSelectList m_playerSelectList = null;
		/// <summary>
		/// 未起用選手リスト.
		/// </summary>
		public AppUIPlayerSelectList PlayerSelectList
		{
			// Null when InitializeUI could not find the scene worker, its player select list
			// object or the Panel_Player_Select parent.
			get { return m_playerSelectList; }
		}
		#endregion	// PrivateMember

		#region public class

		/// <summary>
		/// 報酬限界値の格納クラス.
		/// </summary>
		public class RewardParam
		{
			/// <summary>
			/// A plain holder: both fields start at 0, and nothing here keeps totalExp and nextExp
			/// in any order.
			/// </summary>
			public int totalExp;	// 現在獲得数値.
			public int nextExp;		// 報酬獲得に必要な数値.

			public RewardParam(){}
		}
		#endregion

		#region public enum

		/// <summary>
		/// ウィンドウタイプ.
		/// </summary>
		public enum WindowType
		{
			Top,				// トップウィンドウ.
			CoachAppear,		// コーチ登場画面ウィンドウ.
			TicketUse,			// 合宿参加チケット利用画面ウィンドウ.
			Stamp,				// スタンプ獲得枚数画面ウィンドウ.
			Reward,				// 報酬獲得画面ウィンドウ.
			RewardEvent,		// 報酬イベント画面ウィンドウ.
			Quest,				// 説明画面ウィンドウ.
			/// <summary>
			/// No field or GetWindow case matches this member, so GetWindow(WindowType.CoachSelect)
			/// returns null.
			/// </summary>
			CoachSelect,		// コーチ選択画面ウィンドウ.
			TrainingStart,		// トレーニング開始画面ウィンドウ.
			Training,			// トレーニング画面ウィンドウ.
			TrainingEnd,		// トレーニング終了画面ウィンドウ.
			BonusTime,			// ボーナスタイム画面ウィンドウ.
			PlayerSelect,		// 選手選択画面ウィンドウ.
			ExpAllocation		// 経験値割り当て画面ウィンドウ.
		}

		/// <summary>
		/// トレーニングタイプ.
		/// </summary>
		public enum TrainingType
		{
			Fielder,			// 野手.
			Pitcher,			// 投手.
			/// <summary>
			/// The ticket window passes this value when it asks the top window to invite a trainer
			/// with tickets.
			/// </summary>
			Selectable			// 選択可能.
		}

		/// <summary>
		/// 使用トレーナータイプ.
		/// </summary>
		public enum UseTrainerType
		{
			UseNormal,			// 通常使用.
			UseAll,				// 全て使用.
			UseAllTicket,		// 全てチケット.
			UseTicket,			// チケットのみ使用.
			UseAllSC,			// 全てSCのみ使用.
			UseSC,				// SCのみ使用.
		}

		#endregion public enum

		#region public event

		/// <summary>
		/// ホームに戻る通知イベントハンドラ.
		/// </summary>
		public event AppUIEventHandler onBackToMain;

		/// <summary>
		/// 地元シーンに戻る通知イベントハンドラ.
		/// </summary>
		public event AppUIEventHandler onBackToHometown;
		
		/// <summary>
		/// 他シーンに遷移する通知イベントハンドラ.
		/// </summary>
		public event AppUIEventHandler onGotoAnotherScene;

		/// <summary>
		/// 大型カード開放イベント.
		/// </summary>
		public event AppUIEventHandler onBigCaedOpen;
		
		#endregion	// public event
		
		#region Initialize

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="go">シーンオブジェクト.</param>
		public TrainingCampSceneManager(GameObject go) : base(go)
		{
			// All windows exist once the constructor returns; any panel set that is not found
			// leaves its field null.
			InitializeUI();
		}

		/// <summary>
		/// 画面関連の初期化.
		/// </summary>
		public void InitializeUI()
		{
			// The scene's own Camera child is switched off when present; a missing camera is
			// simply skipped.
			m_cameraObject = UnityExtention.FindChild(SceneRoot, "Camera", true);
			if(m_cameraObject != null) m_cameraObject.gameObject.SetActive(false);
			
			GameObject panelObj;
			
			// Each panel set is optional: when GetPanelSetObject returns null, the matching field
			// stays null and GetWindow returns null for that type.
			panelObj = GetPanelSetObject("Panel_Set_EventTrainingCamp");
			if(panelObj != null)
			{
				m_topWindow = new TrainingCampTopWindow(this, panelObj);
				// Closing the top window ends the scene through OnCloseTopWindow, and its
				// scene-change request goes through OnTopWindowToAnotherScene.
				m_topWindow.onClose += OnCloseTopWindow;
				m_topWindow.onGotoAnotherScene += OnTopWindowToAnotherScene;
				m_topWindow.WindowType = AppUIWindow.Type.PopUp;
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Coach_Appear");
			if(panelObj != null)
			{
				m_coachAppearWindow = new TrainingCampCoachAppearWindow(this, panelObj);
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Ticket_Use");
			if(panelObj != null)
			{
				m_ticketUseWindow = new TrainingCampTicketUseWindow(this, panelObj);
				m_ticketUseWindow.WindowType = AppUIWindow.Type.PopUp;
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Stamp_Confirmation");
			if(panelObj != null)
			{
				m_stampWindow = new TrainingCampStampWindow(this, panelObj);
				m_stampWindow.WindowType = AppUIWindow.Type.PopUp;
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Reward");
			if(panelObj != null)
			{
				m_rewardWindow = new TrainingCampRewardWindow(this, panelObj);
				m_rewardWindow.WindowType = AppUIWindow.Type.PopUp;
			}
			
			panelObj = GetPanelSetObject("Panel_Setl_Quest");
			if(panelObj != null)
			{
				m_questWindow = new EventQuestWindow(this, panelObj);
				m_questWindow.WindowType = AppUIWindow.Type.PopUp;
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Training_Start");
			if(panelObj != null)
			{
				m_trainingStartWindow = new TrainingCampTrainingStartWindow(this, panelObj);
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Training");
			if(panelObj != null)
			{
				m_trainingWindow = new TrainingCampTrainingWindow(this, panelObj);
			}

			panelObj = GetPanelSetObject("Panel_Set_Training_End");
			if(panelObj != null)
			{
				m_trainingEndWindow = new TrainingCampTrainingEndWindow(this, panelObj);
				m_trainingEndWindow.WindowType = AppUIWindow.Type.PopUp;
			}

			panelObj = GetPanelSetObject("Panel_Set_Bonus_Time");
			if(panelObj != null)
			{
				m_bonusTimeWindow = new TrainingCampBonusTimeWindow(this, panelObj);
			}

			// プレイヤーリスト構築.
			GameObject playerSelectListPanel = null;
			GameObject playerListPanel = null;
			
			// シーンワーカー取得.
			EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
			// The list needs both worker objects' select list panel and the Panel_Player_Select
			// parent. If any is missing, m_playerSelectList stays null and the player select
			// window below receives null.
			if(worker != null)
			{
				playerSelectListPanel = worker.GetPlayerSelectListObject(); 
				playerListPanel		  = worker.GetPlayerListObject();
				if(playerSelectListPanel != null)
				{
					GameObject listParent = GetGameObjectFromPath("Panel_Set_Player_Select/Panel_Player_Select");
					if(listParent != null)
					{
						m_playerSelectList = new AppUIPlayerSelectList(this, SceneRoot, listParent, playerSelectListPanel, SelectPlayerListPanel.ListType.TrainingCamp, playerListPanel, false); 
						GameObject obj;
						// Hides the Select_Player object under the list parent, and only once the
						// list has been created.
						if((obj = GetGameObjectFromPath("Panel_Set_Player_Select/Panel_Player_Select/Select_Player")) != null)
						{
							obj.SetActive(false);
						}
					}
				}
			}

			// Built after the player list block because it takes m_playerSelectList as a
			// constructor argument; created earlier, it would always get null.
			panelObj = GetPanelSetObject("Panel_Set_Player_Select");
			if(panelObj != null)
			{
				m_playerSelectWindow = new TrainingCampPlayerSelectWindow(this, panelObj, m_playerSelectList);
			}
			
			panelObj = GetPanelSetObject("Panel_Set_Exp_Allocation");
			if(panelObj != null)
			{
				m_expAllocationWindow = new TrainingCampExpAllocationWindow(this, panelObj);
				// Big card events from this window leave the scene as onBigCaedOpen through
				// OnBigCardOpenStart.
				m_expAllocationWindow.onBigCardOpen += OnBigCardOpenStart;
			}

			// Created unconditionally with no panel object, so unlike the other types
			// GetWindow(WindowType.RewardEvent) does not depend on a panel set being found.
			m_rewardEventWindow = new TrainingCampRewardEventWindow(this, null);
		}
		
		/// <summary>
		/// 破棄処理.
		/// </summary>
		private void FinalizeUI()
		{
		}
		
		/// <summary>
		/// 開始.
		/// </summary>
		public void Start()
		{
			// 最初にトップ画面を表示.
			m_topWindow.Open(null);
		}

		/// <summary>
		/// 更新処理.
		/// </summary>
		public override void Update(float elapsedTime)
		{
			// Adds nothing beyond the base update.
			base.Update(elapsedTime);
			
		}
		#endregion	// Initialize
		
		#region Accessor
		
		/// <summary>
		/// 指定タイプのウィンドウを取得.
		/// </summary>
		/// <returns>ウィンドウ.</returns>
		public AppUIWindow GetWindow(WindowType type)
		{
			// Example: GetWindow(WindowType.Stamp) returns m_stampWindow, or null if
			// Panel_Set_Stamp_Confirmation was not found during InitializeUI.
			AppUIWindow window = null;
			switch(type)
			{
			case WindowType.Top:		// トップウィンドウ.
				window = m_topWindow;
				break;
				
			case WindowType.CoachAppear:	// コーチ登場画面ウィンドウ.
				window = m_coachAppearWindow;
				break;
				
			case WindowType.TicketUse:		// 合宿参加チケット利用画面ウィンドウ.
				window = m_ticketUseWindow;
				break;
				
			case WindowType.Stamp:		// スタンプ獲得枚数画面ウィンドウ.
				window = m_stampWindow;
				break;
				
			case WindowType.Reward:		// 報酬獲得画面ウィンドウ.
				window = m_rewardWindow;
				break;
				
			case WindowType.RewardEvent:		// 報酬画面イベントウィンドウ.
				window = m_rewardEventWindow;
				break;
				
			case WindowType.Quest:		// 説明画面ウィンドウ.
				window = m_questWindow;
				break;

			case WindowType.TrainingStart:		// トレーニング開始画面ウィンドウ.
				window = m_trainingStartWindow;
				break;
				
			case WindowType.Training:		// トレーニング画面ウィンドウ.
				window = m_trainingWindow;
				break;
				
			case WindowType.TrainingEnd:		// トレーニング終了画面ウィンドウ.
				window = m_trainingEndWindow;
				break;
				
			case WindowType.BonusTime:		// ボーナスタイム画面ウィンドウ.
				window = m_bonusTimeWindow;
				break;
				
			case WindowType.PlayerSelect:		// 選手選択画面ウィンドウ.
				window = m_playerSelectWindow;
				break;
				
			case WindowType.ExpAllocation:		// 経験値割り当て画面ウィンドウ.
				window = m_expAllocationWindow;
				break;
			}
			return window;
		}
		#endregion // Accessor

		/// <summary>
		/// トップウィンドウを閉じる直前イベント.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnCloseTopWindow(object sender, object args)
		{
			// A null argument always leads to onBackToMain. Otherwise args must hold a boxed
			// integer, because it is unboxed to int before becoming a QuestLink.
			if( args != null )
			{
				CommonDefine.QuestLink linkType = (CommonDefine.QuestLink)(int)args;
				// Example: a value equal to LH_EVENT_TOP raises onBackToHometown and returns; any
				// other link falls through to onBackToMain with the same args.
				if( linkType == CommonDefine.QuestLink.LH_EVENT_TOP )
				{
					onBackToHometown( this, args );
					return;
				}
			}
			onBackToMain( this, args );
		}
		
		/// <summary>
		/// トップウィンドウを閉じる直前イベント-他シーン遷移版.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnTopWindowToAnotherScene(object sender, object args)
		{
			// The explicit cast throws if the sender is some other type; a null sender skips both
			// closing and the notification.
			TrainingCampTopWindow topWindow = (TrainingCampTopWindow)sender;
			if(topWindow != null)
			{
				// タップしたバナーのタイプからゲームタイトルを設定してデータ取りを行う.
				CommonDefine.QuestLink questType = (CommonDefine.QuestLink)(int)args;
				
				// 今のウィンドウは閉じる.
				if(m_topWindow != null) m_topWindow.Close();
				// 他シーンに遷移する通知.
				if(onGotoAnotherScene != null) onGotoAnotherScene(this, questType);
			}
		}
		
		/// <summary>
		/// 大型カードオープン時実装.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnBigCardOpenStart(object card, object prace)
		{
			// The card and place values pass on unchanged as the sender and arguments of
			// onBigCaedOpen, which is raised only when it has subscribers.
			if(onBigCaedOpen != null) onBigCaedOpen(card, prace);
		}

	}
}
