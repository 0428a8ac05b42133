/*
 * Pairs "api/GetGvgEventPointByRentablePlayer/" with an eventId Request and a Response that gives
 * a long jointStrugglePoint, a list of useTeamNames strings and an int isTodayFirst.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgEventPointByRentablePlayer : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgEventPointByRentablePlayer/"; }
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
			/// <summary>
			/// As a long, jointStrugglePoint can hold values past int's maximum of 2,147,483,647.
			/// </summary>
			public long jointStrugglePoint;
			public List<string> useTeamNames;
			public int isTodayFirst;

		}
	}

}
