/*
 * Defines the call at api/GetFollowUserInformation/, which sends a team ID and returns that user's
 * info, held currency, map and road data and facility list. The request and response live in
 * public fields, which the requestObject and responseObject overrides expose to base-class code.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFollowUserInformation : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long teamId; // チームID
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;				// 処理結果
			
			public UserInfo userInfo; 			// ユーザー情報
			public PointInfo pointInfo; 		// 所持通貨情報
			public List<MapInfo> mapInfo;		// マップ情報
			public List<RoadInfo> roadInfo;		// 通路情報
			public List<FollowUserFacilityInfo> followUserFacilityInfo;	// 施設情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFollowUserInformation()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFollowUserInformation/";
			}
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
				// An as cast, so a wrong response type yields null here.
				response = value as Response;
			}
		}
	}
}
