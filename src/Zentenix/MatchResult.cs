/*
 * Builds a league standings cross-table. Each team gets a row in three parent objects: a value row
 * with rank and name, a logo in the column header, and a score row against every team. Teams are
 * sorted by final rank, and their ids are stored in idList so every score row orders its boxes in
 * the same column order as the logos. UILinkScroll links on the score parent are stopped while the
 * rows are rebuilt and restarted once layout is done. The static colorDictionary on
 * MatchResultTeamValue is cleared on each rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using Zentenix.Define;
using Zentenix.ProtocolService.Param;



namespace Zentenix {
	public class MatchResult : UIElement {
		
		const int NormalLeagueTeamCount = 6;
		/// <summary>
		/// Only lists of at most this many teams get rank up/down border lines.
		/// </summary>
		const int InterleagueTeamCount = 12;

		public enum ResultScene {
			Normal,
			Interleague,
			Begginer,
		}

		public GameObject ResultTeamValueParent;
		public GameObject ResultTeamValuePrefab;
		public GameObject ResultTeamLogoParent;
		public GameObject ResultTeamLogoPrefab;
		public GameObject ResultTeamScoreParent;
		public GameObject ResultTeamScorePrefab;
		/// <summary>
		/// Team ids in display order, handed to every score row. It is cleared and refilled on each
		/// SetData.
		/// </summary>
		public List<long> idList;
		public GameObject NoGameCaption;

		// Use this for initialization
		void Start () {
			// Scroll links are stopped before the rows are destroyed; SetData starts them again
			// after rebuilding.
			foreach(var ResultTeamLink in ResultTeamScoreParent.GetComponents<UILinkScroll>())
			{
				ResultTeamLink.StopLink();
			}
			ResultTeamValueParent.DestroyChildren();
			ResultTeamLogoParent.DestroyChildren();
			ResultTeamScoreParent.DestroyChildren();
		}
		
		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Drops the prefab references after base cleanup.
		/// </summary>
		public override void OnDestroy() {
			base.OnDestroy ();
			ResultTeamLogoPrefab = null;
			ResultTeamScorePrefab = null;
			ResultTeamValuePrefab = null;
		}

		public void SetData(List<ConfResultInfo> infoList, int gameSeries = 0, bool now = true) {
			AllowInput = true;
			NGUITools.SetActive (NoGameCaption, false);
			ResultTeamValueParent.DestroyChildren();
			ResultTeamLogoParent.DestroyChildren();
			ResultTeamScoreParent.DestroyChildren();
			MatchResultTeamValue.colorDictionary.Clear();

			// 試合無し判定用のスクロールビュー表示親オブジェクト
			var scrollListParent = ResultTeamScoreParent.GetComponent<UIScrollView>();
			// A null or empty list shows the no-games caption, hides both scrollbars and builds
			// nothing.
			if(infoList == null || infoList.Count == 0) {
				NGUITools.SetActive(NoGameCaption, true);
				NGUITools.SetActive(scrollListParent.verticalScrollBar.gameObject, false);
				NGUITools.SetActive(scrollListParent.horizontalScrollBar.gameObject, false);
				return;
			}

			int RankUpLine = 0;
			int RankDownLine = 0;

			// The first entry's league rank type sets the up/down lines for the whole table. For
			// more than 12 teams both lines stay 0, and since row positions start at 1, no row
			// matches either line.
			int rank = infoList [0].leagueRankType;
			if (infoList.Count <= InterleagueTeamCount) {
				GameScoreUtility.RankUpDownBorder ((CommonDefine.League)rank, out RankUpLine, out RankDownLine, true, now);
			}

			foreach (var ResultTeamLink in ResultTeamScoreParent.GetComponents<UILinkScroll>())
			{
				ResultTeamLink.StopLink();
			}
			NGUITools.SetActive(scrollListParent.verticalScrollBar.gameObject, false);
			NGUITools.SetActive(scrollListParent.horizontalScrollBar.gameObject, false);
			int Num = 0;
			if(this.idList.Count > 0) {
				this.idList.Clear();
			}
			// Sorts ascending by each team's last positive rankInfo value. List.FindLast returns 0
			// when none is positive, so unranked teams sort first. The caller's list is reordered
			// in place.
			infoList.Sort((a, b) => a.rankInfo.FindLast(r => r > 0) - b.rankInfo.FindLast(r => r > 0));
			foreach(ConfResultInfo info in infoList) {
				idList.Add(info.teamId);
			}
			foreach(ConfResultInfo info in infoList) {
				bool RankUp = false;
				bool RankDown = false;
				// Num + 1 is the 1-based table position compared against the up and down lines.
				if(!info.rankInfo.IsNullOrEmpty() || info.rankInfo.FindLast(r => r > 0) > 0) {
					if (Num + 1 == RankUpLine) {
						RankUp = true;
					} else if (Num + 1 == RankDownLine) {
						RankDown = true;
					}
				}
				GameObject teamValueRow = NGUITools.AddChild(ResultTeamValueParent, ResultTeamValuePrefab);
				teamValueRow.GetComponent<MatchResultTeamValue>().SetValue(info, RankUp, RankDown);
				Vector3 teamValuePos = teamValueRow.transform.localPosition;
				// Value rows stack downward by their collider height times the row index; logos
				// spread rightward by collider width.
				teamValuePos.y -= teamValueRow.GetComponent<BoxCollider>().size.y * Num;
				teamValueRow.transform.localPosition = teamValuePos;



				GameObject teamLogoObject = NGUITools.AddChild(ResultTeamLogoParent, ResultTeamLogoPrefab);
				teamLogoObject.GetComponent<MatchResultTeamLogo>().SetLogo(info.teamLogo, info.leagueNameId);
				Vector3 teamLogoPos = teamLogoObject.transform.localPosition;
				teamLogoPos.x += teamLogoObject.GetComponent<BoxCollider>().size.x * Num;
				teamLogoObject.transform.localPosition = teamLogoPos;
				GameObject teamScoreRow = NGUITools.AddChild(ResultTeamScoreParent, ResultTeamScorePrefab);
				teamScoreRow.GetComponent<MatchResultValue>().SetData(info, idList, RankUp, RankDown);
				Vector3 teamScorePos = teamLogoObject.transform.localPosition;
				teamScorePos.y -= teamLogoObject.GetComponent<BoxCollider>().size.y * Num;
				teamScoreRow.transform.localPosition = teamScorePos;
				Num++;
			}
			// Value rows are re-sorted and the value and logo views snapped back to their start
			// before the score grid is laid out.
			ResultTeamValueParent.GetComponent<UIScrollContent>().SortCurrentOrder();
			ResultTeamValueParent.GetComponent<UIScrollView>().ResetPosition();
			ResultTeamLogoParent.GetComponent<UIScrollView>().ResetPosition();
			// UIGrid.Reposition sets the final layout of the score rows.
			ResultTeamScoreParent.GetComponent<UIGrid>().Reposition();

			// ルール上横スクロールビューは無いため、
			// DragSholder としての見た目を出さないようにする。
			scrollListParent.UpdateScrollbars();
			// After recomputing bounds, only the vertical scrollbar is shown.
			scrollListParent.ResetPosition();
			NGUITools.SetActive(scrollListParent.verticalScrollBar.gameObject, true);
			NGUITools.SetActive(scrollListParent.horizontalScrollBar.gameObject, false);
			
			// Links restart only after every view has been repositioned.
			foreach(var ResultTeamLink in ResultTeamScoreParent.GetComponents<UILinkScroll>())
			{
				ResultTeamLink.StartLink();
			}
		}

		/// <summary>
		/// Clears all rows and the shared color map without touching the scroll links.
		/// </summary>
		public void ContentsDestroy() {
			ResultTeamValueParent.DestroyChildren();
			ResultTeamLogoParent.DestroyChildren();
			ResultTeamScoreParent.DestroyChildren();
			MatchResultTeamValue.colorDictionary.Clear();
		}

	}
}
