/*
 * Defines the call at api/GetFlexibleSecretaryInfo/, which sends an event ID and returns the event
 * name, an image URL and a list of secretary lines.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetFlexibleSecretaryInfo : ProtocolServiceBase {
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId; // 取得対象イベント
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			public string eventName;					// クエストイベント名
			public string imageUrl;						// 頭文字が/以外なら別サーバ、/ならローカルサーバ以下からの取得
			/// <summary>
			/// In the pre-built response, serifs and both strings are null until a response is
			/// assigned.
			/// </summary>
			public List<FlexibleSecretarySerif> serifs; // 秘書セリフ
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFlexibleSecretaryInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFlexibleSecretaryInfo/";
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
				// A Response of the wrong type leaves this field null.
				response = value as Response;
			}
		}
	}
}
