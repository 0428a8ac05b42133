/*
 * Shapes the ChangeSkill call: the Request gives a board id, an x and y position and two skill
 * type ints, the Response an int status, and url returns api/ChangeSkill/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ChangeSkill : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int boardId;
            public int x;
            public int y;
            public int mainSkillType;
            public int subSkillType;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ChangeSkill/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The as cast turns a value of any other type assigned here into null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
