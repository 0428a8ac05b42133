/*
 * Defines the call at api/GetFollowTownList/, which sends no parameters and returns the followed
 * teams and a list of int IDs for events in progress.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFollowTownList : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;								// 処理結果
			public List<FollowInfo> follow_list;			// フォローチームリスト
			/// <summary>
			/// Holds only IDs; details of each event are not part of this response.
			/// </summary>
			public List<int> event_list;					// 開催中イベントリスト
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFollowTownList()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFollowTownList/";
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
