/*
 * Declares one server call with its relative URL, an empty request, and a response holding an int
 * status and player info. Both are exposed to the base class through the two overridden
 * properties.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class ReceiveTutorialRewardPlayer : ProtocolServiceBase
	{
		public ReceiveTutorialRewardPlayer.Request request = new ReceiveTutorialRewardPlayer.Request();
		public ReceiveTutorialRewardPlayer.Response response = new ReceiveTutorialRewardPlayer.Response();
		public override string url { get { return "api/ReceiveTutorialRewardPlayer/"; } }

		public override ProtocolRequest requestObject { get { return this.request; } }

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// The as cast returns null for a mismatched type, so response can end up null.
				this.response = value as ReceiveTutorialRewardPlayer.Response;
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
