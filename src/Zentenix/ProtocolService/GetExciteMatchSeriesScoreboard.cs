/*
 * Defines the call at api/GetExciteMatchSeriesScoreboard/. It takes the same event ID and game ID
 * pair as the scene-data call and returns the series game count, the scoreboard and the name
 * display type for each team.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetExciteMatchSeriesScoreboard : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{	
			// イベントID
			public int eventId;
			// 試合ID
			public long gameId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			
			public int gameNo;				// シリーズ試合数
			public ScoreboardInfo scoreboard; 				// スコアボード情報
			public int visitorNpb;							// 先攻チーム名表示タイプ
			public int homeNpb;							// 後攻チーム名表示タイプ
		}
		
		public Request request = new Request();
		/// <summary>
		/// Starts as an empty Response, so until a result is assigned scoreboard is null and every
		/// int is zero.
		/// </summary>
		public Response response = new Response();
		
		public GetExciteMatchSeriesScoreboard()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesScoreboard/";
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
