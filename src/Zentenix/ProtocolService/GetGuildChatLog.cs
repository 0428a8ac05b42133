/*
 * Defines the call at api/GetGuildChatLog/, which sends how many recent entries to fetch and which
 * chat to read. It returns the log entries, a treasure box point value and two timing values.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetGuildChatLog : ProtocolServiceBase {
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int logNum;					// 最新の何件を取得するか
			public int senderType;				// 取得対象種別（どのチャットを取得するか）
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;									// 処理結果
            public List<GuildChatLog> logs; 				// ギルドチャットログ
            public int treasureBoxPoint;						// 宝箱ポイント
            /// <summary>
            /// ttl and disableAutoRefreshTime arrive as ints, and this class does not fix their
            /// unit.
            /// </summary>
            public int ttl;				//次回リクエスト可能となるまでの残り時間
            public int disableAutoRefreshTime;//自動更新、スクロール操作の停止時間
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGuildChatLog()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGuildChatLog/";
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
