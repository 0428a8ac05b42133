/*
 * The request has no fields, so the call needs no input. The response returns status, onePlay,
 * limitCount, detail, a rewardCount int list, startAt, endAt and path, all exposed to
 * ProtocolServiceBase through the three overrides.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class GetHighAndLowScoutInfo : ProtocolServiceBase
	{
		public GetHighAndLowScoutInfo.Request request = new GetHighAndLowScoutInfo.Request();
		public GetHighAndLowScoutInfo.Response response = new GetHighAndLowScoutInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetHighAndLowScoutInfo/";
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
				// The as cast stores null when another response type is assigned.
				this.response = value as GetHighAndLowScoutInfo.Response;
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
			public int status;	//    // ステータス
            public int onePlay;
            public int limitCount;
            public string detail;
            /// <summary>
            /// rewardCount is null in a newly constructed response.
            /// </summary>
            public List<int> rewardCount;
            /// <summary>
            /// startAt and endAt are plain strings, and nothing in this class parses or compares
            /// them.
            /// </summary>
            public string startAt;
            public string endAt;
            public string path;
		}
	}
}
