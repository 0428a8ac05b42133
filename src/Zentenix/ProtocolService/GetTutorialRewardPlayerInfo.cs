/*
 * Declares one server call: its relative URL, an empty request, and a response with an int status
 * and player info. Both are exposed to the base class through requestObject and responseObject.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetTutorialRewardPlayerInfo : ProtocolServiceBase
	{
		public GetTutorialRewardPlayerInfo.Request request = new GetTutorialRewardPlayerInfo.Request();
		public GetTutorialRewardPlayerInfo.Response response = new GetTutorialRewardPlayerInfo.Response();
		public override string url { get { return "api/GetTutorialRewardPlayerInfo/"; } }

		public override ProtocolRequest requestObject { get { return this.request; } }

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// The as cast gives null for any other response type, which leaves response null.
				this.response = value as GetTutorialRewardPlayerInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public PlayerInfo playerInfo;

		}
	}
}
