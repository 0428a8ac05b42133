/*
 * Serializable snapshot of a team and its league standing: identity, league and group placement,
 * win, loss and draw counts, cost and battle point limits, and display state. Flags such as
 * isChangedColor and isUnconfirmedGame travel as ints, while comeBack is the one bool.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TeamInfo
	{
		public long teamId;
		public string teamName;
		public int teamIcon;
		public int fanTeamId;
		public long leagueId;
		public int leagueRankType;
		public string leagueName;
		public int leagueNameId;
		public int promotionChance;
		public int leaguRank;
		public long groupNo;
		public string groupName;
		public int groupNameId;
		public int groupNameIndex;
		public int pennantCnt;
		public int pennantDay;
		public int beginnerSeason;
		public int interleagueRank;
		/// <summary>
		/// winRate arrives as its own double; nothing here recomputes it from winCnt, loseCnt and
		/// drawCnt.
		/// </summary>
		public double winRate;
		public int winCnt;
		public int loseCnt;
		public int drawCnt;
		public int remainCnt;
		public int currentGameType;
		public int magnification;
		public int isChangedColor;
		/// <summary>
		/// isUpdatedColor is a list of ints, unlike the single isChangedColor int.
		/// </summary>
		public List<int> isUpdatedColor;
		public int newChangColor;
		public int cost;
		public int maxCost;
		public List<ComeBackLeagueInfo> comeBackLeagueInfo;
		public int battlePoint;
		public int maxBattlePoint;
		/// <summary>
		/// This remaining time is held as a string, and nothing here turns it into a number.
		/// </summary>
		public string battlePointRecovaryRemainingTime;
		public int magicNumber;
		public int maxLeagueRank;
		public int isUnconfirmedGame;
		public int isBeginnerSecretary;
		/// <summary>
		/// True while the team is back from a break and its comeback result is still to be shown.
		/// </summary>
		public bool comeBack;
	}
}
