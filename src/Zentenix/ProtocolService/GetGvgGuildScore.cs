/*
 * Pairs an eventId request with a response that holds a guild's rank and points, the next rank and
 * its points, and a lastUpdateAt string. The three overrides give ProtocolServiceBase the endpoint
 * path and both objects.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgGuildScore : ProtocolServiceBase
	{
		public GetGvgGuildScore.Request request = new GetGvgGuildScore.Request();
		public GetGvgGuildScore.Response response = new GetGvgGuildScore.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgGuildScore/";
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
				// Assigning anything other than a GetGvgGuildScore.Response sets response to null
				// rather than throwing, because the as operator yields null on a type mismatch.
				this.response = value as GetGvgGuildScore.Response;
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
			public int rank;	//    // ギルド順位
			/// <summary>
			/// point and nextPoint are long while the ranks are int, so do differences between
			/// points in long.
			/// </summary>
			public long point;	//    // ギルド獲得ポイント
			public int nextRank;	//    // 次の順位
			public long nextPoint;	//    // 次の順位獲得ポイント
			public string lastUpdateAt;	//    // 最終集計日時

		}
	}
}
