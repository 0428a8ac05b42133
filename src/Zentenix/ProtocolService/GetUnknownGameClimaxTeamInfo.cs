/*
 * Wraps the parameterless api/GetUnknownGameClimaxTeamInfo/ call. The Response carries a status, a
 * list of Param.UserInfo teams and a list of Param.TournamentResult results, written with full
 * namespace names instead of an alias.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class GetUnknownGameClimaxTeamInfo : ProtocolServiceBase
    {
        public GetUnknownGameClimaxTeamInfo.Request request = new GetUnknownGameClimaxTeamInfo.Request();
        public GetUnknownGameClimaxTeamInfo.Response response = new GetUnknownGameClimaxTeamInfo.Response();

        public override string url { get { return "api/GetUnknownGameClimaxTeamInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetUnknownGameClimaxTeamInfo.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            /// <summary>
            /// Both lists are null on the initial Response until a reply fills or replaces it, so
            /// readers should handle null as well as empty.
            /// </summary>
            public List<Zentenix.ProtocolService.Param.UserInfo> teamList;
            public List<Zentenix.ProtocolService.Param.TournamentResult> resultList;
        }
    }
}
