/*
 * Wraps the api/ExecuteMpRecover/ call: the request sends one recoverType, and the reply returns a
 * status and a PointInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteMpRecover : ProtocolServiceBase
	{
		public ExecuteMpRecover.Request request = new ExecuteMpRecover.Request();
		public ExecuteMpRecover.Response response = new ExecuteMpRecover.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteMpRecover/";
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
				this.response = (value as ExecuteMpRecover.Response);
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
			/// Defaults to 0 when unset, and this class does not limit it to any range.
			/// </summary>
			public int recoverType;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public Param.PointInfo pointInfo;
		}
	}
}
