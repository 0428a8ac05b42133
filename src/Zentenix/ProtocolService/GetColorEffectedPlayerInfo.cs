/*
 * Sends a list of team color numbers and a type to api/GetColorEffectedPlayerInfo/. It receives
 * total fielder and pitcher power, a player list and a server date string.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetColorEffectedPlayerInfo:ProtocolServiceBase
	{
		public GetColorEffectedPlayerInfo.Request request = new GetColorEffectedPlayerInfo.Request ();
		public GetColorEffectedPlayerInfo.Response response = new GetColorEffectedPlayerInfo.Response ();

		public override string url { get { return "api/GetColorEffectedPlayerInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast makes this null if the assigned response is of a different type.
				response = (value as GetColorEffectedPlayerInfo.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
            /// <summary>
            /// The class does not create this list, so it stays null unless the caller assigns one.
            /// </summary>
            public List<Int32> teamColorNos; //!< チームカラー一覧
			public Int32 type; //!< 種別
		}

        [Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Server date and time of the response, for RealServerTime.</summary>
			public string date;
			//シリアライズ対象
			public Int32 status; //!< ステータス
			public Int32 totalFielderPower; //!< 総野手武力
			public Int32 totalPitcherPower; //!< 総投手武力
            public List<Zentenix.ProtocolService.Param.ColorEffectedPlayerInfo> players; //!< 武力上位5名の選手一覧
		}
	}
}
