/*
 * Draws a four-team playoff bracket and tracks the series between the player's team and its
 * current opponent. SetTeamInfo fills the slots in rank order, decides between first round and
 * final, gives the higher seed a one-win head start when the round has no recorded games, and
 * loads wins and the remaining game count from the round's results. UpdateWinCount is then called
 * per game and, once a side has clinched, colors that side's bracket lines through UpdateLine.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class UnknownGameClimaxTornament : UIElement
	{
        // チーム分
    	[System.Serializable]
    	public class TournamentTeamValue
    	{
			public UISprite TeamLogoPlace;
			public UILabel TeamName;
			
			public UISprite TournamentTeamLogo;
			
	        public List<GameObject> OwnTeamObjects;

            public List<UISprite> TournamentLines;
    		
    		[System.NonSerialized]
    		public long teamId;

            [System.NonSerialized]
            public int teamRank;

			/// <summary>
			/// Shows or hides every marker that flags this slot as the player's own team.
			/// </summary>
			public void SetOwnTeam(bool ownTeam)
			{
				foreach(var temp in OwnTeamObjects)
				{
					NGUITools.SetActive(temp, ownTeam);
				}
			}
    	}
        
		/// <summary>
		/// First-round rank pairs: 1 plays 4 and 2 plays 3; any other pairing counts as the final.
		/// Player rank 2 against rank 3 is a first-round match, while rank 1 against rank 2 makes
		/// final true.
		/// </summary>
		Dictionary<int, int> OpponentTeamRankDictionary = new Dictionary<int, int>() { {1, 4}, {2, 3}, {3, 2}, {4, 1} };
        
        public Color WinLineColor;
        public Color NormalLineColor;
        public List<TournamentTeamValue> TournamentTeamList;
        
        [System.NonSerialized]
        public long opponentcurrentTeamId;
        
        /// <summary>
        /// 自チームの勝利数
        /// </summary>
        [System.NonSerialized]
        public int playerWin;

        /// <summary>
        /// 相手チームの勝利数
        /// </summary>
        [System.NonSerialized]
        public int opponentWin;
        
        private long advantageTeamId;   // 有利となるチーム
        private bool final = false; //ファイナルゲートか
        
        private int gameCount;  // リーグのゲーム数

		/// <summary>
		/// First round: up to 4 games, 3 wins to advance, 3 lines to color; final: up to 6 games, 4
		/// wins, 5 lines.
		/// </summary>
		public static readonly int FirstRoundMax = 4;
		public static readonly int FinalRoundMax = 6;
		public static readonly int FirstWinCount = 3;
		public static readonly int FinalWinCount = 4;
		public static readonly int FirstLineCount= 3;
		public static readonly int FinalLineCount = 5; 
		
		void Start ()
		{
		}
	
		void Update ()
		{
		}

        /// <summary>
		/// 各チームの情報をセットする
		/// </summary>
		/// <param name="teamList">Team list.</param>
		public void SetTeamInfo(List<UserInfo> teamList, GameResultList checkGame, List<TournamentResult> resultList)
        {
            // Slots are paired with teamList by index, so a list of another length hides the whole
            // bracket instead of filling it.
            if (teamList == null || teamList.Count != TournamentTeamList.Count)
            {
                NGUITools.SetActive(this.gameObject, false);
                return;
            }
            NGUITools.SetActive(this.gameObject, true);

            playerWin = 0;
            opponentWin = 0;

            int count = 0;
			
			// 相手のチームをセット
			opponentcurrentTeamId = checkGame.homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId ? checkGame.visitorTeamId : checkGame.homeTeamId;                               
			TournamentTeamValue playerTeamValue = null;
			TournamentTeamValue opponentTeamValue = null;
            foreach (var teamValue in TournamentTeamList)
            {
                var teamInfo = teamList[count];
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamValue.TeamLogoPlace, teamInfo.teamIcon, false, null);
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamValue.TournamentTeamLogo, teamInfo.teamIcon, false, null);
				
                teamValue.TeamName.text = teamInfo.teamName;
				UITeamName.SetShiftOwnerInformation(teamValue.TeamName.gameObject, teamInfo.teamName, teamInfo.teamId, false);
				teamValue.teamId = teamInfo.teamId;
                // Rank is the position in teamList plus one, so list order decides both bracket
                // placement and the first-round pairing.
                teamValue.teamRank = count + 1;  
                bool ownTeam = teamInfo.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                teamValue.SetOwnTeam(ownTeam);

                if (ownTeam == true)
                    playerTeamValue = teamValue;
                else if(teamInfo.teamId == opponentcurrentTeamId)
                    opponentTeamValue = teamValue;

                foreach (var line in teamValue.TournamentLines)
                {
                    line.color = NormalLineColor;
                }
                count++;
            }

			// If either team is absent from the list the method stops here, after logos and line
			// colors are reset, leaving final and gameCount as they were.
			if(playerTeamValue == null || opponentTeamValue == null)
				return;

            // まず勝敗を相手チームがどっちかの項目で、取るようにしよう
			final = OpponentTeamRankDictionary[playerTeamValue.teamRank] == opponentTeamValue.teamRank ? false : true;
			
            // 相手チームの対比よんで、有利なチームを判断
            if (TournamentTeamList.Find(x => x.teamId == opponentcurrentTeamId).teamRank > TournamentTeamList.Find(x => x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId).teamRank)
            {
                // A larger rank number is the lower seed, so the player gets the advantage when
                // the opponent's rank number is greater.
                advantageTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                if (resultList != null)
                {
                    // The advantage team starts on one win when there are no results, the first
                    // entry has no games, or, in the final, the second entry is missing or has no
                    // games.
                    if (resultList.Count <= 0 || resultList[0].winNum + resultList[0].loseNum + resultList[0].drawNum == 0 || (final && resultList.Count >= 1 && (resultList.Count == 1 || resultList[1].winNum + resultList[1].loseNum + resultList[1].drawNum == 0)))
                    {
                        playerWin = 1;
                    }
                }
                else
                {
                    playerWin = 1;
                }
            }
            else
            {
                advantageTeamId = opponentcurrentTeamId;
                if (resultList != null)
                {
                    if (resultList.Count <= 0 || resultList[0].winNum + resultList[0].loseNum + resultList[0].drawNum == 0 || (final && resultList.Count >= 1 && (resultList.Count == 1 || resultList[1].winNum + resultList[1].loseNum + resultList[1].drawNum == 0)))
                    {
                        opponentWin = 1;
                    }
                }
                else
                {
                    opponentWin = 1;
                }
            }

			// ファイナルか一回戦かで対比する
			if(!final)
			{
				// The first round takes wins and losses from resultList[0] and removes played
				// games minus one from the maximum, so 2 played games leave 4 - (2 - 1) = 3.
				gameCount = FirstRoundMax;
	            if (resultList != null && resultList.Count > 0)
	            {
	                playerWin += resultList[0].winNum;
	                opponentWin += resultList[0].loseNum;
					if(resultList[0].winNum + resultList[0].loseNum + resultList[0].drawNum > 0)
					{
	                	gameCount -= resultList[0].winNum + resultList[0].loseNum + resultList[0].drawNum - 1;
					}
	            }
			}
			else
			{
				// The final reads resultList[1] the same way against the six-game maximum, then
				// colors the first three lines of both finalists.
				gameCount = FinalRoundMax;
	            if (resultList != null && resultList.Count > 1)
	            {
	                playerWin += resultList[1].winNum;
	                opponentWin += resultList[1].loseNum;
					if(resultList[1].winNum + resultList[1].loseNum + resultList[1].drawNum > 0)
					{
	                	gameCount -= resultList[1].winNum + resultList[1].loseNum + resultList[1].drawNum - 1;
					}
	            }

				// 一回戦の線をセット
				UpdateLine(FirstLineCount, playerTeamValue.teamId, opponentTeamValue.teamId);
			}
        }
        
        /// <summary>
        /// 線を状態更新させる
        /// </summary>
        public void UpdateWinningLine(long teamId,int count=5)
        {
			// Colors the first count lines of the team's slot; an unknown team id leaves the
			// bracket unchanged.
			var temp = TournamentTeamList.Find(x => x.teamId == teamId);
			if(temp==null)
				return;
			
            for (int i = 0; i < count; ++i )
            {
				temp.TournamentLines[i].color = WinLineColor;
            }
        }

        /// <summary>
        /// 線を状態更新させる
        /// </summary>
        public void UpdateLine(int lineCount, long teamIdA=0,long teamIdB=0)
        {
			// Each id is matched on its own, so passing one id colors one team and passing both
			// colors both.
			var tempA = TournamentTeamList.Find(x => x.teamId == teamIdA);
			var tempB = TournamentTeamList.Find(x => x.teamId == teamIdB);
			if(tempA==null && tempB == null)
				return;
			
            for(int i = 0 ; i < lineCount ; ++i)
            {
				if(tempA!=null)
					tempA.TournamentLines[i].color = WinLineColor;

				if(tempB!=null)
					tempB.TournamentLines[i].color = WinLineColor;
            }
        }
        
        /// <summary>
        /// 試合の勝敗から、リーグの勝敗を更新
        /// </summary>
        /// <param name="winTeamId">Win team id.</param>
        public void UpdateWinCount(long winTeamId)
        {
            // A winTeamId of 0 counts for neither side, but every call still uses up one game.
            if (winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                playerWin++;
            }
            else if (winTeamId != 0)
            {
                opponentWin++;
            }
			gameCount--;
            
			int winMax = final ? FinalWinCount : FirstWinCount;
			int lineCount = final ? FinalLineCount : FirstLineCount;
            // 勝利判定
			// 自チームが勝利条件を満たした時
			if(playerWin >= winMax)
			{
				// In the first round, a player holding the head-start win who wins two more
				// reaches 3, and the player's three lines are colored.
				UpdateLine(lineCount, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
			}
			else if(opponentWin >= winMax)
			{
				UpdateLine(lineCount, opponentcurrentTeamId);
			}
			else if(gameCount <= 0)
			{
				// When the games run out with no side at the target, the side with more wins
				// advances and a tie goes to the advantage team, so 2-2 colors the advantage
				// team's lines.
				if(playerWin > opponentWin)
				{
					UpdateLine(lineCount, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
				else if(opponentWin > playerWin)
				{
					UpdateLine(lineCount, opponentcurrentTeamId);
				}
				else
				{
					UpdateLine(lineCount, advantageTeamId);
				}
			}
    	}
	}
}
