/*
 * Shows the interleague standings between the player's league and the other league, either midway
 * from GetLeagueMatchStatus or at the end from GetLeagueMatchResult. Both paths first run
 * SetLeagueValue. It writes each league's wins, name and icon into the left or right
 * InterLeagueTeamValue and stores WinCount and LeagueNameId on it. SettingResult then compares
 * those stored values to mark the player's side as winner or loser.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class EventPanelInterLeagueMatchResult : EventPanel
	{
		/// <summary>
		/// Only leagueNameId 1 and 2 have icon sprites, so other ids leave the icons as they were.
		/// </summary>
		readonly Dictionary<int, string> LeagueIconSprite = new Dictionary<int, string>()
		{
			{1, "Image_Ocean"},
			{2, "Image_Mountain"},
		};
		[Serializable]
		public class InterLeagueTeamValue
		{
			public List<UISprite> LeagueIcons;
			public UILabel ResultLabel;
			public UILabel LeagueNameLabel;
			public GameObject ResultWin;
			public GameObject ResultLose;
			/// <summary>
			/// SetLeagueValue writes WinCount, LeagueId and LeagueNameId, and SettingResult reads
			/// them back.
			/// </summary>
			public int WinCount;
			public long LeagueId;
			public int LeagueNameId;
		}
			
		public GameObject BetweenTitle;
		public UILabel BetweenLabel;
		public GameObject EndTitle;
		public UILabel EndLabel;

		public InterLeagueTeamValue RightTeamValue;
		public InterLeagueTeamValue LeftTeamValue;

		void Start(){ }

		void Update(){ }

		public override void Action (object obj)
		{
			base.Action (obj);
			// Both titles are cleared only when both are assigned. An object of any other type
			// then leaves them hidden.
			if(EndTitle != null && BetweenTitle != null)
			{
				NGUITools.SetActive(EndTitle, false);
				NGUITools.SetActive(BetweenTitle, false);
			}

			if(obj is ProtocolService.GetLeagueMatchResult.Response)
			{
				if(EndTitle != null)
					NGUITools.SetActive(EndTitle, true);
				SettingResult(obj as ProtocolService.GetLeagueMatchResult.Response);
			}
			else if(obj is ProtocolService.GetLeagueMatchStatus.Response)
			{
				if(BetweenTitle != null)
					NGUITools.SetActive(BetweenTitle, true);
				SettingHalfWayResult(obj as ProtocolService.GetLeagueMatchStatus.Response);
			}
			else
			{
				return;
			}
		}


		private void SettingHalfWayResult(ProtocolService.GetLeagueMatchStatus.Response response)
		{
			SetLeagueValue(response.leagueList);
			// The wildcard carries the player's league name and is set before GetText builds the
			// caption.
			SetWildCard(TextWildCard.WINS_COUNT_OR_MY_LEAGUE, MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId));
			BetweenLabel.text = GetText(TextId.PENNANT_INTERLEAGUE_RESULT_CAPTION_WC);
		}

		private void SettingResult(ProtocolService.GetLeagueMatchResult.Response response)
		{
			SetLeagueValue(response.leagueList);
			// All four markers are cleared first, so equal win counts show no marker.
			NGUITools.SetActive(LeftTeamValue.ResultWin, false);
			NGUITools.SetActive(RightTeamValue.ResultWin, false);
			NGUITools.SetActive(LeftTeamValue.ResultLose, false);
			NGUITools.SetActive(RightTeamValue.ResultLose, false);
			// Only the side that matches the player's league gets a marker. For example, with 4
			// wins on the left, 2 on the right and the player's league on the right, only the
			// right lose marker shows.
			if(LeftTeamValue.WinCount > RightTeamValue.WinCount)
			{
				if(LeftTeamValue.LeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId)
				{
					NGUITools.SetActive(LeftTeamValue.ResultWin, true);
				}
				else if(RightTeamValue.LeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId)
				{
					NGUITools.SetActive(RightTeamValue.ResultLose, true);
				}
			}
			else if(LeftTeamValue.WinCount < RightTeamValue.WinCount)
			{
				if(LeftTeamValue.LeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId)
				{
					NGUITools.SetActive(LeftTeamValue.ResultLose, true);
				}
				else if(RightTeamValue.LeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId)
				{
					NGUITools.SetActive(RightTeamValue.ResultWin, true);
				}
			}
		}

		private void SetLeagueValue(List<LeagueStatus> leagueList)
		{
			foreach(var league in leagueList)
			{
				// A league that matches the player's leagueId or leagueNameId goes on the left,
				// and any other goes on the right. If several other leagues are listed, the last
				// one fills the right side.
				var target = league.leagueId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueId
						|| league.leagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId
						? LeftTeamValue : RightTeamValue;
				if(target == null)
					continue;

				target.ResultLabel.text = GetText(TextId.PENNANT_WIN_COUNT_WC, new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.WINS_COUNT, league.win.ToString()}
					});
				target.WinCount = league.win;
				target.LeagueNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(league.leagueNameId);
				target.LeagueNameId = league.leagueNameId;
				target.LeagueId = league.leagueId;
				foreach(var icon in target.LeagueIcons)
				{
					if(!LeagueIconSprite.ContainsKey(league.leagueNameId))
						continue;
					icon.spriteName = LeagueIconSprite[league.leagueNameId];	
				}
			}
		}
	}
}
