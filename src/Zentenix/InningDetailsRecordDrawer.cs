/*
 * Builds and shows a popup listing the play-by-play records for one half-inning chosen from a
 * score board. ShowDetail maps a pressed score button name to an inning number and a side flag,
 * gets a caption and a record list from ScoreBoardInningDetailUtility, and clears the rows from
 * the previous show. It then adds one record prefab per entry and waits for each
 * InningDetailsRecordDrawer.SetData to fill its row before moving on. After that it lays out the
 * grid, plays the open tween and releases the input guard. The close buttons play the close tween
 * and hide the popup; recordList links the rows added by one show to the clearing done by the
 * next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	public class InningDetailsRecordDrawer : MonoBehaviourExtends
	{
		public UILabel labelRunner;
		public UILabel labelPlayerName;
		public UILabel labelResult;
		public List<UILabel> labelOutCounts;
		public UILabel labelScoreVisitor;
		public UILabel labelScoreHome;
		public UISprite iconSkill;

		void Start()
		{
		}
		
		void OnDestroy()
		{
		}

		/// <summary>
		/// Fills one row's labels from a record and picks its team logo. A score label turns red
		/// when its matching added flag is set and white otherwise.
		/// </summary>
		public IEnumerator SetData(InningDetailsRecordData data)
		{
			labelRunner.text = data.Runner;
			labelPlayerName.text = StringConversion.ToKatakanaHalfFromKatakana(data.PlayerName);
			labelResult.text = data.Result;
			labelScoreVisitor.text = data.ScoreVisitor.ToString();
			labelScoreHome.text = data.ScoreHome.ToString();
			labelScoreHome.color = data.isScoreHomeAdded ? Color.red : Color.white;
            labelScoreVisitor.color = data.isScoreVisitorAdded ? Color.red : Color.white;

			// Each out-count label gets the out mark while its index is below outCount. For
			// example, outCount 2 with three labels marks indices 0 and 1 as outs and gives index
			// 2 the other mark.
			int cnt = 0;
			foreach (UILabel l in labelOutCounts) {
				l.text = (cnt < data.outCount) ? GetText(TextId.PENNANT_MARK_OUT) : GetText(TextId.PENNANT_MARK_OUT_UNTIL);
				cnt++;
			}

			// The logo branch runs in this order. A dream-match NPB player gets the small NPB logo
			// from TeamLogo cast to TeamNo. A positive TeamId or any other dream match uses
			// TeamLogo directly. Only the remaining case looks up an NPC team spec.
			var teamLogoGO = UnityExtention.FindChild(gameObject, "Teamlogo", true);
			if (data.isDreamMatchNpb) // ドリームマッチでのＮＰＢ選手
			{
				MonoBehaviourSingleton<TeamLogoManager>.Instance.
					SetNpbSmallTeamLogoWidget(teamLogoGO.GetComponent<UIWidget>(), (Define.Player.TeamNo)data.TeamLogo);
			}
			else if (data.TeamId > 0 || data.isDreamMatch) // チーム名が確定したチーム
			{
				MonoBehaviourSingleton<TeamLogoManager>.Instance.
					SetTeamLogoWidget(teamLogoGO.GetComponent<UIWidget>(), data.TeamLogo, false);
			}
			else
			{
				// 出場チームが決まらない場合のチーム名は、数字をマイナスして管理。
				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList((int)(data.TeamId*-1));
				// The negated TeamId is tried first, so TeamId -5 looks up key 5. If that finds
				// nothing, TeamLogo is used as the key instead.
				if (spec == null)
				{ // チーム名数値をプラス扱い
					spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList(data.TeamLogo);
				}
				// A spec whose PetmarkId is in the NPB sprite dictionary is drawn with its
				// NpbTeamId as a small NPB logo. No spec, or an unknown mark, falls back to the
				// regular logo from TeamLogo.
				if (spec != null && NPBTeamMatchPanel.NPBTeamSpriteDictionary.ContainsKey(spec.PetmarkId))
				{
					// 出場チームがNPBチームの場合は、NPBマーク表示
					MonoBehaviourSingleton<TeamLogoManager>.Instance.
					SetNpbSmallTeamLogoWidget(teamLogoGO.GetComponent<UIWidget>(), (Define.Player.TeamNo)spec.NpbTeamId);
				}
				else
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.
						SetTeamLogoWidget(teamLogoGO.GetComponent<UIWidget>(), data.TeamLogo, false);
				}
			}

			var potential = UnityExtention.FindChild(gameObject, "Icon_Potential", true);
			NGUITools.SetActive(potential, data.isPotential);
			NGUITools.SetActive(this.iconSkill.gameObject, data.showSkillIcon);

			// The single yield means the coroutine ends one frame after it starts. Since
			// ShowDetail waits on it, each row adds at least one frame to building the list.
			yield return null;
		}
	}

	public class InningDetailsValues : MonoBehaviourExtends
	{
		[System.Serializable]
		public class UIElements
		{
			public UILabel labelCaption;				// タイトルの表示ラベル
			public GameObject scrollView;				// リストのスクロールビューのバック
			public UIButton btnGameBrowse;				// 対戦履歴再生ボタン
			public UIButton btnClose;					// 閉じるボタン
			public UIButton btnClosePermit;				// 閉じるボタン(許可状表示)
			public GameObject prefabRecord;				// リスト内のレコード
		}

		[System.Serializable]
		public class AnimationHolder
		{
			public GameObject Open;						// オープン時のアニメーションルート
			public GameObject Close;					// クローズ時のアニメーションルート
		}

		public UIElements           ui;                 // UI要素を持っているクラス
		public AnimationHolder      animations;         // 表示演出用アニメーションクラス

		public System.Action		OnGameBrowseCallback; // 再生ボタンを押した時に呼ぶコールバック.
		private List<GameObject>    recordList;         // リストに並ぶ要素

		/// <summary>
		/// Both close buttons share onClose. The handlers are added here and removed in OnDestroy,
		/// which keeps the two lists in step.
		/// </summary>
		void Start()
		{
			EventDelegate.Add(ui.btnClose.onClick, onClose);
			EventDelegate.Add(ui.btnClosePermit.onClick, onClose);
		}
		
		void OnDestroy()
		{
			EventDelegate.Remove(ui.btnClose.onClick, onClose);
			EventDelegate.Remove(ui.btnClosePermit.onClick, onClose);
			// Dropping the callback here releases whatever the caller's delegate refers to.
			OnGameBrowseCallback = null;
		}

		// 盤面上で押したボタンの名前を割り出す辞書. 使うのは結果をセットするTypeとバッター側のフラグの２つ.
		public static Dictionary<string, int[]> ButtonNameDict = new Dictionary<string, int[]>()
		{
			{"Button_Score_Visitor_1",  new int[]{ 1,  0}},
			{"Button_Score_Visitor_2",  new int[]{ 2,  0}},
			{"Button_Score_Visitor_3",  new int[]{ 3,  0}},
			{"Button_Score_Visitor_4",  new int[]{ 4,  0}},
			{"Button_Score_Visitor_5",  new int[]{ 5,  0}},
			{"Button_Score_Visitor_6",  new int[]{ 6,  0}},
			{"Button_Score_Visitor_7",  new int[]{ 7,  0}},
			{"Button_Score_Visitor_8",  new int[]{ 8,  0}},
			{"Button_Score_Visitor_9",  new int[]{ 9,  0}},
			{"Button_Score_Visitor_10", new int[]{10,  0}},
			{"Button_Score_Visitor_11", new int[]{11,  0}},
			{"Button_Score_Visitor_12", new int[]{12,  0}},

			{"Button_Score_Home_1",     new int[]{ 1,  1}},
			{"Button_Score_Home_2",     new int[]{ 2,  1}},
			{"Button_Score_Home_3",     new int[]{ 3,  1}},
			{"Button_Score_Home_4",     new int[]{ 4,  1}},
			{"Button_Score_Home_5",     new int[]{ 5,  1}},
			{"Button_Score_Home_6",     new int[]{ 6,  1}},
			{"Button_Score_Home_7",     new int[]{ 7,  1}},
			{"Button_Score_Home_8",     new int[]{ 8,  1}},
			{"Button_Score_Home_9",     new int[]{ 9,  1}},
			{"Button_Score_Home_10",    new int[]{10,  1}},
			{"Button_Score_Home_11",    new int[]{11,  1}},
			{"Button_Score_Home_12",    new int[]{12,  1}},
		};

		/// <summary>
		/// 引数の条件を満たすイニングでのプレイ結果リストを得て表示します.
		/// </summary>
		/// <param name="sceneData">対戦結果を収めたデータ.</param>
		/// <param name="buttonName">得点ボタンの名称.</param>
		/// <param name="offenseTeamId">攻撃チームのチームID(ドリームマッチのみ).</param>
		/// <param name="offenseTeamLogo">攻撃チームのチームロゴID(ドリームマッチのみ).</param>
		/// <param name="defenseTeamId">守備チームのチームID(ドリームマッチのみ).</param>
		/// <param name="defenseTeamLogo">守備チームのチームロゴID(ドリームマッチのみ).</param>
		public IEnumerator ShowDetail(BaseballSceneData sceneData, string buttonName, long offenseTeamId = 0, int offenseTeamLogo = 0, long defenseTeamId = 0, int defenseTeamLogo = 0, bool isDreamMatch = false, bool isDreamMatchNpbOffence = false, bool isDreamMatchNpbDiffence = false)
		{
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Hide();
			// Input stays blocked until the end of ShowDetail. It is released even when no record
			// list comes back.
			WindowManager.InputGuard(true);
			NGUITools.SetActive(gameObject, true);			// 全体を表示.
			gameObject.GetComponent<UIPanel>().alpha = 0;   // 解釈再生パネルは背景が透明なので。

			ScoreBoardInningDetailUtility util = new ScoreBoardInningDetailUtility();
			string logMessage = util.getInningDetailInfoStringFromBaseballSceneData(sceneData);

			// 表示データの生成
			int[] item = ButtonNameDict[buttonName];
			// item[0] is the inning, 1 to 12, and item[1] is 0 for visitor or 1 for home;
			// "Button_Score_Home_3" gives {3, 1}. The ButtonNameDict lookup just above throws
			// KeyNotFoundException for any name not in the table.
			ui.labelCaption.text = util.GetTitleString(item[0], item[1], sceneData);
			List<InningDetailsRecordData> recodList = util.GetRecordList(item[0],
			                                                             item[1],
			                                                             sceneData,
			                                                             offenseTeamId,
			                                                             offenseTeamLogo,
			                                                             defenseTeamId,
			                                                             defenseTeamLogo,
																		 isDreamMatch,
																		 isDreamMatchNpbOffence,
																		 isDreamMatchNpbDiffence);


			// 表示データをクリア
			clearRecords();

			// 表示データが存在する場合は反映
			if (recodList != null)
			{
				// A new list is made on each show, after clearRecords has destroyed the rows from
				// the previous one.
				recordList = new List<GameObject>();

				foreach (var data in recodList)
				{
					var record = NGUITools.AddChild(ui.scrollView, ui.prefabRecord);
					NGUITools.SetActive(record, true);
					// Each row finishes SetData before the next is added, so rows fill strictly in
					// list order.
					yield return StartCoroutine(record.GetComponent<InningDetailsRecordDrawer>().SetData(data));
					recordList.Add(record);
				}

				// グリッドのリポジションを走らせる
				yield return new WaitForEndOfFrame();
				// Reposition runs only after a frame end, once every row is in the hierarchy.
				// ResetPosition then returns the scroll view to its start.
				ui.scrollView.GetComponent<UIGrid>().Reposition();
				ui.scrollView.GetComponent<UIScrollView>().ResetPosition();

				// 開くときの演出
				SeHandler.Instance.Play(OptionManager.SeSettingID.OPEN);
				// The open tween plays only when a list exists. With a null list no rows are added
				// and no open tween plays.
				yield return StartCoroutine(playAnimaion(animations.Open));
			}

			yield return new WaitForEndOfFrame();
			WindowManager.InputGuard(false);
		}

		/// <summary>
		/// The cancel sound plays only when SeHandler.Instance exists; closing goes ahead either
		/// way.
		/// </summary>
		private void onClose()
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(OptionManager.SeSettingID.CANCEL);
			}

			StartCoroutine(_coClosingPhase());
		}

		/// <summary>
		/// The close tween finishes and a frame passes before the popup is deactivated. Showing
		/// EventSkipHelper again reverses the Hide done at the start of ShowDetail.
		/// </summary>
		private IEnumerator _coClosingPhase()
		{
			yield return StartCoroutine(playAnimaion(animations.Close));
			yield return new WaitForEndOfFrame();
			NGUITools.SetActive(gameObject, false);
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Show();
		}

		private void onGameBrowseSelected()
		{
			StartCoroutine(_coGameBrowseSelectedPhase());
		}
		
		/// <summary>
		/// The callback runs after the close tween and a frame end but before the popup is
		/// deactivated. It is skipped when no callback is set.
		/// </summary>
		private IEnumerator _coGameBrowseSelectedPhase()
		{
			yield return StartCoroutine(playAnimaion(animations.Close));
			yield return new WaitForEndOfFrame();
			
			if (OnGameBrowseCallback != null)
			{
				this.OnGameBrowseCallback();
			}
			
			NGUITools.SetActive(gameObject, false);
		}

		/// <summary>
		/// Collects every UIPlayTween on the given root and waits until TweenListHelper has played
		/// them all forward.
		/// </summary>
		private IEnumerator playAnimaion(GameObject animation)
		{
			var tweens = new List<UIPlayTween>();
			animation.GetComponents<UIPlayTween>(tweens);
			var tweenList = new TweenListHelper(tweens);
			yield return StartCoroutine(tweenList.Play(true));
		}

		/// <summary>
		/// リストアップされたものをクリアします.
		/// </summary>
		private void clearRecords()
		{
			// Tracked rows are destroyed at once. Any other children still under the scroll view
			// are handled next.
			if (recordList != null)
			{
				foreach (GameObject record in recordList)
				{
					DestroyImmediate(record);
				}
				recordList.Clear();
			}

			// もし、プールされていないゲームオブジェクトが残っていたらここで排除.
			for (int i = 0; i < ui.scrollView.transform.childCount; i++) {
				// Destroy only takes effect at the end of the frame, so these objects would still
				// be children when new rows are added.
				Destroy(ui.scrollView.transform.GetChild(i).gameObject);
			}
			// Detaching removes the pending children from the scroll view right away, leaving it
			// empty before ShowDetail adds the new rows.
			ui.scrollView.transform.DetachChildren(); // 子オブジェクトから離す.

			return;
		}
	}
}
