/*
 * Sends a single id and gets back only a status; the request and response objects are built with
 * the instance.
 */
namespace Zentenix.ProtocolService
{
	using System;
	
	public class PassedTutorialPoint : ProtocolServiceBase
	{
		public PassedTutorialPoint.Request   request  = new PassedTutorialPoint.Request();
		public PassedTutorialPoint.Response  response = new PassedTutorialPoint.Response();

		public override string url { get { return "api/PassedTutorialPoint/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// as yields null for a type that does not match, so response can become null here.
			set { response = value as PassedTutorialPoint.Response; }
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
		}
	}
}
