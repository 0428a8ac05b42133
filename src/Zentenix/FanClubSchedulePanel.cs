/*
 * Shows the fan club schedule panel: a bonus table, a league ranking and a scrolling list of game
 * rows grouped by start time. A SchedulePanelOpen cue stores the plan id and league type and
 * builds all three parts from the server response. A ScheduleButtonClick cue stores the chosen
 * game count and enables the decision button, which then posts a ConfirmPanelOpenRequest cue
 * carrying both values. When some row holds an undecided game, a coroutine waits until the scroll
 * view is active again and hands the rows to GameListSetAnimation with that row's index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public class FanClubSchedulePanel : UIElement, ICueReceiver<FanClubCue> {
		private const int ListItemHeight = 160;
		public BonusWidget Bonus;
		public UnknownGameInfoCollection UnknownGameCollection;
		public ScheduleListWidgets ScheduleList;
		public UIButton DecisionButton;
		public UIButton CancelButton;
		private Cue.CallBackTable<FanClubCue> callBackTable;
		private int selectId, gameCnt, leagueType;
		private FanClubMainPanel underPanel;
		private FanClubSceneWorker fanClubSceneWorker;

		void Start(){
			underPanel = UIElement.FindElement<FanClubMainPanel>();
			// Stays disabled until a ScheduleButtonClick cue has supplied a game count.
			DecisionButton.isEnabled = false;
			AddCueReceiver(Cue.Stream.FanClub, this);
			EventDelegate.Add(DecisionButton.onClick, OnClickDecideButton);
			EventDelegate.Add(CancelButton.onClick, OnClickCancelButton);
		}

		public override void OnDestroy(){
			RemoveCueReceiver(this);
			ScheduleList.Prefab = null;
			UnknownGameCollection.PennantRankPrefab = null;
			UnknownGameCollection.InterLeagueRankPrefab = null;
			base.OnDestroy();
		}

		protected override IEnumerator CoOpen(object o) {
			AllowInput = false;
			// ScheduleSet hides the scroll view; it is shown again only after this 0.3 second
			// wait, and CoSetGameList polls for exactly that.
			yield return new WaitForSeconds(0.3f);
			ScheduleList.ScrollView.gameObject.SetActive(true);
			SeHandler.Instance.Play(3);
			yield return StartCoroutine (base.CoOpen (o));
			AllowInput = true;
		}

		public void OnReceivedCue(FanClubCue cue){
			// The dispatch table is built on the first cue and reused for every later one.
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<FanClubCue>
				{
					{FanClubCue.Id.SchedulePanelOpen, OnReceivedCue_SchedulePanelOpen},
					{FanClubCue.Id.ScheduleButtonClick, OnReceivedCue_ScheduleButtonClick},
				};
			}
			callBackTable.Execute (cue);
		}

		private void OnReceivedCue_SchedulePanelOpen(FanClubCue cue){
			if (fanClubSceneWorker == null)
			{
				fanClubSceneWorker = SceneManager.FindWorker<FanClubSceneWorker>();
			}
			var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarSceneWorker != null) {
				// Pushes the fan club help page; OnClickCancelButton pops it again, so the two
				// stay paired.
				topBarSceneWorker.HelpButton.Push (UnifiedUrl.Id.FanClub);
			}

			var res = (FanClubCue.OpenScheduleParam)cue.parameter;
			selectId = res.planID;
			leagueType = res.leagueType;
			PanelSet (res.info);
			// Each time the panel opens, a fresh row selection is needed before the player can
			// decide.
			DecisionButton.isEnabled = false;
		}

		private void OnReceivedCue_ScheduleButtonClick(FanClubCue cue){
			// The cue parameter must be a boxed int, otherwise the unboxing cast throws.
			gameCnt = (int)cue.parameter;
			DecisionButton.isEnabled = true;
		}

		private void PanelSet(GetFanClubPennantSchedule.Response res){
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI : UITop"));
			BonusInfoSet (res.fanClubBonusInfo);
			RankingInfoSet (res.pennantRankingList);
			ScheduleSet (res.gameResults);
		}

		private void ScheduleSet(List<GameResult> results){
			// An empty result list leaves the previous rows in place and does not call Open.
			if (results.Count <= 0) {
				return;
			}
			var date = results [0].schedule;
			ScheduleList.ScrollView.GetComponent<UIScrollContent> ().ClearAll();
			var sameLists = new List<GameResult>();
			var sameDayObjectlists = new List<GameObject>();
			long myTeamId = ApplicationModel.Instance.teamInfo.teamId;

			// Only consecutive results with equal schedule strings are grouped, so the input must
			// already be ordered by time, and a time that reappears later starts a new row. When
			// the string changes, the collected group becomes a row and a new group begins.
			foreach(var result in results){
				if(!result.schedule.Equals(date)){
					var scheduleSet = AddChild(ScheduleList.ScrollView.gameObject, ScheduleList.Prefab);
					scheduleSet.GetComponent<FanClubScheduleListManager>().ScheduleListSet(sameLists, myTeamId);
					sameDayObjectlists.Add(scheduleSet);
					sameLists = new List<GameResult>();
					date = result.schedule;
				}

				sameLists.Add(result);
			}

			// The last group never meets a changed time inside the loop, so it is flushed here.
			if (0 < sameLists.Count) {
				var scheduleSet = AddChild(ScheduleList.ScrollView.gameObject, ScheduleList.Prefab);
				scheduleSet.GetComponent<FanClubScheduleListManager>().ScheduleListSet(sameLists, myTeamId);
				sameDayObjectlists.Add(scheduleSet);
			}

			// FindIndex returns -1 when no row has an undecided game, which makes moveTarget 0 so
			// no animation runs. Otherwise moveTarget is the 1-based row index, for example 3 when
			// the row at index 2 has one.
			int moveTarget = sameDayObjectlists.FindIndex((x) => x.GetComponent<FanClubScheduleListManager>().CheckUnkownGame()) + 1;

			//position調整
			for (int n = sameDayObjectlists.Count ,m = 0; m < n; m++)
			{
				var year = sameDayObjectlists[m].gameObject;
				// Rows stack 160 units apart going down, so rows 0, 1 and 2 sit at y 0, -160 and
				// -320.
				year.transform.localPosition = new Vector3(0.0f, -160 * m);
			}
			ScheduleList.ScrollView.ResetPosition ();
			// Deactivated here so that CoOpen shows it after its delay. The scroll position and
			// clip offset passed below are read now, before it is shown again.
			ScheduleList.ScrollView.gameObject.SetActive (false);

			if (moveTarget > 0) {
				StartCoroutine(CoSetGameList(ScheduleList.ScrollView.gameObject, sameDayObjectlists, ScheduleList.Prefab,  ScheduleList.ScrollView.gameObject.transform.localPosition.y, ScheduleList.ScrollView.GetComponent<UIPanel>().clipOffset, moveTarget));
			}
			Open ();
		}

		private IEnumerator CoSetGameList(GameObject gameResultListWindow, List<GameObject> gameResultListObjects, GameObject gameResultListPrefab, float scrollWindowY, Vector2 scrollWindowOffset, int target)
  		{
			//スクロールViewが表示状態になるまで
			while (gameResultListWindow.activeInHierarchy == false){
				yield return null;
			}
			GameListSetAnimation.SetGameListTweenAnimation(gameResultListWindow, gameResultListObjects, gameResultListPrefab, scrollWindowY, scrollWindowOffset, target);
		}

		private void RankingInfoSet(PennantRankingList ranking){
			//一旦前のものを一斉削除
			foreach(Transform tr in UnknownGameCollection.Place.transform){
				Destroy(tr.gameObject);
			}

			// A positive leagueType selects the interleague ranking prefab; zero or less selects
			// the pennant one.
			var testObj = (leagueType > 0) ? UnknownGameCollection.InterLeagueRankPrefab : UnknownGameCollection.PennantRankPrefab;
			var obj = AddChild(UnknownGameCollection.Place, testObj);
			var rankingPartsScript = obj.GetComponent<UnknownGamePennantRank>();
			rankingPartsScript.SetRanking(ranking.pennantRankings, 0, ranking.leagueRank);
			var layered = GetComponent<UILayeredWindow>();
			// Adds the window's AdjustDepth to the ranking's own scroll panel depth, so the
			// ranking's draw order follows this layered window's offset.
			rankingPartsScript.ScrollView.panel.depth += layered.AdjustDepth;
		}

		private void BonusInfoSet(List<FanClubBonusInfo> bonusInfo){
			var i = 0;
			foreach (var info in bonusInfo){
				// The wildcards must be set before each GetText call that reads them. The rank and
				// limit arrays need at least as many labels as bonusInfo has entries.
				SetWildCard (TextWildCard.ClubBonusUpper, info.upper.ToString());
				SetWildCard (TextWildCard.ClubBonusLower, info.lower.ToString());
				Bonus.rank [i].text = GetText (TextId.FANCLUB_REWARD_WC);
				SetWildCard (TextWildCard.ClubBonusCount, info.times.ToString());
				Bonus.limit [i].text = GetText (TextId.FANCLUB_REWARD_TIMES_WC);
				i++;
			}
		}

		private void OnClickDecideButton(){
			SeHandler.Instance.Play(0);
			// Returns without posting only when the plan id and the game count are both zero or
			// less.
			if(selectId <= 0 && gameCnt <= 0){ return; }
			// Input stays off after posting until AutoAllowInputSet turns it back on.
			AllowInput = false;
			PostCue (new FanClubCue (Cue.Category.UI, FanClubCue.Id.ConfirmPanelOpenRequest)
				.With (new FanClubCue.OpenPlanConfirmParam () {planID = selectId, gameCnt = gameCnt}));
		}

		private void OnClickCancelButton(){
			SeHandler.Instance.Play(1);
			underPanel.AutoAllowInputSet (true);
			var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarSceneWorker != null) {
				topBarSceneWorker.HelpButton.Pop ();
			}
		}

		public void AutoAllowInputSet(){
			AllowInput = true;
		}

		#region Serialize
		[Serializable]
		public class BonusWidget {
			public UILabel[] rank;
			public UILabel[] limit;
		}

		[Serializable]
		public class UnknownGameInfoCollection{
			public GameObject Place, PennantRankPrefab, InterLeagueRankPrefab;
		}

		[Serializable]
		public class ScheduleListWidgets{
			public UIScrollView ScrollView;
			public GameObject Prefab;
		}
		#endregion
	}
}
