/*
 * Sends an eventId to this endpoint and holds the reply's status and two int win counts, one total
 * and one for the current day. Both objects are exposed through the usual ProtocolServiceBase
 * overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgOwnGuildWinInfo : ProtocolServiceBase
	{
		public GetGvgOwnGuildWinInfo.Request request = new GetGvgOwnGuildWinInfo.Request();
		public GetGvgOwnGuildWinInfo.Response response = new GetGvgOwnGuildWinInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOwnGuildWinInfo/";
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
				// The as cast makes response null for an assigned object of any other type.
				this.response = value as GetGvgOwnGuildWinInfo.Response;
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
			public int totalWinNum;	//    // 総獲得勝利数
			public int todaysWinNum;	//    // 本日の獲得勝利数

		}
	}
}
