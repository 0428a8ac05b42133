/*
 * Defines the call at api/GetGameDateTime/, which takes no parameters and returns the current game
 * date and time.
 */
using System;

namespace Zentenix.ProtocolService {
	public class GetGameDateTime : ProtocolServiceBase {
		[Serializable]
		public class Request : ProtocolRequest
		{
			// パラメータなし
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;									// 処理結果
			/// <summary>
			/// Returned as a string; this class does not parse it into a date type.
			/// </summary>
			public string gameDateTime; 						// 現在ゲームデートタイム
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGameDateTime()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGameDateTime/";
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
