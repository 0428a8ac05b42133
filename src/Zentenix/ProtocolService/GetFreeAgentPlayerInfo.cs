/*
 * Defines the call at api/GetFreeAgentPlayerInfo/, which sends a player's unique ID and returns
 * the held soul and awakened soul counts along with usable items.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFreeAgentPlayerInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long playerId; // プレイヤーのユニークID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;								// 処理結果
			public int soulNum;								// 所持魂数
			/// <summary>
			/// Of the two free-agent calls here, only this one returns spSoulNum; the manager call
			/// returns soulNum alone.
			/// </summary>
			public int spSoulNum;							// 所持覚醒魂数
			public List<SimpleItemInfo> itemInfos;			// 使用可能アイテム情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFreeAgentPlayerInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFreeAgentPlayerInfo/";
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
