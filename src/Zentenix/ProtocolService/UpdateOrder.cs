/*
 * Carries a lineup save to api/UpdateOrder/. The Request sends field players, the bench, pitchers,
 * middle relievers and two single relief slots. The Response returns a status plus flags for a
 * color change and for a mismatch. Callers fill the request field before the call and read
 * response after it.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class UpdateOrder : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public List<Param.FieldOrder> fieldPlayers;
            public List<long> benchPlayers;
            public List<Param.PitcherOrder> pitchers;
            public List<long> middleRelievers;
            public long setupper;
            public long prevention;
            public int gameType; // 0=通常 1=期待感Open用
            public int totalPower; // デッキを保存時に表示用 ソートにも使う
        }
    
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int isChangedColor; // 色の変更があったか 1=変更したモノがある
            public int unmatch; // 棋譜と一致しないか 1=一致しない
        }
        
        public Request request = new Request();
        public Response response = new Response();
    
        public override string url { get { return "api/UpdateOrder/"; } }
    
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// When given any other response type, the as cast leaves response null instead of
        /// throwing.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
