/*
 * Sends one id and reads back a status and a TutorialInfo; request and response are built with the
 * instance, so neither starts null.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using Zentenix.ProtocolService.Param;
	
	public class PassedFirstManual : ProtocolServiceBase
	{
		public PassedFirstManual.Request   request  = new PassedFirstManual.Request();
		public PassedFirstManual.Response  response = new PassedFirstManual.Response();

		public override string url { get { return "api/PassedFirstManual/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// Assigning a response of any other type leaves response null, because as returns null
			// instead of throwing.
			set { response = value as PassedFirstManual.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int id;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public TutorialInfo tutorialInfo;
		}
	}
}
