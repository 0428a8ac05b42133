/*
 * Requests a lineup snapshot for an eventId. The response carries order points, a rental slot
 * limit, lists of fielders, bench players, starters and relievers, single setupper and closer
 * entries, and OriginalDetail data. All of it reaches ProtocolServiceBase through the standard
 * overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgOrderInfo : ProtocolServiceBase
	{
		public GetGvgOrderInfo.Request request = new GetGvgOrderInfo.Request();
		public GetGvgOrderInfo.Response response = new GetGvgOrderInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOrderInfo/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// As with the other services, a response of another type becomes null through the
				// as cast.
				this.response = value as GetGvgOrderInfo.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;	//    // イベントマスターID

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			public OrderPoint orderPointInfo;	//    // ポイント情報
			public int rentalPlayerNumLimit;	//    // レンタル選手枠数
			public List<MiniPlayerInfo> fielders;	//    // 野手一覧情報
			public List<MiniPlayerInfo> benchPlayers;	//    // ベンチ選手一覧情報
			public List<MiniPlayerInfo> starters;	//    // 先発陣一覧情報
			public List<MiniPlayerInfo> relievers;	//    // リリーフ陣一覧情報
			/// <summary>
			/// setupper and closer are single MiniPlayerInfo objects rather than lists. Like every
			/// reference field here, they are null in a freshly built response.
			/// </summary>
			public MiniPlayerInfo setupper;	//    // セットアッパー
			public MiniPlayerInfo closer;	//    // クローザー
			public List<OriginalDetail> originalDetails;	//    // 資質詳細情報

		}
	}
}
