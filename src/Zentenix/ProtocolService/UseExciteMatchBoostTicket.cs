/*
 * Spends an excite-match boost ticket through api/UseExciteMatchBoostTicket/, choosing the event
 * slot and how it is paid for. The reply returns a status, point info, a count of returned tickets
 * and the boost time left in seconds.
 */
namespace Zentenix.ProtocolService
{
    public class UseExciteMatchBoostTicket : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int ticketType;  // 1 : イベント1 / 2 : イベント2
            public int payType; // 0 : アイテム / 1 : 胡椒 / 2 : トマト
        }
    
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public Param.PointInfo pointInfo;   // ポイント情報（報酬イベントが無い場合は送信しない）
            public int itemNum; // 返還するチケットの数（報酬イベントが無い場合は送信しない）
            public int remaingBoostSec; // 残りチケット使用有効時間          
        }
    
        public Request request = new Request();
        public Response response = new Response();
    
        public override string url { get { return "api/UseExciteMatchBoostTicket/"; } }
    
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The as cast stores any response of another type as null rather than throwing.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
