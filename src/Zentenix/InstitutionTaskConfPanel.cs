/*
 * Shows a confirmation popup for a running construction task in one of three layouts: cancel the
 * build, or finish it at once with enough or too few of the held item. Open cues on the HomeTownUI
 * stream choose the layout and call SetViewData, which fills in the name and opens the panel.
 * Update then follows the task's countdown timer each frame: it closes the panel when the timer
 * ends and refreshes the finish price as time passes. Clicks post decision cues and close the
 * panel. While the static isFromSelectedBuilding flag is set, these paths also cancel the building
 * selection and reopen the menu panel.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class InstitutionTaskConfPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		/// <summary>
		/// Inspector-assigned widgets for the cancel layout. Parent is the root that is toggled to
		/// show or hide the layout.
		/// </summary>
		[Serializable]
		public class ConfCancel
		{
			public UIButtonCustom Decide;
			public UILabel Name;
			public UILabel Time;
			public UIButtonCustom CloseWindow;
			public GameObject Parent;
		}
		/// <summary>
		/// Widgets for one immediate-finish layout. One instance serves the enough case and one the
		/// too-few case; Caption shows the price and HaveItemCount the held amount.
		/// </summary>
		[Serializable]
		public class ConfImmediate
		{
			public UIButtonCustom Decide;
			public UILabel Name;
			public UILabel Time;
			public UILabel Caption;
			public UILabel HaveItemCount;
			public UIButtonCustom CloseWindow;
			public GameObject Parent;
		}

		/// <summary>
		/// Payload of the immediate-finish decision: the task id and the price that was shown when
		/// the player confirmed.
		/// </summary>
		public class ImmediateParam
		{
			public long taskId;
			public int yc;

			public ImmediateParam(long taskId, int yc)
			{
				this.taskId = taskId;
				this.yc = yc;
			}
		}
		public ConfCancel Cancel;
		public ConfImmediate NotShortageImmediate;
		public ConfImmediate ShortageImmediate;
		private ProtocolService.Param.TaskInfo info;
		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		private ApplicationModel model;
		/// <summary>
		/// When set, UIECloseFinished opens the caution panel that reports the changed price.
		/// </summary>
		private bool isChangeImmeditateYc = false;			// 建設完了時間変更によるYC変化の検出
		private int immediateYc = 999999999;						// 建設の完了見積金額(初期値に大きな値を入れて、初回取得時の判定をクリアしている)
		public enum ConfPanelType
		{
			None,
			BuildCancel,            		// 建設キャンセル
			NotShortageImmediate,			// 即時完了(つくたまが足りている)
			ShortageImmediate,				// 即時完了(つくたまが不足している)
		}
		/// <summary>
		/// Update reads this each frame; None stops all countdown tracking.
		/// </summary>
		public ConfPanelType PanelType;

		/// <summary>
		/// True from the shop button press until the shop helper's callback runs. It is static, so
		/// other classes can read it, and it is reset on destroy.
		/// </summary>
		public static bool isOpenTsukutamaWindow = false;

		/// <summary>選択中の建物から開いたことを示す変数</summary>
		public static bool isFromSelectedBuilding = false;

		void Start()
		{
			UIButton[] clickEvents = new[]
			{
				Cancel.Decide,
				Cancel.CloseWindow,
				NotShortageImmediate.Decide,
				NotShortageImmediate.CloseWindow,
				ShortageImmediate.Decide,
				ShortageImmediate.CloseWindow,
			};
			UIButtonDelegater.DelegateAddAll(OnClick, clickEvents);
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			model = MonoBehaviourSingleton<ApplicationModel>.Instance;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			RemoveCueReceiver(this);
			// The static flags are reset here so that they do not carry over into a later
			// instance.
			isFromSelectedBuilding = false;
			isOpenTsukutamaWindow = false;
		}

		void Update()
		{
			if (PanelType == ConfPanelType.NotShortageImmediate || PanelType == ConfPanelType.ShortageImmediate)
			{
				// A missing or zero timer means the build has ended, so the else branch closes the
				// panel.
				var Timer = BuildingCountDownTask.GetTimer(info.townItemId, (HomeTown.FacilityKind)info.facilityKind);
				if (Timer != null && Timer.span != TimeSpan.Zero)
				{
					// Sets the HomeTownTime wildcard from the remaining span, then fetches the
					// finish-time text for whichever layout is shown.
					SetWildCard(TextWildCard.HomeTownTime, TimeUtility.TimeSpanToStr(Timer.span));
					if (PanelType == ConfPanelType.NotShortageImmediate)
					{
						NotShortageImmediate.Time.text = GetText(TextId.TICKET_HOMETOWN_FINISH_TIME);
					}
					if (PanelType == ConfPanelType.ShortageImmediate)
					{
						ShortageImmediate.Time.text = GetText(TextId.TICKET_HOMETOWN_FINISH_TIME);
					}
				}
				else
				{
					isChangeImmeditateYc = false;
					PanelType = ConfPanelType.None;
					if(isFromSelectedBuilding)
					{
						PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
						isFromSelectedBuilding = false;
						HomeTownUIMenuPanel.IsOpen = true;
					}
					Close(null);
					return;
				}

				// The price is recomputed from the whole remaining seconds each frame. Example: on
				// the first pass immediateYc is still the sentinel, so the caption is filled with
				// no warning. If a later frame's price differs from the stored one, the flag is
				// set and the panel closes, so that UIECloseFinished shows the price-change
				// notice.
				var sec = (long)Timer.span.TotalSeconds;
				var recoverPoint = model.GetBuildCompletePrice(sec);
				if (immediateYc != recoverPoint)				// 完了時間変更によるYC変化を検出する
				{
					if (immediateYc != 999999999)
					{
						isChangeImmeditateYc = true;
						// Close is only requested here. The caption is still updated and the new
						// price stored below, so the same change is not detected again on the next
						// frame.
						Close(null);
					}
					SetWildCard(TextWildCard.HomeTownYC, recoverPoint.ToString());
					if (PanelType == ConfPanelType.NotShortageImmediate)
					{
						NotShortageImmediate.Caption.text = GetText(TextId.TICKET_HOMETOWN_CONFIRM);
					}
					if (PanelType == ConfPanelType.ShortageImmediate)
					{
						ShortageImmediate.Caption.text = GetText(TextId.TICKET_HOMETOWN_CONFIRM);
					}
					immediateYc = recoverPoint;			// 現在のYC変化を保存する
				}
			}
			// 即座に完了が可能な建設物が完了し、同時に、キャンセル確認ボタンが押された場合への対応
			else if (PanelType == ConfPanelType.BuildCancel)
			{
				var Timer = BuildingCountDownTask.GetTimer(info.townItemId, (HomeTown.FacilityKind)info.facilityKind);
				// Unlike the immediate branch, this one never reads the price. It only closes the
				// panel when the timer is missing or zero.
				if (Timer == null || Timer.span == TimeSpan.Zero)
				{
					PanelType = ConfPanelType.None;
					if (isFromSelectedBuilding)
					{
						PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
						isFromSelectedBuilding = false;
						HomeTownUIMenuPanel.IsOpen = true;
					}
					Close(null);
				}
			}
		}

		private void OnClick()
		{
			// Input is blocked at the start of every click and re-enabled in UIECloseFinished.
			// Each matching branch below calls Close.
			Basic.AllowInput = false;
			// 建設キャンセル
			if (UIButton.current == Cancel.Decide)
			{
				// Only the task id is posted; the cancel itself is left to the receiver of the
				// cue.
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.DecideBuildCancel).With(info.taskId));
				if(isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
					isFromSelectedBuilding = false;
					HomeTownUIMenuPanel.IsOpen = true;
				}
				SeHandler.Instance.Play(SystemSeID.Click);
				Close(null);
			}
			// つくたま充足時の即完了
			else if (UIButton.current == NotShortageImmediate.Decide)
			{
				// Sends immediateYc, the price last stored by Update and shown in the caption,
				// rather than a freshly calculated price.
				var immediateParam = new ImmediateParam(info.taskId, immediateYc);
				if (isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
					// A separate cue id is posted when the panel was opened from a selected
					// building.
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.DecideBuildImmediateFromSelectedBuilding).With(immediateParam));
					isFromSelectedBuilding = false;
					HomeTownUIMenuPanel.IsOpen = true;
				}
				else
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.DecideBuildImmediate).With(immediateParam));
				}
				SeHandler.Instance.Play(SystemSeID.Click);
				PanelType = ConfPanelType.None;
				isChangeImmeditateYc = false;
				Close(null);
			}
			// 建設キャンセル ポップ  x ボタン
			else if (UIButton.current == Cancel.CloseWindow)
			{
				if (isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
					isFromSelectedBuilding = false;
					HomeTownUIMenuPanel.IsOpen = true;
				}
				SeHandler.Instance.Play(SystemSeID.Cancel);
				Close(null);
			}
			// 建設完了ポップ(つくたまあり)  x ボタン
			else if (UIButton.current == NotShortageImmediate.CloseWindow)
			{
				if (isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
					isFromSelectedBuilding = false;
					HomeTownUIMenuPanel.IsOpen = true;
				}
				SeHandler.Instance.Play(SystemSeID.Cancel);
				Close(null);
			}
			// 建設完了ポップ(つくたま不足)  ショップへ ボタン
			else if (UIButton.current == ShortageImmediate.Decide)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				isOpenTsukutamaWindow = true;
				// The selection cancel is deferred into the shop callback, so the building stays
				// selected while the shop is open, while this panel closes right away.
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(result =>
				{
					if (isFromSelectedBuilding)
					{
						PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
						isFromSelectedBuilding = false;
						HomeTownUIMenuPanel.IsOpen = true;
					}
					isOpenTsukutamaWindow = false;
				});
				Close(null);
			}
			// 建設完了ポップ(つくたま不足)  x ボタン
			else if (UIButton.current == ShortageImmediate.CloseWindow)
			{
				if (isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
					isFromSelectedBuilding = false;
					HomeTownUIMenuPanel.IsOpen = true;
				}
				SeHandler.Instance.Play(SystemSeID.Cancel);
				Close(null);
			}
		}

		/// <summary>
		/// Shows the deferred price-change notice first, then unblocks input and resets PanelType
		/// so that Update stops tracking.
		/// </summary>
		private void UIECloseFinished()
		{
			if (isChangeImmeditateYc)
			{
				// 完了時間変更によるYCの変化を通知する
				HomeTownUICautionPanel.SendMess param = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.ChangeImmediateYC);
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(param));
			}
			Basic.AllowInput = true;
			PanelType = ConfPanelType.None;
			PostCueNR(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CloseFinishedTaskConfPanel));
		}

		private void UIEOpenFinished()
		{
			Basic.AllowInput = true;
			PostCueNR(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.OpenFinishedTaskConfPanel));
		}

		/// <summary>
		/// Resets the price tracking to the sentinel so the first Update does not count as a
		/// change, and hides all three layouts. It then builds the name with a suffix in
		/// parentheses. Example: levels 2 and 3 give the name followed by the level text, 2, the
		/// arrow text, the level text and 3. Level 0 to 1 gives the new-build text, and equal
		/// levels give the TRANSLATE_BUILD text.
		/// </summary>
		private void SetViewData(ConfPanelType type, ProtocolService.Param.TaskInfo info)
		{
			isChangeImmeditateYc = false;
			immediateYc = 999999999;								// 初回取得時に、YC変化が生じないように初期化を行う
			PanelType = type;
			this.info = info;
			NGUITools.SetActive(Cancel.Parent, false);
			NGUITools.SetActive(ShortageImmediate.Parent, false);
			NGUITools.SetActive(NotShortageImmediate.Parent, false);

			var name = string.Empty;
			// A facility kind other than stadium or institution leaves the name empty before the
			// suffix is added.
			if (info.facilityKind == (int)HomeTown.FacilityKind.BaseballStadium)
			{
				var spec = model.GetBaseballBuildingSpec(info.facilityId);
				name = spec.Name;
			}
			else if (info.facilityKind == (int)HomeTown.FacilityKind.Institution)
			{
				var spec = model.GetCapitalizedBuildingSpec(info.facilityId);
				name = spec.CompanyName;
			}
			if (info.levelBefore == 0 && info.levelAfter == 1)
			{
				name = name + HomeTownUIUtility.ParenthesesStyle(GetText(TextId.HOMETOWN_NEW_BUILD));
			}
			else if (info.levelBefore == info.levelAfter)
			{
				name = name + HomeTownUIUtility.ParenthesesStyle(GetText(TextId.HOMETOWN_TRANSLATE_BUILD));
			}
			else
			{
				var text = GetText(TextId.COMM_PARAMETER_LEVEL) + info.levelBefore + GetText(TextId.COMM_ARROW_RIGHT) + GetText(TextId.COMM_PARAMETER_LEVEL) + info.levelAfter;
				name = name + HomeTownUIUtility.ParenthesesStyle(text);
			}

			if (type == ConfPanelType.NotShortageImmediate)
			{
				NotShortageImmediate.Name.text = name;
				NotShortageImmediate.HaveItemCount.text = HomeTownUIUtility.GetHaveTukutamaCount();
				NGUITools.SetActive(NotShortageImmediate.Parent, true);
			}
			else if (type == ConfPanelType.ShortageImmediate)
			{
				ShortageImmediate.Name.text = name;
				ShortageImmediate.HaveItemCount.text = HomeTownUIUtility.GetHaveTukutamaCount();
				NGUITools.SetActive(ShortageImmediate.Parent, true);
			}
			else if (type == ConfPanelType.BuildCancel)			// 建設のキャンセル
			{
				Cancel.Name.text = name;
				// In the cancel layout the countdown label is handed to the task's timer, so the
				// timer, not Update, drives the remaining-time display.
				var Timer = BuildingCountDownTask.GetTimer(info.townItemId, (HomeTown.FacilityKind)info.facilityKind);
				Timer.labelCountDown = Cancel.Time;
				NGUITools.SetActive(Cancel.Parent, true);
			}
			SeHandler.Instance.Play(SystemSeID.SE_ERROR);
			UpdateDisableCollider();
			// Input stays blocked until UIEOpenFinished re-enables it after opening.
			Basic.AllowInput = false;
			Open(null);
		}

		public void OnReceivedCue(HomeTownUICue cue)
		{
			if (callBackTableHTUI == null)
			{
				// Three ids are handled here. The selected-building variant sets the static flag
				// before the shared immediate handler runs.
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{HomeTownUICue.Id.SelectBuildCancel			, OnReceivedCue_SelectBuildCancel},
					{HomeTownUICue.Id.SelectBuildImmediate		, OnReceivedCue_SelectBuildImmediate},
					{HomeTownUICue.Id.SelectBuildImmediateFromSelectedBuilding	, (x)=> {
						isFromSelectedBuilding = true;
						OnReceivedCue_SelectBuildImmediate(x);
					}},
				};
			}
			callBackTableHTUI.Execute(cue);
		}

		private void OnReceivedCue_SelectBuildCancel(HomeTownUICue cue)
		{
			SetViewData(ConfPanelType.BuildCancel, cue.parameter as ProtocolService.Param.TaskInfo);
		}

		/// <summary>
		/// Chooses the layout by comparing the current finish price with pointInfo.vm. Example: a
		/// price of 50 with vm 50 gives NotShortageImmediate, while vm 49 gives ShortageImmediate.
		/// Without a timer, nothing opens.
		/// </summary>
		private void OnReceivedCue_SelectBuildImmediate(HomeTownUICue cue)
		{
			ProtocolService.Param.TaskInfo info = cue.parameter as ProtocolService.Param.TaskInfo;
			var Timer = BuildingCountDownTask.GetTimer(info.townItemId, (HomeTown.FacilityKind)info.facilityKind);
			if (Timer == null) return;

			var recoverPoint = model.GetBuildCompletePrice((long)Timer.span.TotalSeconds);
			ConfPanelType type = (recoverPoint <= MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm) ?
				ConfPanelType.NotShortageImmediate : ConfPanelType.ShortageImmediate;
			SetViewData(type, info);
		}

		/// <summary>
		/// Runs the same steps as the table entry for SelectBuildImmediateFromSelectedBuilding.
		/// </summary>
		private void SelectBuildImmediateFromSelectedBuildingCallback(HomeTownUICue x)
		{
			isFromSelectedBuilding = true;
			OnReceivedCue_SelectBuildImmediate(x);
		}
	}
}
