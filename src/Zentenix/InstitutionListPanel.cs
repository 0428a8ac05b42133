/*
 * Shows a horizontally scrolling list of buildable facilities for one town category, with up to
 * four sub-category tabs above it. An OpenInstitutionListPanel cue delivers an InstListData; the
 * panel sorts every sub-category list in place, builds list items for the first tab, fills the tab
 * NEW banners and buildable counts, opens, and slides the items in. Tab clicks rebuild the list
 * through SetViewData and replay StartListAnimation, while selecting an item clears its new flag
 * in the shared response data and refreshes the tab badges. ListObjs holds the current items, and
 * the static drag flags coordinate scrolling, wheel input and tab clicks.
 */
namespace Zentenix
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Define;
	using Zentenix.ProtocolService;
	using Zentenix.ProtocolService.Param;

	public class InstitutionListPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		/// <summary>
		/// Starting x of the slide-in animation; items whose final x is below this slide in from
		/// here with staggered delays.
		/// </summary>
		private const int LIST_START_POS = 1080;
		/// <summary>
		/// Horizontal spacing between list items, so item n sits at x = 216 * n.
		/// </summary>
		private const int LIST_WIDTH = 216;
		private const float LIST_START_DELAY = 0.2f;
		private const float LIST_START_DELAY_UP = 0.1f;
		private const int FacilityListsCount = 4;
		/// <summary>
		/// A list with more items than this can scroll, which enables the right arrow, item
		/// dragging and the front collider.
		/// </summary>
		private const int OnePageItemNum = 5;
		public enum ListType
		{
			Life = 1,
			Traffic = 2,
			Economy = 3,
			Amusement = 4,
			Depot = 5,
		}

		/// <summary>
		/// Pairs the server response with the category it was fetched for; its facility lists are
		/// sorted and their newFlag values cleared in place by this panel.
		/// </summary>
		public class InstListData
		{
			public GetBuildFacilityListEveryCategory.Response res;
			public ListType type;

			public InstListData( GetBuildFacilityListEveryCategory.Response res,  ListType type)
			{
				this.res = res;
				this.type = type;
			}
		}

		public ListType listType;

		[Serializable]
		public class CategoryTabBase
		{
			public UILabel Name;
			public UIButtonCustom Button;
			public GameObject NewBanner;
			public GameObject Parent;
			public GameObject enableBuildCountParent;
			public UILabel enableBuildCount;
		}

		[Serializable]
		public class InfomationMini
		{
			public UILabel Name;
			public UILabel YP;
			public UILabel MP;
			public UILabel Time;
			public UILabel Size;
			public UILabel Life;
			public UILabel Traffic;
			public UILabel Economy;
			public UILabel Amusement;
			public UIButton Detail;
		}

		/// <summary>
		/// Tabs1..Tabs4 map by position to the first four sub-categories of the current category,
		/// and to tab indices 0..3 in SetViewData.
		/// </summary>
		public CategoryTabBase Tabs1;
		public CategoryTabBase Tabs2;
		public CategoryTabBase Tabs3;
		public CategoryTabBase Tabs4;

		private List<CategoryTabBase> Tabs = new List<CategoryTabBase>();

		public UIButtonCustom CloseButton;
		public UISprite Icon;
		private UIButtonCustom IconButton;

		/// <summary>
		/// Sprite per category, applied to Icon in SetViewData.
		/// </summary>
		readonly Dictionary<ListType, string> IconDic = new Dictionary<ListType, string> {
			{ ListType.Life, "UIparts_icon_under_life"},
			{ ListType.Traffic, "UIparts_icon_under_traffic"},
			{ ListType.Economy, "UIparts_icon_under_economy"},
			{ ListType.Amusement, "UIparts_icon_under_amusement"},
			{ ListType.Depot, "UIparts_icon_under_depot"},
		};

		/// <summary>
		/// Help page id pushed onto the top bar help button when the panel opens and popped in
		/// UIECloseFinished.
		/// </summary>
		readonly Dictionary<ListType, UnifiedUrl.Id> HelpButtonDic = new Dictionary<ListType, UnifiedUrl.Id> {
			{ ListType.Life, UnifiedUrl.Id.HOME_TOWN_LIFE},
			{ ListType.Traffic, UnifiedUrl.Id.HOME_TOWN_TRAFFIC},
			{ ListType.Economy, UnifiedUrl.Id.HOME_TOWN_ECONOMY},
			{ ListType.Amusement, UnifiedUrl.Id.HOME_TOWN_AMUSEMENT},
		};

		public UIScrollView ScrollView;
		public GameObject ListObj;
		public InfomationMini InfoMini;
		public GameObject DepotMess;
		public UIButtonCustom ScrollLeftArrow;
		public UIButtonCustom ScrollRightArrow;
		public BoxCollider FrontCollider;

		/// <summary>
		/// Rebuilt by SortToViewData, mapping each sub-category id to the same list object that was
		/// sorted in place.
		/// </summary>
		Dictionary<BuildingUtility.SubCotegoryId, List<FacilityList>> facilities = new Dictionary<BuildingUtility.SubCotegoryId, List<FacilityList>>();


		private Cue.CallBackTable<HomeTownUICue> callBackTable;
		private ApplicationModel model;
		private InstListData InstData;

		/// <summary>
		/// Items currently in the scroll view; only items carrying an InstitutionListItem that
		/// accepted its data are ever added.
		/// </summary>
		private List<GameObject> ListObjs;

		private readonly string NEW_BANNER_OBJECT_NAME = "Icon_New";
		/// <summary>
		/// Stays false until the slide-in finishes; the onCenter handler ignores centering until
		/// then.
		/// </summary>
		private bool IsAnimationFinished = false;

		/// <summary>
		/// Static so other components can see whether the list is being dragged; set by drag start
		/// and wheel input, cleared when centering finishes or an animation completes.
		/// </summary>
		public static bool IsDraggingList = false;
		public static bool isBuildingDragging = false;

		/// <summary>
		/// Wheel input marks the list as dragging only when it holds more than 4 items.
		/// </summary>
		const int LIST_LIMIT = OnePageItemNum - 1;
		const int LIST_LIMIT_LEFT = 3;

		/// <summary>
		/// Waits for ApplicationCore before registering for HomeTownUI cues; Tabs, model and
		/// ListObjs are set in the same frame right after, with no yield in between, so they are
		/// ready before any cue handler can use them.
		/// </summary>
		IEnumerator Start()
		{
			while (!MonoBehaviourSingleton<ApplicationCore>.IsExist)
			{
				yield return null;
			}
			AddCueReceiver(Cue.Stream.HomeTownUI, this);



			UIButton[] buttons ={
				CloseButton,
				InfoMini.Detail,
				Tabs1.Button,
				Tabs2.Button,
				Tabs3.Button,
				Tabs4.Button,
			};

			Tabs.Add(Tabs1);
			Tabs.Add(Tabs2);
			Tabs.Add(Tabs3);
			Tabs.Add(Tabs4);

			// Zero cooldown lets tabs be switched back to back without the button's click delay.
			Tabs1.Button.CooldownDuration = 0f;
			Tabs2.Button.CooldownDuration = 0f;
			Tabs3.Button.CooldownDuration = 0f;
			Tabs4.Button.CooldownDuration = 0f;

			UIButtonDelegater.DelegateAddAll(OnClickButton, buttons);
			// Input stays off until UIEOpenFinished turns it back on.
			Basic.AllowInput = false;

			model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			ListObjs = new List<GameObject>();

			ScrollView.onDragStarted = ScrollViewDragStarted;
			UICenterOnChild centerOnChild = ScrollView.GetComponent<UICenterOnChild>();
			if (centerOnChild != null)
			{
				centerOnChild.onFinished = ScrollViewMoveEnd;
			}

			// The NEW banner is looked up by child name under each tab's Parent, replacing
			// whatever was assigned in the inspector.
			Tabs1.NewBanner = Tabs1.Parent.FindChild(NEW_BANNER_OBJECT_NAME, true);
			Tabs2.NewBanner = Tabs2.Parent.FindChild(NEW_BANNER_OBJECT_NAME, true);
			Tabs3.NewBanner = Tabs3.Parent.FindChild(NEW_BANNER_OBJECT_NAME, true);
			Tabs4.NewBanner = Tabs4.Parent.FindChild(NEW_BANNER_OBJECT_NAME, true);

			if (Icon != null)
			{
				IconButton = Icon.GetComponent<UIButtonCustom>();
				if (IconButton != null)
				{
					// The EventDelegate binds by method name, so renaming ChangeCategoly would
					// silently stop the icon from cycling categories.
					EventDelegate changeCategoly = new EventDelegate(this, "ChangeCategoly");
					IconButton.onClick.Add(changeCategoly);
				}
			}
		}

		void Update()
		{
			// 土地ドラッグ中はスクロールを無効にする.
			{
				this.ScrollView.enabled = !(InstitutionListPanel.isBuildingDragging);
			}

			// The front collider is only shown while a list longer than one page is being dragged.
			if (ListObjs.Count > OnePageItemNum)
			{
				NGUITools.SetActive(FrontCollider.gameObject, IsDraggingList);
			}
			else
			{
				NGUITools.SetActive(FrontCollider.gameObject, false);
			}

		}

		void LateUpdate()
		{
			DrumUpdate();
		}

		private int scrollTimer = 0;
		private float scrollReturnSpeed = 0.05f;

		/// <summary>
		/// Turns mouse wheel scrolling into a snap: each wheel frame resets a 3-frame timer, and
		/// when three frames pass without wheel input the scroll view recenters on the nearest
		/// child. E.g. wheel on frame 0 sets 3; frames 1, 2 and 3 count down 2, 1, 0, and frame 3
		/// calls Recenter.
		/// </summary>
		private void DrumUpdate()
		{
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (wheel != 0f)
			{
				if (ListObjs.Count > LIST_LIMIT)
				{
					IsDraggingList = true;
				}
				scrollTimer = 3;
				return;
			}

			if (scrollTimer > 0)
			{
				// Keeps the dragging flag raised during the countdown; ScrollViewMoveEnd clears it
				// once the recenter finishes.
				if (ListObjs.Count > LIST_LIMIT)
				{
					IsDraggingList = true;
				}
				scrollTimer--;
				if (scrollTimer <= 0)
				{
					ScrollView.gameObject.GetComponent<UICenterOnChild>().Recenter();
					scrollTimer = 0;
				}
			}
		}

		public override void OnDestroy() 
		{
			base.OnDestroy();
			// Unregisters from the cue stream so no further cues reach this destroyed panel.
			RemoveCueReceiver(this);

			ListObj = null;
		}

		/// <summary>
		/// Restores input and releases the input guard once opening completes, and clears any drag
		/// flag left from before.
		/// </summary>
		void UIEOpenFinished()
		{
			Basic.AllowInput = true;
			IsDraggingList = false;
			WindowManager.InputGuard(false);
		}

		void UIECloseFinished()
		{
			// Pops the help entry pushed in OpenInstitutionListPanel, keeping the help button
			// stack balanced.
			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if(worker != null)
			{
				worker.HelpButton.Pop();
			}
		}


		void OnClickButton()
		{
			// Close restores the town view and bottom UI, resets the tabs to the first one,
			// requests fresh town info and returns early, so no list animation is started.
			if (UIButton.current == CloseButton)
			{

				SeHandler.Instance.Play(SeHandler.Id.Cancel);
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				ChangeTabsActive(new List<bool> { true, false, false, false });

				// 街へ戻る
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo).With(true));
				Close();
				return;
			}
			else if (UIButton.current == Tabs1.Button)
			{
				SeHandler.Instance.Play(SeHandler.Id.Umu1);
				// The sound plays even when a drag is in progress, but the tab switch is ignored
				// while dragging.
				if (IsDraggingList)
				{
					return;
				}
				Basic.AllowInput = false;
				// Tab n uses index n-1 into the visible sub-categories; FixFirstToggle hides tabs
				// beyond the available sub-categories, so a hidden tab cannot pass an index that
				// is out of range.
				SetViewData(InstData, 0, () => { return; });
				ChangeTabsActive(new List<bool> { true, false, false, false });
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));

			}
			else if (UIButton.current == Tabs2.Button)
			{
				SeHandler.Instance.Play(SeHandler.Id.Umu1);
				if (IsDraggingList)
				{
					return;
				}
				Basic.AllowInput = false;
				SetViewData(InstData, 1, () => { return; });
				ChangeTabsActive(new List<bool> { false, true, false, false });
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));
			}
			else if (UIButton.current == Tabs3.Button)
			{
				SeHandler.Instance.Play(SeHandler.Id.Umu1);
				if (IsDraggingList)
				{
					return;
				}
				Basic.AllowInput = false;
				SetViewData(InstData, 2, () => { return; });
				ChangeTabsActive(new List<bool> { false, false, true, false });
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));
			}
			else if (UIButton.current == Tabs4.Button)
			{
				SeHandler.Instance.Play(SeHandler.Id.Umu1);
				if (IsDraggingList)
				{
					return;
				}
				Basic.AllowInput = false;
				SetViewData(InstData, 3, () => { return; });
				ChangeTabsActive(new List<bool> { false, false, false, true });
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));
			}
			// Reached after a tab switch, and also for any other delegated button such as
			// InfoMini.Detail, which matches no branch and only replays the list animation; input
			// comes back once the animation completes.
			StartCoroutine(StartListAnimation(() => {
				Basic.AllowInput = true;
				IsDraggingList = false;
			}));
		}

		void ScrollViewDragStarted()
		{
			InstitutionListPanel.IsDraggingList = true;
		}

		void ScrollViewMoveEnd()
		{
			InstitutionListPanel.IsDraggingList = false;
		}

		public void OnReceivedCue(HomeTownUICue cue)
		{
			// The cue table is built lazily on the first cue, so the lambdas capture this
			// instance.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<HomeTownUICue>
				{
					{ HomeTownUICue.Id.OpenInstitutionListPanel, OpenInstitutionListPanel },
					{ HomeTownUICue.Id.CloseInstitutionListPanel, x => {

					                                                // 街へ戻る
					                                                PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo).With(true));

							                                       Close();
					} },
					{ HomeTownUICue.Id.SelectBuildFacilityOnDrag, x=> {

					                                               SeHandler.Instance.Play(SeHandler.Id.Cancel);
					                                               Close();
					}},
					{ HomeTownUICue.Id.CloseMiniPanelSelf, StopFaclityBounds },
					{ HomeTownUICue.Id.CloseMiniPanel, StopFaclityBounds },
					{ HomeTownUICue.Id.OpenInstitutionInfo, StopFaclityBounds },
					{ HomeTownUICue.Id.SelectInstitutionListItem, OnReceivedCue_SelectInstitutionListItem },
				};
			}
			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Highlights the selected item: every other item stops its bounce, the matching item
		/// bounces, loses its NEW mark and opens the mini panel. If no item matches, facilityId
		/// stays -1 and nothing else changes.
		/// </summary>
		void OnReceivedCue_SelectInstitutionListItem(HomeTownUICue cue)
		{
			InstitutionMiniPanel.SendData param = (InstitutionMiniPanel.SendData)cue.parameter;
			int facilityId = -1;
			
			foreach (GameObject go in ListObjs)
			{
				var item = go.GetComponent<InstitutionListItem>();
				if (item == null)
				{
					continue;
				}
				else if (item.facilityList.facilityId != param.facilityList.facilityId)
				{
					item.ChangeBoundsAction(false);
				}
				else
				{
					facilityId = item.facilityList.facilityId;
					item.facilityList.newFlag = 0;
					item.UpdateNewBanner();
					item.ChangeBoundsAction(true);
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenMiniPanel).With(param));
				}
			}

			if (facilityId == -1)
			{
				return;
			}

			// Clears newFlag on every entry with this facility id across all sub-categories of the
			// response, so the NEW banners recomputed below reflect the selection on every tab.
			foreach (SubCategoryFacilityList list in InstData.res.subCategoryFacilities)
			{
				List<FacilityList> findList = list.facilityLists.FindAll(x => x.facilityId == facilityId);
				if (findList.Count <= 0)
				{
					continue;
				}

				foreach (FacilityList li in findList)
				{
					li.newFlag = 0;
				}

			}

			List<BuildingUtility.SubCotegoryId> subCategoryIds;
			// SetNewBanner runs before SetEnableBuildCount because the count is hidden on tabs
			// whose NEW banner is showing.
			if (BuildingUtility.CotegoryDic.TryGetValue(ToCotegoryId(InstData.type), out subCategoryIds))
			{
				SetNewBanner(subCategoryIds, InstData);
				SetEnableBuildCount(subCategoryIds, InstData);
			}
		}

		/// <summary>
		/// Relies on every entry of ListObjs having an InstitutionListItem, which SetViewData
		/// guarantees.
		/// </summary>
		void StopFaclityBounds(HomeTownUICue cue)
		{
			foreach (GameObject go in ListObjs)
			{
				var item = go.GetComponent<InstitutionListItem>();
				item.ChangeBoundsAction(false);
			}
		}

		void OpenInstitutionListPanel(HomeTownUICue cue)
		{
			// Keeps the data for later tab switches, item selection and category cycling.
			InstData = (InstListData)cue.parameter;

			SortToViewData(InstData);

			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.Push(HelpButtonDic[InstData.type]);
			}

			SetUIButtonSpriteToIcon(InstData.type);
			// SetViewData calls the callback on each of its return paths, so the tab setup, Open
			// and the slide-in run whether or not any items were built.
			SetViewData(InstData, 0, () =>
			{

				List<BuildingUtility.SubCotegoryId> cotegories;
				if (BuildingUtility.CotegoryDic.TryGetValue(ToCotegoryId(InstData.type), out cotegories))
				{
					SetNewBanner(cotegories, InstData);
					SetEnableBuildCount(cotegories, InstData);
				}
				else
				{
					// A category with no sub-category table hides every tab badge.
					foreach (CategoryTabBase tab in Tabs)
					{
						NGUITools.SetActive(tab.enableBuildCountParent, false);
						NGUITools.SetActive(tab.NewBanner, false);
					}
				}

				ChangeTabsActive(new List<bool> { true, false, false, false });

				Open();


				StartCoroutine(StartListAnimation(() =>
				{
					Basic.AllowInput = true;
					IsDraggingList = false;
				}));
			});
		}

		/// <summary>
		/// Expects exactly four flags, one per tab in Tabs1..Tabs4 order.
		/// </summary>
		void ChangeTabsActive(List<bool> tabsActive)
		{
			Tabs1.Parent.GetComponent<UIToggle>().value = tabsActive[0];
			Tabs2.Parent.GetComponent<UIToggle>().value = tabsActive[1];
			Tabs3.Parent.GetComponent<UIToggle>().value = tabsActive[2];
			Tabs4.Parent.GetComponent<UIToggle>().value = tabsActive[3];
		}

		/// <summary>
		/// Rebuilds the scroll view for one tab: it clears old items, looks up the category's
		/// sub-categories, sets up the tabs, then creates one item per facility in that
		/// sub-category. Every path ends by calling action, and the arrows are disabled on early
		/// returns.
		/// </summary>
		void SetViewData(InstListData data,  int tabIndex = 0,  Action action = null)
		{
			ListObjs.Clear();
			IsAnimationFinished = false;
			Icon.spriteName = IconDic[data.type];

			// Old item objects are destroyed before new ones are added, and ListObjs was already
			// cleared, so stale references are never centered or animated.
			ScrollView.gameObject.DestroyChildren();

			UICenterOnChild centerOnChildN = ScrollView.GetComponent<UICenterOnChild>();
			if (centerOnChildN != null)
			{
				// Clears the centering target so the centering component does not hold on to a
				// destroyed child.
				centerOnChildN.CenterOn(null);
			}

			List<BuildingUtility.SubCotegoryId> cotegories;
			if (!BuildingUtility.CotegoryDic.TryGetValue(ToCotegoryId(data.type), out cotegories))
			{
				action.Call();
				ScrollLeftArrow.isEnabled = false;
				ScrollRightArrow.isEnabled = false;
				return;
			}
			FixFirstToggle(cotegories);

			if (cotegories.Count == 0)
			{
				action.Call();
				ScrollLeftArrow.isEnabled = false;
				ScrollRightArrow.isEnabled = false;
				return;
			}

			NGUITools.SetActive(DepotMess, false);


			SubCategoryFacilityList res;
			// A sub-category missing from the response leaves the list empty rather than failing.
			if (!SetSubCategoryFacilityList(data, (int)cotegories[tabIndex],  out res))
			{
				ScrollLeftArrow.isEnabled = false;
				ScrollRightArrow.isEnabled = false;

				action.Call();
				return;
			}

			int index = 0;
			foreach(FacilityList facilityList in res.facilityLists)
			{

				GameObject item = NGUITools.AddChild(ScrollView.gameObject, ListObj);
				// Sets the whole scroll view hierarchy, including the new item, to the NGUI UI
				// layer.
				WindowManager.ChangeLayersRecursively(ScrollView.gameObject.transform, LayerMask.NameToLayer("NGUI : UI"));

				var script = item.GetComponent<InstitutionListItem>();
				if (script == null)
				{
					GameObject.Destroy(item);
					continue;
				}
				else if (!script.SetViewData(facilityList, false))
				{
					GameObject.Destroy(item);
					continue;
				}

				item.transform.localPosition = new Vector3( LIST_WIDTH * index, 0);
				item.name = "index : " + index + "FacilityId : " + facilityList.facilityId;
				ListObjs.Add(item);
				index++;


			}

			ScrollView.ResetPosition();
			ScrollLeftArrow.isEnabled = false;
			// The list starts at its left end, so the left arrow starts off and the right arrow is
			// on only when more than one page of items exists.
			ScrollRightArrow.isEnabled = ListObjs.Count > OnePageItemNum;
			action.Call();
		}

		/// <summary>
		/// Shows, per visible tab, how many facilities are currently buildable: a facility counts
		/// when its spec exists, the owner level meets its Condition1, and no BuildCountMax code is
		/// reported. E.g. three facilities, one needing a higher owner level and one at its build
		/// limit, show 1.
		/// </summary>
		void SetEnableBuildCount(List<BuildingUtility.SubCotegoryId> cotegories, InstListData data)
		{
			for(int i = 0; i < cotegories.Count; i++)
			{
				if(i >= Tabs.Count)
				{
					return;
				}

				// A tab showing a NEW banner hides its count instead, so banners must be set
				// first.
				if (Tabs[i].NewBanner.activeSelf)
				{
					NGUITools.SetActive(Tabs[i].enableBuildCountParent, false);
					continue;
				}

				int buildCount = 0;
				SubCategoryFacilityList res;
				if (!SetSubCategoryFacilityList(data, (int)cotegories[i], out res))
				{
					// A missing sub-category shows 0 but leaves the count's visibility as it was.
					Tabs[i].enableBuildCount.text = buildCount.ToString();
					continue;
				}

				foreach (FacilityList list in res.facilityLists)
				{
					var spec = ApplicationModel.Instance.GetCapitalizedBuildingSpec(list.facilityId);
					if (spec == null)
					{
						continue;
					}

					if ( spec.Condition1 > ApplicationModel.Instance.userInfo.ownerLevel)
					{
						continue;
					}

					string mess = string.Empty;
					List<HomeTown.FacilityConditionCode> facilityConditionCode = BuildingUtility.IsBuildableParameterCondition(list.levelupCost.conditions, ref mess);

					// The codes from the cost conditions are passed on to the overload that takes
					// the whole facility entry.
					BuildingUtility.IsBuildableParameterCondition(list, ref facilityConditionCode);

					if(facilityConditionCode.FindAll( x => x == HomeTown.FacilityConditionCode.BuildCountMax).Count != 0)
					{
						continue;
					}

					buildCount++;
				}

				NGUITools.SetActive(Tabs[i].enableBuildCountParent, true);
				Tabs[i].enableBuildCount.text = buildCount.ToString();
			}
		}

		/// <summary>
		/// A tab gets a NEW banner when any facility in its sub-category has newFlag 1; tabs beyond
		/// the fourth are ignored.
		/// </summary>
		void SetNewBanner(List<BuildingUtility.SubCotegoryId> cotegories, InstListData data)
		{
			for (int i = 0; i < cotegories.Count; i++)
			{
				if(i >= Tabs.Count)
				{
					return;
				}

				SubCategoryFacilityList res;
				if(!SetSubCategoryFacilityList(data, (int)cotegories[i], out res))
				{
					NGUITools.SetActive(Tabs[i].NewBanner, false);
					continue;
				}

				bool isNewBanner = res.facilityLists.FindAll(x =>  x.newFlag == 1 ).Count > 0;
				if(Tabs[i].NewBanner.activeSelf == isNewBanner)
				{
					continue;
				}
				NGUITools.SetActive(Tabs[i].NewBanner, isNewBanner);
			}
		} 

		/// <summary>
		/// Linear search of the response by sub-category id; returns false, with a null out value,
		/// when the id is absent.
		/// </summary>
		bool SetSubCategoryFacilityList(InstListData data, int subCategoryId, out SubCategoryFacilityList subCategoryFacility)
		{
			subCategoryFacility = data.res.subCategoryFacilities.Find(x => x.subCategoryId == subCategoryId);
			if (subCategoryFacility == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Depot, and any other value, maps to NONE.
		/// </summary>
		Define.CommonDefine.TownType ToCotegoryId(ListType type)
		{
			if( type == ListType.Life)
			{
				return CommonDefine.TownType.LIFE;
			}
			else if ( type == ListType.Traffic)
			{
				return CommonDefine.TownType.TRAFFIC;
			}
			else if ( type == ListType.Economy)
			{
				return CommonDefine.TownType.ECONOMY;
			}else if(type == ListType.Amusement)
			{
				return CommonDefine.TownType.AMUSEMENT;
			}
			else{
				return CommonDefine.TownType.NONE;
			}
		}

		/// <summary>
		/// Hides all four tabs, then shows and labels one tab per sub-category, up to four, in list
		/// order.
		/// </summary>
		void FixFirstToggle(List<BuildingUtility.SubCotegoryId> cotegories)
		{
			foreach(CategoryTabBase t in Tabs)
			{
				NGUITools.SetActive(t.Parent, false);
			}

			for (int i = 0; i < cotegories.Count; i++)
			{
				if (i >= Tabs.Count)
				{
					return;
				}
				NGUITools.SetActive(Tabs[i].Parent, true);

				string labelTextId;
				BuildingUtility.SubcotegoryNameDic.TryGetValue(cotegories[i], out labelTextId);
				Tabs[i].Name.text = GetText(labelTextId);
			}

			UpdateDisableCollider();
		}

		/// <summary>
		/// Slides items in from the right: every item is first placed at x = 1080, and those whose
		/// target is left of 1080 tween from there with staggered delays. With LIST_WIDTH 216,
		/// items 0..4 target 0, 216, 432, 648 and 864 with delays 0.2 to 0.6, while item 5 onward
		/// target 1080 and beyond and start at their own target with no delay.
		/// </summary>
		IEnumerator StartListAnimation(Action action = null)
		{
			if ( ListObjs.Count == 0)
			{
				// With no items there is nothing to tween, so the callback runs at once.
				action.Call();
				yield break;
			}

			int xPos = 0;
			float startDelayCount = LIST_START_DELAY;

			foreach (GameObject item in ListObjs)
			{
				var listTween = item.GetComponent<TweenPosition>();
				item.transform.localPosition = new Vector3(LIST_START_POS, 0);

				Vector3 fromPos = new Vector3(1080, 0);
				if (xPos < LIST_START_POS )
				{
					listTween.delay = startDelayCount;

				}
				else
				{
					listTween.delay = 0;
					fromPos = new Vector3(xPos, 0) ;
				}
				
				listTween.from = fromPos;
				listTween.to = new Vector3(xPos, 0);
				xPos += LIST_WIDTH;
				startDelayCount += LIST_START_DELAY_UP;
			}

			SetDragEffect();

			var uiMoveTween = ScrollView.GetComponent<UIPlayTween>();
			// The tween plays under an input guard; on completion, centering is enabled through
			// IsAnimationFinished, the caller's callback restores input, and the view recenters.
			StartCoroutine(uiMoveTween.CoAnimationPlayInputGuard(() => {
				IsAnimationFinished = true;
				action.Call();
				UICenterOnChild centerOnChild = ScrollView.GetComponent<UICenterOnChild>();
				if (centerOnChild != null)
				{
					centerOnChild.Recenter();
				}
			}));
		}

		/// <summary>
		/// Turns off item dragging when one page holds every item, and installs the onCenter
		/// handler that nudges the view away from the ends and updates the arrows.
		/// </summary>
		void SetDragEffect()
		{
			if (ListObjs.Count <= OnePageItemNum)
			{
				foreach ( GameObject item in ListObjs)
				{
					var scrollEffect = item.GetComponent<UIDragScrollView>();
					scrollEffect.enabled = false;
				}
			}

			UICenterOnChild centerOnChild = ScrollView.GetComponent<UICenterOnChild>();
			if (centerOnChild != null)
			{
				centerOnChild.onCenter = delegate(GameObject go)
				{
					int targetFramNum = LIST_LIMIT_LEFT;
					int centerIndex = ListObjs.FindIndex(x => x == go );

					// Short lists, and any centering before the slide-in finishes, keep both
					// arrows off.
					if(ListObjs.Count <= OnePageItemNum || !IsAnimationFinished )
					{
						ScrollView.Scroll(0);
						ScrollLeftArrow.isEnabled = false;
						ScrollRightArrow.isEnabled = false;
						return;
					}

					// With LIST_LIMIT_LEFT 3, centering on item 0 or 1 or on one of the last two
					// items nudges the view by scrollReturnSpeed in the opposite direction.
					// Arrows: e.g. with 8 items, center 4 enables both (4 ≥ 3 and 5 ≤ 5), while
					// center 5 disables the right arrow (6 > 5).
					if ( centerIndex < targetFramNum - 1)
					{
						ScrollView.Scroll(scrollReturnSpeed);
					}
					else if (centerIndex > ListObjs.Count - targetFramNum)
					{
						ScrollView.Scroll(-scrollReturnSpeed);
					}

					ScrollLeftArrow.isEnabled = centerIndex >= targetFramNum;
					ScrollRightArrow.isEnabled = (centerIndex + 1) <= ListObjs.Count - targetFramNum;
				};
			}
		}

		/// <summary>
		/// Cycles Life, Traffic, Economy, Amusement and back to Life, closes the panel and asks for
		/// the next category's list.
		/// </summary>
		public void ChangeCategoly()
		{
			if (InstData != null)
			{
				if (InstData.type == ListType.Amusement)
				{
					InstData.type = ListType.Life;
				}
				else
				{
					InstData.type += 1;
				}

				SetUIButtonSpriteToIcon(InstData.type);
				SeHandler.Instance.Play(SeHandler.Id.Umu1);
				Close();
				StartCoroutine(CoChangeCategoly());
			}
		}

		IEnumerator CoChangeCategoly()
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanel));

			// Waits on the panel's close through CoWaitFor before posting the selection cue for
			// the new category; the panel is refilled only when a new OpenInstitutionListPanel cue
			// arrives.
			yield return CoWaitFor(ElementState.Closing);

			OpenInstitutionList(InstData.type);
		}

		void OpenInstitutionList(ListType categoly)
		{
			// Depot has no case here, so no selection cue is posted for it.
			switch (categoly)
			{
				case ListType.Life:
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectLife));
					break;
				case ListType.Economy:
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectEconomy));
					break;
				case ListType.Traffic:
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectTraffic));
					break;
				case ListType.Amusement:
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectAmusement));
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Only changes the icon button's normal sprite; Icon.spriteName itself is set in
		/// SetViewData.
		/// </summary>
		public void SetUIButtonSpriteToIcon(ListType categoly)
		{
			if (IconButton != null)
			{
				switch (categoly)
				{
					case ListType.Life:
						IconButton.normalSprite = "UIparts_icon_under_life";
						break;
					case ListType.Economy:
						IconButton.normalSprite = "UIparts_icon_under_economy";
						break;
					case ListType.Traffic:
						IconButton.normalSprite = "UIparts_icon_under_traffic";
						break;
					case ListType.Amusement:
						IconButton.normalSprite = "UIparts_icon_under_amusement";
						break;

					default:
						break;
				}
			}
		}

		#region Sort

		/// <summary>
		/// Sorts each sub-category's list in place, so the sorted order is what SetViewData and the
		/// badge methods later read from the response.
		/// </summary>
		void SortToViewData(InstListData data)
		{
			facilities.Clear();
			foreach(SubCategoryFacilityList list in data.res.subCategoryFacilities)
			{
				list.facilityLists.Sort((x, y) => { return SortCondition(x, y);});
				facilities[(BuildingUtility.SubCotegoryId)list.subCategoryId] = list.facilityLists;
			}
		}


		/// <summary>
		/// Facilities without a spec go last; when both lack one, x is still reported as later.
		/// </summary>
		int SortCondition(FacilityList x, FacilityList y)
		{
			TownInstitutionSpec xSpec = model.GetCapitalizedBuildingSpec(x.facilityId);
			if (xSpec == null)
			{
				return 1;// null ならば x を後にする
			}

			TownInstitutionSpec ySpec = model.GetCapitalizedBuildingSpec(y.facilityId);
			if (ySpec == null)
			{
				return -1; // null ならば y を後にする
			}

			return SortCompareByBuildOk(x, y);
		}

		/// <summary>
		/// Orders facilities by: within the owner's level before above it, no blocking conditions
		/// before some, under the build limit before at or over it, then higher required owner
		/// level first, then lower facility id.
		/// </summary>
		int SortCompareByBuildOk(FacilityList x, FacilityList y)
		{
			TownInstitutionSpec xSpec = model.GetCapitalizedBuildingSpec(x.facilityId);
			TownInstitutionSpec ySpec = model.GetCapitalizedBuildingSpec(y.facilityId);

			if( IsOverOwnerLevel(xSpec.Condition1) && !IsOverOwnerLevel(ySpec.Condition1))
			{
				return 1; // x がオーナーランク指定地の範囲外の場合は後にする
			}

			if( !IsOverOwnerLevel(xSpec.Condition1) && IsOverOwnerLevel(ySpec.Condition1))
			{
				return -1; // y がオーナーランク指定地の範囲外の場合は x を先にする
			}

			// なんとなく施設建設条件文字返し

			string xMess = string.Empty;
			List<HomeTown.FacilityConditionCode> xFacilityConditionCode = BuildingUtility.IsBuildableParameterCondition( x.levelupCost.conditions, ref xMess);
			BuildingUtility.IsBuildableParameterCondition(x, ref xFacilityConditionCode);

			string yMess = string.Empty;
			List<HomeTown.FacilityConditionCode> yFacilityConditionCode = BuildingUtility.IsBuildableParameterCondition(y.levelupCost.conditions, ref yMess);
			BuildingUtility.IsBuildableParameterCondition(y, ref yFacilityConditionCode);

			// A facility is buildable only when both condition checks report no codes at all.
			bool xCanBuild = xFacilityConditionCode.Count == 0;
			bool yCanBuild = yFacilityConditionCode.Count == 0;

			if(xCanBuild && !yCanBuild)
			{
				return -1; // y が建設できない場合は x を先にする
			}
			else if(!xCanBuild && yCanBuild)
			{
				return 1; // x が建設できない場合は　後にする
			}

			if((x.count >= x.countMax && y.count >= y.countMax) || (x.count < x.countMax && y.count < y.countMax))
			{
				// x y どちらも建設条件上限台数オーバーか、どちらもオーバーしていない場合は、オーナーランク順で並び替える
				return SortCompareByOwnerLv(x, y); 
			}else if(x.count < x.countMax && y.count >= y.countMax)
			{
				return -1;  // y が建設条件台数上限を越えている場合は x を先にする
			}else if(x.count >= x.countMax  && y.count < y.countMax)
			{
				return 1; // x が建設条件台数上限を越えている場合は後にする
			}
			return 0; // ありえないが、netbeans に怒られん為に...
		}

		int SortCompareByOwnerLv(FacilityList x, FacilityList y)
		{
			TownInstitutionSpec xSpec = model.GetCapitalizedBuildingSpec(x.facilityId);
			if (xSpec == null)
			{
				return 1;
			}

			TownInstitutionSpec ySpec = model.GetCapitalizedBuildingSpec(y.facilityId);
			if (ySpec == null)
			{
				return -1;
			}

			// Descending by required level: x needing 10 and y needing 5 gives -(10 - 5) = -5, so
			// x sorts first.
			int compare = ( -1 * (xSpec.Condition1 - ySpec.Condition1) ); // オーナーランク順
			if (compare != 0)
			{
				return compare;
			}
			return SortCompareByFacilityId(x, y);
		}

		/// <summary>
		/// Final tiebreak, ascending by facility id, so two distinct facilities never compare
		/// equal.
		/// </summary>
		int SortCompareByFacilityId(FacilityList x, FacilityList y)
		{
			return x.facilityId - y.facilityId;
		}

		/// <summary>
		/// True only when the required level is strictly above the owner's level; e.g. owner level
		/// 7 with a requirement of 7 is allowed, while 8 is over.
		/// </summary>
		bool IsOverOwnerLevel(int level)
		{
			return model.userInfo.ownerLevel < level;
		}

		void PutLog(BuildingUtility.SubCotegoryId id, List<FacilityList> facilities)
		{
			string put = "| ======== " + id + " =========|\n";
			foreach(FacilityList f in facilities)
			{
				TownInstitutionSpec tSpec = model.GetCapitalizedBuildingSpec(f.facilityId);

				put += "name : " + tSpec.CompanyName + " facilityId : " + f.facilityId + " \n";
				put += "countMax : " + f.countMax + " count : " + f.count + " \n";
				put += "建設数" + f.count + " 建設可能最大数" + f.countMax + " 建設可能 ? " + (f.count <= f.countMax) +" \n";
				put += "必要オーナーレベル : " + tSpec.Condition1 +" \n";
				put += "| ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~|\n";
			}

		}

		#endregion
	}
}
