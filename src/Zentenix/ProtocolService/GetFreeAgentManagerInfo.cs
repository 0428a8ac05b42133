/*
 * Defines the call at api/GetFreeAgentManagerInfo/, which sends a manager master ID and returns
 * the held soul count and the items that can be used.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFreeAgentManagerInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// An int master ID, unlike GetFreeAgentPlayerInfo, which sends a long unique player
			/// ID.
			/// </summary>
			public int managerId; // 監督マスタID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;								// 処理結果
			public int soulNum;								// 所持魂数
			public List<SimpleItemInfo> itemInfos;			// 使用可能アイテム情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFreeAgentManagerInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFreeAgentManagerInfo/";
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
