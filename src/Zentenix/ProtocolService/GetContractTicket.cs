/*
 * Reads the contract-wish medal counts for fielder, pitcher and general contracts from
 * api/GetContractTicket/ using an empty request.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetContractTicket:ProtocolServiceBase
	{
		public GetContractTicket.Request request = new GetContractTicket.Request ();
		public GetContractTicket.Response response = new GetContractTicket.Response ();

		public override string url { get { return "api/GetContractTicket/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// If the value is not this Response type, the as cast sets the field to null.
				response = (value as GetContractTicket.Response);
			}
		}

        [Serializable]
		public class Request : ProtocolRequest
		{
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;				//!< ステータス
			public Int32 fielder;      //!< 野手契約希望メダル枚数
			public Int32 pitcher;      //!< 投手契約希望メダル枚数
			public Int32 common;                //!< 汎用契約希望メダル枚数
		}
	}
}
