/*
 * Describes "api/GetGvgColorEffectedPlayerInfo/": the Request sends an eventId plus a list of int
 * teamColorNos. The Response returns fieldersPower, pitchersPower and a list of
 * ColorEffectedPlayerInfo.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgColorEffectedPlayerInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgColorEffectedPlayerInfo/"; }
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
			/// <summary>
			/// teamColorNos has no initializer, so it is null on a new Request until a list is
			/// assigned.
			/// </summary>
			public List<int> teamColorNos;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int fieldersPower;
			public int pitchersPower;
			public List<ColorEffectedPlayerInfo> players;

		}
	}

}
