/*
 * Queries api/GetTournamentBrowseInfo/ about one tournament, named by request.tournamentId. It
 * reads back three ints: status, resultEvent and browseStatus.
 */
using UnityEngine;
using System;

namespace Zentenix.ProtocolService
{
    public class GetTournamentBrowseInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentBrowseInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A reply of another type, or null, leaves response null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Uses an int, while the game ids in the other tournament calls are long.
            /// </summary>
            public int tournamentId;
        }

        //レスポンス
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int resultEvent;
            public int browseStatus;
        }
    }
}
