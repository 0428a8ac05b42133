/*
 * Declares one server call with an empty request. Its response carries an int status, hit player
 * info and point info, handed to the base class through requestObject and responseObject.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class PlayTutorialScout : ProtocolServiceBase
	{
		public PlayTutorialScout.Request request = new PlayTutorialScout.Request();
		public PlayTutorialScout.Response response = new PlayTutorialScout.Response();
		public override string url { get { return "api/PlayTutorialScout/"; } }

		public override ProtocolRequest requestObject { get { return this.request; } }

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// Assigning a value of any other type makes as return null, so response becomes
				// null.
				this.response = value as PlayTutorialScout.Response;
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
			public HitPlayerInfo hitPlayerInfo;
			public PointInfo pointInfo;

		}
	}
}
