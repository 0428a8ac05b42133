/*
 * Mirrors GetGvgGuildScore at its own endpoint path. An eventId goes out, and a rank, a long
 * point, a next rank, a long next point and a lastUpdateAt string come back through the
 * ProtocolServiceBase overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamScore : ProtocolServiceBase
	{
		public GetGvgTeamScore.Request request = new GetGvgTeamScore.Request();
		public GetGvgTeamScore.Response response = new GetGvgTeamScore.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamScore/";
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
				// A mismatched response type stores null through the as cast.
				this.response = value as GetGvgTeamScore.Response;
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
			public int rank;	//    // Ｏ団順位
			public long point;	//    // Ｏ団獲得ポイント
			public int nextRank;	//    // 次の順位
			public long nextPoint;	//    // 次の順位獲得ポイント
			/// <summary>
			/// lastUpdateAt arrives as a string, and this class does no date parsing.
			/// </summary>
			public string lastUpdateAt;	//    // 最終集計日時

		}
	}
}
