/*
 * Describes one server call at the relative path api/GetExciteMatchSeriesRecord/. It sends a game
 * ID and a type, and gets back a player's batting, pitching and defense records with team colors,
 * lineup and card data. Callers fill the nested Request and read the nested Response through the
 * request and response fields, which the base-class overrides also expose.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetExciteMatchSeriesRecord : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{	
			// 試合ID
			public long gameId;
			// 取得対象種別
			public int type;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;			// 処理結果
			public int logo;			// 所属球団
			public string name;			// プレイヤー名 
			public List<BlowResult> battingRecords;			// 成績情報：打撃成績情報
			public List<PitcherResult> pitcherRecords;		// 戦績情報：投手成績情報
			public List<DefenseResult> defenseRecords;		// 戦績情報：守備成績情報
			public List<TeamColorInfo> teamColorInfoList;	// チームカラー情報リスト
			public List<FirstTeamPlayerInfo> firstTeamBatter; 		// 選手情報：先攻打者情報
			public List<FirstTeamPlayerInfo> firstTeamPitcher; 		// 選手情報：先攻投手情報
			public ManagerCardInfo managerCard;						// 選手情報：カード情報
			public List<ManagerEffectInfo> managerEffectInfoList;	// 選手情報：カード適性情報リスト
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetExciteMatchSeriesRecord()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesRecord/";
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
				// An as cast, so assigning any other ProtocolResponse type stores null here
				// instead of throwing.
				response = value as Response;
			}
		}
	}
}
