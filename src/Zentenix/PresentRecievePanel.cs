/*
 * Shows the result of a present-box receive as a scrollable list, and leads into the scout
 * animation when cards were drawn. It registers for Present cues and loads the mini-card prefab in
 * Start. A FirstUpdate cue caches the shared PresentInfo and the top bar, and it has to arrive
 * before a PresentRecieveResult cue. A result cue sets the count label, merges and orders the rows
 * unless the batch holds gacha-type presents, and builds and positions the rows. The next button
 * starts the scout animation, and the close button clears the received items and posts
 * PresentResultBack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Present;
using GuideSequence = Zentenix.Define.TutorialScenario.GuideSequence;
using CommonDefine = Zentenix.Define.CommonDefine;

namespace Zentenix
{
	/// <summary>
	/// プレゼントボックス後のパネル制御クラス
	/// </summary>
	public class PresentRecievePanel : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<PresentCue>
	{
		/// <summary>
		/// Row spacing in local units: row i is placed at y = -144 * i, so the third row (i = 2)
		/// sits at -288.
		/// </summary>
		private const int ListItemHeight = 144;
		/// <summary>
		/// A gacha batch with more rows than this skips the list and goes straight to the scout
		/// animation.
		/// </summary>
		private const int ListMaxNum = 10;
		private const float ListAnimationDeley = 0.1f;

		public GameObject itemListPrefab;
		public UIScrollView itemScrollView;
		public UILabel recieveNum;
		public UIButton nextButton;
		public UIButton closeButton;
		public UIPlayTween tween;
		public ScoutAnimationManager scoutAnim;
		/// <summary>
		/// Copied from each result cue and passed through to the scout animation.
		/// </summary>
		public bool scoutAnimationSkipped;

		private Cue.CallBackTable<PresentCue> callBackTable;   // コールバックステートテーブル

		private PresentInfo Present;
		private RecievePresentBox.Response resultInfo;

		private TopBarSceneWorker topBar;

		private GameObject minicardPrefab;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns>コルーチン</returns>
		private IEnumerator Start()
		{
			AddCueReceiver(Cue.Stream.Present, this);

			EventDelegate.Add(closeButton.onClick, OnClickReturnButton);
			EventDelegate.Add(nextButton.onClick, OnClickNextButton);

			// The prefab arrives asynchronously, and rows built later receive whatever
			// minicardPrefab holds at that moment.
			yield return MiniCardUtility.LoadAsync(x => {
				minicardPrefab = x;
			});
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		/// <summary>
		/// Cueから呼び出されるメソッド
		/// </summary>
		/// <param name="cue">Cueの種類</param>
		public void OnReceivedCue(PresentCue cue)
		{
			if (null == callBackTable)
				// ステートに応じて呼び出すメソッドの振り分けを登録する
				callBackTable =
					new Cue.CallBackTable<PresentCue>()
					{
						{ PresentCue.Id.FirstUpdate,					OnReceivedCue_First },
						{ PresentCue.Id.PresentRecieveResult,			OnReceivedCue_RecieveResult },
					};

			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_First(PresentCue cue)
		{
			// Only the first FirstUpdate caches the PresentInfo and the top bar worker; later ones
			// only hide the next button.
			if (Present == null) {
				Present = (PresentInfo)cue.parameter;
				topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			}
			nextButton.transform.gameObject.SetActive(false);
		}

		private void OnReceivedCue_RecieveResult(PresentCue cue)
		{
			PresentRecieveResponse response = (PresentRecieveResponse)cue.parameter;
			resultInfo = response.response;
			scoutAnimationSkipped = response.scoutAnimationSkipped;
			// Relies on Present having been set by an earlier FirstUpdate cue.
			PanelItemSet(Present.recievePresentInfo);
		}

		/// <summary>
		/// 画面内に描画するアイテムを設定
		/// </summary>
		private void PanelItemSet(List<PresentBoxInfo> presentBoxInfo)
		{
			// Counts only the presents whose id is not listed in overPossesion, i.e. those
			// actually received.
			var recieveByOver = presentBoxInfo.Count(p => !resultInfo.overPossesion.Contains(p.presentId));
			// The label is set here for every batch, and the non-gacha branch below replaces it
			// with the total-number text using the same count.
			SetWildCard(TextWildCard.CARD_TOTAL, recieveByOver.ToString());
			recieveNum.text = GetText(TextId.PRESENT_RECIEVE_CARD_TOTAL);

			// Clears the rows of any earlier result so the list is rebuilt from scratch.
			itemScrollView.GetComponent<UIScrollContent>().ClearAll();

			// スカウトがある場合のみ次へボタンを表示
			if (resultInfo.hitInfo.hitManagerInfo.Count > 0 || resultInfo.hitInfo.hitPlayerInfo.Count > 0) {
				nextButton.transform.gameObject.SetActive(true);
				closeButton.transform.gameObject.SetActive(false);
			} else {
				nextButton.transform.gameObject.SetActive(false);
				closeButton.transform.gameObject.SetActive(true);
			}

			//ガチャが1つでもあったらリストをソートしない
			bool isGacha = presentBoxInfo.Any(x => x.presentType == 4 || x.presentType == 5 || x.presentType == 10);
			// Set form of the over-possession ids, used for the per-present lookups in the merge
			// and the row loop.
			var overDictionary = new HashSet<long>(resultInfo.overPossesion);

			// ガチャ報酬受取じゃなかったら表示情報を入れ替える
			if (!isGacha) {
				SetWildCard(TextWildCard.TOTAL_NUM, recieveByOver.ToString());
				recieveNum.text = GetText(TextId.PRESENT_RECIEVE_TOTAL_NUM);

				MultiDictionary<int, int, PresentBoxInfo> overPresentDictionary = new MultiDictionary<int, int, PresentBoxInfo>();
				MultiDictionary<int, int, PresentBoxInfo> normalPresentDictionary = new MultiDictionary<int, int, PresentBoxInfo>();
				// Presents with the same type and item id are merged into one row, and
				// over-possession rows are kept apart from normal rows.
				foreach (var p in presentBoxInfo) {
					if (overDictionary.Contains(p.presentId)) {
						SumSamePresent(overPresentDictionary, p);
					} else {
						SumSamePresent(normalPresentDictionary, p);
					}
				}

				// Over-possession rows come first, and each group is ordered by
				// GetSortedPresentList.
				presentBoxInfo = GetSortedPresentList(overPresentDictionary);
				presentBoxInfo.AddRange(GetSortedPresentList(normalPresentDictionary));
			}

			if (isGacha && presentBoxInfo.Count > ListMaxNum) {
				StartCoroutine(CoPresentRecieveStart());
			} else {
				List<GameObject> Scrollobj = new List<GameObject>();
				// 所持上限超過SE再生フラグ
				bool isFirstOverSe = false;
				// リスト構築ループ
				for (int i = 0; i < presentBoxInfo.Count; i++) {
					var childobj = NGUITools.AddChild(itemScrollView.gameObject, itemListPrefab);
					Scrollobj.Add(childobj);
					var itemDetailValues = childobj.GetComponent<PresentItemDetailValues>();
					// Passes 0 to the row setup for an over-possession present and 1 for a
					// received one.
					if (overDictionary.Contains(presentBoxInfo[i].presentId)) {
						itemDetailValues.SetupReceivedPresentImage(presentBoxInfo[i], 0, minicardPrefab);
						// Any over-possession row makes the sound below play once after the list
						// is built, however many such rows there are.
						isFirstOverSe = true;
					} else {
						itemDetailValues.SetupReceivedPresentImage(presentBoxInfo[i], 1, minicardPrefab);
					}
				}

				// ソート
				itemScrollView.GetComponent<UIScrollContent>().SortSimple();

				// Positions are assigned after SortSimple, in the order the rows were created.
				for (int i = 0; i < Scrollobj.Count; i++) {
					var obj = Scrollobj[i].gameObject;
					obj.transform.localPosition = new Vector3(0, ListItemHeight * -i, 0);
				}

				itemScrollView.ResetPosition();
				if (isFirstOverSe) {
					SeHandler.Instance.Play(183);
				}

				// パネル描画
				tween.Play(true);
				// Signals the tutorial that the tap-screen guide step can attach to the next
				// button.
				TutorialUtility.NotifyGuideReady(GuideSequence.PRESENT_BOX_TAP_SCREEN, nextButton.gameObject);
			}
		}

		/// <summary>
		/// 取得報酬のソート
		/// </summary>
		/// <param name="presentDictionary">取得報酬リスト</param>
		/// <returns>ソートされた取得報酬リスト</returns>
		private List<PresentBoxInfo> GetSortedPresentList(MultiDictionary<int, int, PresentBoxInfo> presentDictionary)
		{
			List<PresentBoxInfo> presentList = presentDictionary.ToList();
			// Ascending presentType by subtraction. List.Sort is not stable, so the order within
			// one type is not fixed.
			presentList.Sort(delegate(PresentBoxInfo a, PresentBoxInfo b) {
				return a.presentType - b.presentType;
			});

			// With types [p_card, card_limit, …] after the sort, the first two are swapped so
			// card_limit leads; no other position is checked.
			if (presentList.Count > 1 && presentList[0].presentType == (int)CommonDefine.PresentType.p_card
				&& presentList[1].presentType == (int)CommonDefine.PresentType.card_limit) {
				var temp = presentList[0];
				presentList[0] = presentList[1];
				presentList[1] = temp;
			}
			return presentList;
		}

		/// <summary>
		/// 取得報酬を合計して　MultiDictionaryに入れる
		/// </summary>
		/// <param name="presentDictionary">プレゼント配列</param>
		private void SumSamePresent(MultiDictionary<int, int, PresentBoxInfo> presentDictionary, PresentBoxInfo item)
		{
			// Merges by (presentType, itemId), summing counts into the first stored
			// PresentBoxInfo, whose fields are changed in place.
			if (presentDictionary.ContainsKey(item.presentType, item.itemId)) {
				// プレゼント配列に重複データがある最初は表示文字列を退避する
				PresentBoxInfo sumPresentBoxInfo = presentDictionary[item.presentType, item.itemId];
				sumPresentBoxInfo.presentCount += item.presentCount;

				//品数が2以上の場合文字列の１品という文言を抜いちゃう
				if (sumPresentBoxInfo.presentCommentId != null && !sumPresentBoxInfo.presentCommentId.Equals(TextId.REWARD_COLLECTED)) {
					SetWildCard(TextWildCard.REWARD_NAME, sumPresentBoxInfo.GetPresentCommentText());
					sumPresentBoxInfo.presentComment = GetText(TextId.REWARD_COLLECTED);
					sumPresentBoxInfo.presentCommentId = null;
				}
			} else {
				presentDictionary.Add(item.presentType, item.itemId, item);
			}
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private void OnClickReturnButton()
		{
			SeHandler.Instance.Play(1);

			// Clears the received items on the shared PresentInfo before the back cue is posted.
			Present.ClearPresentBoxInfoItemAll();

			PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.PresentResultBack));
		}

		/// <summary>
		/// 取得したスカウト確認(選手)
		/// </summary>
		public void OnClickBigPlayerCard(HitPlayerInfo info)
		{
			SeHandler.Instance.Play(0);
			PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.PlayerBigCardInfo).With(info));
		}

		/// <summary>
		/// 取得したスカウト確認(監督)
		/// </summary>
		public void OnClickBigManagerCard(ManagerCard info)
		{
			SeHandler.Instance.Play(0);
			PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.ManagerBigCardInfo).With(info));
		}

		/// <summary>
		/// スカウトムービー再生ボタン
		/// </summary>
		private void OnClickNextButton()
		{
			StartCoroutine(CoPresentRecieveStart());
		}

		private IEnumerator CoPresentRecieveStart()
		{
			// Short delay, then the top bar is hidden. ChangeVisibleTopBar is passed on so the
			// animation can show it again.
			yield return new WaitForSeconds(0.3f);
			ChangeVisibleTopBar(false);
			scoutAnim.PresentRecieveStart(
				Present.cardLists,
				OnClickReturnButton,
				OnClickBigManagerCard,
				OnClickBigPlayerCard,
				ChangeVisibleTopBar,
				scoutAnimationSkipped
			    );
		}

		/// <summary>
		/// トップバーの１シーンとして置かれているものをシーン制御の外から制御するパブリックメソッド
		/// お知らせ画面の閲覧が画面遷移に依存するような箇所が出来たらCueを作成する必要がある
		/// </summary>
		public void ChangeVisibleTopBar(bool active)
		{
			// topBar is null until a FirstUpdate cue has run, or when no TopBarSceneWorker was
			// found.
			if (null == topBar) {
				return;
			}

			topBar.TopBarArea.SetActive(active);
		}
	}
}
