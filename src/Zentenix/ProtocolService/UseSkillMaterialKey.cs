/*
 * Uses a skill material key for one material type group through api/UseSkillMaterialKey/. It can
 * be paid for with an item or one of two currencies, and it receives only a status.
 */
namespace Zentenix.ProtocolService
{
    public class UseSkillMaterialKey : ProtocolServiceBase
    {
        //通信リクエストパラメータクラス
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int skillMaterialTypeGroupId;
            /// <summary>
            /// This field is spelled pay_type, unlike payType in the other requests here, so keep
            /// the spelling when copying code between them.
            /// </summary>
            public int pay_type; // 0 : アイテム / 1 : 胡椒 / 2 : トマト
        }

        //通信レスポンスパラメータクラス
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UseSkillMaterialKey/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
