/*
 * Binds "api/GetGvgGuildPointRecoverInfo/" to an eventId Request and a Response with an int
 * necessarySec, an int ycRecoveryAmount and a recoveryItems list of RecoverItemInfo.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgGuildPointRecoverInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGuildPointRecoverInfo/"; }
		}
		
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
		/// リクエスト用定義
		[System.Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int necessarySec;
			public int ycRecoveryAmount;
			/// <summary>
			/// recoveryItems has no initializer, so a Response built with new has it null rather
			/// than empty.
			/// </summary>
			public List<RecoverItemInfo> recoveryItems;

		}
	}

}
