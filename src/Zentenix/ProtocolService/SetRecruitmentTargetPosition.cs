/*
 * Describes the api/SetRecruitmentTargetPosition/ call: one integer goes out in the request and
 * one integer status comes back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class SetRecruitmentTargetPosition : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// A plain int, so an unset request holds 0 here rather than no value.
                /// </summary>
                public int recruitmentTargetPosition;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/SetRecruitmentTargetPosition/"; } }

            /// <summary>
            /// The getter returns the same object held in request. Changes made to request after
            /// this property is read are still seen through it.
            /// </summary>
            public override ProtocolRequest requestObject { get { return request; } }
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
