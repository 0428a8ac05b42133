/*
 * Buys a training-camp experience boost through api/UseTrainingCampExpUp/, paid for in points or
 * one of two currencies. It returns the trainer type, a list of training results, updated point
 * info and the protein item count.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class UseTrainingCampExpUp : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// The pay codes match those of the other calls, except that 0 means points rather than
            /// an item or ticket.
            /// </summary>
            public int payType; // 0=ポイント, 1=胡椒, 2=トマト
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int trainerType;
            public List<Param.TrainingCampTrainingResult> trainingResultList;
            public Param.PointInfo pointInfo; // ポイント消費分の処理
            public int protainNum; // プロテインアイテム数
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UseTrainingCampExpUp/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
