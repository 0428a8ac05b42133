/*
 * Sends one player identifier to api/GetCostScratchCardInfo/ and receives a default cost and a
 * list of cost values.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetCostScratchCardInfo:ProtocolServiceBase
	{
		public GetCostScratchCardInfo.Request request = new GetCostScratchCardInfo.Request ();
		public GetCostScratchCardInfo.Response response = new GetCostScratchCardInfo.Response ();

		public override string url { get { return "api/GetCostScratchCardInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// A response of another type becomes null through the as cast.
				response = (value as GetCostScratchCardInfo.Response);
			}
		}

        [Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Declared Int64, so the identifier is wider than the Int32 fields used elsewhere.
			/// </summary>
			public Int64 originalPlayerId;				//!< 選手別ID
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;				//!< ステータス
			public Int32 defaultCost;                  //!< デフォルト値
			public List<int> costs;	//!< コスト値
		}
	}
}
