/*
 * Fills a two-sided interleague panel with the current league's logo, name and win count on one
 * side and the other league's on the other side, and marks the winner once the series has ended.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public class InterLeagueResult : GameList {
		public LeagueItem PlayerLeague;
		public LeagueItem OpponentLeague;

		/// <summary>
		/// Maps leagueNameId 1 and 2 to logo sprites; any other id makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<int, string> LeagueSpriteDictionary = new Dictionary<int, string>(){
			{1, "UIParts_logo_ocean"},
			{2, "UIParts_logo_mountain"}
		};

		[System.Serializable]
		public class LeagueItem {
			public UILabel LeagueNameLabel;
			public UILabel LeagueResultLabel;
			public UISprite LeagueLogo;
			public GameObject IconWin;
		}

		// Use this for initialization
		void Start () {
			AllowInput = true;
		}
		
		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Both win icons are hidden first so a previous result does not linger. The player side is
		/// the entry whose leagueId equals currentLeagueId, and the opponent is the first entry
		/// with a different id. If either is missing the method returns early, leaving that side's
		/// earlier labels as they were. With end set, the icon shows only for strictly more wins,
		/// so a tie shows neither.
		/// </summary>
		public void SetInterLeagueResult(List<InterLeagueStatus> status,long currentLeagueId, bool end = false) {
			NGUITools.SetActive (PlayerLeague.IconWin, false);
			NGUITools.SetActive (OpponentLeague.IconWin, false);

			/* あちらのリーグident情報 */
			InterLeagueStatus playerIdentStatus = status.Find (x => x.leagueId == currentLeagueId);
			if (playerIdentStatus == null)
				return;

			PlayerLeague.LeagueLogo.spriteName = LeagueSpriteDictionary [playerIdentStatus.leagueNameId];
			PlayerLeague.LeagueNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName (playerIdentStatus.leagueNameId);
			// 勝敗結果
			PlayerLeague.LeagueResultLabel.text = this.GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string>{
					{TextWildCard.Number1, playerIdentStatus.win.ToString()},
			});

			/* そちらのリーグ結果 */
			InterLeagueStatus opponentIdentStatus = status.Find (x => x.leagueId != currentLeagueId);
			if (opponentIdentStatus == null)
				return;

			OpponentLeague.LeagueLogo.spriteName = LeagueSpriteDictionary [opponentIdentStatus.leagueNameId];
			OpponentLeague.LeagueNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName (opponentIdentStatus.leagueNameId);
			// 勝敗結果
			OpponentLeague.LeagueResultLabel.text = this.GetText(TextId.PENNANT_WIN_NORMAL_WC, new Dictionary<TextWildCard, string>{
				{TextWildCard.Number1, opponentIdentStatus.win.ToString()},
			});
			if (end) {
				NGUITools.SetActive (PlayerLeague.IconWin, playerIdentStatus.win > opponentIdentStatus.win);
				NGUITools.SetActive (OpponentLeague.IconWin, opponentIdentStatus.win > playerIdentStatus.win);
			}
		}
	}
}
