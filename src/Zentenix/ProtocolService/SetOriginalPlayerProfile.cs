/*
 * Models the api/SetOriginalPlayerProfile/ call as two serializable message objects, a Request and
 * a Response, each created once per wrapper instance. The overrides of url, requestObject and
 * responseObject hand the path and those two instances to the ProtocolServiceBase contract.
 * Callers fill the request fields and read the status back from the response.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class SetOriginalPlayerProfile : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// None of these fields has an initializer. Each numeric field starts at 0 and each
                /// string at null until a caller assigns it.
                /// </summary>
                public long originalPlayerId;
                public string familyName;
                public string firstName;
                public string familyNameKana;
                public string firstNameKana;
                public string uniformName;
                public int uniformNo;
                public int thowingType;
                public int battingType;
                public int hometown;
                public int birthMonth;
                public int birthDay;
                public int pitchingForm;
                public int battingForm;
                public int height;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/SetOriginalPlayerProfile/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter casts with as. Assigning an object that is not
            /// SetOriginalPlayerProfile.Response does not throw; it leaves response null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
