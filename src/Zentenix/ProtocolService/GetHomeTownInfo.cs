/*
 * Fetches home town state with an empty request. The response is a flat set of int counters and
 * costs, an int list, two lists of ShowTownQuest and BuildCategoryInfo, and one CampEventInfo. The
 * usual overrides bind the endpoint path, request and response to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetHomeTownInfo : ProtocolServiceBase
	{
		public GetHomeTownInfo.Request request = new GetHomeTownInfo.Request();
		public GetHomeTownInfo.Response response = new GetHomeTownInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetHomeTownInfo/";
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
			get
			{
				return this.response;
			}
			set
			{
				// Through the as cast, assigning another response type stores null.
				this.response = value as GetHomeTownInfo.Response;
			}
		}
		#endregion
        
       
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
        
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
            public int ownerLevel;
            public int exp;
            public int population;
            public int townTypeId;
            public int mp;
            public int exchange;
            public int popularity;
            public int fanclub;
            public int life;
            public int traffic;
            public int economy;
            public int amusement;
            public int roadBuildCost;
            public int roadBuildMp;
            public int buildCompCost;
            public int maxTaskCount;
            /// <summary>
            /// townTypeStatus, showTownQuests and buildCategoryInfos are lists and campEventInfo is
            /// an object. Unlike the int fields, which start at 0, they start null in a newly
            /// constructed response.
            /// </summary>
            public List<int>  townTypeStatus;
            public List<ShowTownQuest> showTownQuests;
            public int followEventCount;
            public List<BuildCategoryInfo> buildCategoryInfos;
            public CampEventInfo campEventInfo;
            public int invitationCard;
			public int kyoutouStar;
		}
       
	}
}
