/*
 * Shows a small popup for one facility picked from a list, filled from a SendData that carries the
 * facility data and a world position, and turns its two buttons into cues on the HomeTownUI
 * stream. Open, close and build-after-MP-recovery requests arrive as HomeTownUICue messages, which
 * a callback table built on first use dispatches. The static IsClose flag is shared state: the
 * update loop, the scroll-wheel check and the auto-close timer do nothing while it is true, and
 * the close handlers set it back. While the panel is open, updateTime grows each frame, and
 * CloseTimer closes the panel once it reaches DISPLAY_TIME.
 */
using UnityEngine;

namespace Zentenix
{
	public class InstitutionMiniPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		/// <summary>
		/// Payload of the OpenMiniPanel cue: the facility to show and a world-space position that
		/// sets the panel's horizontal placement.
		/// </summary>
		public class SendData
		{
			public ProtocolService.Param.FacilityList facilityList;
			public Vector3 pos;
			public SendData(ProtocolService.Param.FacilityList f, Vector3 p)
			{
				facilityList = f;
				pos = p;
			}
		}

		public UILabel Yp;
		public UILabel Mp;
		public UILabel Name;
		public UILabel Size;
		public UILabel BuildTime;
		public UILabel Life;
		public UILabel Traffic;
		public UILabel Economy;
		public UILabel Amusement;
		public UIButtonCustom ToDetail;
		public UIButtonCustom ToBuild;
		public UIPanel InstListPanel;
		public UIEventTrigger eventTrigger;
		/// <summary>
		/// Static, so every instance and other classes share one flag. It starts true, so nothing
		/// updates until the first open cue arrives.
		/// </summary>
		static public bool IsClose = true;

		private ApplicationModel Model;
		private Cue.CallBackTable<HomeTownUICue> callBackTable;
		private SendData windowData;
		private ProtocolService.Param.FacilityList facilityList;
		private UILabel kyoutouStar;
		private UILabel haveKyoutouStar;
		private GameObject UnitIconYpMp;
		private GameObject UnitIconStar;
		/// <summary>
		/// Seconds of accumulated updateTime after which CloseTimer stops waiting and the panel
		/// closes.
		/// </summary>
		private readonly float DISPLAY_TIME = 30;

		private void Start()
		{
			var self = this;
			// Cues are received only after this registration, so cues posted before Start runs
			// never reach this panel.
			base.AddCueReceiver(Cue.Stream.HomeTownUI, self);
			var clickEvents = new[]
			{
				ToDetail,
				ToBuild,
			};
			Model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			UIButtonDelegater.DelegateAddAll(OnClick, clickEvents);
			// A click on the background trigger counts as a non-wheel background event, which also
			// restores the normal draw mode, the task icon and the bottom menu.
			EventDelegate.Add(eventTrigger.onClick, RecieveCloseMiniPanelEvent);
			kyoutouStar = gameObject.FindChild<UILabel>("Label_Allstar_Count").NoLocalize();
			haveKyoutouStar = gameObject.FindChild<UILabel>("Label_Allstar_Possessions").NoLocalize();
			UnitIconYpMp = gameObject.FindChild("Icon_1");
			UnitIconStar = gameObject.FindChild("Icon_2");
		}

		void LateUpdate()
		{
			// Any nonzero scroll while the panel is open closes it, without the extra cues and the
			// cancel sound that a background click produces.
			var wheelDelta = Input.GetAxis("Mouse ScrollWheel");
			if (IsClose) return;
			if (wheelDelta != 0)
			{
				OnBackgroundEvent(true);
			}
		}
		/// <summary>
		/// Seconds the panel has stayed open. It is reset to zero when an open panel is refreshed
		/// with new data and when the panel closes, and CloseTimer compares it with DISPLAY_TIME.
		/// </summary>
		private float updateTime = 0;
		void Update()
		{		
			if (IsClose) return;
			updateTime += Time.deltaTime;	
		}

		System.Collections.IEnumerator ClickWaitCo;
		/// <summary>
		/// Blocks input through WindowManager for waitTime seconds, then releases it and runs
		/// action. OnClick uses the action to clear ClickWaitCo so that a new click is accepted.
		/// </summary>
		System.Collections.IEnumerator ClickWait(float waitTime, System.Action action)
		{
			WindowManager.InputGuard(true);
			yield return new WaitForSeconds(waitTime);
			WindowManager.InputGuard(false);
			if (null != action) action();
		}

		private void OnClick()
		{
			// While the one-second guard coroutine runs, further clicks are ignored, so a double
			// tap cannot post the detail or build cues twice.
			if (null != ClickWaitCo) return;

			ClickWaitCo = ClickWait(1, () =>
			{
				ClickWaitCo = null;
			});

			StartCoroutine(ClickWaitCo);
	
			if (UIButton.current == ToDetail)
			{
				SeHandler.Play(SystemSeID.Click);
				// Opens the information panel in its ToBuild mode for the facility from the last
				// open cue, then closes this panel.
				var instInfoparam = new InstitutionInformationPanel.SendData(InstitutionInformationPanel.WindowType.ToBuild, windowData.facilityList);
				base.PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenInstitutionInfo).With(instInfoparam));
				OnReceivedCue_CloseMiniPanel();
			}
			else if (UIButton.current == ToBuild)
			{
				ExecuteBuild();
			}
		}

		/// <summary>
		/// ShowBuildErrorWindow fills param and returns a condition code. InadequateMp requests MP
		/// recovery ticket info. Any other non-None code shows the caution panel and returns the
		/// town to normal draw mode. None selects the facility and opens building creation.
		/// </summary>
		private void ExecuteBuild()
		{
			// This is posted before the outcome is known, so the facility list panel is closed
			// even when building fails.
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseInstitutionListPanel));
			HomeTownUICautionPanel.SendMess param = new HomeTownUICautionPanel.SendMess();
			var errorCode = BuildingUtility.ShowBuildErrorWindow(facilityList, ref param);
			if (errorCode != HomeTown.FacilityConditionCode.None)
			{
				if (errorCode != HomeTown.FacilityConditionCode.InadequateMp)
				{
					OnReceivedCue_CloseMiniPanel();
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(param));
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));    // 進捗アイコン
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
					return;
				}
			}

			if (errorCode != HomeTown.FacilityConditionCode.None)
				if (errorCode == HomeTown.FacilityConditionCode.InadequateMp)
				{
					// The recovery target carries the facility's MP cost and a callback that
					// returns the town to normal draw mode.
					var target = new HomeTownSceneWorker.MpRecoverTarget(facilityList.mp, () =>
					{
						PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
					});
					var info = new object[] { target, facilityList };
					PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetMpRecoverTicketInfo).With(info));
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));    // 進捗アイコン
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
					OnReceivedCue_CloseMiniPanel();
					return;
				}
			// On the success path the bottom menu is hidden here, while both failure paths above
			// reopen it.
			SeHandler.Play(SystemSeID.Click);
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectBuildFacility).With(facilityList));
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenCreateBuilding).With(facilityList));
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseBottomMenuBar));
			OnReceivedCue_CloseMiniPanel();

		}

		private void RecieveCloseMiniPanelEvent()
		{
			OnBackgroundEvent(false);
		}

		/// <summary>
		/// A click (isWheel false) restores the normal draw mode, task icon and bottom menu, closes
		/// the list panel and plays the cancel sound. A scroll only closes this panel. In both
		/// cases the panel closes only if it is open.
		/// </summary>
		private void OnBackgroundEvent(bool isWheel)
		{
			if (false == isWheel)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseInstitutionListPanel));
				SeHandler.Play(SystemSeID.Cancel);
			}
			if (!IsClose)
				OnReceivedCue_CloseMiniPanel();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			ClickWaitCo = null;
			base.RemoveCueReceiver(this);
		}

		public void OnReceivedCue(HomeTownUICue cue)
		{
			if (callBackTable == null)
			{
				// Only these three ids have handlers in this panel. CloseMiniPanel discards the
				// cue because closing needs no data.
				callBackTable = new Cue.CallBackTable<HomeTownUICue>
				{
					{HomeTownUICue.Id.OpenMiniPanel			, OnReceivedCue_OpenMiniPanel},
					{HomeTownUICue.Id.CloseMiniPanel		, (x)=>OnReceivedCue_CloseMiniPanel()},
					{HomeTownUICue.Id.MPRecoverToBuild		, OnReceivedCue_MPRecoverToBuild},
				};
			}
			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Does nothing when the panel is already closed. Clearing facilityList means a later open
		/// cue for the same facility is not skipped.
		/// </summary>
		private void OnReceivedCue_CloseMiniPanel()
		{
			if (IsClose) return;
			IsClose = true;
			facilityList = null;
			Close(null);
		}
		private void OnReceivedCue_OpenMiniPanel(HomeTownUICue cue)
		{
			// Precondition: the cue parameter is a SendData.
			windowData = cue.parameter as SendData;

			// Reopening for the facility already shown is ignored. Example: a panel showing
			// facility 12 gets another open cue for 12 and returns at once. A cue for 15 refreshes
			// the labels and the position.
			if (facilityList != null && facilityList.facilityId == windowData.facilityList.facilityId)
				return;

			// If the panel was closed, input stays blocked during opening until UIEOpenFinished
			// re-enables it. If it was already open, the content is swapped in place, the timer
			// restarts and input is re-enabled immediately.
			Basic.AllowInput = false;

			SetViewData(windowData.facilityList);
			SetPos(windowData.pos);
			if (IsClose)
			{
				IsClose = false;
				Open(null);
				return;
			}
			updateTime = 0.0f;
			Basic.AllowInput = true;
		}

		/// <summary>
		/// Marks the panel open without calling Open, reloads the facility and retries the build.
		/// It then runs the close-finished cleanup directly, so the state ends as closed.
		/// </summary>
		private void OnReceivedCue_MPRecoverToBuild(HomeTownUICue cue)
		{
			IsClose = false;
			facilityList = cue.parameter as ProtocolService.Param.FacilityList;
			SetViewData(facilityList);
			ExecuteBuild();
			UIECloseFinished();
		}

		/// <summary>
		/// Re-enables the input that was blocked in OnReceivedCue_OpenMiniPanel and starts the
		/// auto-close wait.
		/// </summary>
		private void UIEOpenFinished()
		{
			Basic.AllowInput = true;
			StartCoroutine(CloseTimer(() => Close(null)));
		}
		
		/// <summary>
		/// Resets the shared state and posts CloseMiniPanelSelf. Clearing ClickWaitCo lets the next
		/// open accept clicks even if the guard coroutine was cut short.
		/// </summary>
		private void UIECloseFinished()
		{
			updateTime = 0.0f;
			IsClose = true;
			facilityList = null;
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseMiniPanelSelf));
			ClickWaitCo = null;
		}

		/// <summary>
		/// Yields once per frame while the panel is open and updateTime is below DISPLAY_TIME. The
		/// loop ends in either case, so the action runs on timeout and also after a close from
		/// elsewhere. Example: after 30 seconds open without a refresh, the loop exits and Close is
		/// called.
		/// </summary>
		private System.Collections.IEnumerator CloseTimer(System.Action action)
		{
			while (false == IsClose && updateTime < DISPLAY_TIME) yield return null;
			action.Call();
		}

		/// <summary>
		/// data is stored as the current facility before the spec lookup. So facilityList is set
		/// even when no spec is found, and in that case the labels keep their old text.
		/// </summary>
		private void SetViewData(ProtocolService.Param.FacilityList data)
		{
			facilityList = data;
			var specs = Model.GetCapitalizedBuildingSpec(data.facilityId);
			if (specs == null) return;
			Name.text = specs.CompanyName;
			Size.text = specs.Length.ToString() + GetText(TextId.COMM_MULTIPLICATION) + specs.Width.ToString();
			// A positive star cost switches to star mode: the required-star and held-star labels
			// and icon replace the Yp/Mp labels and icon. Otherwise the Yp/Mp view shows data.ap
			// and data.mp.
			if (data.kyoutouStar > 0)
			{
				NGUITools.SetActive(Yp.gameObject, false);
				NGUITools.SetActive(Mp.gameObject, false);
				NGUITools.SetActive(kyoutouStar.gameObject, true);
				NGUITools.SetActive(haveKyoutouStar.gameObject, true);
				NGUITools.SetActive(UnitIconYpMp, false);
				NGUITools.SetActive(UnitIconStar, true);
				kyoutouStar.text = data.kyoutouStar.ToString();
				haveKyoutouStar.text = GetText(TextId.HOMETOWN_NOW_STAR_COUNT, new WildCardValue
				{
					{TextWildCard.Count,MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.kyoutouStar.ToString()}
				});
			}
			else
			{
				NGUITools.SetActive(Yp.gameObject, true);
				NGUITools.SetActive(Mp.gameObject, true);
				NGUITools.SetActive(kyoutouStar.gameObject, false);
				NGUITools.SetActive(haveKyoutouStar.gameObject, false);
				NGUITools.SetActive(UnitIconYpMp, true);
				NGUITools.SetActive(UnitIconStar, false);
				Yp.text = data.ap.ToString();
				Mp.text = data.mp.ToString();
			}
			BuildTime.text = data.compTime;

			var conditionLog = string.Empty;
			var facilityCondition = BuildingUtility.IsBuildableParameterCondition(facilityList.levelupCost.conditions, ref conditionLog);
			BuildingUtility.IsBuildableParameterCondition(facilityList, ref facilityCondition);

			SetEffects(HomeTown.FacilityEffectCode.Life, Life, data.effects);
			SetEffects(HomeTown.FacilityEffectCode.Economy, Economy, data.effects);
			SetEffects(HomeTown.FacilityEffectCode.Traffic, Traffic, data.effects);
			SetEffects(HomeTown.FacilityEffectCode.Amusement, Amusement, data.effects);
		}

		/// <summary>
		/// Converts the world position into the list panel's local space and keeps only x. The
		/// panel is placed at that x, and its tween runs from y 8 to y 0 at the same x.
		/// </summary>
		private void SetPos(Vector3 pos)
		{
			var uiPos = InstListPanel.transform.InverseTransformPoint(pos);
			var tween = base.gameObject.GetComponent<TweenPosition>();
			tween.to = new Vector3(uiPos.x, 0);
			tween.from = new Vector3(uiPos.x, 8);
			transform.localPosition = new Vector3(uiPos.x, transform.localPosition.y);
		}

		/// <summary>
		/// Finds the first effect whose type equals the code's integer value. No match blanks the
		/// label; a match shows the value through AddPlusMark.
		/// </summary>
		private void SetEffects(HomeTown.FacilityEffectCode code, UILabel label, System.Collections.Generic.List<ProtocolService.Param.Effects> effects)
		{
			var specifiedEffects = effects.Find(x => x.type == (int)code);
			if (specifiedEffects == null) label.text = string.Empty;
			else label.text = BuildingUtility.AddPlusMark(specifiedEffects.value);
		}

		private void CloseMiniPanelCallback(HomeTownUICue x)
		{
			OnReceivedCue_CloseMiniPanel();
		}
	}
}
