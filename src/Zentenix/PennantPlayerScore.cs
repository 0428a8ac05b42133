namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Pennant;
	using Zentenix.ProtocolService.Param;

	/// <summary>
	/// The player record page of the pennant scene (PennantSceneType.PlayerResult): one
	/// PlayerScoreValue row per player of the selected team, its columns being the values of the
	/// player's resultList for the selected info type (batting, pitching, defense) and split.
	/// </summary>
	public class PlayerScore : PennantScoreBase
	{
		private long teamId;
		private Dictionary<long, int> teamLogoList = new Dictionary<long, int>();

		/// <summary>
		/// Rebuilds the rows from resultList for the team isAltLogo (the selected team: its logo is
		/// taken from teamLogoList, and its players count as the user's own when it is the user's
		/// team). With isSort the players are ordered by the value of column sort, highest first;
		/// otherwise they keep the server's order. isFirst plays the page's fade-in (its TweenAlpha
		/// of group 1). isData is not read by this page.
		/// </summary>
		public void SetData(List<PlayerResultInfo> resultList, InfoType type, long isAltLogo, Dictionary<long, int> teamLogoList, bool isSort = false, int sort = -1, bool isFirst = false, bool isData = false)
		{
			infoType = type;
			teamId = isAltLogo;
			if (teamLogoList != null)
			{
				this.teamLogoList = teamLogoList;
			}
			var list = resultList == null ? new List<PlayerResultInfo>() : new List<PlayerResultInfo>(resultList);
			if (isSort && sort >= 0)
			{
				list.Sort((a, b) => ColumnValue(b, sort).CompareTo(ColumnValue(a, sort)));
			}
			BuildRows(list);

			if (isFirst)
			{
				PlayFadeIn();
			}
		}

		/// <summary>Shows resultList in the server's order (the page's default view).</summary>
		public void SetDefaultData(List<PlayerResultInfo> resultList)
		{
			SetData(resultList, infoType, teamId, teamLogoList);
		}

		/// <summary>
		/// Orders the players by the value of column category, ascending or descending by order
		/// (ScoreOrder), and rebuilds the rows. num is the header column the pick came from.
		/// </summary>
		public void UpdateCategory(int category, int num, int order, List<PlayerResultInfo> resultList)
		{
			var list = resultList == null ? new List<PlayerResultInfo>() : new List<PlayerResultInfo>(resultList);
			list.Sort((a, b) => order == (int)ScoreOrder.ASCENDING
				? ColumnValue(a, category).CompareTo(ColumnValue(b, category))
				: ColumnValue(b, category).CompareTo(ColumnValue(a, category)));
			BuildRows(list);
		}

		private void BuildRows(List<PlayerResultInfo> list)
		{
			DeleteListObject();
			NGUITools.SetActive(InformationLabel, list.Count == 0);
			int logo;
			teamLogoList.TryGetValue(teamId, out logo);
			bool isMyself = teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			foreach (var info in list)
			{
				var row = NGUITools.AddChild(ScoreParent, ScorePrefab);
				var value = row.GetComponent<PlayerScoreValue>();
				// The row reads teamId for the big card and the name, so it is set before SetData.
				value.teamId = teamId;
				value.SetData(info, TeamScore.FormatScores(info.resultList), logo, 0, infoType == InfoType.Defense, isMyself);
				listObjects.Add(row);
			}
			RepositionRows();
		}

		private static double ColumnValue(PlayerResultInfo info, int column)
		{
			return (info.resultList != null && column >= 0 && column < info.resultList.Count) ? info.resultList[column] : double.MinValue;
		}
	}
}
