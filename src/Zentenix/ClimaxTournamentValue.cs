/*
 * Draws a climax-tournament bracket for three, four or six teams and opens a result view for a
 * chosen match. SetTournamentData is the entry point. It copies the games, teams and match data,
 * picks the layout by team count, and assigning CTType resets that layout and shows only its root.
 * It then fills the team rows, writes first-round team ids from ranks, and for each game present
 * sets the time label, button, winning lines and win-count labels; a game with play 0 passes
 * winner ids on to the next slot. OnClickButton reads the stored lists and CTType again, so
 * SetTournamentData must run before any button click.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Bracket slots and team rows are objects assigned in the inspector; apart from team logo
	/// textures, the code recolors, relabels and toggles them rather than creating them.
	/// </summary>
	public class ClimaxTournamentValue : MonoBehaviourExtends
	{
		[SerializeField]
		public TournamentCollection3 tournamentCollection3;
		[SerializeField]
		public TournamentCollection4 tournamentCollection4;
		[SerializeField]
		public TournamentCollection6 tournamentCollection6;

		/// <summary>
		/// Line colors trace a winner's path through the bracket and score colors mark the winning
		/// side's count; the Normal colors are the reset values written by InitTournament and the
		/// view setters.
		/// </summary>
		public Color WinLineColor;
		public Color WinScoreColor;
		public Color NormalLineColor;
		public Color NormalScoreColor;
		
		/// <summary>
		/// Holds the ClimaxTournamentResultValue component that OnClickButton fills with the chosen
		/// game.
		/// </summary>
		public GameObject climaxTournamentResult;
		
		/// <summary>
		/// Three-team layout: one first-round slot and the final; round-2 slots have no per-team
		/// width sprites.
		/// </summary>
		public TournamentCollectionMatchRound1 tournament3MatchRound1;
		public TournamentCollectionMatchRound2 tournament3MatchRound2;
		/// <summary>
		/// Four-team layout: two first-round slots whose winners meet in the single round-2 slot.
		/// </summary>
		public TournamentCollectionMatchRound1[] tournament4MatchRound1;
		public TournamentCollectionMatchRound2 tournament4MatchRound2;
		/// <summary>
		/// Six-team layout: two first-round slots, then three round-2 entries, where entries 0 and
		/// 1 feed entry 2 as the final.
		/// </summary>
		public TournamentCollectionMatchRound1[] tournament6MatchRound1;
		public TournamentCollectionMatchRound2[] tournament6MatchRound2;

		/// <summary>
		/// Reset to its start position only in the six-team branch.
		/// </summary>
		public UIScrollView scrollView;
		
		/// <summary>
		/// Copies of the ClimaxTournamentInfo lists made in SetTournamentData; OnClickButton
		/// indexes them with the same game and match-data positions used to build the bracket.
		/// </summary>
		private List<TournamentGame> tournamentGames;
		private List<TournamentTeam> tournamentTeams;
		private List<ClimaxTournamentInfo.MatchData> matchDataList;
		private string LeagueName;

		/// <summary>
		/// Background sprite per rank; ranks 3 to 6 share one sprite, and a rank with no key hides
		/// the rank icon and label in SetTournamentTeamInfo.
		/// </summary>
		private Dictionary<int, string> RankIconDictionary = new Dictionary<int, string>
		{
			{1, "UIParts_ranking_BG_1"},
			{2, "UIParts_ranking_BG_2"},
			{3, "UIParts_ranking_BG_3"},
			{4, "UIParts_ranking_BG_3"},
			{5, "UIParts_ranking_BG_3"},
			{6, "UIParts_ranking_BG_3"}
		};

		/// <summary>
		/// Assigning this property has side effects. Every set, even to the current value, clears
		/// the chosen layout with InitTournament and then makes it the only active layout root. A
		/// value outside the three cases only stores the type.
		/// </summary>
		private Pennant.ClimaxTournamentType CTType
		{
			get { return climaxTournamentType; }
			set
			{
				climaxTournamentType = value;
				switch (value)
				{
				case Pennant.ClimaxTournamentType.Tournament3:
					InitTournament(tournamentCollection3.tournament3team);
					tournamentCollection3.tournament3team.SetActive(true);
					tournamentCollection4.tournament4team.SetActive(false);
					tournamentCollection6.tournament6team.SetActive(false);
					break;
				case Pennant.ClimaxTournamentType.Tournament4:
					InitTournament(tournamentCollection4.tournament4team);
					tournamentCollection3.tournament3team.SetActive(false);
					tournamentCollection4.tournament4team.SetActive(true);
					tournamentCollection6.tournament6team.SetActive(false);
					break;
				case Pennant.ClimaxTournamentType.Tournament6:
					InitTournament(tournamentCollection6.tournament6team);
					tournamentCollection3.tournament3team.SetActive(false);
					tournamentCollection4.tournament4team.SetActive(false);
					tournamentCollection6.tournament6team.SetActive(true);
					break;
				}
			}
		}
		/// <summary>
		/// The getter reads this field directly, so only the setter triggers a layout reset.
		/// </summary>
		private Pennant.ClimaxTournamentType climaxTournamentType;

		/// <summary>
		/// Team count selects the layout; any other count stores the lists and league name but
		/// changes nothing on screen.
		/// </summary>
		public void SetTournamentData(ClimaxTournamentInfo ct, string leagueName)
		{
			// The List constructor copies the elements into new lists, so later changes to ct's
			// collections do not change what this view and OnClickButton read.
			tournamentGames = new List<TournamentGame>(ct.tournamentGames);
			tournamentTeams = new List<TournamentTeam>(ct.tournamentTeams);
			matchDataList = new List<ClimaxTournamentInfo.MatchData>(ct.matchDataList);
			LeagueName = leagueName;
			// CTType is set before the slots are filled because its setter runs InitTournament,
			// which clears the labels, buttons and line colors that the following calls write.
			if (tournamentTeams.Count == 3)
			{
				CTType = Pennant.ClimaxTournamentType.Tournament3;
				SetTournamentTeamInfo(tournamentCollection3.teamlist, tournamentTeams, ct.championId);
				// In the three-team match, rank 3 is the upper entry and rank 2 the lower.
				// SetRedLine and SetTournamentView compare game winner ids against these ids, so
				// the ids must be set first.
				tournament3MatchRound1.upTeamId = tournamentTeams.Find(a => a.rank == 3).id;
				tournament3MatchRound1.downTeamId = tournamentTeams.Find(a => a.rank == 2).id;

				// At least two games are needed because the final's ids come from the winners of
				// games 0 and 1; game 1 is not drawn in a slot here.
				if (tournamentGames.Count >= 2)
				{
					SetTimeAndButton(tournamentGames[0], tournament3MatchRound1);
					SetRedLine(tournament3MatchRound1, tournamentGames[0].winTeamId);
					
					// matchDataList is indexed separately from tournamentGames. If it is too
					// short, the indexer throws while the arguments are evaluated, so the whole
					// view update is skipped (no win counts, no round-2 ids), but the time, button
					// and lines set above stay.
					try
					{
						SetTournamentView(tournamentGames[0], tournamentGames[0].winTeamId, tournamentGames[1].winTeamId,
							tournament3MatchRound1, tournament3MatchRound2, matchDataList[0]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}

				// Game 2 is the three-team final. Its slot ids are written by the game-0
				// SetTournamentView above only when game 0 has play 0, so SetRedLine here can
				// match a winner only after that.
				if (tournamentGames.Count >= 3)
				{
					SetTimeAndButton(tournamentGames[2], tournament3MatchRound2);
					SetRedLine(tournament3MatchRound2, tournamentGames[2].winTeamId);
					
					try
					{
						SetTournamentView(tournamentGames[2], tournament3MatchRound2, matchDataList[1]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}
			}
			else if (tournamentTeams.Count == 4)
			{
				CTType = Pennant.ClimaxTournamentType.Tournament4;
				SetTournamentTeamInfo(tournamentCollection4.teamlist, tournamentTeams, ct.championId);
				// Four-team pairing: rank 2 meets rank 3 in the first slot, and rank 4 meets rank
				// 1 in the second.
				tournament4MatchRound1[0].upTeamId =  tournamentTeams.Find(a => a.rank == 2).id;
				tournament4MatchRound1[0].downTeamId = tournamentTeams.Find(a => a.rank == 3).id;
				tournament4MatchRound1[1].upTeamId = tournamentTeams.Find(a => a.rank == 4).id;
				tournament4MatchRound1[1].downTeamId = tournamentTeams.Find(a => a.rank == 1).id;

				// Games 0 and 1 are the two first-round matches and use matchDataList entries 0
				// and 1.
				if (tournamentGames.Count >= 2)
				{
					SetTimeAndButton(tournamentGames[0], tournament4MatchRound1[0]);
					SetRedLine(tournament4MatchRound1[0], tournamentGames[0].winTeamId);
					SetTimeAndButton(tournamentGames[1], tournament4MatchRound1[1]);
					SetRedLine(tournament4MatchRound1[1], tournamentGames[1].winTeamId);

					// Both calls write the same round-2 ids (game 0's winner up, game 1's winner
					// down), each only if its own game has play 0. The final slot therefore gets
					// ids once either first-round game has play 0.
					try
					{
						SetTournamentView(tournamentGames[0], tournamentGames[0].winTeamId, tournamentGames[1].winTeamId,
							tournament4MatchRound1[0], tournament4MatchRound2, matchDataList[0]);
					}
					catch (System.ArgumentOutOfRangeException) {}

					try
					{
						SetTournamentView(tournamentGames[1], tournamentGames[0].winTeamId, tournamentGames[1].winTeamId,
							tournament4MatchRound1[1], tournament4MatchRound2, matchDataList[1]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}

				// Game 2 is the four-team final and uses matchDataList entry 2.
				if (tournamentGames.Count >= 3)
				{
					SetTimeAndButton(tournamentGames[2], tournament4MatchRound2);
					SetRedLine(tournament4MatchRound2, tournamentGames[2].winTeamId);
					
					try
					{
						SetTournamentView(tournamentGames[2], tournament4MatchRound2, matchDataList[2]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}
			}
			else if (tournamentTeams.Count == 6)
			{
				scrollView.ResetPosition();
				CTType = Pennant.ClimaxTournamentType.Tournament6;
				SetTournamentTeamInfo(tournamentCollection6.teamlist, tournamentTeams, ct.championId);
				// The six-team first round pairs rank 5 with rank 3 and rank 6 with rank 4; ranks
				// 1 and 2 get no first-round slot here.
				tournament6MatchRound1[0].upTeamId = tournamentTeams.Find(a => a.rank == 5).id;
				tournament6MatchRound1[0].downTeamId = tournamentTeams.Find(a => a.rank == 3).id;
				tournament6MatchRound1[1].upTeamId = tournamentTeams.Find(a => a.rank == 6).id;
				tournament6MatchRound1[1].downTeamId = tournamentTeams.Find(a => a.rank == 4).id;

				// Four games are needed because each of the first two round-2 entries takes ids
				// from two games: entry 0 from games 0 and 1, entry 1 from games 2 and 3. Only
				// games 0 and 2 are drawn in first-round slots, using matchDataList entries 0 and
				// 1; games 1 and 3 supply only winner ids.
				if (tournamentGames.Count >= 4)
				{
					SetTimeAndButton(tournamentGames[0], tournament6MatchRound1[0]);
					SetRedLine(tournament6MatchRound1[0], tournamentGames[0].winTeamId);
					SetTimeAndButton(tournamentGames[2], tournament6MatchRound1[1]);
					SetRedLine(tournament6MatchRound1[1], tournamentGames[2].winTeamId);

					try
					{
						SetTournamentView(tournamentGames[0], tournamentGames[0].winTeamId, tournamentGames[1].winTeamId,
							tournament6MatchRound1[0], tournament6MatchRound2[0], matchDataList[0]);
					}
					catch (System.ArgumentOutOfRangeException) {}
					
					try
					{
						SetTournamentView(tournamentGames[2], tournamentGames[2].winTeamId, tournamentGames[3].winTeamId,
							tournament6MatchRound1[1], tournament6MatchRound2[1], matchDataList[1]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}

				// Game 4 is drawn in round-2 entry 0 and passes the winners of games 4 and 5 to
				// the final. With exactly five games, tournamentGames[5] throws
				// ArgumentOutOfRangeException, so the catch skips this view update, while game 4's
				// time, button and line stay set.
				if (tournamentGames.Count >= 5)
				{
					SetTimeAndButton(tournamentGames[4], tournament6MatchRound2[0]);
					SetRedLine(tournament6MatchRound2[0], tournamentGames[4].winTeamId);
				
					try
					{
						SetTournamentView(tournamentGames[4], tournamentGames[4].winTeamId, tournamentGames[5].winTeamId,
							tournament6MatchRound2[0], tournament6MatchRound2[2], matchDataList[2]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}

				// Game 5 is drawn in round-2 entry 1 with matchDataList entry 3 and writes the
				// same final ids as the block above.
				if (tournamentGames.Count >= 6)
				{
					SetTimeAndButton(tournamentGames[5], tournament6MatchRound2[1]);
					SetRedLine(tournament6MatchRound2[1], tournamentGames[5].winTeamId);

					try
					{
						SetTournamentView(tournamentGames[5], tournamentGames[4].winTeamId, tournamentGames[5].winTeamId,
							tournament6MatchRound2[1], tournament6MatchRound2[2], matchDataList[3]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}

				// Game 6 is the final in round-2 entry 2 with matchDataList entry 4. OnClickButton
				// relies on the same game-to-data pairs: 0/0, 2/1, 4/2, 5/3 and 6/4.
				if (tournamentGames.Count >= 7)
				{
					SetTimeAndButton(tournamentGames[6], tournament6MatchRound2[2]);
					SetRedLine(tournament6MatchRound2[2], tournamentGames[6].winTeamId);

					try
					{
						SetTournamentView(tournamentGames[6], tournament6MatchRound2[2], matchDataList[4]);
					}
					catch (System.ArgumentOutOfRangeException) {}
				}
			}
		}

		/// <summary>
		/// Shows the game's state from play. A value of 0 shows only the result button, 1 shows
		/// only the start time, and any other value shows the process button and the start time.
		/// Buttons are only turned on here because InitTournament hides them first.
		/// </summary>
		private void SetTimeAndButton(TournamentGame tg, TournamentCollectionMatchRound1 matchRound)
		{
			if(tg.play == 0)
			{
				matchRound.resultButton.SetActive(true);
			}
			else if (tg.play == 1)
			{
				// Length 8 is the minimum for Remove(5, 3), which drops characters 5 to 7. An
				// 8-character ABCDEFGH becomes ABCDE, and a 10-character ABCDEFGHIJ becomes
				// ABCDEIJ. Shorter strings leave the label as InitTournament cleared it.
				if (tg.time.Length >= 8)
				{
					matchRound.gameStart.text = tg.time.Remove(5, 3);
				}
			}
			else
			{
				matchRound.processButton.SetActive(true);
				if (tg.time.Length >= 8)
				{
					matchRound.gameStart.text = tg.time.Remove(5, 3);
				}
			}
		}

		/// <summary>
		/// Same rules as the round-1 overload, applied to a round-2 slot.
		/// </summary>
		private void SetTimeAndButton(TournamentGame tg, TournamentCollectionMatchRound2 matchRound)
		{
			if(tg.play == 0)
			{
				matchRound.resultButton.SetActive(true);
			}
			else if (tg.play == 1)
			{
				if (tg.time.Length >= 8)
				{
					matchRound.gameStart.text = tg.time.Remove(5, 3);
				}
			}
			else
			{
				matchRound.processButton.SetActive(true);
				if (tg.time.Length >= 8)
				{
					matchRound.gameStart.text = tg.time.Remove(5, 3);
				}
			}
		}

		/// <summary>
		/// Fills a first-round slot. When its game has play 0, it also writes the two given winner
		/// ids into the next-round slot; the caller passes both feeding games' winners because this
		/// slot knows only its own game.
		/// </summary>
		private void SetTournamentView(TournamentGame tg, long upWinTeamId, long downWinTeamId,
			TournamentCollectionMatchRound1 matchRound1, TournamentCollectionMatchRound2 matchRound2, ClimaxTournamentInfo.MatchData data)
		{
			if (tg.play == 0)
			{
				matchRound2.upTeamId = upWinTeamId;
				matchRound2.downTeamId = downWinTeamId;

				// If the winner matches neither entry, the score colors are left unchanged.
				if (matchRound1.upTeamId == tg.winTeamId)
				{
					matchRound1.upTeamWinCount.color = WinScoreColor;
					matchRound1.downTeamWinCount.color = NormalScoreColor;
				}
				else if (matchRound1.downTeamId == tg.winTeamId)
				{
					matchRound1.downTeamWinCount.color = WinScoreColor;
					matchRound1.upTeamWinCount.color = NormalScoreColor;
				}
			}

			// Win counts show for every play value except 1. The team whose id equals advantageId
			// gets the advantage text with higherTeamWinNum, and the other team gets
			// lowerTeamWinNum. If neither id matches, the labels keep the empty text set by
			// InitTournament.
			if (tg.play != 1)
			{
				if (matchRound1.upTeamId == tg.advantageId)
				{
					matchRound1.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
					matchRound1.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
				}
				else if (matchRound1.downTeamId == tg.advantageId)
				{
					matchRound1.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
					matchRound1.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
				}
			}
		}

		/// <summary>
		/// Final-slot overload, so no winner ids are passed on. Both score colors are first set to
		/// NormalScoreColor so a repeated fill does not keep an earlier winner's color; the rest
		/// follows the round-1 overload.
		/// </summary>
		private void SetTournamentView(TournamentGame tg, TournamentCollectionMatchRound2 matchRound, ClimaxTournamentInfo.MatchData data)
		{
			matchRound.downTeamWinCount.color = NormalScoreColor;
			matchRound.upTeamWinCount.color = NormalScoreColor;
			
			if (tg.play == 0)
			{
				if (matchRound.upTeamId == tg.winTeamId)
				{
					matchRound.upTeamWinCount.color = WinScoreColor;
					matchRound.downTeamWinCount.color = NormalScoreColor;
				}
				else if (matchRound.downTeamId == tg.winTeamId)
				{
					matchRound.downTeamWinCount.color = WinScoreColor;
					matchRound.upTeamWinCount.color = NormalScoreColor;
				}
			}

			if (tg.play != 1)
			{
				if (matchRound.upTeamId == tg.advantageId)
				{
					matchRound.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
					matchRound.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
				}
				else if (matchRound.downTeamId == tg.advantageId)
				{
					matchRound.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
					matchRound.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
				}
			}
		}

		/// <summary>
		/// Used for a round-2 slot that feeds another round-2 slot: the six-team entries 0 and 1
		/// feeding entry 2.
		/// </summary>
		private void SetTournamentView(TournamentGame tg, long upWinTeamId, long downWinTeamId,
			TournamentCollectionMatchRound2 matchRound1, TournamentCollectionMatchRound2 matchRound2, ClimaxTournamentInfo.MatchData data)
		{
			if (tg.play == 0)
			{
				matchRound2.upTeamId = upWinTeamId;
				matchRound2.downTeamId = downWinTeamId;

				if (matchRound1.upTeamId == tg.winTeamId)
				{
					matchRound1.upTeamWinCount.color = WinScoreColor;
					matchRound1.downTeamWinCount.color = NormalScoreColor;
				}
				else if (matchRound1.downTeamId == tg.winTeamId)
				{
					matchRound1.downTeamWinCount.color = WinScoreColor;
					matchRound1.upTeamWinCount.color = NormalScoreColor;
				}
			}

			if (tg.play != 1)
			{
				if (matchRound1.upTeamId == tg.advantageId)
				{
					matchRound1.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
					matchRound1.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
				}
				else if (matchRound1.downTeamId == tg.advantageId)
				{
					matchRound1.upTeamWinCount.text = GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.lowerTeamWinNum.ToString() } });
					matchRound1.downTeamWinCount.text = GetText(TextId.PENNANT_WIN_ADVANTAGE_WC, new Dictionary<TextWildCard, string> { 
						{ TextWildCard.TEXT_WC_1, data.higherTeamWinNum.ToString() } });
				}
			}
		}

		/// <summary>
		/// A winTeamId of 0 or below counts as undecided: both height lines go to NormalLineColor
		/// and nothing else changes. Otherwise the common line and the winner's height and width
		/// lines turn WinLineColor, and the loser's lines keep the NormalLineColor set by
		/// InitTournament.
		/// </summary>
		private void SetRedLine(TournamentCollectionMatchRound1 matchRound1, long winTeamId)
		{
			if (winTeamId <= 0)
			{
				matchRound1.upTeamHeight.color = NormalLineColor;
				matchRound1.downTeamHeight.color = NormalLineColor;
				return;
			}

			if (winTeamId == matchRound1.upTeamId)
			{
				matchRound1.commonWidth.color = matchRound1.upTeamHeight.color = matchRound1.upTeamWidth.color = WinLineColor;
			}
			else if (winTeamId == matchRound1.downTeamId)
			{
				matchRound1.commonWidth.color = matchRound1.downTeamHeight.color = matchRound1.downTeamWidth.color =WinLineColor;
			}

			// seedWidth is optional, since the four-team reset also allows null. It turns
			// WinLineColor whenever winTeamId is positive, even if that id matches neither entry.
			if(matchRound1.seedWidth != null)
			{
				matchRound1.seedWidth.color = WinLineColor;
			}
		}

		/// <summary>
		/// Like the round-1 version, but the slot has no width sprites and the losing side's height
		/// line is set back to NormalLineColor explicitly.
		/// </summary>
		private void SetRedLine(TournamentCollectionMatchRound2 matchRound2, long winTeamId)
		{
			if (winTeamId <= 0)
			{
				matchRound2.upTeamHeight.color = NormalLineColor;
				matchRound2.downTeamHeight.color = NormalLineColor;
				return;
			}

			if (winTeamId == matchRound2.upTeamId)
			{
				matchRound2.upTeamHeight.color = matchRound2.commonWidth.color = WinLineColor;
				matchRound2.downTeamHeight.color = NormalLineColor;
			}
			else if (winTeamId == matchRound2.downTeamId)
			{
				matchRound2.downTeamHeight.color = matchRound2.commonWidth.color = WinLineColor;
				matchRound2.upTeamHeight.color = NormalLineColor;
			}
		}

		/// <summary>
		/// Fills tl in the order of tt, so tl needs at least as many entries as there are teams, or
		/// the array indexer throws. Each row gets a name, owner information, logo, champion trophy
		/// and rank icon.
		/// </summary>
		private void SetTournamentTeamInfo(TeamListCollection[] tl, List<TournamentTeam> tt, long championId)
		{
			int i = 0;
			foreach (var m in tt)
			{
				tl[i].teamName.Set(m.name);
				UITeamName.SetShiftOwnerInformation(tl[i].teamName.target.gameObject, m.name, m.id);
				// The logo texture made by the previous fill is destroyed before a new one is
				// created, so refilling a row does not stack textures.
				if (tl[i].teamLogoTexture != null && tl[i].teamLogoTexture.gameObject != null)
				{
					GameObject.DestroyObject(tl[i].teamLogoTexture.gameObject);
				}
				tl[i].teamLogoTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(tl[i].teamLogo, m.logo);
				// Only rows whose team id equals championId show the trophy; a championId that
				// matches no team hides every trophy.
				if (championId == m.id)
				{
					tl[i].trophy.SetActive(true);
				}
				else
				{
					tl[i].trophy.SetActive(false);
				}
				
				// A team with rank 4 shows sprite UIParts_ranking_BG_3 with label 4; rank 0 or 7
				// hides both the icon and the label.
				if (RankIconDictionary.ContainsKey(m.rank))
				{
					NGUITools.SetActive(tl[i].RankIcon.gameObject, true);
					NGUITools.SetActive(tl[i].RankLabel.gameObject, true);
					tl[i].RankIcon.spriteName = RankIconDictionary[m.rank];
					tl[i].RankLabel.text = m.rank.ToString();
				}
				else
				{
					NGUITools.SetActive(tl[i].RankIcon.gameObject, false);
					NGUITools.SetActive(tl[i].RankLabel.gameObject, false);
				}

				++i;
			}
		}

		/// <summary>
		/// Dispatches on the clicked button's name, and process and result buttons with the same
		/// number open the same game. Button 1 opens game 0; button 2 opens game 2 for three and
		/// six teams but game 1 for four; button 3 opens game 2 for four and game 4 for six;
		/// buttons 4 and 5 open games 5 and 6. The match-data index is always the button number
		/// minus one.
		/// </summary>
		public void OnClickButton()
		{
			switch (UIButton.current.name)
			{
			case "Button_Process_1":
			case "Button_Result_1":
				climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[0],
					LeagueName, tournamentTeams, matchDataList[0]);
				break;
			case "Button_Process_2":
			case "Button_Result_2":
				switch (CTType)
				{
				case Pennant.ClimaxTournamentType.Tournament3:
				case Pennant.ClimaxTournamentType.Tournament6:
					climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[2], 
						LeagueName, tournamentTeams, matchDataList[1]);
					break;
				case Pennant.ClimaxTournamentType.Tournament4:
					climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[1], 
						LeagueName, tournamentTeams, matchDataList[1]);
					break;
				}
				break;
			case "Button_Process_3":
			case "Button_Result_3":
				// The three-team layout has no case here, so button 3 opens nothing there.
				switch (CTType)
				{
				case Pennant.ClimaxTournamentType.Tournament4:
					climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[2],
						LeagueName, tournamentTeams, matchDataList[2]);
					break;
				case Pennant.ClimaxTournamentType.Tournament6:
					climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[4],
						LeagueName, tournamentTeams, matchDataList[2]);
					break;
				}
				break;
			// Only the six-team branch of SetTournamentData uses games 5 and 6, so these cases do
			// not check CTType.
			case "Button_Process_4":
			case "Button_Result_4":
				climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[5],
					LeagueName, tournamentTeams, matchDataList[3]);
				break;
			case "Button_Process_5":
			case "Button_Result_5":
				climaxTournamentResult.GetComponent<ClimaxTournamentResultValue>().SetData(tournamentGames[6],
					LeagueName, tournamentTeams, matchDataList[4]);
				break;
			}
		}

		/// <summary>
		/// Picks the layout by comparing the passed root with the three roots. It sets every
		/// bracket line to NormalLineColor, empties the start-time and win-count labels, and hides
		/// the process and result buttons.
		/// </summary>
		public void InitTournament(GameObject tournament)
		{
			if (tournament == tournamentCollection3.tournament3team)
			{
				// The three-team reset writes seedWidth without a null check, so that slot must
				// have its seed sprite assigned.
				tournament3MatchRound1.upTeamWidth.color =
					tournament3MatchRound1.upTeamHeight.color =
						tournament3MatchRound1.downTeamWidth.color =
							tournament3MatchRound1.downTeamHeight.color =
								tournament3MatchRound1.commonWidth.color =
                                tournament3MatchRound1.seedWidth.color =
									tournament3MatchRound2.upTeamHeight.color =
										tournament3MatchRound2.downTeamHeight.color =
											tournament3MatchRound2.commonWidth.color = NormalLineColor;
				tournament3MatchRound1.gameStart.text = string.Empty;
				tournament3MatchRound1.processButton.SetActive(false);
				tournament3MatchRound1.resultButton.SetActive(false);
				
				tournament3MatchRound1.upTeamWinCount.text = string.Empty;
				tournament3MatchRound1.downTeamWinCount.text = string.Empty;

				tournament3MatchRound2.gameStart.text = string.Empty;
				tournament3MatchRound2.processButton.SetActive(false);
				tournament3MatchRound2.resultButton.SetActive(false);
				tournament3MatchRound2.upTeamWinCount.text = string.Empty;
				tournament3MatchRound2.downTeamWinCount.text = string.Empty;
			}
			else if (tournament == tournamentCollection4.tournament4team)
			{
				foreach (var t in tournament4MatchRound1)
				{
					t.upTeamWidth.color = t.upTeamHeight.color = t.downTeamWidth.color = t.downTeamHeight.color = t.commonWidth.color = NormalLineColor;
					// In the four-team layout, a first-round slot may have no seed sprite.
					if(t.seedWidth != null)
					{
						t.seedWidth.color = NormalLineColor;
					}
					t.gameStart.text = string.Empty;
					t.processButton.SetActive(false);
					t.resultButton.SetActive(false);
					t.upTeamWinCount.text = string.Empty;
					t.downTeamWinCount.text = string.Empty;
				}

				tournament4MatchRound2.upTeamHeight.color = tournament4MatchRound2.downTeamHeight.color = tournament4MatchRound2.commonWidth.color = NormalLineColor;
				tournament4MatchRound2.gameStart.text = string.Empty;
				tournament4MatchRound2.processButton.SetActive(false);
				tournament4MatchRound2.resultButton.SetActive(false);
				tournament4MatchRound2.upTeamWinCount.text = string.Empty;
				tournament4MatchRound2.downTeamWinCount.text = string.Empty;
			}
			else if (tournament == tournamentCollection6.tournament6team)
			{
				foreach (var t in tournament6MatchRound1)
				{
					// Like the three-team reset, this expects seedWidth on both first-round slots.
					t.upTeamWidth.color = t.upTeamHeight.color = t.downTeamWidth.color = t.downTeamHeight.color = t.commonWidth.color = t.seedWidth.color = NormalLineColor;
					t.gameStart.text = string.Empty;
					t.processButton.SetActive(false);
					t.resultButton.SetActive(false);
					t.upTeamWinCount.text = string.Empty;
					t.downTeamWinCount.text = string.Empty;
				}
				foreach (var t in tournament6MatchRound2)
				{
					t.upTeamHeight.color = t.downTeamHeight.color = t.commonWidth.color = NormalLineColor;
					t.gameStart.text = string.Empty;
					t.processButton.SetActive(false);
					t.resultButton.SetActive(false);
					t.upTeamWinCount.text = string.Empty;
					t.downTeamWinCount.text = string.Empty;
				}
			}
		}

		/// <summary>
		/// One team row, filled by SetTournamentTeamInfo in team-list order.
		/// </summary>
		[System.Serializable]
		public class TeamListCollection
		{
			public PropertyReference teamName;
			public UISprite teamLogo;
			/// <summary>
			/// Runtime-only: created through TeamLogoManager and destroyed on the next fill, so it
			/// is kept out of serialization.
			/// </summary>
			[System.NonSerialized]
			public UITexture teamLogoTexture;
			public GameObject trophy;
			public UISprite RankIcon;
			public UILabel RankLabel;
		}
		
		/// <summary>
		/// First-round slot: the per-team width and height lines meet in commonWidth. Its ids are
		/// written at runtime from team ranks and compared with game winner and advantage ids.
		/// </summary>
		[System.Serializable]
		public class TournamentCollectionMatchRound1
		{
			public UISprite upTeamWidth;
			public UISprite upTeamHeight;
			public UISprite downTeamWidth;
			public UISprite downTeamHeight;
			public UISprite commonWidth;
            public UISprite seedWidth;
			public GameObject processButton;
			public GameObject resultButton;
			public UILabel upTeamWinCount;
			public UILabel downTeamWinCount;
			public UILabel gameStart;
			public long upTeamId;
			public long downTeamId;
		}
		
		/// <summary>
		/// Later-round slot with only height lines and commonWidth; its ids come from the winners
		/// of the games that feed it.
		/// </summary>
		[System.Serializable]
		public class TournamentCollectionMatchRound2
		{
			public UISprite upTeamHeight;
			public UISprite downTeamHeight;
			public UISprite commonWidth;
			public GameObject processButton;
			public GameObject resultButton;
			public UILabel upTeamWinCount;
			public UILabel downTeamWinCount;
			public UILabel gameStart;
			public long upTeamId;
			public long downTeamId;
		}
		
		/// <summary>
		/// A layout's team rows and the root object that the CTType setter turns on or off.
		/// </summary>
		[System.Serializable]
		public class TournamentCollection3
		{
			public TeamListCollection[] teamlist;
			public GameObject tournament3team;
		}

		[System.Serializable]
		public class TournamentCollection4
		{
			public TeamListCollection[] teamlist;
			public GameObject tournament4team;
		}

		[System.Serializable]
		public class TournamentCollection6
		{
			public TeamListCollection[] teamlist;
			public GameObject tournament6team;
		}
	}
};
