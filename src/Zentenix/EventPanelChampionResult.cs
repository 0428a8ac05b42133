/*
 * Fills a two-sided champion result panel from a GetChampionResult response. Action decides which
 * of the two teams goes on the right and which on the left. It then hands each team, with its
 * league entry and win count, to CSTeamValue.SetTeamValue. The response lists are read at indexes
 * 0 and 1, so teamLists[i], leagueList[i] and winCountList[i] must describe the same side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class EventPanelChampionResult : EventPanel
	{
		public UISprite ClassSprite;
		public UILabel ClassLabel;
		public CSTeamValue RightTeamValue;
		public CSTeamValue LeftTeamValue;

		[Serializable]
		public class CSTeamValue
		{
			public List<UIWidget> TeamLogo;
			public UILabel ResultLabel;
			public UILabel LeagueNameLabel;
			public UILabel TeamNameLabel;
			public GameObject WinObject;

			/// <summary>
			/// Uses the raw status.leagueName when the localized name comes back empty. The wins
			/// wildcard is set before GetText so that the result text includes winCount.
			/// </summary>
			public void SetTeamValue(ProtocolService.Param.UserInfo info, ProtocolService.Param.LeagueStatus status, bool win, int winCount = 0)
			{
				LeagueNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(status.leagueNameId);
				if (LeagueNameLabel.text.Length <= 0)
				{
					LeagueNameLabel.text = status.leagueName;
				}
				TeamNameLabel.text = info.teamName;
				UITeamName.SetShiftOwnerInformation(TeamNameLabel.gameObject, info.teamName, info.teamId);
				foreach (UIWidget widget in TeamLogo)
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(widget, info.teamIcon);
				}
				MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.WINS_COUNT, winCount.ToString());
				ResultLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_WIN_COUNT_WC);
				if (win && WinObject != null)
					NGUITools.SetActive(WinObject, true);
				else if (WinObject != null)
					NGUITools.SetActive(WinObject, false);
			}
		}

		void Start()
		{
		}

		void Update()
		{
		}
		public override void Action(object obj)
		{
			base.Action(obj);
			if (!(obj is ProtocolService.GetChampionResult.Response))
				return;

			var response = obj as ProtocolService.GetChampionResult.Response;
			if (response.leagueList.IsNullOrEmpty() || response.teamLists.IsNullOrEmpty())
				return;

			// If the player's team is not in the list, a non-empty itemLists puts the winning side
			// on the right and an empty one puts the losing side there. For example, winLeague 0
			// with no items gives index 1.
			var myWinnerIndex = response.teamLists.FindIndex(x => x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
			if (myWinnerIndex < 0)
			{
				if (!response.itemLists.IsNullOrEmpty())
					myWinnerIndex = response.winLeague;
				else
					myWinnerIndex = 1 - response.winLeague;
			}

			// With two sides, the other index is 1 minus this one, so 0 gives 1 and 1 gives 0.
			var loserIndex = 1 - myWinnerIndex;
			// Fewer than two counts are replaced with zeros so that both indexed reads have a
			// value.
			if (response.winCountList.IsNullOrEmpty() || response.winCountList.Count < 2)
				response.winCountList = new List<int>(){0,0};
			RightTeamValue.SetTeamValue(response.teamLists[myWinnerIndex], response.leagueList[myWinnerIndex], response.winLeague == myWinnerIndex, response.winCountList[myWinnerIndex]);
			LeftTeamValue.SetTeamValue(response.teamLists[loserIndex], response.leagueList[loserIndex], false, response.winCountList[loserIndex]);
		}
	}
}
