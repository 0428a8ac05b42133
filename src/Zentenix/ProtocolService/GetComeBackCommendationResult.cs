/*
 * Fetches the comeback-contribution result from api/GetComeBackCommendationResult/ with an empty
 * request. The response gives the week, the league region, the match result and the items handed
 * out.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetComeBackCommendationResult:ProtocolServiceBase
	{
		public GetComeBackCommendationResult.Request request = new GetComeBackCommendationResult.Request ();
		public GetComeBackCommendationResult.Response response = new GetComeBackCommendationResult.Response ();

		public override string url { get { return "api/GetComeBackCommendationResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// A response of another type is stored as null because of the as cast.
				response = (value as GetComeBackCommendationResult.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;			  //!< ステータス
			public Int32 week;			      //!< 第何週目か
			public Param.PennantTeamRegion region;    //!< ペナントリーグ地区
			public Param.TeamResult comeBackResult;   //!< 巻き返し貢献の試合の結果
            public List<Param.ItemInfo> itemLists;    //!< 配布アイテム情報
		}
	}
}
