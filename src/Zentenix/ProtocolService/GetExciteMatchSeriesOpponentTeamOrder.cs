/*
 * Fetches one qualifying opponent's team info and batting order for an eventId and a strength
 * level, together with original player entries and a team number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchSeriesOpponentTeamOrder : ProtocolServiceBase
	{
		/// <summary>
		/// eventId comes from GetExciteMatchCommonInfo and strongType from the strength chosen for
		/// GetExciteMatchSeriesOpponentTeam, so both of those calls come first.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
            //GetExciteMatchCommonInfo リクエストで取得
            public int eventId;
			//GetExciteMatchSeriesOpponentTeamで取得した情報(強さ選択)を送る
			public int strongType;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
            // 指定された予選回の相手の情報
            public Param.ExciteMatchOpponentTeamInfo team;
            // 指定された予選回の相手のオーダー情報
            public Param.ExciteMatchTeamOrder order;

            public List<Param.OriginalPlayerInfo> originalPlayerList;

		    public int npbTeamId;
        }
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesOpponentTeamOrder/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				// A response of another type sets response to null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
