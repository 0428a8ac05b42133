/*
 * Wraps the api/CreateSkill/ call, sending one formulaId and receiving a status with a PointInfo;
 * request and response are created with the object, so neither accessor returns null before a
 * reply is assigned.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class CreateSkill : ProtocolServiceBase
	{
		public CreateSkill.Request request = new CreateSkill.Request();
		public CreateSkill.Response response = new CreateSkill.Response();

		public override string url
		{
			get
			{
				return "api/CreateSkill/";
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
				this.response = (value as CreateSkill.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int formulaId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public Param.PointInfo pointInfo;
		}
	}
}
