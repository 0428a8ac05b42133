/*
 * Fills one game cell from a GameResult: it shows the result through ResultListValues and stores
 * the game id, then picks one of three states. A finished game shows its end marker, and a planned
 * game shows its plan icon. Both disable the toggle and return early, so only an open game gets
 * the click handler.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// One game cell in a schedule row; its state decides whether it can be selected.
	/// </summary>
	public class FanClubScheduleValues : MonoBehaviourExtends
	{
		public ScheduleObjects Schedule;
		public long gameId;

		public void ScheduleValueSet(GameResult res, long myTeamId)
		{
			var result = new GameResultList(res, myTeamId);
			var resultObj = GetComponent<ResultListValues>();
			resultObj.SetResultListPennantDataNew(result);
			resultObj.ChangeVisibleScoreNew(result);
			// Zero means the game is undecided; CheckUnkownGame relies on that.
			gameId = res.gameId;

			//toggleはここだけ
			GetComponent<UIToggle>().enabled = true;
			Schedule.Schedule.gameObject.SetActive(true);

			//試合終了処理
			if (res.result >= (int)Zentenix.Result.GameResultMessageType.Win) {
				// Any result at or above Win counts as finished.
				Schedule.GameEnd.SetActive(true);
				Schedule.Schedule.gameObject.SetActive(false);
				GetComponent<UIToggle>().enabled = false;
				return;
			}

			//plan設定処理
			if (res.planId > 0) {
				// This is checked after the finished case, so a finished game with a plan shows
				// only the end marker.
				Schedule.PlanSet.SetActive(true);
				var planSpec = ApplicationModel.Instance.GetFanPlanningListSpec(res.planId);
				Schedule.PlanIcon.spriteName = planSpec.ImageId;
				GetComponent<UIToggle>().enabled = false;
				return;
			}

			//ボタン処理
			EventDelegate.Add(Schedule.Button.onClick, () =>
			{
				SeHandler.Instance.Play(0);
				// The cue carries gameCnt, not gameId.
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.ScheduleButtonClick).With(res.gameCnt));
			});
		}

		#region Serialize
		[System.Serializable]
		public class ScheduleObjects {
			public UILabel Schedule;
			public GameObject PlanSet;
			public UISprite PlanIcon;
			public GameObject GameEnd;
			public UIButton Button;
		}
		#endregion
	}
}
