/*
 * A tabbed information window for an event that takes a server response, fills fixed header labels
 * with the event title and periods, and rebuilds one shared scroll list each time one of four
 * toggles turns on. The four pages are an overview (reward cards, a BP rate table and a how-to
 * button), an interim ranking, a final ranking (the player's standing plus reward tiers), and an
 * achievement-reward table that folds evenly spaced identical rewards into summary rows. The
 * constructor looks up the widgets and wires their handlers. Open caches and sorts the response
 * data, then Setup fills the header and calls base.Open. OnOpen, registered on onOpen, marks the
 * window as opened and switches on the requested tab. All page builders read the cached response
 * and append rows through both m_scrollViewController and m_informationUtil, which share the same
 * list.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix {
	public class InfoEventGekitoJapanTopWindow : AppUIWindow {
		
		/// <summary>
		/// Picks the tab that OnOpen switches on. Middle and Last are aliases with the same values
		/// as MiddleRanking and LastRanking, so the switch in OnOpen can only list the four
		/// distinct values.
		/// </summary>
		public enum ActiveInfoTab {
			Overview,
			MiddleRanking,
			LastRanking,
			Achieved,
			Middle = MiddleRanking,
			Last = LastRanking,
		};
		
		/// <summary>
		/// Its values 0, 1 and 2 are used as indexes into m_tablePass, so this order must match the
		/// order of that array.
		/// </summary>
		private enum RankingTablePass {
			Small,
			Middle,
			Large
		}
		
		/// <summary>
		/// Each value is the largest reward count a rank row of that size holds: up to 2 rewards
		/// gives a small row, up to 4 a middle row, and more a large row.
		/// </summary>
		private enum RankingTableSize {
			Small = 2,
			Middle = 4,
			Large = 8
		}
		
		/// <summary>
		/// These are suffixes for the child names "TableText_set_" and "TableBg_set_" in a reward
		/// rank row. They are indexed by RankingTablePass.
		/// </summary>
		private readonly string[] m_tablePass = {"S", "M", "L"};
		
		/// <summary>
		/// This height is added to each reward rank row's measured bounds, both for its scroll item
		/// size and for its collider height.
		/// </summary>
		private readonly float rankingTableBlank = 2f;
		
		/// <summary>
		/// A run of matching achievement entries with at least this many members becomes one
		/// summary row. Runs of one or two are listed entry by entry.
		/// </summary>
		private readonly int achievedSummaryNum = 3;
		
		/// <summary>
		/// Set only by the constructor and read only by OnOpen, so every Open of this instance
		/// starts on the same tab.
		/// </summary>
		private ActiveInfoTab m_activeInfo;
		/// <summary>
		/// The widget lookup runs here, before any Open, so the toggles, their labels and their
		/// handlers already exist when Open and OnOpen use them.
		/// </summary>
		public InfoEventGekitoJapanTopWindow(AppUIControl parent, GameObject go, ActiveInfoTab activeInfo) : base(parent, go, AppUIWindow.Type.None, true, true) {
			m_activeInfo = activeInfo;
			InitializeUI();
		}
		
		private AppUILabel	m_titleLabel;
		private AppUILabel	m_eventLimitTimeLabel;
		private AppUILabel	m_eventLimitTitleLabel;
		private AppUILabel	m_eventRewardLimitTimeLabel;
		private AppUILabel	m_eventRewardLimitTitleLabel;
		
		private UIToggle m_overviewToggle;
		private UIToggle m_middleRankingToggle;
		private UIToggle m_lastRankingToggle;
		private UIToggle m_achievedToggle;
		
		private AppUIButton m_closeButton;
		
		private AppUIScrollViewController m_scrollViewController;
		
		public override void Dispose() {
			base.Dispose();
		}

		/// <summary>
		/// Each tab is looked up on its own, and a missing tab object leaves its toggle field null.
		/// OnOpen reads the toggle for the requested tab without a null check. Setup always uses
		/// the interim-ranking toggle and its label, so those objects must exist under PanelRoot.
		/// </summary>
		public void InitializeUI() {
			
			m_titleLabel = GetLabel("Panel_InfoEventGekitoJapan/SceneBG/Label_Title");
			m_eventLimitTimeLabel = GetLabel("Panel_InfoEventGekitoJapan/EventLimit/Label_Text_Time");
			m_eventLimitTitleLabel = GetLabel("Panel_InfoEventGekitoJapan/EventLimit/Label_Text_Title");
			m_eventRewardLimitTimeLabel = GetLabel("Panel_InfoEventGekitoJapan/RewardLimit/Label_Text_Time");
			m_eventRewardLimitTitleLabel = GetLabel("Panel_InfoEventGekitoJapan/RewardLimit/Label_Text_Title");
			
			
			GameObject tapObj;
			// The lookup result is assigned inside the condition, and the same tapObj variable is
			// reused for each of the four tabs.
			if (( tapObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Overview")) != null ) {
				m_overviewToggle = tapObj.GetComponent<UIToggle>();
				EventDelegate.Add(m_overviewToggle.onChange, OnChangeOverview);
				GameObject labelObj;
				if (  (labelObj = UnityExtention.FindChildPath(tapObj, "Label")) != null ) {
					UILabel label = labelObj.GetComponent<UILabel>();
					if ( label != null ) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_TAB);
						label.NoLocalize();
					}
				}
			}
			
			if (( tapObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Ranking")) != null ) {
				m_middleRankingToggle = tapObj.GetComponent<UIToggle>();
				EventDelegate.Add(m_middleRankingToggle.onChange, OnChangeMiddleRanking);
				GameObject labelObj;
				if (  (labelObj = UnityExtention.FindChildPath(tapObj, "Label")) != null ) {
					// Only the interim-ranking tab label is kept in a field, because Setup
					// recolours it on every Open.
					m_middleRankingTabLabel = labelObj.GetComponent<UILabel>();
					if ( m_middleRankingTabLabel != null ) {
						m_middleRankingTabLabel.text = GetText(TextId.EVENT_FIGHTING_WEB_INTERIM_RANKING_TAB);
						m_middleRankingTabLabel.NoLocalize();
					}
				}
			}
			
			if (( tapObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Ranking2")) != null ) {
				m_lastRankingToggle = tapObj.GetComponent<UIToggle>();
				EventDelegate.Add(m_lastRankingToggle.onChange, OnChangeLastRanking);
				GameObject labelObj;
				if (  (labelObj = UnityExtention.FindChildPath(tapObj, "Label")) != null ) {
					UILabel label = labelObj.GetComponent<UILabel>();
					if ( label != null ) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_RANKING_TAB);
						label.NoLocalize();
					}
				}
			}
			
			if (( tapObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Achieved")) != null ) {
				m_achievedToggle = tapObj.GetComponent<UIToggle>();
				EventDelegate.Add(m_achievedToggle.onChange, OnChangeAchieved);
				GameObject labelObj;
				if (  (labelObj = UnityExtention.FindChildPath(tapObj, "Label")) != null ) {
					UILabel label = labelObj.GetComponent<UILabel>();
					if ( label != null ) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TAB);
						label.NoLocalize();
					}
				}
			}
			
			m_closeButton = GetButton("Panel_InfoEventGekitoJapan/Button_Close");
			if (m_closeButton != null) {
				m_closeButton.onClick += OnClickClose;
			}
			
			// The controller is built once per window. Every tab change clears it and refills it,
			// so no rows carry over between tabs.
			GameObject scrollViewObj = UnityExtention.FindChildPath(PanelRoot, "Scroll View");
			GameObject scrollBarObj = UnityExtention.FindChildPath(PanelRoot, "Scroll Bar");
			m_scrollViewController = new AppUIScrollViewController(scrollViewObj, scrollBarObj, false);

			// OnOpen is the point where page building becomes allowed: it sets m_isOpened, which
			// the Setup* methods check.
			onOpen += OnOpen;
		}
		
		public override void Update(float elapsedTime) {
			base.Update(elapsedTime);
		}

		/// <summary>
		/// Assigned on every Open. Every page builder reads its eventInfo, rankInfo, middleRankInfo
		/// and clearNpbTeamNum.
		/// </summary>
		private Zentenix.ProtocolService.GetExciteMatchEventInfo.Response m_getExciteMatchEventInfoResponse;
		
		/// <summary>
		/// These four reward detail blocks are copied out of the response in Open, where their
		/// three lists are sorted by order before any page shows them.
		/// </summary>
		private GachaItemDetailInfo m_chanceBonusDetailInfo;
		private GachaItemDetailInfo m_middleRankingDetailInfo;
		private GachaItemDetailInfo m_lastRankingDetailInfo;
		private GachaItemDetailInfo m_achievedDetailInfo;
		
		/// <summary>
		/// These reward tables are taken straight from the response. AddBPTable keeps the list
		/// order, AddRankingTable orders by rankBegin and AddAchievedTable orders by achievedCount.
		/// </summary>
		private List<BpRateInfo> m_BPRateList;
		private List<RankingRewardInfo> m_middleRankingRewardList;
		private List<RankingRewardInfo> m_lastRankingRewardList;
		private List<AchievedRewardInfo> m_achievedRewardList;
		
		private UILabel m_middleRankingTabLabel;
		
		/// <summary>
		/// False from Open until OnOpen runs. While it is false, any toggle change that reaches a
		/// Setup* method returns without touching the list.
		/// </summary>
		private bool m_isOpened;
		/// <summary>
		/// True after each Open until a tab-change handler has built a page. While it is true, the
		/// handlers skip the tap sound.
		/// </summary>
		private bool m_isFirst;
		
		/// <summary>
		/// Recreated on every Open with that scene's prefabs. It is given the same scroll view
		/// controller, so the rows it adds sit in order among the rows this class adds directly.
		/// </summary>
		private InformationDialogUtility m_informationUtil;
		
		
		/// <summary>
		/// The order matters: the helper and flags are reset first, then the response is cached and
		/// sorted, and only then does Setup fill the header and call base.Open.
		/// </summary>
		public override void Open(object args) {
			
			// ParentScene must be an InfoEventGekitoJapanSceneManager, or this cast throws
			// InvalidCastException. The same cast is repeated in every row builder below.
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject labelTextPrefab = sceneManager.GetPrefabObject("label_listitem_explanatorytext");
			GameObject dummyLinePrefab = sceneManager.GetPrefabObject("listitem_blank_24");
			GameObject titlePrefab = sceneManager.GetPrefabObject("listitem_title_small");
			GameObject playerSetPrefab = sceneManager.GetPrefabObject("listitem_set_player");
			GameObject managerSetPrefab = sceneManager.GetPrefabObject("listitem_set_manager");
			GameObject omakeSetPrefab = sceneManager.GetPrefabObject("listitem_set_omake");
			m_informationUtil = new InformationDialogUtility(m_scrollViewController, dummyLinePrefab, labelTextPrefab, titlePrefab, playerSetPrefab, managerSetPrefab, omakeSetPrefab, sceneManager.m_miniCardPrefab);
			
			// Both flags are reset before Setup calls base.Open. This keeps a reopened window from
			// building pages early and makes its first page silent again.
			m_isOpened = false;
			m_isFirst = true;
			
			// args must be a GetExciteMatchEventInfo.Response, or the cast throws.
			m_getExciteMatchEventInfoResponse = (Zentenix.ProtocolService.GetExciteMatchEventInfo.Response)args;
			
			m_BPRateList = m_getExciteMatchEventInfoResponse.eventInfo.bpRateInfoList;
			m_middleRankingRewardList = m_getExciteMatchEventInfoResponse.eventInfo.middleRankingRewardInfoList;
			m_lastRankingRewardList = m_getExciteMatchEventInfoResponse.eventInfo.rankingRewardInfoList;
			m_achievedRewardList = m_getExciteMatchEventInfoResponse.eventInfo.achievedRewardInfoList;
			m_chanceBonusDetailInfo = m_getExciteMatchEventInfoResponse.eventInfo.treasureBoxDetailInfo;
			// List.Sort works in place, so the lists inside the response passed as args are
			// reordered ascending by order, and the page builders see them in that order.
			m_chanceBonusDetailInfo.miniPlayerInfoList.Sort((GachaMiniPlayerInfo a, GachaMiniPlayerInfo b) => a.order - b.order);
			m_chanceBonusDetailInfo.managerCardInfoList.Sort((GachaManagerCardInfo a, GachaManagerCardInfo b) => a.order - b.order);
			m_chanceBonusDetailInfo.itemInfoList.Sort((GachaRewardInfo a, GachaRewardInfo b) => a.order - b.order);
			m_middleRankingDetailInfo = m_getExciteMatchEventInfoResponse.eventInfo.middleRankingDetailInfo;
			m_middleRankingDetailInfo.miniPlayerInfoList.Sort((GachaMiniPlayerInfo a, GachaMiniPlayerInfo b) => a.order - b.order);
			m_middleRankingDetailInfo.managerCardInfoList.Sort((GachaManagerCardInfo a, GachaManagerCardInfo b) => a.order - b.order);
			m_middleRankingDetailInfo.itemInfoList.Sort((GachaRewardInfo a, GachaRewardInfo b) => a.order - b.order);
			m_lastRankingDetailInfo = m_getExciteMatchEventInfoResponse.eventInfo.rankingDetailInfo;
			m_lastRankingDetailInfo.miniPlayerInfoList.Sort((GachaMiniPlayerInfo a, GachaMiniPlayerInfo b) => a.order - b.order);
			m_lastRankingDetailInfo.managerCardInfoList.Sort((GachaManagerCardInfo a, GachaManagerCardInfo b) => a.order - b.order);
			m_lastRankingDetailInfo.itemInfoList.Sort((GachaRewardInfo a, GachaRewardInfo b) => a.order - b.order);
			m_achievedDetailInfo = m_getExciteMatchEventInfoResponse.eventInfo.achievedDetailInfo;
			m_achievedDetailInfo.miniPlayerInfoList.Sort((GachaMiniPlayerInfo a, GachaMiniPlayerInfo b) => a.order - b.order);
			m_achievedDetailInfo.managerCardInfoList.Sort((GachaManagerCardInfo a, GachaManagerCardInfo b) => a.order - b.order);
			m_achievedDetailInfo.itemInfoList.Sort((GachaRewardInfo a, GachaRewardInfo b) => a.order - b.order);
			
			// Setup runs last because it reads the cached response and ends with base.Open.
			Setup();
		}
		
		/// <summary>
		/// Switches on the requested tab once the window is open, so that exactly one page is built
		/// for it.
		/// </summary>
		public void OnOpen(object sender, object args) {
			m_isOpened = true;
			
			switch (m_activeInfo) {
			case ActiveInfoTab.Overview:
				// A toggle that starts active is already on, and NGUI reports no change when a
				// toggle is set to the value it already has. That case calls the page builder
				// directly. The other case sets the value and lets the toggle's onChange handler
				// build the page.
				if (m_overviewToggle.startsActive) {
					SetupOverview();
				} else {
					m_overviewToggle.value = true;
				}
				break;
				
			case ActiveInfoTab.MiddleRanking:
				if (m_middleRankingToggle.startsActive) {
					SetupMiddleRanking();
				} else {
					m_middleRankingToggle.value = true;
				}
				break;
				
			case ActiveInfoTab.LastRanking:
				if (m_lastRankingToggle.startsActive) {
					SetupLastRanking();
				} else {
					m_lastRankingToggle.value = true;
				}
				break;
				
			case ActiveInfoTab.Achieved:
				if (m_achievedToggle.startsActive) {
					SetupAchieved();
				} else {
					m_achievedToggle.value = true;
				}
				break;
			}
		}
		
		/// <summary>
		/// Fills the header labels, which do not change between tabs, decides whether the
		/// interim-ranking tab is usable, and finally opens the window.
		/// </summary>
		private void Setup() {
			
			Dictionary<TextWildCard, string> wildcard;
			// The event name fills the wildcard in the title text. Each later label builds its own
			// dictionary, because each text uses different wildcard keys.
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_EVENT_NAME, m_getExciteMatchEventInfoResponse.eventInfo.eventName} };
			m_titleLabel.Text = GetText(TextId.EVENT_FIGHTING_WEB_TITLE, wildcard);
			
			m_eventLimitTitleLabel.Text = GetText(TextId.EVENT_FIGHTING_WEB_PERIOD_TEXT);
			wildcard.Clear();
			// The end date drops its last three characters before display. endAt must have at
			// least three characters, or String.Remove throws ArgumentOutOfRangeException.
			wildcard = new Dictionary<TextWildCard, string> {
				{TextWildCard.EVENT_FIGHTING_WEB_START_DATE, m_getExciteMatchEventInfoResponse.eventInfo.startAt},
				{TextWildCard.EVENT_FIGHTING_WEB_END_DATE, m_getExciteMatchEventInfoResponse.eventInfo.endAt.Remove(m_getExciteMatchEventInfoResponse.eventInfo.endAt.Length -3)}
			};
			m_eventLimitTimeLabel.Text = GetText(TextId.EVENT_FIGHTING_WEB_PERIOD, wildcard);
			
			m_eventRewardLimitTitleLabel.Text = GetText(TextId.EVENT_FIGHTING_WEB_PRESENT_PERIOD_TEXT);
			wildcard.Clear();
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_RECEIVING_PERIOD, m_getExciteMatchEventInfoResponse.eventInfo.rewardAt} };
			m_eventRewardLimitTimeLabel.Text = GetText(TextId.EVENT_FIGHTING_WEB_RANKING_RECEIVE_PERIOD, wildcard);
			
			// The label colour and the tab button are reset first because the same window can be
			// opened again with data that has an interim period.
			m_middleRankingTabLabel.color = Color.white;
			UIButtonCustom resetButton = m_middleRankingToggle.gameObject.GetComponent<UIButtonCustom>();
			if (resetButton != null) {
				resetButton.isEnabled = true;
			}
			// middleAt and endAt are compared as plain strings. When they are equal, the interim
			// tab's UIButtonCustom is disabled and its label turns dark grey (73,73,73). When
			// there is no UIButtonCustom, the label keeps the white set just above.
			if (m_getExciteMatchEventInfoResponse.eventInfo.middleAt == m_getExciteMatchEventInfoResponse.eventInfo.endAt) {
				UIButtonCustom customButton;
				if ( (customButton = m_middleRankingToggle.gameObject.GetComponent<UIButtonCustom>()) != null ) {
					customButton.isEnabled = false;
					m_middleRankingTabLabel.color = new Color32(73,73,73,255);
				}
			}
			
			// Called only after all header labels are filled, so the window opens with its final
			// text.
			base.Open();
		}
		
		/// <summary>
		/// Builds the overview page in this order: title, event explanation, reward cards, BP rate
		/// table, how-to button, and the caution text last.
		/// </summary>
		private void SetupOverview() {
			
			if (!m_isOpened) {
				return;
			}
			
			// The previous tab's rows are removed first, so each page is built from an empty list.
			m_scrollViewController.RemoveAll();
			
			Dictionary<TextWildCard, string> wildcard;
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_EVENT_NAME, m_getExciteMatchEventInfoResponse.eventInfo.eventName} };
			string titleStr = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_TITLE_1, wildcard);
			AddTitle(titleStr, false, false, false);
			
			wildcard.Clear();
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_WHOLE_EVENT_ANNOTATION_STATEMENT, m_getExciteMatchEventInfoResponse.eventInfo.eventExplain} };
			m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_ANNOTATION_STATEMENT, wildcard), true);
			
			AddTitle(GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_TREASUREBOX), false, false, false);
			GachaItemDetailInfo detailInfo = m_chanceBonusDetailInfo;
			// The players, manager cards and items come from the treasure-box detail block, in the
			// order set by the sort in Open.
			m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList, 0, null, true, false);
			// The special-effect note is added once, after the player cards, if at least one
			// player has a pointEventPower or parameterEventPower above zero.
			var additionalPlayer = detailInfo.miniPlayerInfoList.FirstOrDefault(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
			if (additionalPlayer != null) {
				m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
			}
			m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList, 0, null, true, false);
			m_informationUtil.AddDetailItem(detailInfo.itemInfoList, null);
			m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_TITLE_2), false, null);
			AddBPTable(m_BPRateList);
			AddHowtoButton(GetText(TextId.EVENT_FIGHTING_WEB_GO_WEB_BTN));
			m_informationUtil.AddText(m_getExciteMatchEventInfoResponse.eventInfo.overviewCaution, true);
			
			// The list is opened only after all rows have been added.
			m_scrollViewController.Open();
		}
		
		/// <summary>
		/// Builds the interim-ranking page: a period row from startAt to middleAt (with the last
		/// three characters of middleAt removed, as for endAt in Setup), the reward cards, then the
		/// ranking table filled from middleRankInfo.
		/// </summary>
		private void SetupMiddleRanking() {
			
			if (!m_isOpened) {
				return;
			}
			
			m_scrollViewController.RemoveAll();
			
			// middleAt must have at least three characters, or Remove throws.
			AddRankingAt(GetText(TextId.EVENT_FIGHTING_WEB_INTERIM_RANKING_LIMIT), m_getExciteMatchEventInfoResponse.eventInfo.startAt, m_getExciteMatchEventInfoResponse.eventInfo.middleAt.Remove(m_getExciteMatchEventInfoResponse.eventInfo.middleAt.Length -3));
			AddTitle(GetText(TextId.EVENT_FIGHTING_WEB_INTERIM_RANKING_TITLE), false, false, false);
			GachaItemDetailInfo detailInfo = m_middleRankingDetailInfo;
			m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList, 0, null, true, false);
			var additionalPlayer = detailInfo.miniPlayerInfoList.FirstOrDefault(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
			if (additionalPlayer != null) {
				m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
			}
			m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList, 0, null, true, false);
			m_informationUtil.AddDetailItem(detailInfo.itemInfoList, null);
			m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_FIGHTING_WEB_INTERIM_RANKING_TITLE_2), false, null);
			AddRankingTable(m_middleRankingRewardList, m_getExciteMatchEventInfoResponse.middleRankInfo);
			
			Dictionary<TextWildCard, string> wildcard;
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_RANKING_ANNOTATION_STATEMENT, m_getExciteMatchEventInfoResponse.eventInfo.rankingCaution} };
			m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_RANKING_ANNOTATION_STATEMENT, wildcard), true);
			
			m_scrollViewController.Open();
		}
		
		/// <summary>
		/// Builds the final-ranking page the same way as the interim one. There is no period row,
		/// and the ranking table uses rankInfo instead of middleRankInfo.
		/// </summary>
		private void SetupLastRanking() {
			
			if (!m_isOpened) {
				return;
			}
			
			m_scrollViewController.RemoveAll();
			
			AddTitle(GetText(TextId.EVENT_FIGHTING_WEB_RANKING_TITLE_1), false, false, false);
			GachaItemDetailInfo detailInfo = m_lastRankingDetailInfo;
			m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList, 0, null, true, false);
			var additionalPlayer = detailInfo.miniPlayerInfoList.FirstOrDefault(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
			if (additionalPlayer != null) {
				m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
			}
			m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList, 0, null, true, false);
			m_informationUtil.AddDetailItem(detailInfo.itemInfoList, null);
			m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_FIGHTING_WEB_RANKING_TITLE_2), false, null);
			AddRankingTable(m_lastRankingRewardList, m_getExciteMatchEventInfoResponse.rankInfo);
			
			Dictionary<TextWildCard, string> wildcard;
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_RANKING_ANNOTATION_STATEMENT, m_getExciteMatchEventInfoResponse.eventInfo.rankingCaution} };
			m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_RANKING_ANNOTATION_STATEMENT, wildcard), true);
			
			m_scrollViewController.Open();
		}
		
		/// <summary>
		/// Builds the achievement page: reward cards, then AddAchievedTable with its highlighted
		/// rows and the full grouped list, and the achievement caution last.
		/// </summary>
		private void SetupAchieved() {
			
			if (!m_isOpened) {
				return;
			}
			
			m_scrollViewController.RemoveAll();
			
			AddTitle(GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_1), false, false, false);
			GachaItemDetailInfo detailInfo = m_achievedDetailInfo;
			m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList, 0, null, true, false);
			var additionalPlayer = detailInfo.miniPlayerInfoList.FirstOrDefault(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
			if (additionalPlayer != null) {
				m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
			}
			m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList, 0, null, true, false);
			m_informationUtil.AddDetailItem(detailInfo.itemInfoList, null);
			m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_2), false, null);
			AddAchievedTable(m_achievedRewardList);
			
			Dictionary<TextWildCard, string> wildcard;
			wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_ANNOTATION_STATEMENT, m_getExciteMatchEventInfoResponse.eventInfo.achievedCaution} };
			m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_ANNOTATION_STATEMENT, wildcard), true);
			
			m_scrollViewController.Open();
		}
		
		/// <summary>
		/// Every call in this class passes false for all three icon flags, so the select, bonus and
		/// step-up icons stay hidden. The change-view button is always hidden.
		/// </summary>
		private void AddTitle(string str, bool isPickup, bool isOmake, bool isStepup) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject titlePrefab = sceneManager.GetPrefabObject("listitem_title");
			GameObject titleObj;
			// When the scroll controller returns no object, the whole title row is skipped, with
			// no error.
			if ((titleObj = m_scrollViewController.AddItemWithUIDragScrollView(titlePrefab, true)) != null) {
				titleObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(titleObj, "Button_Changeview")) != null) {
					obj.SetActive(false);
				}
				if ((obj = UnityExtention.FindChildPath(titleObj, "Label_Title")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = str;
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(titleObj, "Icon_Select")) != null) {
					obj.SetActive(isPickup);
				}
				if ((obj = UnityExtention.FindChildPath(titleObj, "Icon_Bonus")) != null) {
					obj.SetActive(isOmake);
				}
				if ((obj = UnityExtention.FindChildPath(titleObj, "Icon_Stepup")) != null) {
					obj.SetActive(isStepup);
				}
			}
		}
		
		/// <summary>
		/// Adds one header row, one row per BpRateInfo in list order, and then a blank row. bpTable
		/// must not be null, or the foreach throws.
		/// </summary>
		private void AddBPTable(List<BpRateInfo> bpTable) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject tablePrefab = sceneManager.GetPrefabObject("listitem_table_bp_title");
			GameObject tableObj;
			if ((tableObj = m_scrollViewController.AddItemWithUIDragScrollView(tablePrefab, true)) != null) {
				SpriteAdjust(tableObj);
				tableObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(tableObj, "TableTitleText_set/Label_TableTitleText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_BP);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(tableObj, "TableTitleText_set/Label_TableTitleText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_STRENGTH);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(tableObj, "TableTitleText_set/Label_TableTitleText_3")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_SKILL_MATERIAL);
						label.NoLocalize();
					}
				}
				// Column 5 is filled before column 4: column 5 holds the YP title and column 4
				// holds the rival title. The data rows below use the same mapping.
				if ((obj = UnityExtention.FindChildPath(tableObj, "TableTitleText_set/Label_TableTitleText_5")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_YP);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(tableObj, "TableTitleText_set/Label_TableTitleText_4")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SUBTITLE_RIVAL);
						label.NoLocalize();
					}
				}
			}
			
			tablePrefab = sceneManager.GetPrefabObject("listitem_table_bp");
			foreach ( var bpData in bpTable ) {
				if ((tableObj = m_scrollViewController.AddItemWithUIDragScrollView(tablePrefab, true)) != null) {
					SpriteAdjust(tableObj);
					tableObj.SetActive(true);
					GameObject obj;
					Dictionary<TextWildCard, string> wildcard;
					// Each column builds its own wildcard dictionary, because each text template
					// uses a different key.
					if ((obj = UnityExtention.FindChildPath(tableObj, "TableText_set/Label_TableText_1")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_OVERVIEW_BP, bpData.useBP.ToString()} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_BP_EXPENSE, wildcard);
							label.NoLocalize();
						}
					}
					if ((obj = UnityExtention.FindChildPath(tableObj, "TableText_set/Label_TableText_2")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_OVERVIEW_TEAM_STRENGTH, bpData.teamPowerMagnification.ToString()} };
							// A team-power magnification of zero or below shows "-" instead of the
							// formatted text.
							label.text = (bpData.teamPowerMagnification > 0) ? GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_STRENGTH_MAGNIFICATION, wildcard) : "-";
							label.NoLocalize();
						}
					}
					if ((obj = UnityExtention.FindChildPath(tableObj, "TableText_set/Label_TableText_3")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_OVERVIEW_SKILL_MATERIAL, bpData.skillMaterialMagnification.ToString()} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_SKILL_MATERIAL_MAGNIFICATION, wildcard);
							label.NoLocalize();
						}
					}
					if ((obj = UnityExtention.FindChildPath(tableObj, "TableText_set/Label_TableText_5")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_OVERVIEW_YP, bpData.ypMagnification.ToString()} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_YP_MAGNIFICATION, wildcard);
							label.NoLocalize();
						}
					}
					if ((obj = UnityExtention.FindChildPath(tableObj, "TableText_set/Label_TableText_4")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							// rivalAppear is used as it is, because it is already a string.
							wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_OVERVIEW_RIVAL, bpData.rivalAppear} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_OVERVIEW_RIVAL_TEAM_ENCOUNTER_PROBABILITY, wildcard);
							label.NoLocalize();
						}
					}
				}
			}
			
			m_informationUtil.AddBlank();
		}
		
		/// <summary>
		/// Adds a button row whose click opens the how-to web view, followed by a blank row.
		/// </summary>
		private void AddHowtoButton(string str) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject howtoButtonPrefab = sceneManager.GetPrefabObject("buttonhowtoplay");
			GameObject btnObj;
			if ((btnObj = m_scrollViewController.AddItemWithUIDragScrollView(howtoButtonPrefab, true)) != null) {
				btnObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(btnObj, "Label")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = str;
						label.NoLocalize();
					}
				}
				UIButton button = btnObj.GetComponent<UIButton>();
				if (button != null) {
					// The button is created fresh on every overview rebuild, so each instance gets
					// the handler exactly once.
					EventDelegate.Add(button.onClick, OnClickHowtoButton);
				}
				
				// The blank row is added only when the button row itself was created.
				m_informationUtil.AddBlank();
			}
		}
		
		
		/// <summary>
		/// Builds three parts: a summary of the player's current rank and points, a header row, and
		/// one reward row per tier sorted by rankBegin, with the player's own tier highlighted. The
		/// last part is a trailing blank row.
		/// </summary>
		private void AddRankingTable(List<RankingRewardInfo> rankingTable, ExciteMatchEventRankInfo rankInfo) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject rankPrefab = sceneManager.GetPrefabObject("listitem_rank");
			GameObject rankObj;
			if ((rankObj = m_scrollViewController.AddItemWithUIDragScrollView(rankPrefab, true)) != null) {
				SpriteAdjust(rankObj);
				rankObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(rankObj, "TableText_set_S/Label_TableText_Rank")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						// A rank of 0 shows "-", followed by the literal 位 suffix. For example,
						// rank 12 becomes "12 位".
						string wildcard_string = (rankInfo.eventRank != 0) ? rankInfo.eventRank.ToString() : "-";
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.PLAYER_RANK_RANK, wildcard_string + " 位"} };
						label.text = GetText(TextId.EVENT_FIGHTING_RANKING_RANKING, wildcard);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(rankObj, "TableText_set_S/Label_TableText_RankTime")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						// The last-update time is shown only when the event status equals 2. For
						// any other status, the label is emptied.
						if (m_getExciteMatchEventInfoResponse.eventInfo.status == 2) {
							Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.PLAYER_RANK_RANK_UPDATE_TIME, rankInfo.lastUpdateAt} };
							label.text = GetText(TextId.EVENT_FIGHTING_RANKING_NOW_TIME, wildcard);
						} else {
							label.text = string.Empty;
						}
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(rankObj, "TableText_set_S/Label_TableText_Point")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						// Zero points shows "- " with a trailing space. Any other value is printed
						// as a number.
						string wildcard_string = (rankInfo.eventPoint != 0) ? rankInfo.eventPoint.ToString() : "- ";
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.PLAYER_RANK_POINT, wildcard_string} };
						label.text = GetText(TextId.EVENT_FIGHTING_RANKING_NOW_POINT, wildcard);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(rankObj, "TableText_set_S/Label_TableText_NextRank")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						string wildcard_string = "-";
						// Only rank 1 shows "-". Every other rank, including 0, shows the next
						// rank and the points it needs.
						if (rankInfo.eventRank != 1) {
							Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> {
								{TextWildCard.PLAYER_RANK_RANK, rankInfo.nextLeagueRank + "位"},
								{TextWildCard.PLAYER_RANK_POINT, rankInfo.requireEventPoint.ToString()},
							};
							wildcard_string = GetText(TextId.EVENT_FIGHTING_RANKING_NEXT_POINT, wildcard);
						}
						label.text = wildcard_string;
						label.NoLocalize();
					}
				}
				
				m_informationUtil.AddBlank();
			}
			
			GameObject rankingTablePrefab = sceneManager.GetPrefabObject("listitem_table_reward_rank_title");
			GameObject rankingTableObj;
			if ((rankingTableObj = m_scrollViewController.AddItemWithUIDragScrollView(rankingTablePrefab, true)) != null) {
				SpriteAdjust(rankingTableObj);
				rankingTableObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableTitleText_set/Label_TableTitleText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_RANKING_TITLE_CONDITION);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableTitleText_set/Label_TableTitleText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_RANKING_TITLE_REWARD);
						label.NoLocalize();
					}
				}
			}
			
			rankingTablePrefab = sceneManager.GetPrefabObject("listitem_table_reward_rank");
			// OrderBy returns a new sequence, so the response list is not reordered. Tiers are
			// shown from the lowest rankBegin upward.
			foreach ( var rankingData in rankingTable.OrderBy(ri => ri.rankBegin) ) {
				if ((rankingTableObj = m_scrollViewController.AddItemWithUIDragScrollView(rankingTablePrefab, true)) != null) {
					SpriteAdjust(rankingTableObj);
					rankingTableObj.SetActive(true);
					
					string rankingTablePassSize;
					// For example, 3 rewards are more than Small (2) but within Middle (4), so the
					// row uses the "M" variants.
					if (rankingData.rewardItemList.Count <= (int)RankingTableSize.Small) {
						rankingTablePassSize = m_tablePass[(int)RankingTablePass.Small];
					} else if (rankingData.rewardItemList.Count <= (int)RankingTableSize.Middle) {
						rankingTablePassSize = m_tablePass[(int)RankingTablePass.Middle];
					} else {
						rankingTablePassSize = m_tablePass[(int)RankingTablePass.Large];
					}
					
					// Only the chosen variant of both the text set and the background set is left
					// active. The other two are turned off, and all three are moved to the row
					// origin.
					foreach ( var pass in m_tablePass ) {
						GameObject textObj;
						if ((textObj = UnityExtention.FindChildPath(rankingTableObj, "TableText_set_" + pass)) != null) {
							textObj.SetActive(rankingTablePassSize == pass ? true : false);
							textObj.transform.localPosition = Vector3.zero;
						}
						GameObject bgObj;
						if ((bgObj = UnityExtention.FindChildPath(rankingTableObj, "TableBg_set_" + pass)) != null) {
							bgObj.SetActive(rankingTablePassSize == pass ? true : false);
							bgObj.transform.localPosition = Vector3.zero;
							
						}
					}
					
					// The bounds are measured after the toggling, so the hidden variants are left
					// out of the height. For example, a measured height of 120 gives an item size
					// and collider height of 122.
					var bounds = NGUIMath.CalculateRelativeWidgetBounds(rankingTableObj.transform, rankingTableObj.transform);
					m_scrollViewController.AdjustItemSize(rankingTableObj, bounds.size.y + rankingTableBlank);
					BoxCollider boxCollider = rankingTableObj.GetComponent<BoxCollider>();
					if (boxCollider != null) {
						boxCollider.size = new Vector3(boxCollider.size.x, bounds.size.y + rankingTableBlank, boxCollider.size.z);
					}
					
					GameObject obj;
					// The labels are looked up inside the chosen variant's text set, because the
					// inactive variants have their own copies.
					if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableText_set_" + rankingTablePassSize + "/Label_TableText_1")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							// For a single-rank tier this gives, for example, "3位". For a range it
							// gives, for example, "4位～10位".
							string wildcard_string = (rankingData.rankBegin == rankingData.rankEnd) ? rankingData.rankBegin + "位" : rankingData.rankBegin + "位～" + rankingData.rankEnd + "位";
							Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_RANKING_CONDITION, wildcard_string} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_RANKING_CONDITION, wildcard);
							label.NoLocalize();
						}
					}
					
					if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableText_set_" + rankingTablePassSize + "/Label_TableText_2")) != null) {
						UILabel label = obj.GetComponent<UILabel>();
						if (label != null) {
							string wildcard_string = string.Empty;
							bool isFirst = false;
							// Reward names are joined with Environment.NewLine. isFirst is true
							// once a name has been appended, so the separator goes between names
							// only.
							foreach ( var reward in rankingData.rewardItemList ) {
								if (isFirst) {
									wildcard_string += Environment.NewLine;
								}
								wildcard_string += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)reward.type, reward.id, reward.num);
								isFirst = true;
							}
							Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_RANKING_REWARD, wildcard_string} };
							label.text = GetText(TextId.EVENT_FIGHTING_WEB_RANKING_REWARD_NAME, wildcard);
							label.NoLocalize();
						}
					}
					
					// The row whose range contains the player's eventRank swaps its normal
					// backgrounds for the active ones. A rank of 0 matches only a tier with
					// rankBegin at or below 0.
					if (rankingData.rankBegin <= rankInfo.eventRank && rankInfo.eventRank <= rankingData.rankEnd) {
						if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableBg_set_" + rankingTablePassSize + "/TableBg_1")) != null) {
							obj.SetActive(false);
						}
						if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableBg_set_" + rankingTablePassSize + "/TableBg_2")) != null) {
							obj.SetActive(false);
						}
						if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableBg_set_" + rankingTablePassSize + "/TableBg_1_active")) != null) {
							obj.SetActive(true);
						}
						if ((obj = UnityExtention.FindChildPath(rankingTableObj, "TableBg_set_" + rankingTablePassSize + "/TableBg_2_active")) != null) {
							obj.SetActive(true);
						}
					}
				}
			}
			
			m_informationUtil.AddBlank();
		}
		
		/// <summary>
		/// Builds the achievement page's tables: a highlighted section of attention entries, then a
		/// full list in which runs of matching rewards can be folded into summary rows. A blank row
		/// follows each section.
		/// </summary>
		private void AddAchievedTable(List<AchievedRewardInfo> achievedTable) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject attentionPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon_pickuptitle");
			GameObject attentionObj;
			if ((attentionObj = m_scrollViewController.AddItemWithUIDragScrollView(attentionPrefab, true)) != null) {
				SpriteAdjust(attentionObj);
				attentionObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(attentionObj, "TableTitleText_set/Label_TableTitleText")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_REWARD_ATTENTION);
						label.NoLocalize();
					}
				}
			}
			
			GameObject allPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon_title");
			GameObject allObj;
			if ((allObj = m_scrollViewController.AddItemWithUIDragScrollView(allPrefab, true)) != null) {
				SpriteAdjust(allObj);
				allObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(allObj, "TableTitleText_set/Label_TableTitleText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_CONDITION);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(allObj, "TableTitleText_set/Label_TableTitleText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_REWARD);
						label.NoLocalize();
					}
				}
			}
			
			
			GameObject achievedPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon");
			int clearNpbTeamNum = m_getExciteMatchEventInfoResponse.clearNpbTeamNum;
			// Attention entries are those with isAttention above zero. They are ordered by
			// isAttention, then by achievedCount, and drawn one per row. They appear again in the
			// full list below.
			foreach ( var achievedData in achievedTable.Where(ai => ai.isAttention > 0).OrderBy(ai => ai.isAttention).ThenBy(ai => ai.achievedCount) ) {
				AddAchieved(achievedData);
			}
			m_informationUtil.AddBlank();
			
			GameObject allListPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon_rewardlisttitle");
			GameObject allListObj;
			if ((allListObj = m_scrollViewController.AddItemWithUIDragScrollView(allListPrefab, true)) != null) {
				SpriteAdjust(allListObj);
				allListObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(allListObj, "TableTitleText_set/Label_TableTitleText")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_REWARD_LIST);
						label.NoLocalize();
					}
				}
			}
			
			GameObject listTitlePrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon_title");
			GameObject listTitleObj;
			if ((listTitleObj = m_scrollViewController.AddItemWithUIDragScrollView(listTitlePrefab, true)) != null) {
				SpriteAdjust(listTitleObj);
				listTitleObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(listTitleObj, "TableTitleText_set/Label_TableTitleText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_CONDITION);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(listTitleObj, "TableTitleText_set/Label_TableTitleText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_TITLE_REWARD);
						label.NoLocalize();
					}
				}
			}
			
			GameObject listPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon");
			// achievedInfoFront is the first entry of the current run. achievedSameList holds
			// every entry in the run. detailNum counts the run, and detailInterval is the
			// achievedCount step between its first two entries, or -1 before that step is known.
			AchievedRewardInfo achievedInfoFront = null;
			var achievedSameList = new List<AchievedRewardInfo>();
			
			int detailNum = 1;
			int detailInterval = -1;
			// Example with achievedCount 5, 10, 12 and the same reward: 10 sets the step to 5 and
			// joins the run. 12 differs from 10 by 2, not 5, so the run of two is flushed as two
			// single rows, and 12 starts a new run.
			foreach ( var achievedData in achievedTable.OrderBy(ai => ai.achievedCount) ) {
				if (achievedInfoFront == null) {
					achievedSameList.Add(achievedData);
					achievedInfoFront = achievedData;
				} else {
					if (achievedInfoFront != null && detailInterval < 0) {
						// The step is fixed by the first entry that follows the run's front. Each
						// later member must keep exactly this gap from the previous member.
						detailInterval = achievedData.achievedCount - achievedInfoFront.achievedCount;
					}
					
					var frontReward = achievedInfoFront.rewardItem;
					var backReward = achievedData.rewardItem;
					// An entry extends the run only when its reward type and num equal the front's
					// and its gap from the previous member equals the step.
					if (frontReward.type == backReward.type && frontReward.num == backReward.num && detailInterval == achievedData.achievedCount - achievedSameList.Last().achievedCount) {
						// For GACHA_TICKET, SKILL_SEED and BORDER rewards, the reward id must also
						// match. For any other type, the id is not compared.
						if (((backReward.type == (int)CommonDefine.PresentType.GACHA_TICKET || backReward.type == (int)CommonDefine.PresentType.SKILL_SEED || backReward.type == (int)CommonDefine.PresentType.BORDER) && frontReward.id == backReward.id ) || backReward.type !=  (int)CommonDefine.PresentType.GACHA_TICKET && backReward.type !=  (int)CommonDefine.PresentType.SKILL_SEED && backReward.type !=  (int)CommonDefine.PresentType.BORDER) {
							achievedSameList.Add(achievedData);
							detailNum++;
							continue;
						}
					}
					
					// When the run breaks, it is flushed: one entry gives a single row, two
					// entries give one row each, and three or more give one summary row from front
					// to last.
					if (detailNum <= 1) {
						AddAchieved(achievedInfoFront);
					} else if (detailNum < achievedSummaryNum) {
						foreach ( var achievedInfo in achievedSameList ) {
							AddAchieved(achievedInfo);
						}
					} else {
						AddAchievedSummary(achievedInfoFront, achievedSameList.Last(), detailInterval);
					}
					
					// The entry that broke the run becomes the front of a new run, and the
					// counters return to their starting values.
					achievedSameList.Clear();
					achievedSameList.Add(achievedData);
					achievedInfoFront = achievedData;
					detailNum = 1;
					detailInterval = -1;
				}
			}
			// The last run is never flushed inside the loop, so it is flushed here with the same
			// rules. An empty table leaves achievedInfoFront null and adds no rows.
			if (achievedInfoFront != null) {
				if (detailNum <= 1) {
					AddAchieved(achievedInfoFront);
				} else if (detailNum < achievedSummaryNum) {
					foreach ( var achievedInfo in achievedSameList ) {
						AddAchieved(achievedInfo);
					}
				} else {
					if (achievedSameList.Count > 0) {
						AddAchievedSummary(achievedInfoFront, achievedSameList.Last(), detailInterval);
					}
				}
			}
			
			m_informationUtil.AddBlank();
		}
		
		/// <summary>
		/// Adds one achievement row: the condition text, the reward name, an icon chosen by reward
		/// type, and cleared backgrounds when the count has been reached.
		/// </summary>
		private void AddAchieved(AchievedRewardInfo achievedInfo) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject achievedPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon");
			int clearNpbTeamNum = m_getExciteMatchEventInfoResponse.clearNpbTeamNum;
			GameObject achievedObj;
			if ((achievedObj = m_scrollViewController.AddItemWithUIDragScrollView(achievedPrefab, true)) != null) {
				SpriteAdjust(achievedObj);
				achievedObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(achievedObj, "TableText_set/Label_TableText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, achievedInfo.achievedCondition} };
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, wildcard);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(achievedObj, "TableText_set/Label_TableText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						string wildcard_string = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)achievedInfo.rewardItem.type, achievedInfo.rewardItem.id, achievedInfo.rewardItem.num);
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_REWARD, wildcard_string} };
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_NAME, wildcard);
						label.NoLocalize();
					}
				}
				// GACHA_TICKET and SKILL_SEED rewards show the Icon_Item_Player sprite with an
				// achieved-item icon name. Every other type shows Icon_Item with the reward icon
				// name for ScenePattern.ItemInventory.
				switch ((CommonDefine.PresentType)achievedInfo.rewardItem.type) {
				case CommonDefine.PresentType.GACHA_TICKET:
				case CommonDefine.PresentType.SKILL_SEED:
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item")) != null) {
						obj.SetActive(false);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item_Player")) != null) {
						obj.SetActive(true);
						UISprite sprite = obj.GetComponent<UISprite>();
						if (sprite != null) {
							ItemImageUtility.SetSprite(sprite, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)achievedInfo.rewardItem.type, achievedInfo.rewardItem.id));
						}
					}
					break;
					
				default:
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item")) != null) {
						obj.SetActive(true);
						UISprite sprite = obj.GetComponent<UISprite>();
						if (sprite != null) {
							ItemImageUtility.SetSprite(sprite, ApplicationModel.GetRewardIconSpriteName(ScenePattern.ItemInventory, (CommonDefine.PresentType)achievedInfo.rewardItem.type, achievedInfo.rewardItem.id));
						}
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item_Player")) != null) {
						obj.SetActive(false);
					}
					break;
				}
				// The row counts as cleared when clearNpbTeamNum is at least its achievedCount.
				// For example, 7 against 5 swaps in the clear icon and clear backgrounds. 4
				// against 5 leaves the normal backgrounds.
				if (clearNpbTeamNum >= achievedInfo.achievedCount) {
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/Icon_Clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_1_clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_2_clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_1")) != null) {
						obj.SetActive(false);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_2")) != null) {
						obj.SetActive(false);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds one row that stands for a whole run of matching rewards. It uses the front entry
		/// for the reward and icon, and the back entry for the end of the condition range.
		/// </summary>
		private void AddAchievedSummary(AchievedRewardInfo achievedInfoFront, AchievedRewardInfo achievedInfoBack, int interval) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			GameObject achievedPrefab = sceneManager.GetPrefabObject("listitem_table_reward_marathon");
			int clearNpbTeamNum = m_getExciteMatchEventInfoResponse.clearNpbTeamNum;
			GameObject achievedObj;
			if ((achievedObj = m_scrollViewController.AddItemWithUIDragScrollView(achievedPrefab, true)) != null) {
				SpriteAdjust(achievedObj);
				achievedObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(achievedObj, "TableText_set/Label_TableText_1")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						Dictionary<TextWildCard, string> wildcastFront = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, achievedInfoFront.achievedCondition} };
						Dictionary<TextWildCard, string> wildcastBack = new Dictionary<TextWildCard, string> { {TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, achievedInfoBack.achievedCondition} };
						// The two condition texts are joined with "～". For example, fronts and
						// backs with conditions for 3 and 15 give one range text.
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, wildcastFront) + "～" + GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_CONDITION, wildcastBack);
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(achievedObj, "TableText_set/Label_TableText_2")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						string wildcard_string = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)achievedInfoFront.rewardItem.type, achievedInfoFront.rewardItem.id, achievedInfoFront.rewardItem.num);
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> {
							{TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_REWARD, wildcard_string},
							{TextWildCard.EVENT_FIGHTING_WEB_ACHIEVED_REWARD_INTERVAL, interval.ToString()}
						};
						// The reward name text is followed by the every-interval text. Both use
						// the same dictionary, which supplies the reward name and the interval.
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_NAME, wildcard) + GetText(TextId.EVENT_FIGHTING_WEB_ACHIEVED_REWARD_TEAM_NUMBER_EVERY, wildcard);
						label.NoLocalize();
					}
				}
				switch ((CommonDefine.PresentType)achievedInfoFront.rewardItem.type) {
				case CommonDefine.PresentType.GACHA_TICKET:
				case CommonDefine.PresentType.SKILL_SEED:
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item")) != null) {
						obj.SetActive(false);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item_Player")) != null) {
						obj.SetActive(true);
						UISprite sprite = obj.GetComponent<UISprite>();
						if (sprite != null) {
							ItemImageUtility.SetSprite(sprite, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)achievedInfoFront.rewardItem.type, achievedInfoFront.rewardItem.id));
						}
					}
					break;
					
				default:
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item")) != null) {
						obj.SetActive(true);
						UISprite sprite = obj.GetComponent<UISprite>();
						if (sprite != null) {
							ItemImageUtility.SetSprite(sprite, ApplicationModel.GetRewardIconSpriteName(ScenePattern.ItemInventory, (CommonDefine.PresentType)achievedInfoFront.rewardItem.type, achievedInfoFront.rewardItem.id));
						}
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "Icon_Item_Player")) != null) {
						obj.SetActive(false);
					}
					break;
				}
				// Clearance is tested against the last entry's achievedCount. The summary row is
				// shown as cleared only once the whole run has been reached.
				if (clearNpbTeamNum >= achievedInfoBack.achievedCount) {
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/Icon_Clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_1_clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_2_clear")) != null) {
						obj.SetActive(true);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_1")) != null) {
						obj.SetActive(false);
					}
					if ((obj = UnityExtention.FindChildPath(achievedObj, "TableBg_set/TableBg_2")) != null) {
						obj.SetActive(false);
					}
				}
			}
		}
		
		private void OnClickHowtoButton() {
			WebViewHelper.Open(UnifiedUrl.Id.EXCITE_MATCH_EVENT_HOW_TO, null);
		}
		
		/// <summary>
		/// Adds a row with a title and a start-to-end period. The caller must trim the dates
		/// itself, as SetupMiddleRanking does.
		/// </summary>
		private void AddRankingAt(string title, string startAt, string endAt) {
			InfoEventGekitoJapanSceneManager sceneManager = (InfoEventGekitoJapanSceneManager)ParentScene;
			
			
			GameObject titlePrefab = sceneManager.GetPrefabObject("listitem_EventLimit");
			GameObject titleObj;
			if ((titleObj = m_scrollViewController.AddItemWithUIDragScrollView(titlePrefab, true)) != null) {
				titleObj.SetActive(true);
				GameObject obj;
				if ((obj = UnityExtention.FindChildPath(titleObj, "Label_Text_Title")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						label.text = title;
						label.NoLocalize();
					}
				}
				if ((obj = UnityExtention.FindChildPath(titleObj, "Label_Text_Time")) != null) {
					UILabel label = obj.GetComponent<UILabel>();
					if (label != null) {
						Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string> {
							{TextWildCard.EVENT_FIGHTING_WEB_START_DATE, startAt},
							{TextWildCard.EVENT_FIGHTING_WEB_END_DATE, endAt}
						};
						label.text = GetText(TextId.EVENT_FIGHTING_WEB_PERIOD, wildcard);
						label.NoLocalize();
					}
				}
			}
		}
		
		/// <summary>
		/// Turns on the row's own UISprite and empties its sprite name. Rows without a UISprite on
		/// their root are left as they are.
		/// </summary>
		private void SpriteAdjust(GameObject item) {
			UISprite sprite = item.GetComponent<UISprite>();
			if (sprite == null) {
				return;
			}
			sprite.enabled = true;
			sprite.spriteName = string.Empty;
		}
		
		/// <summary>
		/// onChange fires when the toggle turns on and when it turns off. Only the toggle that
		/// turned on rebuilds the list. The tap sound is skipped for the first page built after
		/// Open.
		/// </summary>
		private void OnChangeOverview() {
			if (m_overviewToggle.value) {
				if (!m_isFirst) { SeHandler.Instance.Play(SoundEffect.COMMON_TAP); }
				SetupOverview();
				m_isFirst = false;
			}
		}
		
		/// <summary>
		/// Works the same way as OnChangeOverview, for the interim-ranking page.
		/// </summary>
		private void OnChangeMiddleRanking() {
			if (m_middleRankingToggle.value) {
				if (!m_isFirst) { SeHandler.Instance.Play(SoundEffect.COMMON_TAP); }
				SetupMiddleRanking();
				m_isFirst = false;
			}
		}
		
		/// <summary>
		/// Works the same way as OnChangeOverview, for the final-ranking page.
		/// </summary>
		private void OnChangeLastRanking() {
			if (m_lastRankingToggle.value) {
				if (!m_isFirst) { SeHandler.Instance.Play(SoundEffect.COMMON_TAP); }
				SetupLastRanking();
				m_isFirst = false;
			}
		}
		
		/// <summary>
		/// Works the same way as OnChangeOverview, for the achievement page.
		/// </summary>
		private void OnChangeAchieved() {
			if (m_achievedToggle.value) {
				if (!m_isFirst) { SeHandler.Instance.Play(SoundEffect.COMMON_TAP); }
				SetupAchieved();
				m_isFirst = false;
			}
		}
		
		/// <summary>
		/// The close button only closes the window. The cached response and rows stay until the
		/// next Open replaces them.
		/// </summary>
		private void OnClickClose(object sender, object args) {
			base.Close();
		}
	}
}
