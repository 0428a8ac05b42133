/*
 * Fetches the qualifying series state with an empty request, including the series list, challenge
 * points and their maximum, the platinum flag, the recovery time and the recovery items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchSeriesInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// battlePointRecovaryRemainingTime is a preformatted string meant for display, while the
		/// numbers to compare are battlePoint and maxBattlePoint, for example 3 of 5.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

		    // 開催中の予選回リスト(1順位確定していない回は挑戦不可)
		    public List<Param.ExciteMatchSeriesInfo> seriesList;

            // 挑戦ポイント
            public int battlePoint;

            // 挑戦ポイント最大値
            public int maxBattlePoint;

            // 白金Sランク以上ユーザか
            public int isPlatinumUpBattlePoint;

            // 最後に更新されてから回復するまでのミリ秒（0：MAX値に達している）分秒フォーマット
            public string battlePointRecovaryRemainingTime;

            // 挑戦ポイント回復アイテム情報
            public List<Param.RecoverItemInfo> recoverTicketInfos;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesInfo/";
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
				// The as cast leaves response null for a mismatched type.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
