/*
 * Wraps the api/ExecuteFreeAgentList/ call: the request carries a list of long player ids and a
 * list of int manager ids, and the reply returns status, soulNum, spSoulNum and
 * withPotencialReward.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ExecuteFreeAgentList : ProtocolServiceBase
	{
		public ExecuteFreeAgentList.Request request = new ExecuteFreeAgentList.Request();
		public ExecuteFreeAgentList.Response response = new ExecuteFreeAgentList.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteFreeAgentList/";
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
				this.response = (value as ExecuteFreeAgentList.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Player ids are long while manager ids are int, and both lists start null, so each
			/// must be assigned before use.
			/// </summary>
			public List<long> playerList;
			public List<int> managerList;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int soulNum;
			public int spSoulNum;
			public int withPotencialReward;
		}
	}
}
