/*
 * Models the api/UpdateGvgOrder/ call. It sends an event id with a list of GvgOrderSetting entries
 * and receives a status and an isChangedColor integer.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateGvgOrder : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int eventId;
                /// <summary>
                /// The orders list is not created here, so it remains null until a caller sets it.
                /// </summary>
                public List<GvgOrderSetting> orders;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// isChangedColor is an int, not a bool, so any integer value can appear in it.
                /// </summary>
                public int isChangedColor;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateGvgOrder/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The as cast in the setter yields null for a mismatched type.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
