/*
 * Wraps the api/EncouragePlayer/ call: the request names a playerId, a choiceId and a type, and
 * the reply returns a status and an int reaction.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class EncouragePlayer : ProtocolServiceBase
	{
		public EncouragePlayer.Request request = new EncouragePlayer.Request();
		public EncouragePlayer.Response response = new EncouragePlayer.Response();

		public override string url
		{
			get
			{
				return "api/EncouragePlayer/";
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
				// If the assigned reply is not an EncouragePlayer.Response, the as cast stores
				// null.
				this.response = (value as EncouragePlayer.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long playerId;
			public int choiceId;
			public int type;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int reaction;
		}
	}
}
