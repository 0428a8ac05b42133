/*
 * Defines the call at api/GetFirstLastResults/, which sends a game ID, an inning and a team ID. It
 * returns a player's batting, pitching and defense results with team colors, lineup and card data.
 * Its Response uses the same element types as GetExciteMatchSeriesRecord.Response but names the
 * three result lists blowResults, pitcherResults and defenseResults.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFirstLastResults : ProtocolServiceBase
	{
		/// <summary>
		/// The inning goes out as a plain int beside the game and team IDs; this class does no
		/// range check on it.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{	
			// 試合ID
			public long gameId;
			// 回
			public int inning;
			// チームID
			public long teamId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;			// 処理結果
			public int logo;			// 所属球団
			public string name;			// プレイヤー名 
			public List<BlowResult> blowResults;			// 成績情報：打撃成績情報
			public List<PitcherResult> pitcherResults;		// 戦績情報：投手成績情報
			public List<DefenseResult> defenseResults;		// 戦績情報：守備成績情報
			public List<TeamColorInfo> teamColorInfoList;	// チームカラー情報リスト
			public List<FirstTeamPlayerInfo> firstTeamBatter; 		// 選手情報：先攻打者情報
			public List<FirstTeamPlayerInfo> firstTeamPitcher; 		// 選手情報：先攻投手情報
			public ManagerCardInfo managerCard;						// 選手情報：カード情報
			public List<ManagerEffectInfo> managerEffectInfoList;	// 選手情報：カード適性情報リスト
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFirstLastResults()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFirstLastResults/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
	}
}
