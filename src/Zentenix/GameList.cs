/*
 * Hides every result row and clears its UIToggle on Awake, then lets callers fill the date and
 * time labels and reveal rows one step at a time. A row whose gameId is 0 counts as empty: the
 * visibility methods hide it and CountGame skips it. ChangeVisibleValue reveals the row after a
 * given game and, once that game is the last filled row, reveals every filled row at once.
 * ChangeInvisible resets the list to a fixed number of shown rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class GameList : UIElement
	{
		public UILabel DateLabel;
		public UILabel TimeLabel;
		public GameObject NextObject;
		public GameObject ParentObject;
		public List<ResultListValues> ResultList;

		private void Start () {
			AllowInput = true;
			if(NextObject != null) {
				NGUITools.SetActive(NextObject, false);
			}
		}

		/// <summary>
		/// Unity runs Awake before Start, so every row is already hidden and untoggled by the time
		/// Start enables input and hides NextObject.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			if(ResultList != null) {
				foreach(ResultListValues resultList in ResultList) {
					NGUITools.SetActive(resultList.gameObject, false);
					resultList.GetComponent<UIToggle>().value = false;
				}
			}
		}

		private void Update () {
		}

		/// <summary>
		/// date must be at least six characters long: the first five go to DateLabel and everything
		/// after the sixth goes to TimeLabel, so "12/31 18:00" gives "12/31" and "18:00".
		/// </summary>
		public void SettingList(string date, bool next = false) {
			NGUITools.SetActive(NextObject, next);
			DateLabel.text = date.Remove(5);
			TimeLabel.text = date.Remove(0, 6);
		}

		/// <summary>
		/// Only rows active in the hierarchy count, so a toggle left on in a hidden row is ignored.
		/// </summary>
		public bool CheckSelected() {
			if(ResultList == null) {
				return false;
			}
			foreach(ResultListValues resultList in ResultList) {
				if(resultList.gameObject.activeInHierarchy == false) {
					continue;
				}
				if(resultList.GetComponent<UIToggle>().value == true) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches any row, hidden or shown.
		/// </summary>
		public bool CheckGame(long gameId) {
			if(ResultList == null) {
				return false;
			}
			foreach(ResultListValues resultList in ResultList) {
				if(resultList.gameId == gameId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True only when gameId is in the list and is also the id of the last row with a nonzero
		/// gameId; with ids 5, 7, 0, ChekLastGame(7) is true and ChekLastGame(5) is false.
		/// </summary>
		public bool ChekLastGame(long gameId) {
			if(ResultList == null || (CheckGame(gameId) == false)) {
				return false;
			}
			if(ResultList.FindLast(x => x.gameId != 0).gameId == gameId) {
				return true;
			}
			return false;
		}

		public int CountGame() {
			if(ResultList == null) {
				return 0;
			}
			int count = 0;
			foreach(ResultListValues resultList in ResultList) {
				if((resultList.gameId > 0) && (resultList.gameObject.activeInHierarchy == true)) {
					count++;
				}
			}
			return count;
		}

		public void ChangeVisible( ) {
			foreach(ResultListValues resultList in ResultList) {
				if(resultList.gameId > 0) {
					resultList.ChangeVisible();
				} else {
					NGUITools.SetActive(resultList.gameObject, false);
				}
			}
		}

		public bool ChangeVisible(int index) {
			if( ResultList.Count <= index ) {
				return false;
			}
			if(ResultList[index].gameId == 0) {
				NGUITools.SetActive(ResultList[index].gameObject, false);
				return false;
			}
			ResultList[index].ChangeVisible();
			return true;
		}

		/// <summary>
		/// Calls ChangeVisible on the row right after the matching row, then reveals all filled
		/// rows when the match is the last filled row. With ids 5, 7, 9, 0, a call with 7 acts on
		/// the 9 row and returns false. A call with 9 acts on the 0 row, then ChangeVisible() hides
		/// that row again and the call returns true.
		/// </summary>
		public bool ChangeVisibleValue(long gameId) {
			bool Last = false;
			foreach(ResultListValues resultList in ResultList) {
				if(Last == true) {
					resultList.ChangeVisible();
					Last = false;
				}
				if((resultList.gameId > 0) && (resultList.gameId == gameId)) {
					Last = true;
				}
			}
			if(CheckGame(gameId) && ChekLastGame(gameId)) {
				ChangeVisible();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Hides every row, then shows and resets the first count rows, so count must not exceed
		/// ResultList.Count.
		/// </summary>
		public void ChangeInvisible(int count = 3) {
			foreach(ResultListValues resultList in ResultList) {
				NGUITools.SetActive(resultList.gameObject, false);
			}
			for(int i = 0; i < count; i++) {
				NGUITools.SetActive(ResultList[i].gameObject, true);
				ResultList[i].ChangeInvisible();
			}
		}
	}
}
