namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Pennant;
	using Zentenix.ProtocolService.Param;

	/// <summary>
	/// What the pennant record pages (TeamScore, PlayerScore) share: the toggles, the rows and the
	/// split captions.
	/// </summary>
	public class PennantScoreBase : MonoBehaviourExtends
	{
		public UIToggle BattingToggle;
		public UIToggle PitchingToggle;
		public UIToggle DefenseToggle;

		/// <summary>Parent (grid) the rows are added to.</summary>
		public GameObject ScoreParent;
		/// <summary>One row; carries a TeamScoreValue or a PlayerScoreValue.</summary>
		public GameObject ScorePrefab;
		/// <summary>Shown instead of the rows when there is no row.</summary>
		public GameObject InformationLabel;
		/// <summary>One caption per InfoSplit (all, vs left, vs right, scoring position).</summary>
		public List<GameObject> SplitObjects = new List<GameObject>();

		protected List<GameObject> listObjects = new List<GameObject>();
		protected InfoType infoType = InfoType.Batting;

		/// <summary>Plays the page's fade-in (its TweenAlpha of group 1).</summary>
		protected void PlayFadeIn()
		{
			var tween = Array.Find(gameObject.GetComponents<TweenAlpha>(), t => t.tweenGroup == 1);
			if (tween != null)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		/// <summary>Shows the caption of split (an InfoSplit value) and hides the others.</summary>
		public void SetSplitLabel(int split)
		{
			for (int i = 0; i < SplitObjects.Count; i++)
			{
				NGUITools.SetActive(SplitObjects[i], i == split);
			}
		}

		/// <summary>Destroys every row.</summary>
		public void DeleteListObject()
		{
			foreach (var obj in listObjects)
			{
				if (obj != null)
				{
					Destroy(obj);
				}
			}
			listObjects.Clear();
		}

		protected void RepositionRows()
		{
			var grid = ScoreParent.GetComponent<UIGrid>();
			if (grid != null)
			{
				grid.Reposition();
			}
		}
	}

	/// <summary>
	/// The team record page of the pennant scene (PennantSceneType.TeamResult): one TeamScoreValue
	/// row per team of the selected league, its columns being the values of the team's resultList
	/// for the selected info type (batting, pitching, defense) and split.
	/// </summary>
	public class TeamScore : PennantScoreBase
	{
		/// <summary>
		/// Rebuilds the rows from resultList. With isSort the teams are ordered by the value of
		/// column sort, highest first; otherwise they keep the server's order. isFirst plays the
		/// page's fade-in (its TweenAlpha of group 1). isData is not read by this page.
		/// </summary>
		public void SetData(List<TeamResultInfo> resultList, InfoType type, bool isSort = false, int sort = -1, bool isFirst = false, bool isData = false)
		{
			infoType = type;
			var list = resultList == null ? new List<TeamResultInfo>() : new List<TeamResultInfo>(resultList);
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
		public void SetDefaultData(List<TeamResultInfo> resultList)
		{
			SetData(resultList, infoType);
		}

		/// <summary>
		/// Orders the teams by the value of column category, ascending or descending by order
		/// (ScoreOrder), and rebuilds the rows. num is the header column the pick came from.
		/// </summary>
		public void UpdateCategory(int category, int num, int order, List<TeamResultInfo> resultList)
		{
			var list = resultList == null ? new List<TeamResultInfo>() : new List<TeamResultInfo>(resultList);
			list.Sort((a, b) => order == (int)ScoreOrder.ASCENDING
				? ColumnValue(a, category).CompareTo(ColumnValue(b, category))
				: ColumnValue(b, category).CompareTo(ColumnValue(a, category)));
			BuildRows(list);
		}

		private void BuildRows(List<TeamResultInfo> list)
		{
			DeleteListObject();
			NGUITools.SetActive(InformationLabel, list.Count == 0);
			foreach (var info in list)
			{
				var row = NGUITools.AddChild(ScoreParent, ScorePrefab);
				row.GetComponent<TeamScoreValue>().SetData(info, FormatScores(info.resultList));
				listObjects.Add(row);
			}
			RepositionRows();
		}

		private static double ColumnValue(TeamResultInfo info, int column)
		{
			return (info.resultList != null && column >= 0 && column < info.resultList.Count) ? info.resultList[column] : double.MinValue;
		}

		/// <summary>
		/// Whole numbers are shown as they are, rates with three decimals; -1 (no value) shows a
		/// hyphen.
		/// </summary>
		public static List<string> FormatScores(List<double> values)
		{
			var scores = new List<string>();
			if (values == null)
			{
				return scores;
			}
			foreach (var value in values)
			{
				scores.Add(GameScoreUtility.FixPennantScore(value, value == Math.Floor(value) ? 0 : 3));
			}
			return scores;
		}
	}
}
