/*
 * Wraps the api/ExecAbroadImmediateReturnStartingMember/ call: the request adds placeId, days and
 * a string timeStamp to the playerId, and the reply adds a PointInfo to the restSc, restTicket and
 * ArrivalPlayerInfo fields that ExecAbroadImmediateReturn has.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecAbroadImmediateReturnStartingMember : ProtocolServiceBase
	{
		public ExecAbroadImmediateReturnStartingMember.Request request = new ExecAbroadImmediateReturnStartingMember.Request();
		public ExecAbroadImmediateReturnStartingMember.Response response = new ExecAbroadImmediateReturnStartingMember.Response();

		public override string url
		{
			get
			{
				return "api/ExecAbroadImmediateReturnStartingMember/";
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
				this.response = (value as ExecAbroadImmediateReturnStartingMember.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int placeId;
			public long playerId;
			public int days;
			/// <summary>
			/// Because it is kept as a string, this class does not parse or check its format, and
			/// it defaults to null.
			/// </summary>
			public string timeStamp;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int restSc;
			public int restTicket;
			public Param.ArrivalPlayerInfo player;
			public Param.PointInfo pointInfo;
		}
	}
}
