/*
 * Builds a scrolling list of game result rows from a TestMatchInfo. Start clears the list view's
 * children and records its Y position. SetData destroys the previous rows, has ResultListManager
 * create new ones and wires each row's toggle to OnChangeGameResultListToggle. The score-board and
 * watch buttons are enabled only while a toggle is on and stay disabled when there are no results.
 * InvalidateAfterAnimation restores the scroll bar that SetData hides.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Result;

/// <summary>
/// 移籍マッチ所持数 リストオブジェクト
/// </summary>
namespace Zentenix
{
	public class TestMatchValue : UIElement
	{
		/// <summary>
		/// 試合結果リスト
		/// </summary>
		public GameObject gameListView = null;

		/// <summary>
		/// ゲームのリストのプレハブ
		/// </summary>
		public GameObject GameListPrefab = null;

		/// <summary>
		/// ゲームのリストのオブジェクト
		/// </summary>
		public List<GameObject> GameListObjects = new List<GameObject>();

		/// <summary>
		/// ゲーム結果リストプレハブ
		/// </summary>
		public GameObject gameResultListPrefab = null;

		/// <summary>
		/// ゲーム結果リストオブジェクト
		/// </summary>
		public List<GameObject> gameResultListObjects = new List<GameObject>();

		/// <summary>
		/// 得点ボードを見るボタン
		/// </summary>
		public GameObject scoreBoardButton = null;

		/// <summary>
		/// 試合を見るボタン
		/// </summary>
		public GameObject gameWatchButton = null;

		/// <summary>
		/// 試合情報
		/// </summary>
		public GameObject gameInformation = null;

		/// <summary>
		/// スクロールウィンドウの位置Y
		/// </summary>
		public float scrollWindowY = 0f;

		/// <summary>
		/// スクロールウィンドウの位置のオフセット
		/// </summary>
		public UnityEngine.Vector2 scrollWindowOffset = new UnityEngine.Vector2();

		/// <summary>
		/// 初期化
		/// </summary>
		void Start()
		{
			UnityExtention.DestroyChildren(this.gameListView);
			this.scrollWindowY = gameListView.transform.localPosition.y;
		}

		/// <summary>
		/// 削除時処理
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			this.GameListPrefab = null;
		}

		/// <summary>
		/// データ更新
		/// </summary>
		public void SetData(TestMatchInfo tm)
		{
			this.AllowInput = true;
			UIScrollView scrollView = this.gameListView.GetComponent<UIScrollView>();
			// The vertical scroll bar is hidden and the view reset before rows are rebuilt;
			// InvalidateAfterAnimation recalculates the scroll bars and shows it again.
			NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, false);
			scrollView.ResetPosition();

			WindowManager.InputGuard(true);

			foreach (var gameResultListObj in this.gameResultListObjects)
			{
				NGUITools.Destroy(gameResultListObj);
			}
			this.gameResultListObjects.Clear();
			this.gameInformation.SetActive(false);
			ResultListManager resultListManager = this.GetComponent<ResultListManager>();
			if (resultListManager != null)
			{
				// Both lists are out parameters, so the manager replaces GameListObjects and
				// gameResultListObjects outright. The rows are then matched to tm.gameResultList
				// by position, which needs one row per entry in the same order.
				resultListManager.AddGameResultListData(tm.gameResultList, out this.GameListObjects, out this.gameResultListObjects);
				if (tm.gameResultList.Count != 0)
				{
					var createCount = 0;
					foreach (var gameResultListObj in this.gameResultListObjects)
					{
						GameResultList gameResultList = tm.gameResultList[createCount];
						// A result of 0 gets no score; any other result has its score shown.
						if(gameResultList.result != 0)
						{
							gameResultListObj.GetComponent<ResultListValues>().ChangeVisibleScoreNew(gameResultList, false);
						}
						EventDelegate.Add(gameResultListObj.GetComponent<UIToggle>().onChange, this.OnChangeGameResultListToggle);
						createCount++;
					}
				}
				else
				{
					this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
					this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
				}
			}
		}

		/// <summary>
		/// アニメーションが終わったら呼ぶ
		/// </summary>
		private void InvalidateAfterAnimation()
		{
			UIScrollView scrollView = this.gameListView.GetComponent<UIScrollView>();
			scrollView.UpdateScrollbars();
			scrollView.ResetPosition();
			NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, true);
		}		

		/// <summary>
		/// 試合結果リストのトグルを押下したとき
		/// </summary>
		private void OnChangeGameResultListToggle()
		{
			if(UIToggle.current.value == true)
			{
				this.scoreBoardButton.GetComponent<UIButton>().isEnabled = true;
				this.gameWatchButton.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				this.scoreBoardButton.GetComponent<UIButton>().isEnabled = false;
				this.gameWatchButton.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}
}
