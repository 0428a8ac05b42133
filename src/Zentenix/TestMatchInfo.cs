using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using System.Collections.Generic;
using Zentenix.Result;

namespace Zentenix
{
	/// <summary>
	/// 移籍マッチ取得時に取った情報を保持しておくクラス
	/// </summary>
	public class TestMatchInfo
	{
		/// <summary>
		/// 消化試合数（リスト）
		/// </summary>
		public List<GameResultList> gameResultList;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TestMatchInfo(GetScResultStrengthening.Response res, long selectedTeamId)
		{
			// The list is always created, so callers get an empty list rather than null when there
			// are no results.
			this.gameResultList = new List<GameResultList>();
			if(res.gameResults.Count != 0)
			{
				var win = 0;
				var lose = 0;
				for(var i = 0; i < res.gameResults.Count; i++)
				{
					// result 1 is counted as a home win and 2 as a visitor win; the other side of
					// either is a loss, and unplayed games (0) and draws (3) count as neither.
					if((res.gameResults[i].result == 1 && res.gameResults[i].homeTeamId == selectedTeamId) 
						|| (res.gameResults[i].result == 2 && res.gameResults[i].visitorTeamId == selectedTeamId))
					{
						win++;
					}
					else if((res.gameResults[i].result == 1 && res.gameResults[i].visitorTeamId == selectedTeamId) 
						|| (res.gameResults[i].result == 2 && res.gameResults[i].homeTeamId == selectedTeamId))
					{
						lose++;
					}
					// win and lose are running totals up to and including this game, so each entry
					// carries the record at that point.
					this.gameResultList.Add(new GameResultList(res.gameResults[i], 
						selectedTeamId, 
						GameResultDateType.DateTestMatch, 
						win, 
						lose,
						false)
					);
				}
			}
		}
	}
}
