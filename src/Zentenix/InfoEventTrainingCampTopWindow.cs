/*
 * Shows a training-camp event's information window, with an overview page and a reward-table page
 * that share one scroll view. The constructor finds the labels, close button and two tab toggles.
 * Open then takes the event info response that is already fetched and starts a coroutine that
 * requests the reward info. Only when that request succeeds with status 0 are the header labels
 * filled and the base window opened. OnOpen, registered on onOpen, marks the window as opened and
 * builds the chosen tab's page; after that, isSetuped lets later tab changes play a sound. Every
 * page build clears the scroll view and appends rows made from prefabs held by the parent scene,
 * so both responses must be stored before any page is built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// (千年戦争)試練イベント　メインウィンドウクラス
	/// </summary>
	public class InfoEventTrainingCampTopWindow : AppUIWindow
	{
		/// <summary>
		/// タブ
		/// </summary>
		public enum ActiveInfoTab{
			/// <summary>
			/// Selects the page with the event heading, description, how-to button and caution
			/// text.
			/// </summary>
			Overview,
			/// <summary>
			/// Selects the page with the pickup reward table and the full reward table, each row
			/// keyed by an exp threshold.
			/// </summary>
			Achieved,
		}

		/// <summary>
		/// アクティヴインフォメーションタブ
		/// </summary>
		private ActiveInfoTab m_activeInfoTab;

		/// <summary>
		/// タイトル
		/// </summary>
		private AppUILabel m_titleLabel = null;
		
		/// <summary>
		/// イベント開催期間時間テキストラベル
		/// </summary>
		private AppUILabel m_eventLimitTimeLabel = null;

		/// <summary>
		/// イベント開催期間タイトルテキストラベル
		/// </summary>
		private AppUILabel m_eventLimitTitleLabel = null;
		
		/// <summary>
		/// EXP使用可能期間ラベル
		/// </summary>
		private AppUILabel m_eventExpDivideLimitTimeLabel = null;

		/// <summary>
		/// EXP使用可能期間タイトルラベル
		/// </summary>
		private AppUILabel m_eventExpDivideLimitTitleLabel = null;

		/// <summary>
		/// 概要トグル
		/// </summary>
		private UIToggle m_overviewToggle = null;

		/// <summary>
		/// 称号獲得トグル
		/// </summary>
		private UIToggle m_achievedToggle = null;

		/// <summary>
		/// 閉じるボタン
		/// </summary>
		private AppUIButton m_closeButton = null;

		/// <summary>
		/// Scroll view コントローラ
		/// </summary>
		private AppUIScrollViewController m_scrollViewController = null;

		/// <summary>
		/// 称号報酬テーブルオブジェクトリスト
		/// </summary>
		private List<GameObject> m_winRewardTableList = new List<GameObject>();
		
		/// <summary>
		/// 称号報酬テーブル進捗バー
		/// </summary>
		private GameObject m_winRewardProgress = null;

		/// <summary>
		/// 試練イベント情報取得
		/// </summary>
		private GetTrainingCampInfo.Response m_getTrainingCampInfo = null;

		/// <summary>
		/// 試練イベント報酬情報取得
		/// </summary>
		private GetTrainingCampRewardInfo.Response m_getTrainingCampRewardInfo = null;

		/// <summary>
		/// ウィンドウを開いたか
		/// </summary>
		private bool isOpened = false;

		/// <summary>
		/// セットアップされたか
		/// </summary>
		private bool isSetuped = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">親UI</param>
		/// <param name="go">表示に使用しているゲームオブジェクト</param>
		/// <param name="activeInfo"> アクティヴインフォタブ</param>
		public InfoEventTrainingCampTopWindow( AppUIControl parent, GameObject go ,ActiveInfoTab activeInfo) : base( parent, go, Type.None, true, true ){
			// Stored before InitializeUI runs, because InitializeUI reads it to preset the two
			// toggles' values.
			m_activeInfoTab = activeInfo;
			InitializeUI();
		}

		/// <summary>
		/// 破棄処理
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// フレーム更新処理
		/// </summary>
		/// <param name="elapsedTime">経過時間</param>
		public override void Update( float elapsedTime ) {
			base.Update( elapsedTime );
		}
		
		/// <summary>
		/// 開く
		/// </summary>
		/// <param name="args">The arguments.</param>
		public override void Open( object args )
		{
			// The caller must pass a GetTrainingCampInfo.Response; any other object type throws
			// InvalidCastException here. The event info is stored before the reward request
			// starts, so Setup and the page builders can read it later.
			m_getTrainingCampInfo = (GetTrainingCampInfo.Response)args;
			// The coroutine runs on the ApplicationCore singleton. Open returns before the reward
			// info arrives, and the window is shown only when CoOpen reaches Setup.
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpen() );
		}

		/// <summary>
		/// ウィンドウが開いた
		/// </summary>
		/// <param name="sender">呼び出し本体</param>
		/// <param name="args">引数</param>
		public void OnOpen(object sender, object args)
		{
			// Set first so that SetupOverview and SetupAchieve, which return early while this is
			// false, can now fill the scroll view. Toggle changes raised before this point were
			// dropped by that guard while the event data was not yet loaded.
			isOpened = true;
			
			//開いたらタブを押されていないので変更の
			switch(m_activeInfoTab)
			{
			case ActiveInfoTab.Overview:
				// If the toggle already starts active, assigning true would not be a change, so
				// the handler is called directly to build the page. Otherwise, assigning true
				// raises onChange, which reaches the same handler.
				if(m_overviewToggle.startsActive == true)
				{
					OnChangeOverview();
				}
				else
				{
					m_overviewToggle.value = true;
				}
				break;
			// Same choice as the Overview case, applied to the reward-table page.
			case ActiveInfoTab.Achieved:
				if(m_achievedToggle.startsActive == true)
				{
					OnChangeAchieved();
				}
				else
				{
					m_achievedToggle.value = true;
				}
				break;
			}

			// Set only after the first page is built, so the handlers called above skip the
			// tab-change sound and only later switches play it.
			isSetuped = true;
		}

		/// <summary>
		/// 開く
		/// </summary>
		private IEnumerator CoOpen()
		{
			//-------------------------------------------------------------
			// 報酬情報取得
			//-------------------------------------------------------------
			ProtocolServiceList serviceList = new ProtocolServiceList();
			// Only the reward info is requested here; the event info came in through Open's
			// argument.
			serviceList.Add(new GetTrainingCampRewardInfo());

			if(serviceList.Count > 0)
			{
				// The request runs as a multi-API call, and the coroutine suspends in WaitTask
				// until it finishes.
				ExecMultiApi multiApi = ProtocolManager.RequestMulti( serviceList, false );
				yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi); 

				// On a failed request the coroutine just stops. Setup never runs, so the labels
				// stay empty and base.Open is not called.
				if(!multiApi.isSuccess)yield break;
			}

			// The response is read back from the same list that was sent, looked up by service
			// type.
			m_getTrainingCampRewardInfo = (GetTrainingCampRewardInfo.Response)serviceList.GetServiceResponse<GetTrainingCampRewardInfo>();

			// A non-zero status counts as an error even when the request itself succeeded. For
			// example, status 0 goes on to Setup, and any other value shows the status error
			// dialog with that code.
			if(m_getTrainingCampRewardInfo.status != 0)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(ErrorCode.StatusCode)m_getTrainingCampRewardInfo.status,
					(s)=>
					{
						// Closing from the dialog callback means the window closes only after the
						// player dismisses the error.
						Close();
					});
				// Stops here so that Setup, and with it base.Open, never runs with an error
				// response.
				yield break;
			}
			
			//-------------------------------------------------------------
			// セットアップ
			//-------------------------------------------------------------
			Setup();
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		private void OnClickClose(object sender, object args)
		{
			// Attached to the close button's onClick in InitializeUI.
			Close();
		}

		/// <summary>
		/// UIを初期化
		/// </summary>
		private void InitializeUI()
		{
			//-------------------------------------------------------------
			// ラベル
			//-------------------------------------------------------------
			m_titleLabel = GetLabel("Panel_InfoEventTrainingCamp/SceneBG/Label_Title");

			m_eventLimitTimeLabel = GetLabel("Panel_InfoEventTrainingCamp/EventLimit/Label_Text_Time");

			m_eventLimitTitleLabel = GetLabel("Panel_InfoEventTrainingCamp/EventLimit/Label_Text_Title");

			m_eventExpDivideLimitTimeLabel = GetLabel("Panel_InfoEventTrainingCamp/ExpDivideLimit/Label_Text_Time");

			m_eventExpDivideLimitTitleLabel = GetLabel("Panel_InfoEventTrainingCamp/ExpDivideLimit/Label_Text_Title");

			//-------------------------------------------------------------
			// ボタン
			//-------------------------------------------------------------
			m_closeButton = GetButton("Panel_InfoEventTrainingCamp/Button_Close");
			if(m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}

			// Shared by every tab lookup below; each lookup overwrites it.
			GameObject tabButton;

			//-------------------------------------------------------------
			// トグル
			//-------------------------------------------------------------
			if((tabButton = UnityExtention.FindChildPath(PanelRoot,"Tab_set/Tab_Overview")) != null)
			{
				m_overviewToggle = tabButton.GetComponent<UIToggle>();
				// The initial value is set before the onChange handler is added, so this
				// assignment does not call OnChangeOverview. OnOpen later reads startsActive to
				// decide how to build the first page.
				if(m_activeInfoTab == ActiveInfoTab.Overview)
				{
					m_overviewToggle.value = true;
				}
				else
				{
					m_overviewToggle.value = false;
				}

				// Added after the initial value, so only later changes reach OnChangeOverview,
				// including the one OnOpen may trigger. The handler runs when the toggle turns on
				// and also when it turns off.
				EventDelegate.Add(m_overviewToggle.onChange, new EventDelegate.Callback(OnChangeOverview));
			}

			UILabel label;
			// The tab caption comes from the text table. If the label object or its UILabel is
			// missing, that caption is skipped without error.
			if ((tabButton = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Overview/Label")) != null)
			{
				if ((label = tabButton.GetComponent<UILabel>()) != null)
				{
					label.text = GetText (TextId.EVENT_TRAINING_WEB_OVERVIEW_TAB);
				}
			}

			if((tabButton = UnityExtention.FindChildPath(PanelRoot,"Tab_set/Tab_Achieved")) != null)
			{
				m_achievedToggle = tabButton.GetComponent<UIToggle>();
				// Mirrors the Overview toggle: the initial state is set before OnChangeAchieved is
				// attached.
				if(m_activeInfoTab == ActiveInfoTab.Achieved)
				{
					m_achievedToggle.value = true;
				}
				else
				{
					m_achievedToggle.value = false;
				}

				EventDelegate.Add(m_achievedToggle.onChange, new EventDelegate.Callback(OnChangeAchieved));
			}

			if ((tabButton = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Achieved/Label")) != null)
			{
				if ((label = tabButton.GetComponent<UILabel>()) != null)
				{
					label.text = GetText (TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB);
				}
			}

			//-------------------------------------------------------------
			// スクロールビューコントローラ
			//-------------------------------------------------------------
			GameObject scrollView = UnityExtention.FindChildPath(PanelRoot,"Scroll View");
			GameObject scrollBar = UnityExtention.FindChildPath(PanelRoot,"Scroll Bar");
			// One controller serves both pages, which is why SetupOverview and SetupAchieve each
			// start with RemoveAll.
			m_scrollViewController = new AppUIScrollViewController( scrollView, scrollBar, false );

			//-------------------------------------------------------------
			// Window
			//-------------------------------------------------------------
			onOpen += OnOpen;
		}
			
		/// <summary>
		/// セットアップ
		/// </summary>
		private void Setup()
		{
			//-------------------------------------------------------------
			// 試練タイトル
			//-------------------------------------------------------------
			m_titleLabel.Text = GetText (m_getTrainingCampInfo.eventName);

			//-------------------------------------------------------------
			// 試練開催期間
			//-------------------------------------------------------------
			m_eventLimitTitleLabel.Text = GetText (TextId.EVENT_TRAINING_WEB_PERIOD_TITLE);

			// Both wildcards are filled from the event info, and the strings are passed on exactly
			// as received from the response.
			Dictionary<TextWildCard, string> replaceParamList 
			= new Dictionary<TextWildCard, string>() { 
				{ TextWildCard.ANY_START_AT, m_getTrainingCampInfo.startAt}, 
				{ TextWildCard.ANY_END_AT, m_getTrainingCampInfo.endAt}, 
			};
			m_eventLimitTimeLabel.Text =  GetText(TextId.EVENT_TRAINING_WEB_PERIOD_DETAIL,replaceParamList);

			//-------------------------------------------------------------
			// 繰越期間
			//-------------------------------------------------------------
			m_eventExpDivideLimitTitleLabel.Text = GetText (TextId.EVENT_TRAINING_WEB_EXP_DIVIDE_PERIOD_TITLE);
			replaceParamList.Clear();
			// Clearing and then replacing the dictionary leaves only the start and deferment
			// values for the exp-divide text; the end value is not passed.
			replaceParamList = new Dictionary<TextWildCard, string>() { 
				{ TextWildCard.ANY_START_AT, m_getTrainingCampInfo.startAt}, 
				{ TextWildCard.ANY_DEADLINE_AT, m_getTrainingCampInfo.defermentAt}, 
			};
			// The exp-divide period runs from startAt to defermentAt, not to endAt.
			m_eventExpDivideLimitTimeLabel.Text =  GetText(TextId.EVENT_TRAINING_WEB_EXP_DIVIDE_PERIOD_DETAIL,replaceParamList);

			// Called only after every header label is filled, so the window does not open with
			// empty period text. OnOpen, registered on onOpen in InitializeUI, is where the tab
			// page gets built.
			base.Open ();
		}

		/// <summary>
		/// 概要トグルが変更された
		/// </summary>
		private void OnChangeOverview()
		{
			// onChange fires both when the toggle turns on and when it turns off. Only turning on
			// rebuilds, so a tab switch builds just the newly selected page.
			if(m_overviewToggle.value)
			{
				SetupOverview();
			}

			//SE 開いているときは鳴らさない。
			if (isSetuped ) {
				// Skipped until isSetuped is true, so building the first page from OnOpen makes no
				// sound.
				SeHandler.Instance.Play (9);
			}
		}

		/// <summary>
		/// 称号獲得トグルが変更された
		/// </summary>
		private void OnChangeAchieved()
		{
			// Same rule as OnChangeOverview, applied to the reward-table page.
			if(m_achievedToggle.value)
			{
				SetupAchieve();
			}

			//SE 開いているときは鳴らさない。
			if (isSetuped) {
				SeHandler.Instance.Play (9);
			}
		}

		/// <summary>
		/// 概要のセットアップ
		/// </summary>
		private void SetupOverview()
		{
			// Blocks toggle changes that arrive before OnOpen; building rows earlier would read
			// event and reward responses that may still be null.
			if(!isOpened)return;

			// The other page's rows are removed first, because both pages share this controller.
			m_scrollViewController.RemoveAll();

			SetOverview();
			
			m_scrollViewController.Open( true );
		}

		/// <summary>
		/// 称号獲得のセットアップ
		/// </summary>
		private void SetupAchieve()
		{
			// Same guard and rebuild order as SetupOverview.
			if(!isOpened)return;

			m_scrollViewController.RemoveAll();
			
			SetAchieve();
			
			m_scrollViewController.Open( true );
		}

		/// <summary>
		/// 概要をセット
		/// </summary>
		private void SetOverview()
		{
			string eventOverViewTitle;
			Dictionary<TextWildCard, string> replaceParamList 
			= new Dictionary<TextWildCard, string>() { 
				{ TextWildCard.ANY_EVENT_NAME, m_getTrainingCampInfo.eventName}, 
			};
			// The event name is substituted into the page heading through ANY_EVENT_NAME.
			eventOverViewTitle = GetText (TextId.EVENT_TRAINING_WEB_OVERVIEW_TAB_TITLE1, replaceParamList);

			// Rows appear in call order: heading, description, spacer, how-to button, spacer,
			// caution. Both texts pass true for convertHtmlTag, so their tags go through
			// TextManager.ConvertHtmlTag.
			AddTitle(eventOverViewTitle);
			AddText(m_getTrainingCampInfo.eventDetail,true);

			AddBlank();

			//-------------------------------------------------------------------
			// WEBボタン
			//-------------------------------------------------------------------
			AddHowtoButton();

			AddBlank();

			AddText(m_getTrainingCampInfo.detailCaution,true);
		}

		/// <summary>
		/// 称号獲得をセット
		/// </summary>
		private void SetAchieve()
		{
			// Rows appear in call order: heading, spacer, pickup table, spacer, full table,
			// spacer, totalWinCaution text.
			AddTitle(GetText (TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_TITLE1));

			AddBlank();

			//-------------------------------------------------------------------
			// ピックアップ称号獲得報酬
			//-------------------------------------------------------------------
			AddPickupAchevedRewardTable();

			AddBlank();

			//-------------------------------------------------------------------
			// 称号獲得報酬
			//-------------------------------------------------------------------
			AddAchevedRewardTable();

			AddBlank();

			AddText(m_getTrainingCampInfo.totalWinCaution,true);
		}

		/// <summary>
		/// 称号獲得報酬テーブルを追加返します。
		/// </summary>
		private void AddAchevedRewardTable()
		{
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;

			// Every row comes from a prefab held by the parent scene. The cast above throws if the
			// parent scene is not an InfoEventTrainingCampSceneManager.
			GameObject item;

			UILabel label;

			//テーブルプレハブを取得
			GameObject prefab = sm.GetPrefabObject("listitem_table_reward_marathon_rewardlisttitle");

			//プレハブからオブジェクト生成
			GameObject tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );

			// The list heading is optional: if the controller returns null, the method goes on to
			// the column header.
			if(tableTitle != null )
			{
				tableTitle.SetActive(true);

				//全体の枠を消去
				SpriteAdjust(tableTitle);

				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleText_set/Label_TableTitleText");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_REWARD_LIST);
						NGUIExtensions.NoLocalize( label );
					}
				}
			}

			//テーブルプレハブを取得
			prefab = sm.GetPrefabObject("listitem_table_reward_achieved_title");

			//プレハブからオブジェクト生成
			tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			
			// Column header row: the first column names the exp condition and the second names the
			// reward.
			if(tableTitle != null )
			{
				tableTitle.SetActive(true);
				
				//全体の枠を消去
				SpriteAdjust(tableTitle);

				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleText_set/Label_TableTitleText_1");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_REWARD_CONDITION);
						NGUIExtensions.NoLocalize( label );
					}
				}

				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleText_set/Label_TableTitleText_2");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_REWARD);
						NGUIExtensions.NoLocalize( label );
					}
				}
			}

			//テーブルプレハブを取得
			prefab = sm.GetPrefabObject("listitem_table_reward_achieved");

			// Rows follow the order of rewardInfoList. An empty list leaves only the two heading
			// rows.
			foreach (TrainingCampRewardInfo data in m_getTrainingCampRewardInfo.rewardInfoList)
			{
				// On the first pass tableTitle still holds the column-header row, so if that
				// header could not be created, every reward row is skipped. Later passes check the
				// previous reward row instead.
				if(tableTitle == null )
				{
					continue;
				}

				//プレハブからオブジェクト生成
				tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
				SpriteAdjust(tableTitle);
				tableTitle.SetActive(true);

				item = UnityExtention.FindChildPath(tableTitle ,"TableText_set/Label_TableText_1");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						// The threshold shows as the raw number followed by " exp"; for example,
						// 1000 becomes "1000 exp".
						label.text = string.Format("{0} exp",data.exp);
						NGUIExtensions.NoLocalize( label );
					}
				}

				item = UnityExtention.FindChildPath(tableTitle ,"TableText_set/Label_TableText_2");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						// The reward text is built by TextManager from prize type, id and count.
						label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)data.prizeType,data.prizeId,data.prizeNum);
						NGUIExtensions.NoLocalize( label );
					}
				}

				UISprite icon;
				// prizeType is an integer cast to PresentType. Skill cards and character cards use
				// the player-style icon slot; every other type uses the plain item slot.
				switch((CommonDefine.PresentType)data.prizeType)
				{
				case CommonDefine.PresentType.PRESENTER_SKILLCARD:
				case CommonDefine.PresentType.GET_CHAR_CARD:

					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item");
					if(item != null)
					{
						item.SetActive(false);
					}

					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item_Player");
					if(item != null)
					{
						item.SetActive(true);

						icon = item.GetComponent<UISprite>();
						if(icon != null)
						{
							ItemImageUtility.SetSprite(icon, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)data.prizeType,data.prizeId));
						}
					}
					break;
				default:

					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item_Player");
					if(item != null)
					{
						item.SetActive(false);
					}

					// In this case Icon_Item is given a sprite but is not activated here, so it
					// shows only if the prefab leaves it active.
					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item");
					if(item != null)
					{
						icon = item.GetComponent<UISprite>();
						if(icon != null)
						{
							ItemImageUtility.SetSprite(icon, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)data.prizeType,data.prizeId));
						}
					}
					break;
				}

				// Reached when total exp meets or passes the threshold. For example, totalExp 1500
				// marks rows at 1000 and 1500 as cleared, while a row at 2000 keeps the prefab's
				// default backgrounds.
				if(m_getTrainingCampInfo.totalExp >= data.exp) //達成した objects set to active 
				{

					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/Icon_Clear");
					if(item != null)
					{
						item.SetActive(true);
					}

					// A cleared row hides both normal backgrounds and shows both clear variants
					// plus the clear icon.
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_1");
					if(item != null)
					{
						item.SetActive(false);
					}

					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_2");
					if(item != null)
					{
						item.SetActive(false);
					}

					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_2_clear");
					if(item != null)
					{
						item.SetActive(true);
					}

					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_1_clear");
					if(item != null)
					{
						item.SetActive(true);
					}
				}
			}
		}

		/// <summary>
		/// ピックアップ称号獲得報酬テーブルを追加返します。
		/// </summary>
		private void AddPickupAchevedRewardTable()
		{
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			
			GameObject item;
			
			UILabel label;
			
			//テーブルプレハブを取得
			GameObject prefab = sm.GetPrefabObject("listitem_table_reward_achieved_pickuptitle");
			
			//プレハブからオブジェクト生成
			GameObject tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			
			if(tableTitle != null )
			{
				tableTitle.SetActive(true);
				
				//全体の枠を消去
				SpriteAdjust(tableTitle);
				
				// The pickup heading label sits directly under the row, not under
				// TableTitleText_set as in the full table.
				item = UnityExtention.FindChildPath(tableTitle ,"Label_TableTitleText");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_ATTENTION_REWARD);
						NGUIExtensions.NoLocalize( label );
					}
				}

				// TableTitleBg is switched on explicitly for this heading row.
				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleBg");
				if(item != null)
				{
					item.SetActive(true);
				}
			}
			
			//テーブルプレハブを取得
			prefab = sm.GetPrefabObject("listitem_table_reward_achieved_title");
			
			//プレハブからオブジェクト生成
			tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			
			if(tableTitle != null )
			{
				tableTitle.SetActive(true);
				
				//全体の枠を消去
				SpriteAdjust(tableTitle);
				
				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleText_set/Label_TableTitleText_1");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_REWARD_CONDITION);
						NGUIExtensions.NoLocalize( label );
					}
				}
				
				item = UnityExtention.FindChildPath(tableTitle ,"TableTitleText_set/Label_TableTitleText_2");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_ACHIEVED_TAB_REWARD);
						NGUIExtensions.NoLocalize( label );
					}
				}
			}
			
			//テーブルプレハブを取得
			prefab = sm.GetPrefabObject("listitem_table_reward_achieved");
			
			// Builds rows the same way as AddAchevedRewardTable, but only for entries whose
			// pickupFlag is non-zero. With no flagged entries, only the two heading rows appear.
			foreach (TrainingCampRewardInfo data in m_getTrainingCampRewardInfo.rewardInfoList)
			{
				if(tableTitle == null )
				{
					continue;
				}

				// Any non-zero flag counts as pickup; a 0 flag skips the entry without creating a
				// row.
				if (data.pickupFlag == 0) {
					continue;
				}
				
				
				//プレハブからオブジェクト生成
				tableTitle = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
				SpriteAdjust(tableTitle);
				tableTitle.SetActive(true);

				item = UnityExtention.FindChildPath(tableTitle ,"TableText_set/Label_TableText_1");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = string.Format("{0} exp",data.exp);
						NGUIExtensions.NoLocalize( label );
					}
				}
				
				item = UnityExtention.FindChildPath(tableTitle ,"TableText_set/Label_TableText_2");
				if(item != null)
				{
					label = item.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)data.prizeType,data.prizeId,data.prizeNum);
						NGUIExtensions.NoLocalize( label );
					}
				}
				
				UISprite icon;
				switch((CommonDefine.PresentType)data.prizeType)
				{
				case CommonDefine.PresentType.PRESENTER_SKILLCARD:
				case CommonDefine.PresentType.GET_CHAR_CARD:
					
					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item");
					if(item != null)
					{
						item.SetActive(false);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item_Player");
					if(item != null)
					{
						item.SetActive(true);
						
						icon = item.GetComponent<UISprite>();
						if(icon != null)
						{
							ItemImageUtility.SetSprite(icon, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)data.prizeType,data.prizeId));
						}
					}
					break;
				default:
					
					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item_Player");
					if(item != null)
					{
						item.SetActive(false);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"Icon_Item");
					if(item != null)
					{
						icon = item.GetComponent<UISprite>();
						if(icon != null)
						{
							ItemImageUtility.SetSprite(icon, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)data.prizeType,data.prizeId));
						}
					}
					break;
				}
				
				// Same cleared rule as the full table: the row is cleared when totalExp is greater
				// than or equal to the entry's exp.
				if(m_getTrainingCampInfo.totalExp >= data.exp) //達成した objects set to active 
				{
					
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/Icon_Clear");
					if(item != null)
					{
						item.SetActive(true);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_1");
					if(item != null)
					{
						item.SetActive(false);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_2");
					if(item != null)
					{
						item.SetActive(false);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_2_clear");
					if(item != null)
					{
						item.SetActive(true);
					}
					
					item = UnityExtention.FindChildPath(tableTitle ,"TableBg_set/TableBg_1_clear");
					if(item != null)
					{
						item.SetActive(true);
					}
				}
			}
		}

		/// <summary>
		/// ブランクを追加します。
		/// </summary>
		private void AddBlank()
		{
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			// A fixed spacer prefab that separates sections and carries no text.
			GameObject prefab = sm.GetPrefabObject("listitem_blank_24");
			GameObject blank = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			if(blank != null)
			{
				blank.SetActive(true);				
			}

		}

		/// <summary>
		/// 見出しを加える
		/// </summary>
		private void AddTitle(string text)
		{
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			GameObject title;

			UILabel label;

			GameObject prefab = sm.GetPrefabObject("listitem_title");

			title = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			if(title != null)
			{
				title.SetActive(true);

				SpriteAdjust(title);

				// title is reused to hold the child label object. The row itself is already in the
				// scroll view, so dropping the reference here does not remove it.
				if ((title = UnityExtention.FindChildPath(title, "Label_Title")) != null)
				{
					label = title.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = text;
						NGUIExtensions.NoLocalize( label );
					}
				}
			}
		}

		/// <summary>
		/// テキストを追加する
		/// </summary>
		/// <param name="text">Text.</param>
		private void AddText(string text,bool convertHtmlTag = false)
		{
			UILabel label;
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			GameObject prefab = sm.GetPrefabObject("label_listitem_explanatorytext");

			GameObject item = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			if(item != null)
			{
				item.SetActive(true);
				
				SpriteAdjust(item);

				BoxCollider collider = item.GetComponent<BoxCollider>();
				// The collider height is read before the text changes so that AdjustItemSize can
				// compare old and new heights. The prefab must carry a BoxCollider, since its size
				// is read without a null check.
				float prevLabelColliderSizeY = collider.size.y;
				
				label = item.GetComponent<UILabel>();
				if(label != null)
				{
					if(convertHtmlTag)
					{
						// With convertHtmlTag set, the text is converted by
						// TextManager.ConvertHtmlTag before display; every caller in this class
						// passes true.
						label.text = TextManager.ConvertHtmlTag(text); 
					}
					else
					{
						label.text = text;
					}
					
					NGUIExtensions.NoLocalize(label);
				}
				
				// The bounds are measured after the text is set and cover the item's child
				// widgets, so longer text gives a larger size.y.
				Bounds labelColliderBounds = NGUIMath.CalculateRelativeWidgetBounds( item.transform , item.transform, false, true);


				
				// Resizes the row to the measured height and passes the earlier collider height so
				// the controller can account for the change.
				m_scrollViewController.AdjustItemSize(item, labelColliderBounds.size.y, false, prevLabelColliderSizeY);
			}
			
		}

		/// <summary>
		/// HOWTOボタンを追加する
		/// </summary>
		private void AddHowtoButton()
		{
			UILabel label;
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			GameObject prefab = sm.GetPrefabObject("buttonhowtoplay");
			
			GameObject item = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			if(item != null)
			{
				item.SetActive(true);
				
				SpriteAdjust(item);

				GameObject buttonObj;

				if((buttonObj = UnityExtention.FindChildPath(item,"Label")) != null)
				{
					label = buttonObj.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(TextId.EVENT_TRAINING_WEB_OVERVIEW_TAB_WEB_BUTTON);
						NGUIExtensions.NoLocalize( label );
					}
				}

				// The click is bound through NGUI's UIButton.onClick delegate list, not through an
				// AppUIButton event.
				UIButton ToWebButton = item.GetComponent<UIButton> ();
				if (ToWebButton != null) {
					EventDelegate.Add (ToWebButton.onClick, OnClickHowtoButton);
				}
			}
		}
		
		/// <summary>
		/// HOWTOボタンが押された
		/// </summary>
		private void OnClickHowtoButton()
		{
			// Opens the in-app web page by its unified URL id; this handler leaves the window
			// open.
			WebViewHelper.Open( UnifiedUrl.Id.EVENT_TRAINING_INFO );
		}

		/// <summary>
		/// 無料チケット配布を追加する
		/// </summary>
		private void AddTicketGrant()
		{
			UILabel label;
			// オブジェクト生成
			InfoEventTrainingCampSceneManager sm = (InfoEventTrainingCampSceneManager)ParentScene;
			GameObject prefab = sm.GetPrefabObject("listitem_ticketgrant");
			
			GameObject item = m_scrollViewController.AddItemWithUIDragScrollView( prefab );
			if(item != null)
			{
				item.SetActive(true);
				
				SpriteAdjust(item);
				
				GameObject ticketGrantText;

				if((ticketGrantText = UnityExtention.FindChildPath(item,"Label_Text")) != null)
				{
					label = ticketGrantText.GetComponent<UILabel>();
					if(label != null)
					{
						string txt;

						Dictionary<TextWildCard, string> replaceParamList 
						= new Dictionary<TextWildCard, string>() { 
							{ TextWildCard.ANY_TICKET_NUM, m_getTrainingCampInfo.initTicketNum.ToString() }, 
						};
						// initTicketNum is converted with ToString and substituted for
						// ANY_TICKET_NUM in the grant text.
						txt = GetText(TextId.EVENT_TRAINING_WEB_OVERVIEW_TAB_INITIAL_TICKET_GRANT, replaceParamList);
						label.text = txt;
						NGUIExtensions.NoLocalize( label );
					}
				}

				GameObject bgObj;
				// Bg is switched on explicitly for this row.
				if((bgObj = UnityExtention.FindChildPath(item,"Bg")) != null )
				{
					bgObj.SetActive (true);
				}
			}
		}

		/// <summary>
		/// 見栄えの調整
		/// </summary>
		private void SpriteAdjust(GameObject item)
		{
			
			UISprite sprite;
			if((sprite = item.GetComponent<UISprite>()) != null)
			{
				sprite.enabled = true;
				// The sprite stays enabled but gets an empty name, so it draws no image; this is
				// how a row's outer frame is removed while the component stays in place. Items
				// without a UISprite are left untouched.
				sprite.spriteName = string.Empty;
			}
			
		}
	}
}
