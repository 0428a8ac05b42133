/*
 * Fetches one opponent's team info and batting order, chosen by an opponentTeamId taken from the
 * opponent list and by a gekitoEventId.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchOpponentTeamOrder : ProtocolServiceBase
	{
		/// <summary>
		/// If gekitoEventId stays at its default of 0, the regular excite match is selected, and
		/// any other value names an event.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
			//OpponentTeamInfo　で取得したopponentTeamIdを送る。
			public long opponentTeamId;

            //NPB画面で追加した情報。0:激戦.それ以外はExciteMatchEventInfo._id
            public int gekitoEventId;
        }
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

            // 指定された激トク回の相手の情報
            public Param.ExciteMatchOpponentTeamInfo team;

            // 指定された激トク回の相手のオーダー情報
            public Param.ExciteMatchTeamOrder order;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchOpponentTeamOrder/";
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
				// A mismatched response type leaves response null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
