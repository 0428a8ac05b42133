/*
 * Defines the call at api/GetGachaLineupInfo/, which sends a gacha ID and returns the lineup,
 * whether to show rates and the URL for that rate display.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGachaLineupInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int gachaId;	// ガチャID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			public List<GachaLineUpInfo> lineUp;		// ガチャラインナップ情報
			/// <summary>
			/// Sent as an int flag beside rateURL; nothing in this class checks one against the
			/// other.
			/// </summary>
			public int displayRate;						// レート表示有無
			public string rateURL;						// レート表示のURL
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGachaLineupInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGachaLineupInfo/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
	}
}
