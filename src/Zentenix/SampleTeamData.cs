using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// 試合再生の確認用チーム.
	/// Used by BaseballTeamDataProxy when no team data is configured: fills all 20 roster slots
	/// with cards from the player master (in list order), bats roster slots Catcher to Dh as 1st
	/// to 9th and gives every player a distinct id.
	/// </summary>
	public static class SampleTeamData
	{
		public static BaseballSceneTeamData createSampleTeamData(ConstBaseballCommon.TeamSide teamSide)
		{
			BaseballSceneTeamData teamData = new BaseballSceneTeamData();
			teamData.setTeamName(teamSide == ConstBaseballCommon.TeamSide.Visitor ? "Visitor" : "Home");

			List<PlayerSpec> specList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpecList();
			for (int i = 0; i < (int)ConstBaseballCommon.RosterType.Num; i++)
			{
				int cardId = (specList != null && specList.Count > 0) ? specList[i % specList.Count].CardId : 0;
				long playerId = (long)teamSide * 100 + i + 1;
				BaseballScenePlayerData player = new BaseballScenePlayerData(cardId, playerId, 0, teamSide, (long)teamSide + 1);
				ConstBaseballCommon.BattingOrder battingOrder = (i <= (int)ConstBaseballCommon.RosterType.Dh) ? (ConstBaseballCommon.BattingOrder)(i + 1) : ConstBaseballCommon.BattingOrder.NoNone;
				teamData.setRosterPlayer((ConstBaseballCommon.RosterType)i, battingOrder, player);
			}
			return teamData;
		}
	}
}
