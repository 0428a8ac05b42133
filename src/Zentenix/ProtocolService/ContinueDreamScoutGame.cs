/*
 * Wraps the api/ContinueDreamScoutGame/ call: requestObject hands out a Request that has no
 * fields, and the reply is assigned through responseObject, which keeps it in the typed response
 * field.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ContinueDreamScoutGame : ProtocolServiceBase
	{
		public ContinueDreamScoutGame.Request request = new ContinueDreamScoutGame.Request();
		public ContinueDreamScoutGame.Response response = new ContinueDreamScoutGame.Response();

		public override string url
		{
			get
			{
				return "api/ContinueDreamScoutGame/";
			}
		}
		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set
			{
				// The as cast leaves response null when the assigned object is some other response
				// type, instead of throwing.
				this.response = (value as ContinueDreamScoutGame.Response);
			}
			get
			{
				return this.response;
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
			public Param.PointInfo pointInfo;
			public int comboCount;
			public int isMiracle;
			public int requireSC;
			public int useAp;
		}
	}
}
