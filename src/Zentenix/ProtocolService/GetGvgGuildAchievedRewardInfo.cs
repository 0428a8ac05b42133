/*
 * Binds "api/GetGvgGuildAchievedRewardInfo/" to an eventId Request and a Response whose rewardList
 * holds GvgAchievedRewardInfo entries.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgGuildAchievedRewardInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGuildAchievedRewardInfo/"; }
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
				// An assignment of any other type nulls response through `as`.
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
			/// rewardList has the same element type as the two achieved reward lists in
			/// GetGvgDialogInfo's Response.
			/// </summary>
			public List<GvgAchievedRewardInfo> rewardList;

		}
	}

}
