/*
 * Shapes the FollowSearchHistoryList call: the Request carries nothing of its own, and the
 * Response returns an int status with a follow_list of FollowInfo entries; url returns
 * api/FollowSearchHistoryList/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class FollowSearchHistoryList : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// Null until assigned, so code reading it has to allow for a null list as well as an
            /// empty one.
            /// </summary>
            public List<FollowInfo> follow_list;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/FollowSearchHistoryList/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; }set { response = value as Response; } }
    }
}
