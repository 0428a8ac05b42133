/*
 * Configures NGUI TweenPosition and TweenAlpha components on a list of row objects so that the
 * rows visible in a clipped scroll panel slide up into place one after another. The first overload
 * scrolls the window so a chosen or selected row sits at the top before setting up the tweens. The
 * second keeps the current scroll position and picks a layout from a Pennant animation type. Both
 * overloads first give every row a still tween at its resting slot, where 1-based row i rests at y
 * = itemSize - itemSize*i (0, -itemSize, -2*itemSize…). They then point the visible rows' start at
 * a spot below the panel and stagger their delays. The tweens are not started here; only their
 * from, to and delay are set, and a coroutine refreshes the scrollbars after the last delay.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zentenix
{
	public class GameListSetAnimation
	{
		/// <summary>
		/// Row height comes from the window's UIScrollContent, or from the prefab's BoxCollider
		/// height when there is none, and panel height divided by it gives the number of whole rows
		/// per page (integer division). A non-negative target is used as the row number directly;
		/// otherwise the selected row is found by UIToggle value, or by GameList.CheckSelected when
		/// the first row carries a GameList.
		/// </summary>
		public static void SetGameListTweenAnimation(GameObject gameResultListWindow, List<GameObject> gameResultListObjects,
			GameObject gameResultListPrefab, float scrollWindowY, Vector2 scrollWindowOffset, int target = -1)
		{
			UIScrollContent scrollContent = gameResultListWindow.GetComponent<UIScrollContent> ();
			int itemSize = -1;
			if (scrollContent == null)
			{
				itemSize = (int)gameResultListPrefab.GetComponent<BoxCollider> ().size.y;
			}
			else
			{
				itemSize = scrollContent.itemSize;
			}

			UIPanel scrollPanel = gameResultListWindow.GetComponent<UIPanel> ();
			int panelHeight = (int)scrollPanel.height;

			// From here on selectedIndex is treated as a 1-based row number, since rows are read
			// as gameResultListObjects[i - 1].
			int selectedIndex = 0;
			if(target<0 && gameResultListObjects[0].GetComponent<GameList>() == null)
			{
				selectedIndex = gameResultListObjects.FindIndex(x => x.GetComponent<UIToggle>().value == true);
			}
			else if(target<0)
			{
				selectedIndex = gameResultListObjects.FindIndex(x => x.GetComponent<GameList>().CheckSelected() == true);
			}
			else
			{
				selectedIndex = target;
			}
			// 操作者が選択したものも最上位とする。
			if (selectedIndex <= 0)
			{
				selectedIndex = 1;
			}
			
			// 選択したものが画面右側に出るようならスペースを詰める。
			if (selectedIndex + panelHeight / itemSize - 1 > gameResultListObjects.Count)
			{
				selectedIndex = gameResultListObjects.Count - panelHeight / itemSize + 1;
				if (selectedIndex <= 0)
				{
					selectedIndex = 1;
				}
			}
			
			// 最上位、最下位を調整する場合のスペース
			int spacer = 0;
			// When the start is the second-to-last row, the window is shifted back by one extra
			// row.
			if (selectedIndex == gameResultListObjects.Count - 1)
			{
				spacer = -1;
			} else if (selectedIndex == 0)
			{
				spacer = +1;
			}

			// 初期座標を指定
			Vector2 baseScrollWindowPos = new Vector2(gameResultListWindow.transform.localPosition.x, scrollWindowY + itemSize * (selectedIndex + spacer - 1));

			// 初期座標に移動
			if (gameResultListObjects.Count >= (panelHeight / itemSize) + 1)
			{
				gameResultListWindow.transform.localPosition = baseScrollWindowPos;
				// The clip offset moves by the opposite amount, so the visible region stays over
				// the same screen area while the content moves.
				scrollPanel.clipOffset = new Vector2(0, scrollWindowY + scrollWindowOffset.y - baseScrollWindowPos.y);
			}

			// 事前に座標を調整
			for (int i = 1; i <= gameResultListObjects.Count; ++i)
			{
				TweenPosition trigger = gameResultListObjects[i - 1].GetComponent<TweenPosition>();
				if (trigger == null) { continue; }
				trigger.to = new Vector3(0f, itemSize - (itemSize * i));
				trigger.delay = 0f;
				trigger.from = new Vector3(0f, itemSize - (itemSize * i));
				TweenAlpha alpha_trigger = gameResultListObjects[i - 1].GetComponent<TweenAlpha>();
				if(alpha_trigger != null)
					alpha_trigger.delay = trigger.delay;
			}
			
			// リストを画面下部に寄せる
			Vector3 tempPos = new Vector3(0f, (selectedIndex + (panelHeight / itemSize)) * itemSize * -1);
			float cachedDuration = 0;
			
			int delayOffset = 1;
			
			// 上から順に開く
			for (int i = selectedIndex; i <= selectedIndex + (panelHeight / itemSize); ++i)
			{
				if (i > gameResultListObjects.Count) { break; }
				// The nth animated row waits (n+1)/10 seconds: 0.2, 0.3, 0.4… cachedDuration keeps
				// the last value for the coroutine below.
				cachedDuration = (delayOffset + 1) / 10f;
				TweenPosition trigger = gameResultListObjects[i - 1].GetComponent<TweenPosition>();
				if (trigger == null) { continue; }
				trigger.to = new Vector3(0f, itemSize - (itemSize * i));
				trigger.delay = cachedDuration;
				trigger.from = tempPos;
				TweenAlpha alpha_trigger = gameResultListObjects[i - 1].GetComponent<TweenAlpha>();
				if(alpha_trigger != null)
					alpha_trigger.delay = trigger.delay;
				delayOffset++;
			}
			
			// The coroutine is started on the panel and runs 0.1 s after the last row's delay.
			scrollPanel.StartCoroutine(CoInvalidateAfterAnimation(cachedDuration + 0.1f, scrollPanel.GetComponent<UIScrollView>()));
		}

		/// <summary>
		/// Waits, then lets the scroll view recompute its scrollbars and shows the vertical bar.
		/// Each step is skipped when the view or bar is null.
		/// </summary>
		static IEnumerator CoInvalidateAfterAnimation(float delay, UIScrollView scrollView)
		{
			yield return new WaitForSeconds(delay);
			if(scrollView != null) {
				scrollView.UpdateScrollbars();
				if(scrollView.verticalScrollBar != null) {
					NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, true);
				}
			}
		}

		/// <summary>
		/// アニメーションの設定
		/// </summary>
		public static void SetGameListTweenAnimation(GameObject gameResultListWindow, List<GameObject> gameResultListObjects, GameObject gameResultListPrefab ,Pennant.SetGameListAnimationType st)
		{
			// リストの現在位置を取得
			float nowPosY = gameResultListWindow.transform.localPosition.y;

			// This overload does not move the list: it restores the window to its current y and
			// recomputes the clip offset from that y, so the visible region stays where it was.
			UIPanel tempPanel = gameResultListWindow.GetComponent<UIPanel>();
			// クリッピングしている領域の初期値も取得しておく
			Vector2 baseClipOffset = tempPanel.clipOffset;

			// Row height is taken the same way as in the first overload, and panel height /
			// itemSize again gives rows per page.
			var scrollContent = gameResultListWindow.GetComponent<UIScrollContent>();
			int itemSize = -1;
			if (scrollContent == null)
			{
				itemSize = (int)gameResultListPrefab.GetComponent<BoxCollider>().size.y;
			}
			else
			{
				itemSize = scrollContent.itemSize;
			}
			int cutoffLength = (int)tempPanel.height;
			// リストのビューポートの初期位置を指定
			Vector2 baseScrollWindowPos = new Vector2(gameResultListWindow.transform.localPosition.x, nowPosY);
			
			// リストのビューポートにアタッチ済みのスクリプトを使いリストの初期座標を指定
			gameResultListWindow.transform.localPosition = baseScrollWindowPos;
			
			// リストの座標にクリッピング領域を追従させ、リストで被っている部分を隠す対応
			gameResultListWindow.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, nowPosY + baseClipOffset.y - baseScrollWindowPos.y);
			
			// The Standard branch reads TweenPosition and TweenAlpha on every row without checking
			// for null, so each row must carry both.
			if (st == Pennant.SetGameListAnimationType.StandardGameList) {
				
				// 他のオブジェクトへ影響しないように
				// 事前に座標を調整
				for (int i = 1; i <= gameResultListObjects.Count; ++i) {
					
					// Same still reset as in the first overload: from equals to at the resting
					// slot with zero delay.
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					trigger.to = new Vector3 (0, itemSize - (itemSize * i));
					trigger.delay = 0;
					trigger.from = new Vector3 (0, itemSize - (itemSize * i));
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
				}
				
				// リストを画面下部に寄せる
				Vector3 tempPos = new Vector3 (0, -((cutoffLength / itemSize + 1) * itemSize), 0);
				float cachedDuration = 0;
				
				int delayOffset = 1;
				
				// 上から順に開く
				for (int i = 1; i < 2 + cutoffLength / itemSize; ++i) {
					
					// The loop before this runs rows 1 to rows per page plus one from the top, and
					// this check stops it at the end of the list.
					if (i > gameResultListObjects.Count) {
						break;
					}
					
					// Delays run 0.2, 0.3… as in the first overload, and the last one times the
					// coroutine.
					cachedDuration = (delayOffset + 1) / 10f;
					
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					trigger.to = new Vector3 (0, itemSize - (itemSize * i));
					trigger.delay = cachedDuration;
					trigger.from = tempPos;
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
					delayOffset++;
				}

				// Scrollbars refresh 0.1 s after the last row's delay.
				tempPanel.StartCoroutine(CoInvalidateAfterAnimation(cachedDuration + 0.1f, tempPanel.GetComponent<UIScrollView>()));
			}
			else if (st == Pennant.SetGameListAnimationType.ClimaxTournamentGameList) {
				
				// 他のオブジェクトへ影響しないように
				// 事前に座標を調整
				for (int i = 1; i <= gameResultListObjects.Count; ++i) {
					
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					// Rows without a TweenPosition are placed directly on a slot with a 4-unit gap
					// instead of being animated. A TweenAlpha is still required on rows that have
					// a TweenPosition.
					if(trigger == null) {
						// trigger がなければ、そのまま固定して表示する
						Vector3 position = gameResultListObjects [i - 1].transform.localPosition;
						// Example: itemSize 100, i = 2 gives y = -208.
						position = new Vector3(0, -(itemSize + 4)*i);
						gameResultListObjects [i - 1].transform.localPosition = position;
						continue;
					}
					// Still reset for rows that do have a tween. The animated loop below sends the
					// first page to the gapped slots instead.
					trigger.to = new Vector3 (0, itemSize - (itemSize * i));
					trigger.delay = 0;
					trigger.from = new Vector3 (0, itemSize - (itemSize * i));
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
				}
				
				// リストを画面下部に寄せる
				Vector3 tempPos = new Vector3 (0, -((cutoffLength / itemSize + 3) * itemSize), 0);

				// Start point here is three rows below the page rather than one, and delays begin
				// at 0.3 instead of 0.2.
				int delayOffset = 1;
				
				// 上から順に開く
				for (int i = 1; i < 2 + cutoffLength / itemSize; ++i) {
					
					// The loop stops at the end of the list; rows without a tween are skipped and
					// do not advance the delay.
					if (i > gameResultListObjects.Count) {
						break;
					}
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					if(trigger == null) {
						continue;
					}
					// Animated rows end on the same 4-unit-gap slots used for untweened rows, so
					// both kinds line up.
					trigger.to = new Vector3 (0, -(itemSize+4) * i);
					trigger.delay = (delayOffset + 2) / 10f;
					trigger.from = tempPos;
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
					delayOffset++;
				}
			
			}
			else if (st == Pennant.SetGameListAnimationType.ChampionSeriesGameList) {
				
				// 他のオブジェクトへ影響しないように
				// 事前に座標を調整
				for (int i = 1; i <= gameResultListObjects.Count; ++i) {
					
					// Rows without a TweenPosition are placed directly on slots with an 8-unit
					// gap.
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					if(trigger == null) {
						// trigger がなければ、そのまま固定して表示する
						Vector3 position = gameResultListObjects [i - 1].transform.localPosition;
						// Example: itemSize 100 gives y = -8 for i = 1 and -116 for i = 2.
						position = new Vector3(0, itemSize-(itemSize+8) * i);
						gameResultListObjects [i - 1].transform.localPosition = position;
						continue;
					}
					trigger.to = new Vector3 (0, itemSize - (itemSize * i));
					trigger.delay = 0;
					trigger.from = new Vector3 (0, itemSize - (itemSize * i));
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
				}
				
				// リストを画面下部に寄せる
				Vector3 tempPos = new Vector3 (0, -((cutoffLength / itemSize + 1) * itemSize), 0);
				
				int delayOffset = 1;
				
				// 上から順に開く
				for (int i = 1; i < 2 + cutoffLength / itemSize; ++i) {
					
					if (i > gameResultListObjects.Count) {
						break;
					}
					TweenPosition trigger = gameResultListObjects [i - 1].GetComponent<TweenPosition> ();
					if(trigger == null) {
						continue;
					}
					// Animated rows end on the same 8-unit-gap slots as untweened rows.
					trigger.to = new Vector3 (0, itemSize - (itemSize+8)*i);
					// Delays run 0.2, 0.3… from a start point one row below the page.
					trigger.delay = (delayOffset + 1) / 10f;
					trigger.from = tempPos;
					TweenAlpha alpha_trigger = gameResultListObjects [i - 1].GetComponent<TweenAlpha> ();
					alpha_trigger.delay = trigger.delay;
					delayOffset++;
				}
			}
		}
	}
}
