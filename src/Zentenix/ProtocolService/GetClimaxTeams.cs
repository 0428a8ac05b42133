/*
 * Asks api/GetClimaxTeams/ for the team list of a given type and season, and receives a status
 * with the teams as UserInfo entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetClimaxTeams:ProtocolServiceBase
	{
		public GetClimaxTeams.Request request = new GetClimaxTeams.Request ();
		public GetClimaxTeams.Response response = new GetClimaxTeams.Response ();

		public override string url { get { return "api/GetClimaxTeams/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { 
				return response; 
			}
			set {
				// Any value that is not this Response type becomes null through the as cast.
				response = (value as GetClimaxTeams.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
            /// <summary>
            /// Both request fields default to 0 when not assigned.
            /// </summary>
            public Int32 type;		//!< 種別
            public Int32 season;	//!< シーズン
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;								//!< ステータス
            public List<Param.UserInfo> teamLists;	//!< チーム情報リスト
		}
	}
}
