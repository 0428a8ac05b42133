/*
 * Models the api/UpdateMySetOrder/ call. It sends a game type and a set number with field player
 * orders, bench player ids, pitcher orders, middle reliever ids and two single player ids, and
 * reads back a status.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateMySetOrder : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int gameType;
                public int setNo;
                /// <summary>
                /// fieldPlayers and pitchers hold structured order entries, while benchPlayers and
                /// middleRelievers hold bare long ids. All four lists start null.
                /// </summary>
                public List<FieldOrder> fieldPlayers;
                public List<long> benchPlayers;
                public List<PitcherOrder> pitchers;
                public List<long> middleRelievers;
                /// <summary>
                /// setupper and prevention are single long ids and default to 0 when unset.
                /// </summary>
                public long setupper;
                public long prevention;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateMySetOrder/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter's as cast makes an object of another type become a null response.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
