/*
 * Builds the growth result panel, which has a batter window and a pitcher window. Action sorts one
 * list of arrival player records into the two windows by the type in each record's before-growth
 * info. SetPlayerList clears a window, adds one prefab row for each matching player, pads the list
 * with empty rows up to four, and passes the rows to SetupListAnimation, which lays them out and
 * slides the first four into place. Double-clicking a row's mini card goes to the event scene
 * worker if setEventPlayerScene supplied one, or else opens the big card scene. The panel opens
 * once the pitcher list, which is built second, is finished.
 */
namespace Zentenix {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Define.BigCard;
	using Zentenix.ProtocolService.Param;

	//=================================================
	// 成長リストパネル
	//=================================================
	public class EventPanelStudyEnd : EventPanel {
		/// <summary>
		/// Compared with beforePlayerInfo.type to choose the window each player goes into.
		/// </summary>
		private const int BatterType = 1;
		private const int PitcherType = 2;
		/// <summary>
		/// The minimum number of rows in each list, and also the number of rows that get the
		/// slide-in tween.
		/// </summary>
		private const int ListMax = 4;
		private const int TweenGroupOpen = 1;
		private const int ListFromHeight = -368;
		/// <summary>
		/// Vertical spacing between rows, so row i ends up at y = -92 * i.
		/// </summary>
		private const int ListHeight = 92;
		private const float TweenDelayAnimation = 0.1f ;
		public GameObject studyEndPlayerListPrefab;
		public GameObject studyEndBatterWindow;
		public GameObject studyEndPitcherWindow;

		// 野手パネルの選手データ
		private List<GameObject> studyEndBatterListObjects = new List<GameObject>();
		// 投手パネルの選手データ
		private List<GameObject> studyEndPitcherListObjects = new List<GameObject>();

		// イベントシーン本体
		private EventPlayerSceneWorker EventWorker;
		// 大判詳細カード用のパラメータ
		private Zentenix.ProtocolService.Param.PlayerInfo bigCardPlayerInfo;
		/// <summary>
		/// Stored by CloseCallBack and invoked with an empty string when the close button is
		/// pressed, so CloseCallBack has to be called before then.
		/// </summary>
		private Action<string> closeAction;
		private static Dictionary<string,int> dmi = null;

		public EventPanelStudyEnd() {
		}

		/// <summary>
		/// Clears whatever children the two windows already hold, so that only rows added by Action
		/// are shown.
		/// </summary>
		public override void Awake() {
			base.Awake();
			studyEndBatterWindow.DestroyChildren ();
			studyEndPitcherWindow.DestroyChildren ();
		}

		public override void Action(object obj) {
			base.Action(obj);
			// obj must be a List of ArrivalPlayerInfo, or the cast throws; the same list is then
			// filtered once for batters and once for pitchers.
			List<Zentenix.ProtocolService.Param.ArrivalPlayerInfo> info = (List<Zentenix.ProtocolService.Param.ArrivalPlayerInfo>)obj;
			SetPlayerList (studyEndBatterListObjects, studyEndBatterWindow, info, BatterType);
			SetPlayerList (studyEndPitcherListObjects, studyEndPitcherWindow, info, PitcherType);
		}

		public void OnclickButton() {
			switch (UIButton.current.name) {
			case "Button_Close":
				closeAction.Invoke (string.Empty);
				break;
			}
		}

		/**
		 * playerListオブジェクトにプレイヤーリストの項目を追加
		 */
		private void SetPlayerList(List<GameObject> gList,GameObject window, List<Zentenix.ProtocolService.Param.ArrivalPlayerInfo> playerList, int type) {
			// Children are copied out first because destroying them while looping over
			// window.transform would change the collection being looped over; DestroyImmediate
			// removes them before new rows are added and before the scroll view is reset.
			List<Transform> objList = new List<Transform> ();
			foreach (Transform b in window.transform) {
				objList.Add (b);
			}
			foreach (Transform b in objList) {
				GameObject.DestroyImmediate (b.gameObject);
			}
			window.GetComponent<UIScrollView> ().ResetPosition ();
			foreach (Zentenix.ProtocolService.Param.ArrivalPlayerInfo info in playerList) {
				var ai = info;
				// Only players whose before-growth type equals the requested type get a row.
				if (ai.beforePlayerInfo.type == type) {
					GameObject go = NGUITools.AddChild (window, studyEndPlayerListPrefab);
					go.GetComponent<StudyEndPlayerValue> ().SetPlayerInfo (ai);
					MiniCardDrawer mcd = go.GetComponent<StudyEndPlayerValue> ().Widgets.MiniCard;
					StudyEndPlayerValue paramInfo =  go.GetComponent<StudyEndPlayerValue> ();
					// The lambda captures this iteration's ai, mcd and paramInfo, so each card
					// opens its own player; the big card uses the after-growth player id.
					mcd.OnDoubleClickAction = (GameObject target) => // ミニカードタッチ処理
					{
						if (EventWorker != null)
						{
							EventWorker.OnDoubleClickMiniCard (studyEndBatterWindow, mcd.Info, paramInfo.Info.param);
						}
						else
						{
							// タッチしたら大判詳細カードを表示
							BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, ai.afterPlayerInfo.playerId, true, BigCardDispType.Full, 0);
						}
					};
					gList.Add (go);
				}
			}
			// リストを常時４個以上に保つ
			int len = gList.Count;
			// Pads the list with empty rows: for example, one matching player gives len 1, so
			// three empty rows are added.
			if (len < ListMax) {
				for (int i = 0; i < ListMax - len; i++) {
					GameObject go = NGUITools.AddChild (window, studyEndPlayerListPrefab);
					go.GetComponent<StudyEndPlayerValue> ().SetEmptyInfo ();
					gList.Add (go);
				}
			}
			for (int i = 0; i < gList.Count; i++) {
				GameObject go = gList [i];
				if (i < 4) {
					go.transform.localPosition = new Vector3 (0, -368, 0);
				} else {
					go.transform.localPosition = new Vector3 (0, ListFromHeight + i * ((gList.Count-ListMax)), 0);
				}
			}
			window.GetComponent<UIScrollContent> ().SortSimple ();
			SetupListAnimation (window.GetComponent<UIScrollView> (), gList, ListHeight, ListMax, 0, TweenDelayAnimation);
			// The pitcher list is built after the batter list in Action, so Open is called once,
			// after both windows are filled.
			if (type == 2) {
				 Open();
			}
		}


		void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
		{
			for (int i=0; i<itemList.Count; ++i)
			{
				var go = itemList[i].gameObject;
				//	initial item position
				go.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
			}
			// Resets the scroll view against the final row layout before rows are moved away for
			// the tween.
			scrollView.ResetPosition();
			int animeItemCount = Math.Min(itemList.Count, itemCountInPage);
			// Tweened rows start one panel height below the origin and move up to their own slots.
			float startY = -scrollView.panel.height;
			for (int i=0; i<animeItemCount; ++i)
			{
				var go = itemList[i].gameObject;
				//	Y方向に移動しながら表示するアニメーションの設定
				var tweenPosition = go.GetComponent<TweenPosition>();
				tweenPosition.from = new Vector3(0, startY, 0);
				tweenPosition.to = new Vector3(0, -itemHeight * i, 0);
				// Staggers the start times: with no start delay and a 0.1 step, row 3 begins
				// moving after 0.3 seconds.
				tweenPosition.delay = startDelay + incrementalDelay * i;
				go.transform.localPosition = new Vector3(0, startY, 0);
			}
			// Rows past the first page lose their TweenPosition and sit directly in their slots.
			for (int i = animeItemCount; i<itemList.Count;++i) {
				var go = itemList[i];
				// アニメーションいらないやつは消す
				GameObject.Destroy (go.GetComponent<TweenPosition> ());
				//	initial item position
				go.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
			}
		}

		public void CloseCallBack(Action<string> onAction) {
			this.closeAction = onAction;
		}

		/// <summary>
		/// When this is set, mini card double-clicks go to this worker instead of opening the big
		/// card scene.
		/// </summary>
		public void setEventPlayerScene(EventPlayerSceneWorker worker) {
			this.EventWorker = worker;
		}
	}
}
