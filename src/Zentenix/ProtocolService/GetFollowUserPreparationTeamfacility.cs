/*
 * Defines the call at api/GetFollowUserPreparationTeamfacility/, which sends a team ID and returns
 * a status and a list of facility condition entries for that team.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFollowUserPreparationTeamfacility : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long teamId;					// チームID
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;					// 処理結果
			
            /// <summary>
            /// A list of TeamFacilityConditionList elements; it is null in the default Response
            /// until one is assigned.
            /// </summary>
            public List<TeamFacilityConditionList> teamFacilityConditionList;		// 国民的施設一覧
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFollowUserPreparationTeamfacility()
			: base()
		{}
		
		public override string url
		{
			get
			{
				// The path keeps the same Teamfacility casing as the class name.
				return "api/GetFollowUserPreparationTeamfacility/";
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
				response = value as Response;
			}
		}
	}
}
