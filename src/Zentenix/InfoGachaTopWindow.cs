/*
 * Shows the detail screen for one gacha from a GetGachaDetails response, with three top tabs: a
 * pickup list, a summary of costs, bonuses and rate categories, and a per-entry probability table.
 * Open stores the response, flattens its pickup detail lists and builds a deduplicated pickup
 * probability list, then Setup fills the title and groups summaries by step. Each top-tab builder
 * clears the shared scroll list and redraws it, but only after OnOpen has set m_isOpened. Inside
 * the probability tab, the category and twelve-team toggles trim the list back to a fixed number
 * of leading rows and append new tables, coordinated through m_selectProbabilityTab and
 * isIgnore12TeamTabClick.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// ガチャ情報　トップウインドウ処理
	/// </summary>
	public class InfoGachaTopWindow : AppUIWindow
	{
		/// <summary>
		/// 確率オブジェクトのオフセット
		/// </summary>
		private const int ProbabilityItemOffset = 2;
        /// <summary>
        /// 確率オブジェクトのオフセット
        /// </summary>
        private const int ProbabilityItemOffset_PlayerTab = 3;
		/// <summary>
		/// トグルグループ
		/// </summary>
		private const int Probability12TeamToggleGroup = 5; // ガチャ詳細用に適当な数字を入れておく

		/// <summary>
		/// サマリー情報
		/// </summary>
		private Dictionary<int, List<ProtocolService.Param.GachaSummaryInfo>> m_dicGachaSummaryInfo;

		#region UI変数
		/// <summary>
		/// Title and term labels are filled by Setup from the response; the three tab toggles below
		/// are wired to their builders in InitializeUI.
		/// </summary>
		private AppUILabel m_titleLabel;
		private AppUILabel m_termLabel;
		private AppUIToggle m_pickupToggle;
		private AppUIToggle m_summaryToggle;
		private AppUIToggle m_gachalistToggle;
		/// <summary>
		/// Category toggles are created again each time SetupProbability rebuilds the category row,
		/// and AddProbabilityTab overwrites these fields with the new ones.
		/// </summary>
		private AppUIToggle m_probabilityPickupToggle;
		private AppUIToggle m_probabilityLegendToggle;
		private AppUIToggle m_probabilityPlayerToggle;
		private AppUIToggle m_probabilityManagerToggle;
		private AppUIToggle m_probabilityItemToggle;
		/// <summary>
		/// Twelve team logo toggles created by AddProbability12TeamTab in GetNPBSortingOrder order,
		/// so an index into this list is also an index into that sort order; SetupProbability drops
		/// it, and updateProbability12TeamToggleList does nothing while it is null.
		/// </summary>
		private List<AppUIToggle> m_probability12TeamToggleList;
		private AppUIButton m_closeButton;
		/// <summary>
		/// The one scroll list every tab writes into; top-tab builders call RemoveAll first, while
		/// the probability category handlers remove only trailing items, so the position of the
		/// leading rows matters.
		/// </summary>
		private AppUIScrollViewController m_scrollViewController;
		#endregion

		/// <summary>
		/// Set by Open from its argument and read by every builder; the List.Sort calls in
		/// SetupSummary reorder this response's own lists in place.
		/// </summary>
		private ProtocolService.GetGachaDetails.Response m_getGachaDetailsResponse;

		/// <summary>
		/// Per-kind pickup records keyed by id, filled by SetupPickupInfo while both pickup detail
		/// lists are flattened; an id seen at several steps or in both lists keeps one record whose
		/// step flags are ORed together.
		/// </summary>
		private List<InformationDialogUtility.PickupInfo> m_pickupPlayerList;
		private List<InformationDialogUtility.PickupInfo> m_pickupManagerList;
		private List<InformationDialogUtility.PickupInfo> m_pickupItemList;

		/// <summary>
		/// Flattened copies, with step 0, of pickupDetailInfo and pickupSelectDetailInfo
		/// respectively; SetupPickup draws the select version first.
		/// </summary>
		private ProtocolService.Param.GachaItemDetailInfo m_selectableAndPickupDetailInfo;
		private ProtocolService.Param.GachaItemDetailInfo m_selectableToPickupDetailInfo;

		/// <summary>
		/// Probability rows for entries found in pickupDetailInfo only, at most one per player card
		/// id, manager planLineId, or item id and count pair; built in Open and shown by
		/// SetupPickup and the pickup category.
		/// </summary>
		public List<ProtocolService.Param.GachaProbabilityInfo> m_pickupProbabilityInfoList;

		/// <summary>
		/// Category last chosen in the probability tab; updateProbability12TeamToggleList only
		/// marks teams available when it is Player, and OnChange12Team ignores every change
		/// otherwise.
		/// </summary>
		private ProbabilityTab m_selectProbabilityTab;
        /// <summary>
        /// Raised while updateProbability12TeamToggleList sets toggle states in code, so
        /// OnChange12Team returns at once for any change event those calls produce instead of
        /// rebuilding the table.
        /// </summary>
        private bool isIgnore12TeamTabClick = false;

		/// <summary>
		/// False from Open until OnOpen; SetupPickup, SetupSummary and SetupProbability return
		/// without touching the list while it is false.
		/// </summary>
		private bool m_isOpened;

		/// <summary>
		/// Created anew on each Open with the shared scroll controller and row prefabs; it appends
		/// blanks, text and player, manager and item panels to the same list this class fills.
		/// </summary>
		private InformationDialogUtility m_informationUtil;

		/// <summary>
		/// Categories of the probability tab; Pickup, Legend and Player all map to player rows in
		/// AddProbability and differ only in which list and which filter are used.
		/// </summary>
		private enum ProbabilityTab
		{
			Pickup = 0,
			Legend,
			Player,
			Manager,
			Item
		}

	    /// <summary>
	    /// Cache of player details by card id for the card-detail button, so a second tap on the
	    /// same card opens it without another request.
	    /// </summary>
	    private Dictionary<int, ProtocolService.Param.PlayerInfo> m_dicPlayerInfoMin;
	    private Dictionary<int, ProtocolService.Param.PlayerInfo> m_dicPlayerInfoMax;

		private enum SummaryObjectType
		{
			StepTitle = 0,
			Title,
			Parameter
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InfoGachaTopWindow( AppUIControl parent, GameObject go )
			: base( parent, go, AppUIWindow.Type.None, true )
		{
		    // All widget bindings are made here; the data arrives later through Open.
		    InitializeUI();
		}

		#region Dispose処理

		/// <summary>
		/// 開放.
		/// </summary>
		public override void Dispose()
		{	// 次回初期化時に処理が重ならないように、全てのオブジェクトのDispose化を行う
			// 基本継承元での処理なので、ここでは個別Disposeは行わないこと
			base.Dispose();
		}

		#endregion

	    private float PLAYER_PANEL_COLLIDER_SIZE_BUFFER = 6f;
        /// <summary>
        /// UI初期化
        /// </summary>
        public void InitializeUI()
		{
            // Labels and tab toggles are looked up by path under the window; a tab whose toggle is
            // not found stays unwired rather than failing.
            m_titleLabel = GetLabel("Panel_InfoGacha/SceneBG/Label_Title");
            m_termLabel = GetLabel("Panel_InfoGacha/SaleLimit/Label_Text_Time");

			// タブ
			m_pickupToggle = CreateAppUIToggle( "Panel_InfoGacha/Tab_set/Tab_Pickup" );
			if (m_pickupToggle != null)
			{
				m_pickupToggle.onChange += OnChangePickup;
			}
			m_summaryToggle = CreateAppUIToggle( "Panel_InfoGacha/Tab_set/Tab_Detail" );
			if (m_summaryToggle != null )
			{
				m_summaryToggle.onChange += OnChangeSummary;
			}
			m_gachalistToggle = CreateAppUIToggle( "Panel_InfoGacha/Tab_set/Tab_Gachalist" );
			if (m_gachalistToggle != null )
			{
				// Selecting this tab calls SetupProbability.
				m_gachalistToggle.onChange += OnChangekGachaList;
			}
            
            // 閉じるボタン
            m_closeButton = GetButton("Panel_InfoGacha/Button_Close");
            if (m_closeButton != null)
            {
                m_closeButton.onClick += OnClickClose;
            }

			// The scroll view and bar are found by name under PanelRoot and passed to one
			// controller reused for every tab.
			GameObject root = UnityExtention.FindChildPath(PanelRoot, "Scroll View");
			GameObject scrollBar = UnityExtention.FindChildPath(PanelRoot, "Scroll Bar");
			// スクロールビュー
			m_scrollViewController = CreateAppUIScrollViewController( root, scrollBar );
			m_scrollViewController.DontWheelMoveIfDragFit = true;

            // Both player-info caches live as long as the window and are not reset by Open; the
            // onOpen subscription just after is what later sets m_isOpened and draws the first
            // tab.
            m_dicPlayerInfoMin = new Dictionary<int, ProtocolService.Param.PlayerInfo>();
		    m_dicPlayerInfoMax = new Dictionary<int, ProtocolService.Param.PlayerInfo>();

			// イベント
			onOpen += OnOpen;
		}

		/// <summary>
		/// 毎フレーム呼ばれる更新処理.
		/// </summary>
		/// <param name="elapsedTime">Elapsed time.</param>
		public override void Update( float elapsedTime)
		{
			base.Update( elapsedTime );
		}
		
		/// <summary>
		/// Expects args to be a GetGachaDetails.Response, and the parent scene to be an
		/// InfoGachaSceneManager; a non-null argument of another type makes the cast throw. All
		/// pickup data is prepared before Setup calls base.Open, so it is ready when OnOpen draws
		/// the pickup tab.
		/// </summary>
		public override void Open(object args)
		{
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			// The explanatory label, blank and small-title prefabs are handed only to
			// InformationDialogUtility; the panel prefabs and mini card prefab go to it as well.
			GameObject labelObject = infoGachaSceneManager.GetPrefabObject("label_listitem_explanatorytext");
			GameObject blankObject = infoGachaSceneManager.GetPrefabObject("listitem_blank_24");
			GameObject titleObject = infoGachaSceneManager.GetPrefabObject("listitem_title_small");
			GameObject playerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_player");
			GameObject managerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_manager");
			GameObject itemPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_omake");
			// A new utility per Open binds the current prefabs; it renders the pickup and bonus
			// panels and the blank and text rows.
			m_informationUtil = new InformationDialogUtility(
				m_scrollViewController,
				blankObject,
				labelObject,
				titleObject,
				playerPanelObject,
				managerPanelObject,
				itemPanelObject,
				infoGachaSceneManager.m_miniCardPrefab);
			
			// 開かれているかどうか.
			m_isOpened = false;
			// 表示用のデータ.
			m_getGachaDetailsResponse = (ProtocolService.GetGachaDetails.Response)args;
            // Reset so a flag left over from an earlier opening cannot swallow team toggle events.
            isIgnore12TeamTabClick = false;
			
			// ピックアップ対象では何セットが出ても選択できるものとみなす
			// 更新用の情報を作成する.
			m_pickupPlayerList = new List<InformationDialogUtility.PickupInfo>();
			// The three pickup lists must exist before SetUpPickupDetailInfo, which appends to
			// them; both calls below write to the same three lists.
			m_pickupManagerList = new List<InformationDialogUtility.PickupInfo>();
			m_pickupItemList = new List<InformationDialogUtility.PickupInfo>();
			// Each call flattens every step of its list into one detail with step 0 and records
			// pickup flags; e.g. a player listed at steps 1 and 3 gets m_isSelectableStep1 and
			// m_isSelectableStep3 set on one record.
			SetUpPickupDetailInfo(m_getGachaDetailsResponse.pickupDetailInfo, out m_selectableAndPickupDetailInfo );
			SetUpPickupDetailInfo(m_getGachaDetailsResponse.pickupSelectDetailInfo, out m_selectableToPickupDetailInfo );
			
			// ピックアップ対象の確率情報リスト
			m_pickupProbabilityInfoList = new List<ProtocolService.Param.GachaProbabilityInfo>(); // ID重複排除用の配列
			// Only pickupDetailInfo feeds the pickup probability list; entries that appear only in
			// pickupSelectDetailInfo are not looked up here.
			foreach(var detailInfo in m_getGachaDetailsResponse.pickupDetailInfo)
			{
				foreach(var itemInfo in detailInfo.miniPlayerInfoList)
				{
					// Skip a card already added, so a player listed at several steps yields one
					// probability row.
					if(m_pickupProbabilityInfoList.Find (s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Player 
					                                      && s.itemId == itemInfo.minInfo.cardId) != null)
					{
						continue;
					}
					
					// The row is taken from the full probabilityInfoList by type and id; a pickup
					// player with no matching probability entry is left out.
					ProtocolService.Param.GachaProbabilityInfo probabilityInfo = m_getGachaDetailsResponse.probabilityInfoList.Find(s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Player
					                                                                                                                    && s.itemId == itemInfo.minInfo.cardId);
					if(probabilityInfo != null)
					{
						m_pickupProbabilityInfoList.Add(probabilityInfo);
					}
				}
				foreach(var itemInfo in detailInfo.managerCardInfoList)
				{
					// Managers match on minInfo.planLineId, which is compared against itemId of
					// manager probability entries.
					if(m_pickupProbabilityInfoList.Find (s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Manager 
					                                      && s.itemId== itemInfo.minInfo.planLineId) != null)
					{
						continue;
					}
					
					ProtocolService.Param.GachaProbabilityInfo probabilityInfo = m_getGachaDetailsResponse.probabilityInfoList.Find(s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Manager
					                                                                                                                    && s.itemId== itemInfo.minInfo.planLineId);
					if(probabilityInfo != null)
					{
						m_pickupProbabilityInfoList.Add(probabilityInfo);
					}
				}
				foreach(var itemInfo in detailInfo.itemInfoList)
				{
					// Items also match on count, so one item id offered in two quantities gives
					// two rows; e.g. id 5 with counts 1 and 10 adds both if each has a probability
					// entry.
					if(m_pickupProbabilityInfoList.Find (s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Item 
					                                      && s.itemId == itemInfo.itemInfo.id
					                                      && s.itemCount == itemInfo.itemInfo.num) != null)
					{
						continue;
					}
					
					ProtocolService.Param.GachaProbabilityInfo probabilityInfo = m_getGachaDetailsResponse.probabilityInfoList.Find(s => s.itemType == (int)Zentenix.Define.CommonDefine.PresentType.Item
					                                                                                                                    && s.itemId == itemInfo.itemInfo.id
					                                                                                                                    && s.itemCount == itemInfo.itemInfo.num);
					if(probabilityInfo != null)
					{
						m_pickupProbabilityInfoList.Add(probabilityInfo);
					}
				}
			}
			
			// Setup fills the title and summary groups and opens the window; the list itself is
			// drawn later by OnOpen.
			Setup();
		}

		/// <summary>
		/// ピックアップ対象の情報リストを作成
		/// </summary>
		/// <param name="responceDetails">GetGachaDetailsのレスポンスから取得した確定景品詳細情報</param>
		/// <param name="pickupDetail">変換先の確定景品詳細情報</param>
		void SetUpPickupDetailInfo(List<ProtocolService.Param.GachaItemDetailInfo> responceDetails, out ProtocolService.Param.GachaItemDetailInfo pickupDetail)
		{
			// The out detail is always a new object with empty lists, so an empty responceDetails
			// still yields non-null lists that SetupPickup can test with IsNullOrEmpty.
			pickupDetail = new ProtocolService.Param.GachaItemDetailInfo();
			pickupDetail.step = 0;
			pickupDetail.miniPlayerInfoList = new List<ProtocolService.Param.GachaMiniPlayerInfo>();
			pickupDetail.managerCardInfoList = new List<ProtocolService.Param.GachaManagerCardInfo>();
			pickupDetail.itemInfoList = new List<ProtocolService.Param.GachaRewardInfo>();
			
			//変換処理
			foreach(ProtocolService.Param.GachaItemDetailInfo detailInfo in responceDetails)
			{
				//全てピックアップリストに表示したいのでIDだけリストアップしておく
				foreach(ProtocolService.Param.GachaMiniPlayerInfo itemInfo in detailInfo.miniPlayerInfoList)
				{
					// isSelectable is 1 for selectable entries; SetupPickupInfo keeps the value
					// from the first occurrence of each id.
					SetupPickupInfo(m_pickupPlayerList, itemInfo.minInfo.cardId, detailInfo.step, itemInfo.isSelectable == 1);
				}
				foreach(ProtocolService.Param.GachaManagerCardInfo itemInfo in detailInfo.managerCardInfoList)
				{
					SetupPickupInfo(m_pickupManagerList, itemInfo.minInfo.planLineId, detailInfo.step, itemInfo.isSelectable == 1);
				}
				foreach(ProtocolService.Param.GachaRewardInfo itemInfo in detailInfo.itemInfoList)
				{
					SetupPickupInfo(m_pickupItemList, itemInfo.itemInfo.id, detailInfo.step, itemInfo.isSelectable == 1);
				}
				
				//そのうえで全景品リストを作成
				pickupDetail.miniPlayerInfoList.AddRange(detailInfo.miniPlayerInfoList);
				pickupDetail.managerCardInfoList.AddRange(detailInfo.managerCardInfoList);
				pickupDetail.itemInfoList.AddRange(detailInfo.itemInfoList);
			}
		}

		/// <summary>
		/// Runs on the onOpen event; it is the only place m_isOpened becomes true, and it draws the
		/// pickup tab whichever toggle is on.
		/// </summary>
		public void OnOpen(object sender, object args )
		{
			m_isOpened = true;
			SetupPickup();
		}
		
		/// <summary>
		/// Steps outside 1 to 3, such as the flattened step 0, set no step flag; the record is
		/// found by id only, so players, managers and items each need their own list.
		/// </summary>
		private void SetupPickupInfo(List<InformationDialogUtility.PickupInfo> pickupList, int id, int step, bool isSelectable)
		{
			InformationDialogUtility.PickupInfo info = pickupList.Find(s => s.m_id == id);
			
			//リストになければ追加
			if(info == null)
			{
				info = new InformationDialogUtility.PickupInfo();
				// m_isSelectable is written only when the record is created; later occurrences
				// update the step flags but not this value.
				info.m_isSelectable = isSelectable;
				info.m_id = id;
				// On a fresh record |= is plain assignment; it mirrors the update branch below.
				info.m_isSelectableStep1 |= step == 1;
				info.m_isSelectableStep2 |= step == 2;
				info.m_isSelectableStep3 |= step == 3;
				
				pickupList.Add(info);
				return;
			}
			
			//あれば更新
			info.m_isSelectableStep1 |= step == 1;
			info.m_isSelectableStep2 |= step == 2;
			info.m_isSelectableStep3 |= step == 3;
		}
		
		/// <summary>
		/// ガチャ情報詳細用UIオブジェクトに情報をセットする
		/// </summary>
		private void Setup()
        {
            // The term text fills the Time wildcard of the limit template with the term string as
            // the response gives it.
            m_titleLabel.Text = m_getGachaDetailsResponse.gachaName;
            TextUtility.Replacement replacement = new TextUtility.Replacement();
            replacement.Add(TextWildCard.Time, m_getGachaDetailsResponse.term);
            m_termLabel.Text = GetText(TextId.SHOP_GACHA_WEB_LIMIT_DETAIL, replacement);
			
			// Summaries are grouped by step in response order; e.g. steps 1, 1, 2 give {1: [a, b],
			// 2: [c]}, and SetupSummary shows at most the first two of each group.
			m_dicGachaSummaryInfo = new Dictionary<int, List<ProtocolService.Param.GachaSummaryInfo>>();
			foreach(ProtocolService.Param.GachaSummaryInfo summary in m_getGachaDetailsResponse.gachaSummarys)
			{
				if(m_dicGachaSummaryInfo.ContainsKey(summary.step) == true)
				{
					m_dicGachaSummaryInfo[summary.step].Add(summary);
				}
				else
				{
					m_dicGachaSummaryInfo.Add(summary.step, new List<ProtocolService.Param.GachaSummaryInfo>());
					m_dicGachaSummaryInfo[summary.step].Add(summary);
				}
			}
		
			// base.Open is called with no argument; the response stays in fields.
			base.Open();
		}

		/// <summary>
		/// ピックアップをセットする
		/// </summary>
		private void SetupPickup()
		{
			// Returns until OnOpen has run, so a toggle change during Open draws nothing.
			if(!m_isOpened)
			{
				return;
			}

			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject playerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_player");
			GameObject managerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_manager");
			GameObject itemPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_omake");

			//一度リストをクリア
			m_scrollViewController.RemoveAll();

			// These flags carry across the two sections: AddDetailPlayer and AddDetailManager are
			// told whether the earlier section already showed players or managers.
			bool isDisplayedExistedPlayer = false;
			bool isDisplayedExistedManager = false;

			//選択式確定を先に出す
			var detail = m_selectableToPickupDetailInfo;
			// The select section appears only when at least one of its three lists is non-empty;
			// it gets a title, the panels, a blank and the acquisition explanation, plus a second
			// line when any player has event power.
			if(!PrimitiveExtension.IsNullOrEmpty(detail.miniPlayerInfoList) ||
			   !PrimitiveExtension.IsNullOrEmpty(detail.managerCardInfoList) ||
			   !PrimitiveExtension.IsNullOrEmpty(detail.itemInfoList))
			{
				AddTitle(GetText(TextId.SHOP_GACHA_WEB_TITLE_SELECT), false, false, false);		
				m_informationUtil.AddDetailPlayer(detail.miniPlayerInfoList, 0, m_pickupPlayerList, true, isDisplayedExistedPlayer);
				m_informationUtil.AddDetailManager(detail.managerCardInfoList, 0, m_pickupManagerList, true, isDisplayedExistedManager);
				m_informationUtil.AddDetailItem(detail.itemInfoList, m_pickupItemList, ScenePattern.ItemInventory);
				m_informationUtil.AddBlank();
				m_informationUtil.AddText(GetText(TextId.SHOP_GACHA_WEB_NOMINATE_ACQUISITION_EXPLAIN), false);
				// A player counts here when either parameterEventPower or pointEventPower is
				// positive.
				if(detail.miniPlayerInfoList.Find(s=>s.minInfo.parameterEventPower > 0 || s.minInfo.pointEventPower > 0) != null)
				{
					m_informationUtil.AddText(GetText(TextId.SHOP_GACHA_WEB_SPECIAL_EFFECT_EXPLAIN), false);
				}
				// Set after drawing, so the next section sees whether this one showed players or
				// managers.
				isDisplayedExistedPlayer = !PrimitiveExtension.IsNullOrEmpty(detail.miniPlayerInfoList);
				isDisplayedExistedManager = !PrimitiveExtension.IsNullOrEmpty(detail.managerCardInfoList);
			}
			
			//続けて選択時確定を出す
			detail = m_selectableAndPickupDetailInfo;
			// The second section uses the same test but draws its explanations only when they
			// apply, and is the only section that adds probability tables.
			if(!PrimitiveExtension.IsNullOrEmpty(detail.miniPlayerInfoList) ||
			   !PrimitiveExtension.IsNullOrEmpty(detail.managerCardInfoList) ||
			   !PrimitiveExtension.IsNullOrEmpty(detail.itemInfoList))
			{
				AddTitle(GetText(TextId.SHOP_GACHA_WEB_TAB1_HEAD1), false, false, false);
				m_informationUtil.AddDetailPlayer(detail.miniPlayerInfoList, 0, m_pickupPlayerList, true, isDisplayedExistedPlayer);
				m_informationUtil.AddDetailManager(detail.managerCardInfoList, 0, m_pickupManagerList, true, isDisplayedExistedManager);
				m_informationUtil.AddDetailItem(detail.itemInfoList, m_pickupItemList, ScenePattern.ItemInventory);
				// displayedSelectExplain puts one blank row before the first explanation line
				// only; when both lines apply they share that blank.
				bool displayedSelectExplain = false;
				// Unlike the select section, the acquisition explanation appears here only when
				// some player, manager or item is marked selectable.
				if(detail.miniPlayerInfoList.Any(p => p.isSelectable == 1) || detail.managerCardInfoList.Any(p => p.isSelectable == 1) || detail.itemInfoList.Any(p => p.isSelectable == 1)) {
					if (!displayedSelectExplain)
					{
						displayedSelectExplain = true;
						m_informationUtil.AddBlank();
					}
					m_informationUtil.AddText(GetText(TextId.SHOP_GACHA_WEB_NOMINATE_ACQUISITION_EXPLAIN), false);
				}
				if(detail.miniPlayerInfoList.Find(s => s.minInfo.parameterEventPower > 0 || s.minInfo.pointEventPower > 0) != null)
				{
					if (!displayedSelectExplain)
					{
						displayedSelectExplain = true;
						m_informationUtil.AddBlank();
					}
					m_informationUtil.AddText(GetText(TextId.SHOP_GACHA_WEB_SPECIAL_EFFECT_EXPLAIN), false);
				}
				isDisplayedExistedPlayer = !PrimitiveExtension.IsNullOrEmpty(detail.miniPlayerInfoList);
				isDisplayedExistedManager = !PrimitiveExtension.IsNullOrEmpty(detail.managerCardInfoList);

				// 確率
				AddTitle(GetText(TextId.SHOP_GACHA_WEB_TABLE_HEAD_PROBABILITY), false, false, false);
				// All three tables read the pickup subset; Pickup maps to player rows with no team
				// filter, so every pickup player with a spec is listed.
				AddProbability(ProbabilityTab.Pickup, m_pickupProbabilityInfoList);
				AddProbability(ProbabilityTab.Manager, m_pickupProbabilityInfoList);
				AddProbability(ProbabilityTab.Item, m_pickupProbabilityInfoList);
			}

			// The blank and caution text are appended whether or not either section was drawn.
			m_informationUtil.AddBlank();
			m_informationUtil.AddText(m_getGachaDetailsResponse.pickup_caution, true);
			
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// 詳細をセットする
		/// </summary>
		private void SetupSummary()
		{
			if(!m_isOpened)
			{
				return;
			}

			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject playerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_player");
			GameObject managerPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_manager");
			GameObject itemPanelObject = infoGachaSceneManager.GetPrefabObject("listitem_set_omake");

			//一度リストをクリア
			m_scrollViewController.RemoveAll();

			// The title fills the Name wildcard with the gacha name and shows the pickup, bonus
			// and step-up icons, each on only when its response flag is 1.
			TextUtility.Replacement replacement = new TextUtility.Replacement();
			replacement.Add(TextWildCard.Name, m_getGachaDetailsResponse.gachaName);
			string title = GetText(TextId.SHOP_GACHA_WEB_TAB2_HEAD1, replacement);
			AddTitle(title, m_getGachaDetailsResponse.isPickup == 1, m_getGachaDetailsResponse.isOmake == 1, m_getGachaDetailsResponse.isStepup == 1);
			
			m_informationUtil.AddText(m_getGachaDetailsResponse.informationText, true);
			
			AddTabTitle(GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_TITLE));
			
			// One block per step key: summary1 is the first summary for that step and summary2 the
			// second or null; a third summary in a group is not shown.
			foreach(List<ProtocolService.Param.GachaSummaryInfo> info in m_dicGachaSummaryInfo.Values)
			{
				ProtocolService.Param.GachaSummaryInfo summary1 = info[0];
				ProtocolService.Param.GachaSummaryInfo summary2 = null;
				if(info.Count >= 2)
				{
					summary2 = info[1];
				}
				
				// Step headings appear only for step-up gachas; otherwise the blocks follow one
				// another without a heading.
				if(m_getGachaDetailsResponse.isStepup == 1)
				{
					AddSummaryStep(summary1.step);
				}
				AddSummaryTitle(summary1, summary2);
				AddSummaryInfo(summary1, summary2);
			}
			
			m_informationUtil.AddBlank();

			// The bonus section draws every omake detail, passing null instead of a pickup list
			// and false for the already-shown flag.
			if(m_getGachaDetailsResponse.omakeDetailInfo.Count > 0)
			{
				AddTabTitle(GetText(TextId.SHOP_GACHA_WEB_BONUS_TITLE));
				foreach(ProtocolService.Param.GachaItemDetailInfo detailInfo in m_getGachaDetailsResponse.omakeDetailInfo)
				{
					if(m_getGachaDetailsResponse.isStepup == 1)
					{
						AddSummaryStep(detailInfo.step);
					}
					m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList, detailInfo.step, null, true, false);
					m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList, detailInfo.step, null, true, false);
					m_informationUtil.AddDetailItem(detailInfo.itemInfoList, null, ScenePattern.ItemInventory);
				}
			}

			m_informationUtil.AddBlank();

			AddTitle(GetText(TextId.SHOP_GACHA_WEB_TABLE_HEAD_PROBABILITY), false, false, false);
			
			// optionType 1 replaces the category table with a single fan-club rate row; the two
			// conditions are exclusive, so exactly one of the two appears.
			if(m_getGachaDetailsResponse.optionType == 1)
			{
				AddFanClubGachaProbability(m_getGachaDetailsResponse.optionValue);
				m_informationUtil.AddBlank();
			}
			
			if(m_getGachaDetailsResponse.optionType != 1)
			{
				AddSummaryProbabilityTitle();
				
				// Sort reorders the response lists in place, descending by spCardType and by cost
				// because the comparers compute b minus a; e.g. costs 3, 7, 5 become 7, 5, 3. A
				// later visit sorts again to the same order.
				ProtocolService.Param.GachaProbabilitySummaryInfo probabilitySummaryInfo = m_getGachaDetailsResponse.probabilitySummaryInfo;
				
				//スペシャル選手
				probabilitySummaryInfo.spPlayerProbabilityList.Sort((a,b) => b.spCardType - a.spCardType);
				foreach(ProtocolService.Param.GachaSpPlayerProbability info in probabilitySummaryInfo.spPlayerProbabilityList)
				{
					// Zero-rate rows are skipped in every category, so a category with no chance
					// adds no row.
					if(info.probability > 0.0d)
					{
						AddSummaryProbabilityInfo(MonoBehaviourSingleton<ApplicationModel>.Instance.GetSPCardTypeString((Define.Player.SPCardType)info.spCardType), info.probability);
					}
				}

				//LE選手
				if(probabilitySummaryInfo.legendPlayerProbability > 0.0d)
				{
					AddSummaryProbabilityInfo(GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_LEGEND_PLAYER), probabilitySummaryInfo.legendPlayerProbability);
				}
				
				//通常選手
				probabilitySummaryInfo.PlayerProbabilityList.Sort((a,b) => b.cost - a.cost);
				foreach(ProtocolService.Param.GachaPlayerProbability info in probabilitySummaryInfo.PlayerProbabilityList)
				{
					
					if(info.probability > 0.0d)
					{
						title = string.Empty;
						// Costs 1 to 10 have their own text; any other cost leaves the title empty
						// but still adds the row.
						switch(info.cost)
						{
						case 1:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST1);
							break;
						case 2:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST2);
							break;
						case 3:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST3);
							break;
						case 4:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST4);
							break;
						case 5:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST5);
							break;
						case 6:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST6);
							break;
						case 7:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST7);
							break;
						case 8:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST8);
							break;
						case 9:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST9);
							break;
						case 10:
							title = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_NORMAL_COST10);
							break;
						}

						AddSummaryProbabilityInfo(title, info.probability);
					}
				}
				
				//LE監督
				if(probabilitySummaryInfo.legendManagerProbability > 0.0d)
				{
					AddSummaryProbabilityInfo(GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_LEGEND_MANAGER), probabilitySummaryInfo.legendManagerProbability);
				}
				
				//監督
				if(probabilitySummaryInfo.managerProbability > 0.0d)
				{
					AddSummaryProbabilityInfo(GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_MANAGER), probabilitySummaryInfo.managerProbability);
				}
				
				//アイテム
				if(probabilitySummaryInfo.itemProbability > 0.0d)
				{
					AddSummaryProbabilityInfo(GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_ITEM), probabilitySummaryInfo.itemProbability);
				}
			}
			
			m_informationUtil.AddBlank();
			// The detail caution text closes the summary tab.
			m_informationUtil.AddText(m_getGachaDetailsResponse.detail_caution, true);
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// 確率をセットする
		/// </summary>
		private void SetupProbability()
		{
			if(!m_isOpened)
			{
				return;
			}

			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			
			// The team toggles belong to rows about to be removed, so the list is dropped;
			// updateProbability12TeamToggleList then does nothing until the Player category
			// rebuilds it.
			if(m_probability12TeamToggleList != null)
			{
				m_probability12TeamToggleList.Clear();	
				m_probability12TeamToggleList = null;
			}
			
			// 一度リストをクリア
			m_scrollViewController.RemoveAll();

			// This title and the category row added next are the two leading items that the
			// category handlers keep (ProbabilityItemOffset) when they rebuild the table below.
			AddTitle(GetText(TextId.SHOP_GACHA_WEB_TAB3_HEAD1), false, false, false);
			// No probability rows are added here; they are added by the OnChangeProbability
			// handlers that AddProbabilityTab subscribes.
			AddProbabilityTab();
			
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// タイトルを追加する
		/// </summary>
		/// <param name="str">タイトル</param>
		private void AddTitle(string str, bool isPickup, bool isOmake, bool isStepup)
		{
			// Each call adds one row from the listitem_title prefab; the change-view button is
			// hidden, and each child is set only if found, so a prefab missing a part still yields
			// a row.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject titleObject = infoGachaSceneManager.GetPrefabObject("listitem_title");
			GameObject itemObject = m_scrollViewController.AddItem(titleObject, true);
			if(itemObject != null)
			{
				itemObject.SetActive(true);
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Button_Changeview");
					if(ui != null)
					{
						ui.SetActive(false);
					}
				}
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Label_Title");
					if(ui != null)
					{
						UILabel label_ = ui.GetComponent<UILabel>();
						if(label_ != null)
						{
							label_.text = str;
							label_.NoLocalize();
						}
					}
				}
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Icon_Select");
					if(ui != null)
					{
						ui.SetActive(isPickup);
					}
				}
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Icon_Bonus");
					if(ui != null)
					{
						ui.SetActive(isOmake);
					}
				}
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Icon_Stepup");
					if(ui != null)
					{
						ui.SetActive(isStepup);
					}
				}
			}
		}

		/// <summary>
		/// タブの見出しを追加する
		/// </summary>
		/// <param name="str">ラベル</param>
		private void AddTabTitle(string str)
		{
			// Adds a mid-size heading row and, only when that row was created, a blank row after
			// it.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject titleObject = infoGachaSceneManager.GetPrefabObject("listitem_title_mid");
			GameObject itemObject = m_scrollViewController.AddItem(titleObject, true);
			if(itemObject != null)
			{
				itemObject.SetActive(true);
				
				{
					GameObject ui = UnityExtention.FindChildPath(itemObject, "Label_Title");
					if(ui != null)
					{
						UILabel label_ = ui.GetComponent<UILabel>();
						if(label_ != null)
						{
							label_.text = str;
							label_.NoLocalize();
						}
					}
				}
				
				m_informationUtil.AddBlank();
			}
		}
		
		/// <summary>
		/// 確率タブを追加する
		/// </summary>
		private void AddProbabilityTab()
		{
			// Adds the category button row and wires its five toggles: a category with no data is
			// disabled, and the first one with data, in the order Pickup, Legend, Player, Manager,
			// Item, is switched on and stored in m_selectProbabilityTab.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probabilityTabObject = infoGachaSceneManager.GetPrefabObject("listitem_set_categorybutton");

			GameObject itemObject = m_scrollViewController.AddItem(probabilityTabObject, true);
			if(itemObject != null)
			{
				itemObject.SetActive(true);
				// UIDragScrollView lets drags that start on this row scroll the parent list.
				itemObject.AddComponent<UIDragScrollView>();
			}
			else
			{
				// Without the row there are no toggles to create, so the method stops and the
				// toggle fields keep whatever they held before.
				return;
			}
			
			bool isSelected = false;
			
			m_probabilityPickupToggle = m_scrollViewController.CreateToggle(itemObject, "Button_Category_1");
			if(m_probabilityPickupToggle != null)
			{
				// Pickup is available only when the response has pickup detail entries; when it
				// has none, its value is also forced off.
				if(m_getGachaDetailsResponse.pickupDetailInfo.Count <= 0)
				{
					m_probabilityPickupToggle.Enabled = false;
					m_probabilityPickupToggle.Toggle.value = false;
				}
				else
				{
					m_probabilityPickupToggle.Enabled = true;
					m_probabilityPickupToggle.onChange += OnChangeProbabilityPickup;
					isSelected = true;
					m_selectProbabilityTab = ProbabilityTab.Pickup;
					m_probabilityPickupToggle.Toggle.value = true;
				}
			}
			
			//無い場合は表示しない
			m_probabilityLegendToggle = m_scrollViewController.CreateToggle(itemObject, "Button_Category_2");
			if(m_probabilityLegendToggle != null)
			{
				// Legend availability comes from the summary's legendPlayerProbability rather than
				// from scanning entries.
				if(m_getGachaDetailsResponse.probabilitySummaryInfo.legendPlayerProbability <= 0)
				{
					m_probabilityLegendToggle.Enabled = false;
				}
				else
				{
					m_probabilityLegendToggle.Enabled = true;
					m_probabilityLegendToggle.onChange += OnChangeProbabilityLegend;
					if(!isSelected)
					{
						isSelected = true;
						m_selectProbabilityTab = ProbabilityTab.Legend;
						m_probabilityLegendToggle.Toggle.value = true;
					}
				}
			}
			
			//無い場合は表示しない
			m_probabilityPlayerToggle = m_scrollViewController.CreateToggle(itemObject, "Button_Category_3");
			if(m_probabilityPlayerToggle != null)
			{
				// Player is available when any normal cost bucket or special player bucket has a
				// positive rate; each loop stops at its first hit.
				bool isExsitProbability = false;
				
				//選手
				foreach(ProtocolService.Param.GachaPlayerProbability info in m_getGachaDetailsResponse.probabilitySummaryInfo.PlayerProbabilityList)
				{
					if(info.probability > 0.0d)
					{
						isExsitProbability = true;
						break;
					}
				}
				
				//スペシャル選手
				foreach(ProtocolService.Param.GachaSpPlayerProbability info in m_getGachaDetailsResponse.probabilitySummaryInfo.spPlayerProbabilityList)
				{
					if(info.probability > 0.0d)
					{
						isExsitProbability = true;
						break;
					}
				}
				
				if(!isExsitProbability)
				{
					m_probabilityPlayerToggle.Enabled = false;
				}
				else
				{
					m_probabilityPlayerToggle.onChange += OnChangeProbabilityPlayer;
					if(!isSelected)
					{
						isSelected = true;
						m_selectProbabilityTab = ProbabilityTab.Player;
						m_probabilityPlayerToggle.Toggle.value = true;
					}
				}
			}
			
			//無い場合は表示しない
			m_probabilityManagerToggle = m_scrollViewController.CreateToggle(itemObject, "Button_Category_4");
			if(m_probabilityManagerToggle != null)
			{
				//監督とLE監督のどちらも無い場合
				if(m_getGachaDetailsResponse.probabilitySummaryInfo.managerProbability <= 0 
				   && m_getGachaDetailsResponse.probabilitySummaryInfo.legendManagerProbability <= 0)
				{
					m_probabilityManagerToggle.Enabled = false;
				}
				else
				{
					m_probabilityManagerToggle.onChange += OnChangeProbabilityManager;
					if(!isSelected)
					{
						isSelected = true;
						m_selectProbabilityTab = ProbabilityTab.Manager;
						m_probabilityManagerToggle.Toggle.value = true;
					}
				}
			}
			
			//無い場合は表示しない
			m_probabilityItemToggle = m_scrollViewController.CreateToggle(itemObject, "Button_Category_5");
			if(m_probabilityItemToggle != null)
			{
				// Item availability comes from the summary's itemProbability.
				if(m_getGachaDetailsResponse.probabilitySummaryInfo.itemProbability <= 0)
				{
					m_probabilityItemToggle.Enabled = false;
				}
				else
				{
					m_probabilityItemToggle.onChange += OnChangeProbabilityItem;
					if(!isSelected)
					{
						isSelected = true;
						m_selectProbabilityTab = ProbabilityTab.Item;
						m_probabilityItemToggle.Toggle.value = true;
					}
				}
			}
		}
		
		/// <summary>
		/// 12球団2ndユニフォームタブ追加する
		/// </summary>
		private void AddProbability12TeamTab()
		{
			// Adds the row of twelve team logo toggles as the third list item, which is why a team
			// change keeps ProbabilityItemOffset_PlayerTab leading items.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probability12TeamTabObject = infoGachaSceneManager.GetPrefabObject("listitem_set_12teambutton");
			
			GameObject itemObject = m_scrollViewController.AddItem(probability12TeamTabObject, true);
			if(itemObject != null)
			{
				itemObject.SetActive(true);
				itemObject.AddComponent<UIDragScrollView>();
			}
			else
			{
				return;
			}
			
			m_probability12TeamToggleList = new List<AppUIToggle>();
			// Toggles are found by name with suffixes 1 to 12 and stored in that order.
			for(int i = 1; i <= 12; i++)
			{
				m_probability12TeamToggleList.Add(m_scrollViewController.CreateToggle(itemObject, "Button_12TeamLogos_" + i.ToString()));
			}
			
			//球団ソート順取得
			List<Define.Player.TeamNo> teamNoList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			GameObject uiObject;
			int toggleCount = 0;
			// Teams are assigned to toggles in GetNPBSortingOrder order, so toggle i shows team
			// teamNoList[i]; teams beyond the twelfth are ignored.
			foreach(Define.Player.TeamNo teamNo in teamNoList)
			{
				//念のためトグルの数より多い場合は処理を行わない
				if(toggleCount >= m_probability12TeamToggleList.Count)
				{
					break;
				}
				
				// The logo sprite is set from the team only when the logo child exists.
				if((uiObject = UnityExtention.FindChildPath(m_probability12TeamToggleList[toggleCount].gameObject, "12TeamLogos")) != null)
				{
					var sprite = uiObject.GetComponent<UISprite>();
					sprite.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
				}
				
				// The drag component is added only when the toggle has none.
				UIDragScrollView dragScrollView = m_probability12TeamToggleList[toggleCount].gameObject.GetComponent<UIDragScrollView>();
				if(dragScrollView == null)
				{
					dragScrollView = m_probability12TeamToggleList[toggleCount].gameObject.AddComponent<UIDragScrollView>();
					dragScrollView.enabled = true;
				}
				
				// Every team toggle gets the same handler and group number, so OnChange12Team has
				// to find which toggle fired.
				m_probability12TeamToggleList[toggleCount].onChange += OnChange12Team;
				m_probability12TeamToggleList[toggleCount].Group = Probability12TeamToggleGroup;

				toggleCount++;
			}
			
			// Runs after wiring so this pass can disable teams without players and switch on the
			// first team that has one.
			updateProbability12TeamToggleList();
		}
		
		/// <summary>
		/// 12球団2ndユニフォームタブ内容更新処理.
		/// </summary>
		private void updateProbability12TeamToggleList() {
			// Enables each team button only when the full probability list holds a player of that
			// team and switches on the first such team; outside the Player category every button
			// ends up disabled and none is switched on.
			if(m_probability12TeamToggleList == null) {
				return;
			}
			
			int toggleCount = 0;
			bool isSelected = false;
			
			//球団ソート順取得
			List<Define.Player.TeamNo> teamNoList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			foreach(AppUIToggle appUIToggle in m_probability12TeamToggleList)
			{	
				//先の球団に所属している選手があるかどうか
				Define.Player.TeamNo teamNo = teamNoList[toggleCount];
				bool isExistedTeamPlayer = false;
				if(m_selectProbabilityTab == ProbabilityTab.Player)
				{
					foreach(ProtocolService.Param.GachaProbabilityInfo info in m_getGachaDetailsResponse.probabilityInfoList)
					{
						if(info.itemType != (int)Define.CommonDefine.PresentType.Player)
						{
							continue;
						}
						
						// Players whose spec cannot be found do not count toward any team.
						PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(info.itemId);
						if(playerSpec == null)
						{
							continue;
						}
						
						if(playerSpec.TeamNumber == teamNo)
						{
							isExistedTeamPlayer = true;
							break;
						}
					}
				}
				
                // The guard is raised around both SetToggleState calls so OnChange12Team returns
                // at once for any change event they produce.
                isIgnore12TeamTabClick = true;
				UIButton button = appUIToggle.gameObject.GetComponent<UIButton>();
				if(button != null)
				{
					button.isEnabled = isExistedTeamPlayer;
					// Each toggle with a UIButton is turned off first, then the first team with
					// players is turned back on; e.g. if positions 2 and 5 have players, only
					// position 2 ends up on.
					appUIToggle.SetToggleState(false, true);
				}
				if(!isSelected && isExistedTeamPlayer)
				{
					isSelected = true;
					appUIToggle.SetToggleState(true, true);
				}
                isIgnore12TeamTabClick = false;

				toggleCount++;
			}
		}
		
		/// <summary>
		/// ファンクラブガチャ確率を追加する.
		/// </summary>
		/// <param name="value"></param>
		private void AddFanClubGachaProbability(int value)
		{
			// The value is divided by 100 and printed with two decimals in the fan probability
			// template, e.g. 350 gives "3.50".
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject fanclubGachaObject = infoGachaSceneManager.GetPrefabObject("listitem_set_table_fanteamgacha");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(fanclubGachaObject, true);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "Label_TableText_1")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						double probability = ((double)value/ 100.0d);
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.DoubleData, probability.ToString("F2"));
						label.text = GetText(TextId.SHOP_GACHA_WEB_TABLE_FAN_PROBABILITY, replacement);
						label.NoLocalize();
					}
				}
			}
		}
		
		/// <summary>
		/// 確率タイトルを追加する
		/// </summary>
		private void AddSummaryProbabilityTitle()
		{
			// Column heading row for the category rate rows that SetupSummary adds right after it.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject titleObject = infoGachaSceneManager.GetPrefabObject("listitem_table_gacharatiotitle");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(titleObject, true);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
		}

		/// <summary>
		/// サマリー情報の確率情報を追加する.
		/// </summary>
		/// <param name="title">タイトル.</param>
		/// <param name="probability">確率.</param>
		private void AddSummaryProbabilityInfo(String title, double probability)
		{
			// The rate is a fraction, multiplied by 100 and printed with two decimals in the
			// category probability template, e.g. 0.0125 gives "1.25".
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_gacharatio");
			
			GameObject itemObject = m_scrollViewController.AddItem(probabilityObject, true);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			// SpriteAdjust clears the row's background sprite name.
			SpriteAdjust(itemObject);

			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = title;
						label.NoLocalize();
					}
				}
			}
			
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.DoubleData, (probability*100).ToString("F2"));
						label.text = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_PROBABILITY, replacement);
						label.NoLocalize();
					}
				}
			}
		}

		/// <summary>
		/// 確率を追加する
		/// </summary>
		/// <param name="tab">タブ</param>
		/// <param name="teamNo">チーム</param>
		private void AddProbability(ProbabilityTab tab, List<ProtocolService.Param.GachaProbabilityInfo> probabilityInfoList, Define.Player.TeamNo teamNo = Define.Player.TeamNo.None)
		{
			// Appends one header row and then one row per matching entry of the tab's kind, in the
			// order of probabilityInfoList, followed by a blank only if some entry matched.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject itemProbabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_itemtitle");
			GameObject managerProbabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_managertitle");
			GameObject playerProbabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_playertitle");
			
			bool isExistedProbability = false;
			
			// Pickup, Legend and Player map to player entries, Manager to manager entries and Item
			// to item entries.
			Define.CommonDefine.PresentType presentType = Define.CommonDefine.PresentType.Player;
			if(tab == ProbabilityTab.Pickup || tab == ProbabilityTab.Player || tab == ProbabilityTab.Legend)
			{
				presentType = Define.CommonDefine.PresentType.Player;
			}
			else if( tab == ProbabilityTab.Manager)
			{
				presentType = Define.CommonDefine.PresentType.Manager;
			}
			if( tab == ProbabilityTab.Item)
			{
				presentType = Define.CommonDefine.PresentType.Item;
			}
			
			//まずは一致者がいるかどうか調べる
			bool isDisplayedProbabilityInfo = false;
			foreach(ProtocolService.Param.GachaProbabilityInfo info in probabilityInfoList)
			{
				if(info.itemType != (int)presentType)
				{
					continue;
				}
				
				if(presentType == Define.CommonDefine.PresentType.Player)
				{
					//存在チェック
					PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(info.itemId);
					// A player without a local spec is skipped before the header is considered, so
					// a list of only unknown players adds nothing.
					if(playerSpec == null)
					{
						continue;
					}
					
					//指定タブのカテゴリーと合致するか
					if(tab == ProbabilityTab.Legend)
					{
						if(!playerSpec.IsLegend())
						{
							continue;
						}
					}
					else if(tab == ProbabilityTab.Player)
					{
						if(playerSpec.TeamNumber != teamNo)
						{
							continue;
						}
					}
					
					//リストに追加するか
					if(!isExistedProbability)
					{
						isExistedProbability = true;
						GameObject itemObject = m_scrollViewController.AddItem(playerProbabilityObject, true);
						SpriteAdjust(itemObject);
						itemObject.SetActive(true);
						itemObject.AddComponent<UIDragScrollView>();
					}

					AddPlayerProbability(info);
					
					isDisplayedProbabilityInfo = true;
				}
				// Manager and item entries are passed on without a spec check here;
				// AddManagerProbability and AddItemProbability do their own spec lookups.
				if(presentType == Define.CommonDefine.PresentType.Manager)
				{
					if(!isExistedProbability)
					{
						isExistedProbability = true;
						GameObject itemObject = m_scrollViewController.AddItem(managerProbabilityObject, true);
						SpriteAdjust(itemObject);
						itemObject.SetActive(true);
						itemObject.AddComponent<UIDragScrollView>();
					}
					
					AddManagerProbability(info);
					
					isDisplayedProbabilityInfo = true;
				}
				if(presentType == Define.CommonDefine.PresentType.Item)
				{
					if(!isExistedProbability)
					{
						isExistedProbability = true;
						GameObject itemObject = m_scrollViewController.AddItem(itemProbabilityObject, true);
						SpriteAdjust(itemObject);
						itemObject.SetActive(true);
						itemObject.AddComponent<UIDragScrollView>();
					}
					
					AddItemProbability(info);
					
					isDisplayedProbabilityInfo = true;
				}
			}
			
			if(isDisplayedProbabilityInfo)
			{
				m_informationUtil.AddBlank();
			}
		}
		
		/// <summary>
		/// プレイヤーの確率情報リストに追加する.
		/// </summary>
		/// <param name="probabilityInfo">Probability info.</param>
		private void AddPlayerProbability( ProtocolService.Param.GachaProbabilityInfo probabilityInfo)
		{
			// Adds one player row with name, playerSpec.Cost, main position, team or legend label,
			// count and rate, plus a card-detail button; nothing is added when the spec is
			// missing.
			PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(probabilityInfo.itemId);
			if(playerSpec == null)
			{
				return;
			}
			
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_player");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(probabilityObject, true);
			SpriteAdjust(itemObject);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			//名前
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_1")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						InformationDialogUtility.SetPlayerName(label, playerSpec, true);
					}
				}
			}
			
			//背番号
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_2")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = playerSpec.Cost.ToString();
						label.NoLocalize();
					}
				}
			}
			
			//ポジション
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_3")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = Define.Player.PlayerDefines.GetSpecMainPosition(playerSpec.MainPosition, Define.Player.PlayerPositionLinePattern.AllLine);
						label.NoLocalize();
					}
				}
			}
			
			//所属
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_4")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						// Legend players show the legend label instead of a team; when the team
						// spec is missing the label keeps its prefab text.
						if(playerSpec.IsLegend())
						{
							label.text = GetText(TextId.COMM_LEGEND);
						}
						else
						{
							BaseballTeamSpec baseballTeamSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballTeamSpec((int)playerSpec.TeamNumber);
							if(baseballTeamSpec != null)
							{
								label.text = GetText(baseballTeamSpec.Name);
							}
						}
						label.NoLocalize();
					}
				}
			}
			
			//入手数
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_5")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = probabilityInfo.itemCount.ToString();
						label.NoLocalize();
					}
				}
			}
			
			//確率
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_6")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						// The rate is a fraction shown as a percent with two decimals, e.g. 0.005
						// gives "0.50".
						double probability = probabilityInfo.probability * 100.0d;
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.DoubleData, probability.ToString("F2"));
						label.text = GetText(TextId.SHOP_GACHA_WEB_TABLE_PLAYER_PROBABILITY, replacement);
						label.NoLocalize();
					}
				}
			}
			
			//カードアイコン
			{
				AppUIButton cardDetailButton = m_scrollViewController.CreateButton(itemObject, "Button_CardDetail");
				if(cardDetailButton != null)
				{
					UIDragScrollView dragScrollView = cardDetailButton.gameObject.GetComponent<UIDragScrollView>();
					if(dragScrollView == null)
					{
						dragScrollView = cardDetailButton.gameObject.AddComponent<UIDragScrollView>();
						dragScrollView.enabled = true;
					}

					// The handler captures this row's playerSpec, so each button opens its own
					// card.
					cardDetailButton.onClick += (object sender, object args) =>
					{
						ProtocolService.Param.PlayerInfo playerInfo = null;
						// A cached entry from an earlier tap opens the big card at once; otherwise
						// GetPlayerInfo is requested with max 0, and only a successful response is
						// cached and shown, while any other status shows the status error dialog.
						m_dicPlayerInfoMin.TryGetValue(playerSpec.CardId, out playerInfo);
						if(playerInfo != null) 
						{
							SceneManager.AddScene(ScenePattern.BigCard, new object[] { playerInfo , Define.BigCard.BigCardDispType.Base});
						}
						else
						{
							// APIでカード情報を取得する
							ProtocolService.GetPlayerInfo protocol = new ProtocolService.GetPlayerInfo();
							protocol.request.cardId = playerSpec.CardId;
							protocol.request.max = 0;
							protocol.onReceiveResponse += (response) =>
							{
								var request = response.requestObject as ProtocolService.GetPlayerInfo.Request;
								var apiResponse = response.responseObject as ProtocolService.GetPlayerInfo.Response;

								if(apiResponse.status == (int)Define.ErrorCode.StatusCode.Success)
								{
									// The indexer write replaces an existing entry, so two
									// responses for the same card do not throw.
									m_dicPlayerInfoMin[playerSpec.CardId] = apiResponse.player;
									SceneManager.AddScene(ScenePattern.BigCard, new object[] { apiResponse.player , Define.BigCard.BigCardDispType.Base}); 
								}
								else
								{
									MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)apiResponse.status);
								}
								
							};
							ProtocolManager.Request(protocol);
						}
					};
				}
			}
		}
		
		/// <summary>
		/// 監督の確率情報リストに追加する.
		/// </summary>
		/// <param name="probabilityInfo">Probability info.</param>
		private void AddManagerProbability(ProtocolService.Param.GachaProbabilityInfo probabilityInfo)
		{
			// Same layout as the player row for managers: the name combines the full name with a
			// legend or normal type label, then team, count and rate; nothing is added when the
			// spec is missing.
			ManagerSpec managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(probabilityInfo.itemId);
			if(managerSpec == null)
			{
				return;
			}
			
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_manager");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(probabilityObject, true);
			SpriteAdjust(itemObject);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			//名前
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_1")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						string type = string.Empty;
						if(managerSpec.ManagerType == (int)Define.CommonDefine.ManagerType.Legend)
						{
							type = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_LEGEND_MANAGER);
						}
						else
						{
							type = GetText(TextId.SHOP_GACHA_WEB_TABLE_CATEGORY_MANAGER);
						}
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.Name, managerSpec.FullName);
						replacement.Add(TextWildCard.Type, type);
						string str = GetText(TextId.SHOP_GACHA_WEB_TABLE_LEGEND_MANAGER_NAME, replacement);
						label.text = str;
						label.NoLocalize();
					}
				}
			}
			
			//球団名
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_2")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						BaseballTeamSpec baseballTeamSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballTeamSpec((int)managerSpec.TeamNumber);
						if(baseballTeamSpec != null)
						{
							label.text = GetText(baseballTeamSpec.Name);
						}
						label.NoLocalize();
					}
				}
			}
			
			//入手数
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_3")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = probabilityInfo.itemCount.ToString();
						label.NoLocalize();
					}
				}
			}
			
			//確率
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_4")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						double probability = probabilityInfo.probability * 100.0d;
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.DoubleData, (probability).ToString("F2"));
						label.text = GetText(TextId.SHOP_GACHA_WEB_TABLE_ITEM_PROBABILITY, replacement);
						label.NoLocalize();
					}
				}
			}
			
			//カードアイコン
			{
				AppUIButton cardDetailButton = m_scrollViewController.CreateButton(itemObject, "Button_CardDetail");
				if(cardDetailButton != null)
				{
					UIDragScrollView dragScrollView = cardDetailButton.gameObject.GetComponent<UIDragScrollView>();
					if(dragScrollView == null)
					{
						dragScrollView = cardDetailButton.gameObject.AddComponent<UIDragScrollView>();
						dragScrollView.enabled = true;
					}

					cardDetailButton.onClick += (object sender, object args) =>
					{
						// The big card is built from a new ManagerStatus with SS rarity, zero
						// overlap and remaining counts and contract flag 0, plus the spec looked
						// up again by itemId; no request is made.
						ProtocolService.Param.ManagerStatus info = new ProtocolService.Param.ManagerStatus();
						info.rare = (int)Define.Manager.RaleType.SS;
						info.orverlapCount = 0;
						info.remaining = 0;
						info.contractFlag = 0;
						ManagerCard managerCard = new ManagerCard(probabilityInfo.itemId, info, MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec( probabilityInfo.itemId));
						SceneManager.AddScene(ScenePattern.BigCard, new object[] { managerCard , Define.BigCard.BigCardDispType.Base});
					};
				}
			}
		}
		
		/// <summary>
		/// アイテムの確率情報リストに追加する.
		/// </summary>
		/// <param name="probabilityInfo">Probability info.</param>
		private void AddItemProbability( ProtocolService.Param.GachaProbabilityInfo probabilityInfo)
		{
			// Both the item spec and its category spec must exist; otherwise no row is added.
			ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec( probabilityInfo.itemId );
			if(itemSpec == null)
			{
				return;
			}
			
			ItemCategorySpec itemCategorySpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemCategorySpec(itemSpec.Category);
			
			if(itemCategorySpec == null)
			{
				return;
			}
			
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject probabilityObject = infoGachaSceneManager.GetPrefabObject("listitem_table_item");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(probabilityObject, true);
			SpriteAdjust(itemObject);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			//名前
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_1")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = itemSpec.Name;
						label.NoLocalize();
					}
				}
			}
			
			//アイテム分類名
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_2")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = GetText(itemCategorySpec.Name);
						label.NoLocalize();
					}
				}
			}
			
			//入手数
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_3")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						label.text = probabilityInfo.itemCount.ToString();
						label.NoLocalize();
					}
				}
			}
			
			//確率
			GameObject ui;
			{
				if((ui = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableText_4")) != null)
				{
					var label = ui.GetComponent<UILabel>();
					if(label != null)
					{
						// Items use the same percent formatting and template as managers.
						double probability = probabilityInfo.probability * 100.0d;
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.DoubleData, (probability).ToString("F2"));
						label.text = GetText(TextId.SHOP_GACHA_WEB_TABLE_ITEM_PROBABILITY, replacement);
						label.NoLocalize();
					}
				}
			}
		}
		
		/// <summary>
		/// サマリー情報のステップを追加する.
		/// </summary>
		/// <param name="step">Step.</param>
		private void AddSummaryStep(int step)
		{
			// Positive steps get the numbered step heading with Step filled in, e.g. step 2 gives
			// the template with "2"; step 0 or below gets the after-step-up heading.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject stepObject = infoGachaSceneManager.GetPrefabObject("listitem_table_stepupTitle");
			
			GameObject itemObject = m_scrollViewController.AddItem(stepObject, true);
			itemObject.SetActive(true);
			itemObject.AddComponent<UIDragScrollView>();
			
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "Label_TitleText")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						if(step > 0)
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Step, step.ToString());
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_STEPUP, replacement);
						}
						else
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_STEPUP_AFTER);
						}
						label.NoLocalize();
					}
				}
			}
		}
		
		/// <summary>
		/// サマリー情報の見出しを追加する
		/// </summary>
		/// <param name="summary1">Summary1.</param>
		/// <param name="summary2">Summary2.</param>
		private void AddSummaryTitle(ProtocolService.Param.GachaSummaryInfo summary1, ProtocolService.Param.GachaSummaryInfo summary2)
		{
			// Header row of a summary block: column 2 names summary1's gachaCount and column 3
			// summary2's, and a missing summary shows a hyphen.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject titleObject = infoGachaSceneManager.GetPrefabObject("listitem_table_gachatitle");
			
			// リストに追加.
			GameObject itemObject = m_scrollViewController.AddItem(titleObject, true);
			itemObject.AddComponent<UIDragScrollView>();
			
			SpriteAdjust(itemObject);
			
			itemObject.SetActive(true);
			
			//1回目,2回目の見出し
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableTitleText_2")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						if(summary1 != null)
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Number, summary1.gachaCount.ToString());
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_NUMBER, replacement);
						}
						else
						{
							label.text = GetText(TextId.COMM_HYPHEN);
						}
						label.NoLocalize();
					}
				}
			}
			
			{
				GameObject uiObject;
				if((uiObject = UnityExtention.FindChildPath(itemObject, "TableTitleText_set/Label_TableTitleText_3")) != null)
				{
					var label = uiObject.GetComponent<UILabel>();
					if(label != null)
					{
						if(summary2 != null)
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Number, summary2.gachaCount.ToString());
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_NUMBER, replacement);
						}
						else
						{
							label.text = GetText(TextId.COMM_HYPHEN);
						}
						label.NoLocalize();
					}
				}
			}
		}

		/// <summary>
		/// サマリー情報を追加する
		/// </summary>
		/// <param name="summary1">Summary1.</param>
		/// <param name="summary2">Summary2.</param>
		private void AddSummaryInfo(ProtocolService.Param.GachaSummaryInfo summary1, ProtocolService.Param.GachaSummaryInfo summary2)
		{
			// Adds up to five rows from one prefab: the cost row always, then discount, play
			// limit, bonus and nomination rows only when either summary has that feature. Each
			// row's first column is a heading, and columns two and three come from the SetSummary
			// helper for summary1 and summary2.
			var infoGachaSceneManager = (InfoGachaSceneManager)ParentScene;
			GameObject itemObject;
			GameObject ui;
			GameObject gachaObject = infoGachaSceneManager.GetPrefabObject("listitem_table_gacha");

			{
				itemObject = m_scrollViewController.AddItem(gachaObject, true);
				itemObject.AddComponent<UIDragScrollView>();
				
				SpriteAdjust(itemObject);
				
				itemObject.SetActive(true);
				
				UILabel label;
				
				//消費アイテム
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_CONSUME_ITEM);
							label.NoLocalize();
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPrice(label, summary1);
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_3")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPrice(label, summary2);
						}
					}
				}
			}
			
			//割引
			if((summary1 != null && summary1.limitExist == 1) ||
			   (summary2 != null && summary2.limitExist == 1))
			{
				// Discount row: shown when either summary has limitExist 1; a column whose summary
				// lacks it shows a hyphen.
				itemObject = m_scrollViewController.AddItem(gachaObject, true);
				itemObject.AddComponent<UIDragScrollView>();
				
				SpriteAdjust(itemObject);
				
				itemObject.SetActive(true);
				
				UILabel label;
				
				//割引
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_DISCOUNT);
							label.NoLocalize();
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPriceDown(label, summary1);
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_3")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPriceDown(label, summary2);
						}
					}
				}
			}
			
			//回数上限
			if((summary1 != null && summary1.playMax > 0) ||
			   (summary2 != null && summary2.playMax > 0))
			{
				// Play limit row: shown when either playMax is positive.
				itemObject = m_scrollViewController.AddItem(gachaObject, true);
				itemObject.AddComponent<UIDragScrollView>();
				
				SpriteAdjust(itemObject);
				
				itemObject.SetActive(true);
				
				UILabel label;
				
				//消費アイテム
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_LIMIT_NUMBER);
							label.NoLocalize();
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPlayLimit(label, summary1);
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_3")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryPlayLimit(label, summary2);
						}
					}
				}
			}
			
			//おまけ
			if((summary1 != null && summary1.omakeSummary.Count > 0) ||
			   (summary2 != null && summary2.omakeSummary.Count > 0))
			{
				// Bonus row: shown when either summary has omake entries; SetSummaryOmake puts one
				// reward per line.
				itemObject = m_scrollViewController.AddItem(gachaObject, true);
				itemObject.AddComponent<UIDragScrollView>();
				
				SpriteAdjust(itemObject);
				
				itemObject.SetActive(true);
				
				UILabel label;
				
				//消費アイテム
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_BONUS);
							label.NoLocalize();
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryOmake(label, summary1);
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_3")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummaryOmake(label, summary2);
						}
					}
				}
			}
			
			//指名権付与
			if((summary1 != null && summary1.isPickup == 1) ||
			   (summary2 != null && summary2.isPickup == 1))
			{
				// Nomination row: shown when either summary has isPickup 1.
				itemObject = m_scrollViewController.AddItem(gachaObject, true);
				itemObject.AddComponent<UIDragScrollView>();
				
				SpriteAdjust(itemObject);
				
				itemObject.SetActive(true);
				
				UILabel label;
				
				//指名権付与
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_1")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_HEAD_NOMINATE_ACQUISITION);
							label.NoLocalize();
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_2")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummarySelectItem(label, summary1);
						}
					}
				}
				
				{
					if((ui = UnityExtention.FindChildPath(itemObject, "TableText_set/Label_TableText_3")) != null)
					{
						label = ui.GetComponent<UILabel>();
						if(label != null)
						{
							SetSummarySelectItem(label, summary2);
						}
					}
				}
			}
		}

		/// <summary>
		/// サマリー情報の値段を設定する
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="summary">Summary.</param>
		private void SetSummaryPrice(UILabel label, ProtocolService.Param.GachaSummaryInfo summary)
		{
			// gachaType 1 shows the price, or the free text at price 0; type 3 shows the ticket
			// name and count, or the ticket free text at count 0; type 2 shows ticket and price
			// together. Other types leave the label text as it was, and a null summary shows a
			// hyphen.
			if(summary != null)
			{
				if(summary.gachaType == 1)
				{
					if(summary.price == 0)
					{
						label.text = GetText(TextId.SHOP_GACHA_USE_BALL_FREE);
					}
					else
					{
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.Price, summary.price.ToString());
						label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_CONSUME_ITEM_TSUKUROUTAMA, replacement);
					}
				}
				if(summary.gachaType == 3)
				{
					if(summary.ticketCount == 0)
					{
						label.text = GetText(TextId.SHOP_GACHA_USE_TICKET_FREE);
					}
					else
					{
						ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(summary.ticketId);
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.Item, itemSpec.Name);
						replacement.Add(TextWildCard.Number, summary.ticketCount.ToString());
						label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_CONSUME_ITEM_TICKET, replacement);
					}
				}
				if(summary.gachaType == 2)
				{
					ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(summary.ticketId);
					TextUtility.Replacement replacement = new TextUtility.Replacement();
					replacement.Add(TextWildCard.Item, itemSpec.Name);
					replacement.Add(TextWildCard.Number, summary.ticketCount.ToString());
					replacement.Add(TextWildCard.Price, summary.price.ToString());
					label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_CONSUME_ITEM_TICKET_TSUKUROUTAMA, replacement);
				}
			}
			else
			{
				label.text = GetText(TextId.COMM_HYPHEN);
			}
			label.NoLocalize();
		}
		
		/// <summary>
		/// サマリー情報の割引後の値段を設定する
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="summary">Summary.</param>
		private void SetSummaryPriceDown(UILabel label, ProtocolService.Param.GachaSummaryInfo summary)
		{
			// Shows the discounted cost and the saving; e.g. gachaType 1 with price 300 and
			// limitPrice 200 fills Price with 200 and Down with 100, and type 3 does the same with
			// ticket counts. A discounted value of 0 shows the free text; other types leave the
			// label as it was.
			if(summary != null && summary.limitExist == 1)
			{
				if(summary.gachaType == 1)
				{
					if(summary.limitPrice == 0)
					{
						label.text = GetText(TextId.SHOP_GACHA_USE_BALL_FREE);
					}
					else
					{
						int discount = summary.limitPrice;
						int down = summary.price - summary.limitPrice;
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.Price, discount.ToString());
						replacement.Add(TextWildCard.Down, down.ToString());
						label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_DISCOUNT_TSUKUROUTAMA, replacement);
					}
				}
				if(summary.gachaType == 3)
				{
					if(summary.limitTicketCount == 0)
					{
						label.text = GetText(TextId.SHOP_GACHA_USE_TICKET_FREE);
					}
					else
					{
						int discount = summary.limitTicketCount;
						int down = summary.ticketCount - summary.limitTicketCount;
						ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec( summary.ticketId );
						TextUtility.Replacement replacement = new TextUtility.Replacement();
						replacement.Add(TextWildCard.Item, itemSpec.Name);
						replacement.Add(TextWildCard.Number, discount.ToString());
						replacement.Add(TextWildCard.Down, down.ToString());
						label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_DISCOUNT_TICKET, replacement);
					}
				}
			}
			else
			{
				label.text = GetText(TextId.COMM_HYPHEN);
			}
			label.NoLocalize();
		}
		
		/// <summary>
		/// サマリー情報の回数上限を設定する
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="summary">Summary.</param>
		private void SetSummaryPlayLimit(UILabel label, ProtocolService.Param.GachaSummaryInfo summary)
		{
			// playCounResetType 2 uses the per-day limit text and 1 the plain limit text, both
			// with playMax; other reset types leave the label as it was.
			if(summary != null && summary.playMax > 0)
			{
				if(summary.playCounResetType == 2)
				{
					TextUtility.Replacement replacement = new TextUtility.Replacement();
					replacement.Add(TextWildCard.Number, summary.playMax.ToString());
					label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_LIMIT_NUMBER_ONE_DAY, replacement);
				}
				if(summary.playCounResetType == 1)
				{
					TextUtility.Replacement replacement = new TextUtility.Replacement();
					replacement.Add(TextWildCard.Number, summary.playMax.ToString());
					label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_LIMIT_NUMBER, replacement);
				}
			}
			else
			{
				label.text = GetText(TextId.COMM_HYPHEN);
			}
			label.NoLocalize();
		}
		
		/// <summary>
		/// サマリー情報のおまけ情報を設定する
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="summary">Summary.</param>
		private void SetSummaryOmake(UILabel label, ProtocolService.Param.GachaSummaryInfo summary)
		{
			// Clearing first lets the loop append; every reward after the first is preceded by a
			// newline.
			label.text = string.Empty;
			if(summary != null && summary.omakeSummary.Count > 0)
			{
				int i = 0;
				foreach(ProtocolService.Param.RewardInfo reward in summary.omakeSummary)
				{
					// i counts only appended rewards, so a player or manager with no spec adds
					// neither text nor newline; e.g. rewards A, unknown player, B give "A\nB". If
					// all are skipped the label stays empty rather than showing a hyphen.
					if(i > 0)
					{
						label.text += "\n";
					}
					// Item rewards use GetRewardItemName and types other than item, player and
					// manager use GetAchievedRewardItemName; players and managers are written with
					// their full name and count.
					if(reward.type == (int)Define.CommonDefine.PresentType.Item)
					{
						label.text += MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((Zentenix.Define.CommonDefine.PresentType)reward.type, reward.id, reward.num);
					}
					else if(reward.type == (int)Define.CommonDefine.PresentType.Player)
					{
						PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(reward.id);
						if(playerSpec == null)
						{
							continue;
						}
						
						// Legend is tested before special, so a player that is both gets the
						// legend text.
						if(playerSpec.IsLegend())
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Name, playerSpec.FullName);
							replacement.Add(TextWildCard.Number, reward.num.ToString());
							label.text += GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_BONUS_LEGEND_PLAYER, replacement);
						}
						else if(playerSpec.IsSpecial())
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Name, playerSpec.FullName);
							replacement.Add(TextWildCard.Number, reward.num.ToString());
							label.text += GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_BONUS_SPECIAL_PLAYER, replacement);
						}
						else
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Name, playerSpec.FullName);
							replacement.Add(TextWildCard.Number, reward.num.ToString());
							label.text += GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_BONUS_PLAYER, replacement);
						}
					}
					else if(reward.type == (int)Define.CommonDefine.PresentType.Manager)
					{
						ManagerSpec managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(reward.id);
						if(managerSpec == null)
						{
							continue;
						}
						
						if(managerSpec.ManagerType == (int)Define.CommonDefine.ManagerType.Legend)
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Name, managerSpec.FullName);
							replacement.Add(TextWildCard.Number, reward.num.ToString());
							label.text += GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_BONUS_LEGEND_MANAGER, replacement);
						}
						else
						{
							TextUtility.Replacement replacement = new TextUtility.Replacement();
							replacement.Add(TextWildCard.Name, managerSpec.FullName);
							replacement.Add(TextWildCard.Number, reward.num.ToString());
							label.text += GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_BONUS_MANAGER, replacement);
						}
					}
                    else
                    {
                        label.text += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((Zentenix.Define.CommonDefine.PresentType)reward.type, reward.id, reward.num);
                    }
					i++;
				}
			}
			else
			{
				label.text = GetText(TextId.COMM_HYPHEN);
			}
			label.NoLocalize();
		}

		/// <summary>
		/// サマリー情報の指名権付与を設定する
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="summary">Summary.</param>
		private void SetSummarySelectItem(UILabel label, ProtocolService.Param.GachaSummaryInfo summary)
		{
			label.text = string.Empty;
			if(summary != null && summary.isPickup == 1)
			{
				label.text = GetText(TextId.SHOP_GACHA_WEB_BREAKDOWN_NOMINATE_ACQUISITION);
			}
			else
			{
				label.text = GetText(TextId.COMM_HYPHEN);
			}
			label.NoLocalize();
		}

		/// <summary>
		/// 項目の背景画像を外す
		/// </summary>
		/// <param name="item">Item.</param>
		private void SpriteAdjust(GameObject item)
		{
			// Keeps the sprite component enabled but clears its sprite name; a row without a
			// UISprite is left untouched.
			UISprite sprite = item.GetComponent<UISprite>();
			if(sprite == null)
			{
				return;
			}
			
			
			sprite.enabled = true;
			sprite.spriteName = string.Empty;

		}

		#region イベント
		/// <summary>
		/// 内容を切り替えるタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangePickup(object sender, object args)
		{
			// Rebuilds only while this toggle is on, so the toggle being switched off draws
			// nothing.
			if(m_pickupToggle.GetToggleState())
			{
				SetupPickup();
			}
		}

		/// <summary>
		/// 内容を切り替えるタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeSummary(object sender, object args)
		{
			if(m_summaryToggle.GetToggleState())
			{
				SetupSummary();
			}
		}

		/// <summary>
		/// 内容を切り替えるタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangekGachaList(object sender, object args)
		{
			if(m_gachalistToggle.GetToggleState())
			{
				SetupProbability();
			}
		}

		/// <summary>
		/// ピックアップ確率のタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeProbabilityPickup(object sender, object args)
		{
			if(m_probabilityPickupToggle.GetToggleState())
			{
				m_selectProbabilityTab = ProbabilityTab.Pickup;
				// ピックアップのクリアされないタブ12球団以降を消して、登録し直す
				if(ProbabilityItemOffset < m_scrollViewController.ItemList.Count)
				{
					// Items are removed from the end down to index ProbabilityItemOffset (2),
					// keeping the title and category row; e.g. with 9 items, indices 8 to 2 go.
					// Counting down keeps the remaining indices valid while the list shrinks.
					for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset; i--)
					{
						m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[ i ]);
					}
				}	

				// The pickup category shows players, managers and items from the pickup subset in
				// up to three tables.
				AddProbability(ProbabilityTab.Pickup, m_pickupProbabilityInfoList);
				AddProbability(ProbabilityTab.Manager, m_pickupProbabilityInfoList);
				AddProbability(ProbabilityTab.Item, m_pickupProbabilityInfoList);

				m_informationUtil.AddBlank();
				// Every category ends with a blank and the probability caution text.
				m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
				
				// リストのUIドラッグコントロールのオブジェクトが登録される前に生成されるとリストのドラッグイベントが親のリストに受け渡されてしまうため、
				// リストの生成が終了したら、再帰的にUIドラッグコントロールを追加する
				m_scrollViewController.SetUIDragScrollViewRecursively();
			}
		}
		
		/// <summary>
		/// レジェンド選手確率のタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeProbabilityLegend(object sender, object args)
		{
			if(m_probabilityLegendToggle.GetToggleState())
			{
				m_selectProbabilityTab = ProbabilityTab.Legend;
				// ピックアップのクリアされないタブ12球団以降を消して、登録し直す
				if(ProbabilityItemOffset < m_scrollViewController.ItemList.Count)
				{
					for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset; i--)
					{
						m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[ i ]);
					}
				}
				// Legend filters the full probability list down to legend players.
				AddProbability(ProbabilityTab.Legend, m_getGachaDetailsResponse.probabilityInfoList);

				m_informationUtil.AddBlank();
				m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
				
				// リストのUIドラッグコントロールのオブジェクトが登録される前に生成されるとリストのドラッグイベントが親のリストに受け渡されてしまうため、
				// リストの生成が終了したら、再帰的にUIドラッグコントロールを追加する
				m_scrollViewController.SetUIDragScrollViewRecursively();
			}
		}
		
		/// <summary>
		/// 選手確率のタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeProbabilityPlayer(object sender, object args)
		{
			if(m_probabilityPlayerToggle.GetToggleState())
			{
				m_selectProbabilityTab = ProbabilityTab.Player;
				// ピックアップのクリアされないタブ12球団以降を消して、登録し直す
				if(ProbabilityItemOffset < m_scrollViewController.ItemList.Count)
				{
					for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset; i--)
					{
						m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[ i ]);
					}
				}

                // The team row becomes item index 2, so later team changes keep three leading
                // items.
                AddProbability12TeamTab();
				
				//選択されている球団を調べる
				int toggleCount = 0;
				// Finds the first toggle left on by updateProbability12TeamToggleList; if none is
				// on, toggleCount equals the toggle count and no player table is added.
				foreach(AppUIToggle appUIToggle in m_probability12TeamToggleList)
				{	
					if(appUIToggle.GetToggleState())
					{
						break;
					}
					
					toggleCount++;
				}
				
				//球団ソート順を元に球団IDを調べる
				List<Define.Player.TeamNo> teamNoList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
				// teamNoList and the toggles share one order, so the same index gives the selected
				// team.
				if(toggleCount < m_probability12TeamToggleList.Count)
				{
					Define.Player.TeamNo teamNo = teamNoList[toggleCount];
					AddProbability(ProbabilityTab.Player, m_getGachaDetailsResponse.probabilityInfoList, teamNo);
				}
				
				m_informationUtil.AddBlank();
				
				m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
				
				// リストのUIドラッグコントロールのオブジェクトが登録される前に生成されるとリストのドラッグイベントが親のリストに受け渡されてしまうため、
				// リストの生成が終了したら、再帰的にUIドラッグコントロールを追加する
				m_scrollViewController.SetUIDragScrollViewRecursively();
			}
		}
		
		/// <summary>
		/// 監督確率のタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeProbabilityManager(object sender, object args)
		{
			if(m_probabilityManagerToggle.GetToggleState())
			{
				m_selectProbabilityTab = ProbabilityTab.Manager;
				// ピックアップのクリアされないタブ12球団以降を消して、登録し直す
				if(ProbabilityItemOffset < m_scrollViewController.ItemList.Count)
				{
					for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset; i--)
					{
						m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[ i ]);
					}
				}
				// Manager rows come from the full probability list, covering normal and legend
				// managers together.
				AddProbability(ProbabilityTab.Manager, m_getGachaDetailsResponse.probabilityInfoList);

				m_informationUtil.AddBlank();
				m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
				
				// リストのUIドラッグコントロールのオブジェクトが登録される前に生成されるとリストのドラッグイベントが親のリストに受け渡されてしまうため、
				// リストの生成が終了したら、再帰的にUIドラッグコントロールを追加する
				m_scrollViewController.SetUIDragScrollViewRecursively();
			}
		}
		
		/// <summary>
		/// アイテム確率のタブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChangeProbabilityItem(object sender, object args)
		{
			if(m_probabilityItemToggle.GetToggleState())
			{
				m_selectProbabilityTab = ProbabilityTab.Item;
				// ピックアップのクリアされないタブ12球団以降を消して、登録し直す
				if(ProbabilityItemOffset < m_scrollViewController.ItemList.Count)
				{
					for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset; i--)
					{
						m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[ i ]);
					}
				}
				// Item rows come from the full probability list.
				AddProbability(ProbabilityTab.Item, m_getGachaDetailsResponse.probabilityInfoList);

				m_informationUtil.AddBlank();
				m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
				
				// リストのUIドラッグコントロールのオブジェクトが登録される前に生成されるとリストのドラッグイベントが親のリストに受け渡されてしまうため、
				// リストの生成が終了したら、再帰的にUIドラッグコントロールを追加する
				m_scrollViewController.SetUIDragScrollViewRecursively();
			}
		}

		/// <summary>
		/// 12球団タブの変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChange12Team(object sender, object args)
		{
			// Returns for changes made while updateProbability12TeamToggleList sets toggles, and
			// for any change while the Player category is not active.
			if(isIgnore12TeamTabClick) {
				return;
			}
			if(m_selectProbabilityTab != ProbabilityTab.Player)
			{
				return;
			}
			
			//選択されている球団を調べる
			int toggleCount = 0;
			foreach(AppUIToggle appUIToggle in m_probability12TeamToggleList)
			{
				// UIToggle.current is the NGUI toggle whose change is being reported; only that
				// toggle, and only when switched on, rebuilds the table.
				if(UIToggle.current == appUIToggle.Toggle && appUIToggle.GetToggleState())
				{
					//選手タブの場合クリアされないタブ12球団を消して、登録し直す
					if(ProbabilityItemOffset_PlayerTab < m_scrollViewController.ItemList.Count)
					{
						// Removes everything after the title, category row and team row (index 3
						// onward), then adds the chosen team's player table, a blank and the
						// caution.
						for(int i = m_scrollViewController.ItemList.Count - 1; i >= ProbabilityItemOffset_PlayerTab; i--)
						{
							m_scrollViewController.RemoveItem(m_scrollViewController.ItemList[i]);
						}
					}
					
					//球団ソート順を元に球団IDを調べる
					List<Define.Player.TeamNo> teamNoList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
					// toggleCount is the fired toggle's position in the list, which maps to the
					// team at that position in the sort order.
					Define.Player.TeamNo teamNo = teamNoList[toggleCount];
					AddProbability(ProbabilityTab.Player, m_getGachaDetailsResponse.probabilityInfoList, teamNo);

					m_informationUtil.AddBlank();
					m_informationUtil.AddText(m_getGachaDetailsResponse.probability_caution, true);
					
					break;
				}
				
				toggleCount++;
			}
		}

		/// <summary>
		/// 閉じるボタンを押した時の動作
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickClose(object sender, object args)
		{
			// Delegates to the base window's Close.
			Close();
		}
		#endregion
	}
}
