/*
 * Sends a list of bonus types and reads back only a status.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	
	public class PresentLoginBonus : ProtocolServiceBase
	{
		public PresentLoginBonus.Request   request  = new PresentLoginBonus.Request();
		public PresentLoginBonus.Response  response = new PresentLoginBonus.Response();

		public override string url { get { return "api/PresentLoginBonus/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// Assigning a response of the wrong type leaves response null through as.
			set { response = value as PresentLoginBonus.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// type_list is null on the prebuilt request until the caller assigns a list.
			/// </summary>
			public List<int> type_list;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
