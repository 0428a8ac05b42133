/*
 * Defines the call at api/GetGuildOffers/, which sends a type and returns a list of guild details,
 * the total hit count and the maximum number fetched.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGuildOffers : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type; // 取得対象
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			
			public List<GuildInfo> guilds;  // ギルド詳細情報リスト
			/// <summary>
			/// Both counts come from the server as ints beside the list; this class does not
			/// compare them with guilds.Count.
			/// </summary>
			public int totalHitNum;			// ヒット総数
			public int maxDispNum;          // 最大取得件数
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGuildOffers()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGuildOffers/";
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
