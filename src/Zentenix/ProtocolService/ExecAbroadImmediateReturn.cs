/*
 * Wraps the api/ExecAbroadImmediateReturn/ call: the request names one player by a long playerId,
 * and the reply returns status, restSc, restTicket and an ArrivalPlayerInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecAbroadImmediateReturn : ProtocolServiceBase
	{
		public ExecAbroadImmediateReturn.Request request = new ExecAbroadImmediateReturn.Request();
		public ExecAbroadImmediateReturn.Response response = new ExecAbroadImmediateReturn.Response();

		public override string url
		{
			get
			{
				return "api/ExecAbroadImmediateReturn/";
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
				// If the assigned object is not this Response type, response becomes null, so
				// player and the counts cannot be read from it.
				this.response = (value as ExecAbroadImmediateReturn.Response);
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
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int restSc;
			public int restTicket;
			public Param.ArrivalPlayerInfo player;
		}
	}
}
