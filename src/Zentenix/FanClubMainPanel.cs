/*
 * Drives the fan club top screen: it fills the status widgets, plan slots and selectable plan list
 * from a FanClubModel, and plays the result and festival events. Cues on the FanClub stream are
 * routed by OnReceivedCue to their handlers. MainPanelOpen must arrive first, because it stores
 * the model that every later handler and MainPanelSet read. Button clicks turn into outgoing cues,
 * and a plan row selects a plan through the SetSelectPlanId callback, which enables Decide. Result
 * events run as coroutines that chain one SimpleEventPlayer playback after another, then post a
 * point update to the top bar and wait for it.
 */
namespace Zentenix
{
	using Define;

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// 後援会トップパネル処理.
	/// </summary>
	public class FanClubMainPanel : UIElement, ICueReceiverBase, ICueReceiver<FanClubCue>
	{
		/// <summary>
		/// Inspector-assigned buttons; Start hooks all five to OnClickButton, which tells them
		/// apart by UIButton.current.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			public UIButton Main;

			public UIButton Detail;

			public UIButton PlanList;

			public UIButton Decide;

			public UIButton Cancel;
		}

		/// <summary>
		/// Inspector-assigned widgets of the top view, rewritten by MainPanelSet on every refresh.
		/// </summary>
		[Serializable]
		public class TopWidgets
		{
			public UISprite CenterLogo;

			public UILabel FanClubNameLv;
			public UILabel FanClubLv;

			public UILabel FanClubMember;
			public UILabel FanClubUpperMember;

			public UILabel HomeTownMember;
			public UILabel ForecastAudience;
			public UILabel ForecastIncome;

			public UILabel ExecuteButtonLabel;
			public UILabel ExecuteEnableNum;

			/// <summary>
			/// Plan slot parents, numbered 1, 2, 3 and so on in array order and checked against
			/// planningMax and the current plan list.
			/// </summary>
			public GameObject[] Plans;

			/// <summary>
			/// PlanObj and FanFesObj are switched so that only one of them is active, depending on
			/// FanClub.FanFesta.
			/// </summary>
			public GameObject PlanObj;
            public GameObject FanFesObj;
			/// <summary>
			/// LimitObj shows when membership reaches its maximum below level 10; InexecutableObj
			/// shows when no plan slot is free.
			/// </summary>
			public GameObject LimitObj;
			public GameObject InexecutableObj;
        }

		/// <summary>
		/// Scroll view and row prefab for the selectable plan list built by PlanListSet.
		/// </summary>
		[Serializable]
		public class PlanListWidgets
		{
			public UIScrollView ScrollView;
			public GameObject PlanPrefab;
		}

		/// <summary>
		/// Seconds added per row to the entry tween delay, so the first-page rows slide in one
		/// after another.
		/// </summary>
		private const float ListAnimationDeley = 0.1f;
		/// <summary> リストで出現させる個数 </summary>
		private const int ListMaxNum = 3;
		/// <summary> アイテムの高さ </summary>
		private const int ListItemHeight = 160;
		/// <summary>通常勝利</summary>
		private const int NomalResult = 1;
		/// <summary>祭り獲得</summary>
		private const int FanFesResult = 2;

		public ButtonGroup Buttons;
		public TopWidgets Widgets;
		public PlanListWidgets PlanList;

		public FacilityPrefabManager facilityPrefabManager;
		public GameObject planPrefab;
		public  GameObject SimpleEventPlayer;
		public GameObject eventArea;

		/// <summary>
		/// Built on the first received cue and reused for every later one.
		/// </summary>
		private Cue.CallBackTable<FanClubCue> callBackTable;
		/// <summary>
		/// Set only from the first MainPanelOpen cue; every other handler and MainPanelSet
		/// dereference it, so that cue must come before any other.
		/// </summary>
		private FanClubModel FanClub;
		private SimpleEventPlayer eventPlayer;
		private FanClubSceneWorker fanClubSceneWorker;
		// 選択した計画の数字
		public int selectPlanId = 0;

		/// <summary>
		/// Caches the prefab manager and registers for FanClub stream cues; all five buttons share
		/// one click handler.
		/// </summary>
		private void Start()
		{
			facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
			AddCueReceiver(Cue.Stream.FanClub, this);

			// ボタンイベントの登録
			UIButton[] btn = {Buttons.PlanList,Buttons.Main,Buttons.Detail, Buttons.Decide,Buttons.Cancel };
			UIButtonDelegater.DelegateAddAll( OnClickButton,btn);
		}

		/// <summary>
		/// Unregisters from the cue stream and drops the prefab references before the base teardown
		/// runs.
		/// </summary>
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			PlanList.PlanPrefab = null;
			this.planPrefab = null;
			this.SimpleEventPlayer = null;
			base.OnDestroy();
		}

		/// <summary>
		/// The table maps each handled cue ID to its handler and is created lazily on the first
		/// call.
		/// </summary>
		public void OnReceivedCue(FanClubCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<FanClubCue>
				{
					{ FanClubCue.Id.MainPanelOpen, OnReceivedCue_MainPanelOpen },
					{ FanClubCue.Id.FanFestPlanExecuteResult, OnReceivedCue_FanFesResult },
					{ FanClubCue.Id.FanPlanResultEvent, OnReceivedCue_FanResult },
					// 再起動を入れる
					{ FanClubCue.Id.MainPanelReOpen, OnReceivedCue_ReOpen },
				};
			}
			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Redraws the top view on a reopen. For the two error types it pops the help button,
		/// closes the schedule panel if the error came from there, and opens the detail view. It
		/// then shows any pending result or festival event and turns input back on.
		/// </summary>
		private void OnReceivedCue_ReOpen(FanClubCue cue)
		{
			// The parameter must hold a boxed int, which is unboxed and then converted to the
			// panel type enum.
			FanClubCue.ConfirmPanelType type = (FanClubCue.ConfirmPanelType)(int)cue.parameter;
			MainPanelSet();
            
			if (this.fanClubSceneWorker == null)
			{
				fanClubSceneWorker = SceneManager.FindWorker<FanClubSceneWorker>();
			}
			if (type == FanClubCue.ConfirmPanelType.PlanCancelError ||
				type == FanClubCue.ConfirmPanelType.SchedulePanelError)
			{
				// ヘルプボタンを先に消す
				var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBarSceneWorker != null)
				{
					topBarSceneWorker.HelpButton.Pop();
				}
				// 再起動結果をスケジュールに返す。
				if( type == FanClubCue.ConfirmPanelType.SchedulePanelError)
				{
					// For a SchedulePanelError the schedule panel is expected to exist, because
					// Close is called on the lookup result without a check.
					FanClubSchedulePanel panel = UIElement.FindElement<FanClubSchedulePanel>();
					panel.Close();
				}
				this.Detail();
			}
			// 結果があれば表示する
			if (FanClub.FanPlanResult)
			{
				// Both flags come from one fanClubResult value (1 for a result, 2 for a festival),
				// so at most one branch runs.
				this.PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.FanPlanResultRequest));
			}
			else if (FanClub.FanFestaEvent)
			{
				StartCoroutine(CoFanFesEvent());
			}
			// Restores input that the Decide click turned off.
			AllowInput = true;
		}

		/// <summary>
		/// The parameter must be a ReportFanClubPlanResult response. The top view is redrawn before
		/// the result events start playing.
		/// </summary>
		void OnReceivedCue_FanResult(FanClubCue cue)
		{
			Zentenix.ProtocolService.ReportFanClubPlanResult.Response Result = (Zentenix.ProtocolService.ReportFanClubPlanResult.Response)cue.parameter;
			MainPanelSet();
			StartCoroutine(CoResultEventPlay(Result));
		}

		/// <summary>
		/// The parameter must be an ExecuteFanFestPlan response; it is played as a single festival
		/// result.
		/// </summary>
		private void OnReceivedCue_FanFesResult(FanClubCue cue)
		{
			Zentenix.ProtocolService.ExecuteFanFestPlan.Response Result = (Zentenix.ProtocolService.ExecuteFanFestPlan.Response)cue.parameter;
			MainPanelSet();
			StartCoroutine(CoResultFesEventPlay(Result));
		}

		/// <summary>
		/// Stores the model and sets the help scene only on the first open. On every open it
		/// rebuilds the top view and plan list, clears the selection, opens the panel and plays the
		/// opening sound. It then starts a pending result request or the festival event.
		/// </summary>
		private void OnReceivedCue_MainPanelOpen(FanClubCue cue)
		{
			if (this.FanClub == null)
			{
				this.FanClub = (FanClubModel)cue.parameter;
				var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBarSceneWorker != null)
				{
					topBarSceneWorker.HelpButton.SetSceneId(Define.UnifiedUrl.Id.Id_104450);
				}
			}

			this.MainPanelSet();
			// 計画リスト生成
			this.PlanListSet();

			// Clears any earlier choice, so Decide stays disabled until a plan row calls back with
			// true.
			this.SetSelectPlanId(false, 0);

			Open();
			SeHandler.Instance.Play(3);

			if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.ID_052))
			{
				// 説明中に音が被るので、１説明はＳＥを鳴らさない
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.ID_052, () => { });
			}

			// 結果があれば表示する
			if (FanClub.FanPlanResult)
			{
				this.PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.FanPlanResultRequest));
			}
			else if (FanClub.FanFestaEvent)
			{
				StartCoroutine(CoFanFesEvent());
			}
		}

		/// <summary>
		/// Rebuilds the plan list from scratch. It sorts all plans, finds the highest plan the
		/// current facility level qualifies for, keeps that plan and every plan at or above its
		/// Level, and hands the rows to SetupListAnimation.
		/// </summary>
		private void PlanListSet()
		{
			PlanList.ScrollView.GetComponent<UIScrollContent>().ClearAll();
			List<GameObject> planObjects = new List<GameObject>();

			var plans = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanPlanningMainSpecDic();
			// Sorts by InstLevel, then by PlanId. For example, (InstLevel 2, PlanId 5), (1, 9) and
			// (1, 3) end up in the order (1, 3), (1, 9), (2, 5).
			plans.Sort((a, b) =>
			{
				if (a.InstLevel == b.InstLevel)
				{
					return a.PlanId - b.PlanId;
				}
				else
				{
					return a.InstLevel - b.InstLevel;
				}
			});
			// This is the last sorted plan whose InstLevel is at or below the facility level. If
			// no plan qualifies, Last throws InvalidOperationException.
			var sub = plans.Where(p => p.InstLevel <= FanClub.facilityInfo.level).Last();
			List<FanPlanningListSpec> showList = new List<FanPlanningListSpec>();
			// それよりレベルが上のリスト
			foreach (var p in plans)
			{
				// Plans whose Level is below that plan's Level are dropped; equal or higher ones
				// keep their sorted order.
				if (p.Level < sub.Level)
				{
					continue;
				}
				showList.Add(p);
			}
			foreach (var p in showList)
			{
				GameObject child = AddChild(PlanList.ScrollView.gameObject, PlanList.PlanPrefab);
				// Each row gets the facility level and SetSelectPlanId as its selection callback.
				child.GetComponent<FanClubPlanDetailValues>().PlanDetailSet(p, this.FanClub.facilityInfo.level, SetSelectPlanId);
				planObjects.Add(child);
			}
			this.SetupListAnimation(PlanList.ScrollView, planObjects, ListItemHeight, ListMaxNum);
		}


		/// <summary>
		/// Stores the chosen plan id; the Decide button is enabled exactly when enable is true.
		/// </summary>
		private void SetSelectPlanId(bool enable, int id)
		{
			this.selectPlanId = id;
			if (enable)
			{
				this.Buttons.Decide.isEnabled = true;
			}
			else
			{
				this.Buttons.Decide.isEnabled = false;
			}
		}

		/// <summary>
		/// Places each row at its slot, -itemHeight * i. Only the first page of rows slides in. For
		/// example, with 5 rows, height 160 and 3 per page, the slots are 0, -160, -320, -480 and
		/// -640. Rows 0 to 2 tween in with delays of 0, 0.1 and 0.2 seconds, while rows 3 and 4 sit
		/// still at -480 and -640.
		/// </summary>
		private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay = 0f, float incrementalDelay = ListAnimationDeley)
		{
			scrollView.GetComponent<UIScrollContent>().SortSimple();

			for (int i = 0; i != itemList.Count; ++i)
			{
				var item = itemList[i].gameObject;
				item.transform.localPosition = new Vector3(0f, (float)-itemHeight * i, 0f);
			}

			// Reset after the rows are laid out, so the scroll view measures the final content.
			scrollView.ResetPosition();

			int displayItemCount = Math.Min(itemList.Count, itemCountInPage);
			// Visible rows start one panel height below the top, out of view, and are moved there
			// at once so they do not flash in their final slots before the tween begins.
			float offset = -scrollView.panel.height;
			for (int i = 0; i != displayItemCount; ++i)
			{
				var item = itemList[i].gameObject;
				var tweenPosition = item.GetComponent<TweenPosition>();
				tweenPosition.from = new Vector3(0f, offset, 0f);
				tweenPosition.to = new Vector3(0f, (float)-itemHeight * i, 0f);
				tweenPosition.delay = startDelay + incrementalDelay * i;
				item.transform.localPosition = new Vector3(0f, offset, 0f);
			}
			// Rows past the first page lose their TweenPosition, so only the first page animates.
			for (int i = displayItemCount; i < itemList.Count; ++i)
			{
				var item = itemList[i];
				Destroy(item.GetComponent<TweenPosition>());
				item.transform.localPosition = new Vector3(0f, (float)-itemHeight * i, 0f);
			}
		}

		/// <summary>
		/// Redraws the top view from the model: facility image, plan slots or festival view, member
		/// and forecast figures, free slot count and level labels. Every label follows the same
		/// pattern: the wildcard is set first, then GetText is called.
		/// </summary>
		private void MainPanelSet()
		{
			// いったんクリア
			Widgets.CenterLogo.gameObject.DestroyChildren();
			PutFacilityImage(Widgets.CenterLogo.gameObject, 7, this.FanClub.facilityInfo.level);

			if (FanClub.FanFesta)
			{
				Widgets.FanFesObj.SetActive(true);
				Widgets.PlanObj.SetActive(false);
			}
			else
			{
				Widgets.FanFesObj.SetActive(false);
				Widgets.PlanObj.SetActive(true);

				// Slot numbering starts at 1. For example, with planningMax 2, one active plan and
				// 3 slots, slot 1 shows that plan, slot 2 is empty and slot 3 shows the level
				// caption.
				int id = 1;
				foreach (var planObj in Widgets.Plans)
				{
					foreach (Transform child in planObj.transform)
					{
						Destroy(child.gameObject);
					}
					GameObject planItemObj = NGUITools.AddChild(planObj, this.planPrefab);
					// Slots beyond planningMax show a level caption instead of a plan.
					if (this.FanClub.fanClubFigureInfo.planningMax < id)
					{
						planItemObj.GetComponent<FanClubSettingPlanItem>().SetLvCaption(id);
					}
					else if (this.FanClub.fanClubFigureInfo.fanClubPlan.Count >= id)
					{
						var plan = this.FanClub.fanClubFigureInfo.fanClubPlan[id - 1];
						planItemObj.GetComponent<FanClubSettingPlanItem>().SetSettingPlanItem(plan);
					}
					else
					{
						planItemObj.GetComponent<FanClubSettingPlanItem>().SetEmpty();
					}
					id++;
				}
			}

			var Data = this.FanClub.fanClubFigureInfo.fanClubInfo;
			// フォロワー数
			SetWildCard(AdvDefine.kID_122, Data.membership.ToString());
			Widgets.FanClubMember.text = GetText(TextId.FANCLUB_FAN_COUNT);
			// フォロワー数最大
			SetWildCard(AdvDefine.kID_123, this.FanClub.fanClubFigureInfo.memvershipMax.ToString());
			Widgets.FanClubUpperMember.text = GetText(TextId.FANCLUB_FAN_COUNTMAX);

			// Membership as a percentage of the maximum; for example, 500 of 500 gives 100. When
			// the maximum is 0, float division gives Infinity for a positive membership, or NaN
			// for zero, which fails the test.
			var per = ((float)Data.membership / (float)FanClub.fanClubFigureInfo.memvershipMax) * 100;
			if (per >= 100 && this.FanClub.facilityInfo.level < 10)
			{
				this.Widgets.LimitObj.SetActive(true);
			}
			else
			{
				this.Widgets.LimitObj.SetActive(false);
			}

			// 地元人口
			SetWildCard(AdvDefine.kID_8, Data.population.ToString());
			Widgets.HomeTownMember.text = GetText(TextId.FANCLUB_POPULATION_COUNT);
			// 来客予想
			SetWildCard(AdvDefine.kID_124, Data.forecastSpectator.ToString());
			Widgets.ForecastAudience.text = GetText(TextId.FANCLUB_FORCAST_VISITORS_COUNT);
			// 予想収益
			SetWildCard(AdvDefine.kID_125, Data.forecastPoint.ToString());
			Widgets.ForecastIncome.text = GetText(TextId.FANCLUB_FORCAST_REVENUE_YP);
			// 実行できる枠
			int PlanFullNum = FanClub.fanClubFigureInfo.planningMax - FanClub.fanClubFigureInfo.planning;
			if (PlanFullNum <= 0)
			{
				Buttons.PlanList.isEnabled = false;
				this.Widgets.InexecutableObj.SetActive(true);
				Widgets.ExecuteEnableNum.gameObject.SetActive(false);
			}
			else
			{
				Buttons.PlanList.isEnabled = true;
				this.Widgets.InexecutableObj.SetActive(false);
				Widgets.ExecuteEnableNum.gameObject.SetActive(true);
				// 実行できる枠
				SetWildCard(AdvDefine.kID_129, PlanFullNum.ToString());
				Widgets.ExecuteEnableNum.text = GetText(TextId.FANCLUB_PLAN_EXECUTION_COUNT);
			}
			// 実行数
			SetWildCard(AdvDefine.kID_127, this.FanClub.fanClubFigureInfo.planning.ToString());
			// 実行枠数
			SetWildCard(AdvDefine.kID_128, this.FanClub.fanClubFigureInfo.planningMax.ToString());
			Widgets.ExecuteButtonLabel.text = GetText(TextId.FANCLUB_PLAN_EXECUTION);
			//後援会Lv
			SetWildCard(AdvDefine.kID_121, this.FanClub.facilityInfo.level.ToString());
			Widgets.FanClubNameLv.text = GetText(TextId.FANCLUB_OFFICE_LV); 
			Widgets.FanClubLv.text = GetText(TextId.COMM_PARAMETER_LEVEL) + this.FanClub.facilityInfo.level;
		}

		/// <summary>
		/// Instantiates the facility prefab for the given type and level under parent. It then
		/// shifts the instance by its widget bounds centre, so the image is centred on the parent's
		/// origin.
		/// </summary>
		private void PutFacilityImage(GameObject parent, int type, int level)
		{
			GameObject res = this.facilityPrefabManager.GetPrefab(type, level);
			GameObject inst = AddChild(parent, res);
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(inst.transform);
				  inst.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0.0f);
		}

		/// <summary>
		/// Plays the single festival result, then updates the top-bar points and waits until that
		/// task finishes.
		/// </summary>
		private IEnumerator CoResultFesEventPlay(Zentenix.ProtocolService.ExecuteFanFestPlan.Response result)
		{
			yield return StartCoroutine(CoFanPlanResultEvent(result.fanClubPlanResultInfo, FanFesResult));
			SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(result.pointInfo));
			yield return WaitTask(taskPoint);
		}

		/// <summary>
		/// Plays each reported result in turn and waits for each playback before starting the next.
		/// It then updates points and finally plays the festival event if one is pending.
		/// </summary>
		private IEnumerator CoResultEventPlay(Zentenix.ProtocolService.ReportFanClubPlanResult.Response result)
		{
			// Stops without any event if the response or either of its parts is null; MainPanelSet
			// has already run by then.
			if (result == null || result.fanClubPlanResultInfo == null || result.pointInfo ==null)
			{
				yield break;
			}
			foreach (var r in result.fanClubPlanResultInfo)
			{
				yield return StartCoroutine(CoFanPlanResultEvent(r, NomalResult));
			}
			SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(result.pointInfo));
			yield return WaitTask(taskPoint);
			if (FanClub.FanFestaEvent)
			{
				yield return StartCoroutine(CoFanFesEvent());
			}
		}

		/// <summary>
		/// ポイント更新タスク
		/// </summary>
		private IEnumerator UpdatePointAction(Zentenix.ProtocolService.Param.PointInfo info)
		{
			// Posts the same top-bar point update as the result coroutines and waits until the
			// posted task finishes.
			SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(info));
			yield return WaitTask(taskPoint);
		}
		/// <summary>
		/// 祭りイベント演出.
		/// </summary>
		private IEnumerator CoFanFesEvent()
		{
			// Each playback adds a fresh SimpleEventPlayer under eventArea and stores it in
			// eventPlayer. The area is hidden again once Play finishes.
			this.eventArea.SetActive(true);
			GameObject go = NGUITools.AddChild(this.eventArea, this.SimpleEventPlayer);
			this.eventPlayer = go.GetComponent<SimpleEventPlayer>();
			// 画像
			this.eventPlayer.SetImageId(20045);
			var serifs = TextSecretaryTable.GetSerifSet(20045);

			SeHandler.Instance.Play(110);

			yield return eventPlayer.Play(serifs, null);

			this.eventArea.SetActive(false);
		}

		/// <summary>
		/// Builds the dialogue for one plan result and plays it. It starts with the success,
		/// failure or festival opening lines, then appends one block for each reward present:
		/// points, members, skill item and players.
		/// </summary>
		private IEnumerator CoFanPlanResultEvent(Zentenix.ProtocolService.Param.FanClubPlanResultInfo resultInfo, int eventType)
		{
			this.eventArea.SetActive(true);
			GameObject go = NGUITools.AddChild(this.eventArea, this.SimpleEventPlayer);
			this.eventPlayer = go.GetComponent<SimpleEventPlayer>();
			SecretarySerifSet[] serifs = null;
			// The plan spec supplies the event title, the receiver sprite and, for festival
			// results, the kID_662 wildcard.
			var plan = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanPlanningListSpec(resultInfo.planId);
			if (eventType == NomalResult)
			{
				// サブタイトル
				eventPlayer.SetImageId(20046);
				// A result of 0 picks one opening set and any other value picks the other.
				if (resultInfo.result == 0)
				{
					// 成功
					serifs = TextSecretaryTable.GetSerifSet(20046);
				}
				else
				{
					serifs = TextSecretaryTable.GetSerifSet(20047);
				}
			}
			else
			{
				// 実行結果
				SetWildCard(AdvDefine.kID_662, plan.Name);
				serifs = TextSecretaryTable.GetSerifSet(20048);
				// サブタイトル
				eventPlayer.SetImageId(20047);
			}
			// タイトル
			eventPlayer.SetEventTitle(plan.Name);

			var receiver = new EventPanelFanClubResult.Receiver();

			receiver.spriteName = plan.ImageId;
			// After the first reward block has been appended, each later block uses its alternate
			// set instead. For example, membership uses 20049 when it comes first but 20055 after
			// a point gain.
			bool second = false;

			if (resultInfo.ypGain > 0)
			{
				second = true;
				SetWildCard(AdvDefine.kID_24, resultInfo.ypGain.ToString());
				serifs = GetSerifSet(serifs, TextSecretaryTable.GetSerifSet(20050));
			}
			if (resultInfo.membership > 0)
			{
				SetWildCard(AdvDefine.kID_54, resultInfo.membership.ToString());
				if (!second)
				{
					serifs = GetSerifSet(serifs, TextSecretaryTable.GetSerifSet(20049));
				}
				else
				{
					serifs = GetSerifSet(serifs, TextSecretaryTable.GetSerifSet(20055));
				}
				second = true;
			}
			// A skill item is shown only when both its id and its count are positive.
			if (resultInfo.fanClubSkillList.skillId > 0 && resultInfo.fanClubSkillList.count > 0)
			{
				var effectItemInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(resultInfo.fanClubSkillList.skillId);
				SetWildCard(AdvDefine.kID_66, effectItemInfo.Name);
				SetWildCard(AdvDefine.kID_67, resultInfo.fanClubSkillList.count.ToString());
				// The composed text is fetched while kID_66 still holds the item name, and is then
				// written back into kID_66.
				string wkText = GetText(TextId.FANCLUB_REWARD_ITEM_WC);
				SetWildCard(AdvDefine.kID_66, wkText);
                if(!second)
                {
                    serifs = GetSerifSet(serifs, TextSecretaryTable.GetSerifSet(20051));
                }
                else
                {
                    serifs = GetSerifSet(serifs, TextSecretaryTable.GetSerifSet(20057));
                }
				second = true;
			}

			// An empty player list adds nothing, which also keeps GetSerifPlayerListSet from
			// indexing an empty list.
			if (resultInfo.fanClubPlayerLists.Count > 0)
			{
				serifs = GetSerifPlayerListSet(serifs, resultInfo.fanClubPlayerLists, second);
			}

			yield return eventPlayer.Play(serifs, receiver);
			this.eventArea.SetActive(false);
		}

		/// <summary>
		/// Appends one player block chosen by how many players there are. With 1 player it sets the
		/// full name and uses 20052 or 20058. With 2 players it sets two short last names and uses
		/// 20053 or 20059. With 3 or more it sets three names and uses 20054 or 20060, and any
		/// players past the third are ignored.
		/// </summary>
		private SecretarySerifSet[] GetSerifPlayerListSet(SecretarySerifSet[] serif, List<Zentenix.ProtocolService.Param.FanClubPlayerList> players, bool second)
		{
			// kID_54 now holds the first player's popularity, replacing any membership value set
			// before this call.
			SetWildCard(AdvDefine.kID_54, players[0].popularity.ToString());
			for (int i = 1; i <= players.Count; i++)
			{
				PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(players[i - 1].cardId, players[i - 1].originalplayerId);
				if (i == 1 && players.Count == 1)
				{
					SetWildCard(AdvDefine.kID_62, playerSpec.FullName);
					if (!second)
					{
						serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20052));
					}
					else
					{
						serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20058));
					}
					return serif;
				}
				else
				{
					if ( i == 1)
					{
						SetWildCard(AdvDefine.kID_104, playerSpec.LastNameShort);
					}
					else if (i == 2)
					{
						SetWildCard(AdvDefine.kID_246, playerSpec.LastNameShort);
						if (players.Count > i)
						{
							// With more than two players, the loop continues to the third instead
							// of closing with the two-player set.
							continue;
						}
						if (!second)
						{
							serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20053));
						}
						else
						{
							serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20059));
						}
						return serif;
					}
					else if (i == 3)
					{
						SetWildCard(AdvDefine.kID_247, playerSpec.LastNameShort);
						if (!second)
						{
							serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20054));
						}
						else
						{
							serif = GetSerifSet(serif, TextSecretaryTable.GetSerifSet(20060));
						}
						return serif;
					}
				}
			}
			return serif;
		}

		/// <summary>
		/// Returns a new array holding beforeList followed by addList; the input arrays are left
		/// unchanged. beforeList must not be null, because the List constructor rejects null.
		/// </summary>
		public SecretarySerifSet[] GetSerifSet(SecretarySerifSet[] beforeList, SecretarySerifSet[] addList)
		{
			var result = new List<SecretarySerifSet>(beforeList);
			foreach (var a in addList)
			{
				result.Add(a);
			}
			SecretarySerifSet[] send = new SecretarySerifSet[result.Count];
			for (int i = 0; i < send.Length; i++)
			{
				send[i] = result[i];
			}
			return send;
		}

		/// <summary>
		/// Plays one sound for Main and Cancel and another for the other buttons, then acts on the
		/// clicked button. Cancel does nothing beyond its sound here.
		/// </summary>
		private void OnClickButton()
		{
			if (UIButton.current == this.Buttons.Cancel ||
				 UIButton.current == this.Buttons.Main)
			{
				SeHandler.Instance.Play(1);
			}
			else
			{
				SeHandler.Instance.Play(0);
			}

			if (UIButton.current == Buttons.Main)
			{
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.FanClubPanelEnd));
				Close();
			}
			else if (UIButton.current == Buttons.PlanList)
			{
				// When the status is 2603, the plan list is not opened; a caution panel with the
				// Match error type opens instead.
				if( this.FanClub.fanClubFigureInfo.status  == 2603)
				{
					PostCue(new FanClubCue(Cue.Category.Data, FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Match));
				}
				else if (!this.FanClub.FanFesta)
				{
					PlanList.ScrollView.ResetPosition();
					// Outside a festival, the plan list is reset to its top and played in; during
					// a festival, the festival plan is executed directly.
					this.Play();
					SeHandler.Instance.Play(4);
				}
				else
				{
					PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.FanFestPlanExecute));
				}
			}
			else if (UIButton.current == Buttons.Decide)
			{
				// Input stays off until AllowInput is set back, which OnReceivedCue_ReOpen and
				// AutoAllowInputSet do.
				this.AllowInput = false;
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.SchedulePanelOpenRequest).With(this.selectPlanId));
			}
			else if (UIButton.current == Buttons.Detail)
			{
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.DetailPanelOpen));
			}
		}
		/// <summary>
		/// Lets other code turn this panel's input on or off.
		/// </summary>
		public void AutoAllowInputSet(bool value)
		{
			this.AllowInput = value;
			return;
		}
	}
}
