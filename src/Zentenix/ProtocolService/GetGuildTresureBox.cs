/*
 * Describes "api/GetGuildTresureBox/", whose Request has no fields. Its Response reports a level,
 * a RewardInfo list, an endAt string, progress against progressMax, and an assetName.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGuildTresureBox : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildTresureBox/"; }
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

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int level;
			public List<RewardInfo> rewards;
			public string endAt;
			/// <summary>
			/// Both fields are ints, so a ratio needs a floating cast first: 3 / 12 in integer
			/// division is 0, while 3 / 12.0 is 0.25.
			/// </summary>
			public int progress;
			public int progressMax;
			public string assetName;

		}
	}

}
