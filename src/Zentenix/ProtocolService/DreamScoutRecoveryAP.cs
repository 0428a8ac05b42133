/*
 * Wraps the api/DreamScoutRecoveryAP/ call: the request picks a recovery type, an item id and how
 * many to use, and the reply returns status, recover ticket entries, currentAP and sc.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class DreamScoutRecoveryAP : ProtocolServiceBase
	{
		public DreamScoutRecoveryAP.Request request = new DreamScoutRecoveryAP.Request();
		public DreamScoutRecoveryAP.Response response = new DreamScoutRecoveryAP.Response();

		public override string url
		{
			get
			{
				return "api/DreamScoutRecoveryAP/";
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
				this.response = (value as DreamScoutRecoveryAP.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type;
			public int itemId;
			/// <summary>
			/// Sent as given, because this class does no range check, so 0 or negative counts go
			/// into the request unchanged.
			/// </summary>
			public int useNum;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<Param.RecoverItemInfo> recoverTicketInfos;
			public int currentAP;
			public int sc;
		}
	}
}
