/*
 * Fills one slot of the fan club plan list in one of three states, each shown by activating its
 * own group: empty, a caption naming the level that unlocks the slot, or a set plan. A set plan
 * shows the opponent logo when a team is assigned. It then shows either its result sprite or a
 * cancel button that posts a cancel-confirm cue with the plan's frame id, plus its start time and
 * plan icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix {
	public class FanClubSettingPlanItem : MonoBehaviourExtends {
		public LvCapGroup LvCap;
		public EmptyGroup Empty;
		public SettingGroup Setting;

		public void SetEmpty(){
			Empty.EmptyObj.SetActive(true);
		}

		public void SetLvCaption(int count){
			var data = 0;
			// Finds the first level from 1 to 10 whose PracticablePlanNum equals count. If count
			// is 3 and level 4 is the first with 3, the caption shows 4; with no match it shows 0.
			for (int i = 1; i <= 10; i++) {
				var spec = ApplicationModel.Instance.GetFanClubSpec(i);
				if (spec.PracticablePlanNum == count) {
					data = spec.Level;
					break;
				}
			}
			SetWildCard(TextWildCard.FanClubLevel, data.ToString());
			LvCap.LvLabel.text = GetText(TextId.FANCLUB_AVAILABLE_LV);
			LvCap.LvObj.SetActive(true);
		}

		public void SetSettingPlanItem(FanClubPlan plan){
			Setting.SetObj.SetActive(true);

			//teamIdの中身があったらアイコン画像を差し込む
			if (0 < plan.teamId) {
				TeamLogoManager.Instance.SetTeamLogoWidget(Setting.EnemyLogo, plan.teamLogo);
			}

			// A positive result must be one of the three keys in resultSpriteNameDic; a result of
			// zero or less shows the cancel button instead.
			if(0 < plan.result){
				Setting.ResultObj.SetActive(true);
				Setting.Result.spriteName = resultSpriteNameDic[plan.result];

			}else{
				Setting.CancelButton.gameObject.SetActive(true);
				//キャンセルボタンの制御
				EventDelegate.Add(Setting.CancelButton.onClick,() => {
					PostCue (new FanClubCue (Cue.Category.UI, FanClubCue.Id.PlanChancelRequestConfirm)
						.With (plan.frameID));
				});
			}

			//基礎各項目のset
			var datetime = plan.startTime;
			const string format = "MM/dd HH:mm";
			var dateTime = DateTime.ParseExact(datetime, format, System.Globalization.CultureInfo.InvariantCulture);
			// Splits the time onto two lines, so "04/12 18:00" becomes "04/12" over "18:00".
			// ParseExact throws FormatException for any other layout.
			var setDateTime = dateTime.ToString("MM/dd\nHH:mm");

			Setting.ScheduleLabel.text = setDateTime;
			var planSpec = ApplicationModel.Instance.GetFanPlanningListSpec(plan.planId);
			Setting.Plan.spriteName = planSpec.ImageId;
		}

		private readonly Dictionary<int, string> resultSpriteNameDic = new Dictionary<int, string>()
		{
			{(int)Zentenix.Result.GameResultMessageType.Win, "UIparts_result_win"},
			{(int)Zentenix.Result.GameResultMessageType.Lose, "UIparts_result_lose"},
			{(int)Zentenix.Result.GameResultMessageType.Draw, "UIparts_result_draw"},
		};

		#region Serialize
		[Serializable]
		public class LvCapGroup{
			public GameObject LvObj;
			public UILabel LvLabel;
		}

		[Serializable]
		public class EmptyGroup{
			public GameObject EmptyObj;
		}

		[Serializable]
		public class SettingGroup{
			public GameObject SetObj;
			public UISprite EnemyLogo, Result;
			public GameObject ResultObj;
			public UIButton CancelButton;
			public UILabel ScheduleLabel;
			public UISprite Plan; //予定の記号用
		}
		#endregion

	}
}
