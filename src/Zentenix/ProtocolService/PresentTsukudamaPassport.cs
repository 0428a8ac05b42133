/*
 * Sends an empty request and reads back only a status.
 */
namespace Zentenix.ProtocolService
{
	using System;
	
	public class PresentTsukudamaPassport : ProtocolServiceBase
	{
		public PresentTsukudamaPassport.Request  request  = new PresentTsukudamaPassport.Request();
		public PresentTsukudamaPassport.Response response = new PresentTsukudamaPassport.Response();
		
		public override string url { get { return "api/PresentTsukudamaPassport/"; } }
		
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// as yields null when the assigned response is of another type.
			set { response = value as PresentTsukudamaPassport.Response; }
		}
		
		/// <summary>
		/// Request adds no fields to ProtocolRequest, so the instance built with the class needs
		/// nothing set.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
