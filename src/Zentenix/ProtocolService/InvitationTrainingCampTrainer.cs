/*
 * Wraps the api/InvitationTrainingCampTrainer/ call. The Request sends a payType and an
 * inviteAllTrainer integer, and the Response returns a status, a Param.PointInfo and an invitation
 * ticket count.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class InvitationTrainingCampTrainer : ProtocolServiceBase
    {
        public InvitationTrainingCampTrainer.Request request = new InvitationTrainingCampTrainer.Request();
        public InvitationTrainingCampTrainer.Response response = new InvitationTrainingCampTrainer.Response();

        public override string url { get { return "api/InvitationTrainingCampTrainer/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as InvitationTrainingCampTrainer.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 payType;
            /// <summary>
            /// This is an Int32 rather than a bool, so it carries whatever integer the caller
            /// stores, defaulting to 0.
            /// </summary>
            public Int32 inviteAllTrainer;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.PointInfo pointInfo;
            public Int32 invitationTicketNum;
        }
    }
}
