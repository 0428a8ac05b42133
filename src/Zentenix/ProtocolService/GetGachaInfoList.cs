/*
 * Defines the call at api/GetGachaInfoList/, which takes no parameters and returns a status and a
 * list of gacha info.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetGachaInfoList : ProtocolServiceBase {
		/// <summary>
		/// The Request is empty, but an instance is still created so that requestObject has
		/// something to return.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{

		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			/// <summary>
			/// Null until an assigned response fills it.
			/// </summary>
			public List<GachaInfo> gachaInfoList; 				// ガチャ情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGachaInfoList()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGachaInfoList/";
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
