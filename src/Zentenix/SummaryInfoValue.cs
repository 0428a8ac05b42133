/*
 * Fills one season summary row from a SeasonResult. It shows the season number, league class,
 * group, league and team name, and sets the team logo only when the logo manager exists. Result
 * labels first get default texts and are then overridden according to seasonResult and
 * leagueRankUp. CreateGameresult formats a win/lose/draw line through shared wildcards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class SummaryInfoValue : MonoBehaviourExtends
	{
		[Serializable]
		public class ResultLabels
		{
			public UILabel PennantResult;
			public UILabel InterLeagueResult;
			public UILabel CTResult;
			public UILabel CSResult;
			public UILabel TSResult;
			public UILabel RankMovement;
		}

		public UILabel SeasonLabel;
		public UILabel RankLabel;
		public UILabel GroupLabel;
		public UILabel LeagueLabel;
		public UILabel TeamNameLabel;
		public UITexture TeamIcon;
		public ResultLabels ResultItems;

		/// <summary>
		/// Maps league rank values 1 to 6 to class name text ids. SetValue looks up the rank
		/// directly, so any other value has no entry.
		/// </summary>
		Dictionary<int, string> LeagueRankNameDictionary = new Dictionary<int, string> ( )
		{
			{ 1, TextId.PENNANT_CLASS_D },
			{ 2, TextId.PENNANT_CLASS_C },
			{ 3, TextId.PENNANT_CLASS_B },
			{ 4, TextId.PENNANT_CLASS_A },
			{ 5, TextId.PENNANT_CLASS_S },
			{ 6, TextId.PENNANT_CLASS_SS }
		};

		void Start ( )
		{

		}

		void Update ( )
		{

		}

		public void SetValue ( SeasonResult result )
		{
			SetWildCard ( TextWildCard.Number, result.region.season.ToString ( ) );
			SeasonLabel.text = GetText ( TextId.PENNANT_SEASON_NUMBER_WC );
			// The class name text is followed by the PENNANT_CLASS text.
			RankLabel.text = GetText ( LeagueRankNameDictionary[result.region.leagueRank] ) + GetText ( TextId.PENNANT_CLASS );
			GroupLabel.text = result.region.groupName;
			LeagueLabel.text = result.region.leagueName;
			TeamNameLabel.text = result.region.teamName;
			if( MonoBehaviourSingleton<TeamLogoManager>.IsExist )
			{
				int teamLogoId = result.region.teamLogo;
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( TeamIcon, teamLogoId, false );
			}

			ResultItems.PennantResult.text = CreateGameresult ( result.pennantResult );
			ResultItems.InterLeagueResult.text = CreateGameresult ( result.interleagueResult );
			// Defaults apply when seasonResult matches none of the cases below: CS shows no entry,
			// CT shows victory and TS shows the training record.
			ResultItems.CSResult.text = GetText ( TextId.PENNANT_NO_ENTRY );
			ResultItems.CTResult.text = GetText ( TextId.PENNANT_VICTORY );
			ResultItems.TSResult.text = CreateGameresult ( result.trainingResult );
			// Values 0 and 1 replace the CS and TS texts. Values 2 and 3 show that rank in CT, and
			// 4 marks CT as no entry.
			switch ( result.seasonResult )
			{
			case 0:
				ResultItems.CSResult.text = GetText ( TextId.PENNANT_VICTORY );
				ResultItems.TSResult.text = GetText ( TextId.PENNANT_NO_ENTRY );
				break;
			case 1:
				ResultItems.CSResult.text = GetText ( TextId.PENNANT_DEFEATED );
				ResultItems.TSResult.text = GetText ( TextId.PENNANT_NO_ENTRY );
				break;
			case 2:
				ResultItems.CTResult.text = GetText ( TextId.PENNANT_TEAM_RANKING_WC,
					new Dictionary<TextWildCard, string> ( ) { {TextWildCard.Rank, "2"} } );
				break;
			case 3:
				ResultItems.CTResult.text = GetText ( TextId.PENNANT_TEAM_RANKING_WC,
					new Dictionary<TextWildCard, string> ( ) { {TextWildCard.Rank, "3"} } );
				break;
			case 4:
				ResultItems.CTResult.text = GetText ( TextId.PENNANT_NO_ENTRY );
				break;
			}

			// Values other than 0, 1 or 2 leave RankMovement unchanged.
			switch ( result.leagueRankUp )
			{
			case 0:
				ResultItems.RankMovement.text = GetText ( TextId.EVENT_LEAGUE_RANK_NORMAL );
				break;
			case 1:
				ResultItems.RankMovement.text = GetText ( TextId.EVENT_LEAGUE_RANK_UP );
				break;
			case 2:
				ResultItems.RankMovement.text = GetText ( TextId.EVENT_LEAGUE_RANK_DOWN );
				break;
			}
		}

		/// <summary>
		/// The Win, Lose and Tie wildcards are shared, so each call overwrites the previous values.
		/// The text is resolved at once and returned, which keeps the three result lines
		/// independent; the Tie slot takes the draw count.
		/// </summary>
		string CreateGameresult ( TeamResult result )
		{
			SetWildCard ( TextWildCard.Win, result.win.ToString ( ) );
			SetWildCard ( TextWildCard.Lose, result.lose.ToString ( ) );
			SetWildCard ( TextWildCard.Tie, result.draw.ToString ( ) );

			return GetText ( TextId.PENNANT_SCOREBOARD_CONPETITION_WC );
		}
	}
}
