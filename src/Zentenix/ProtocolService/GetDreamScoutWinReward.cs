/*
 * Reads the list of dream scout win rewards from api/GetDreamScoutWinReward/ with an empty
 * request.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutWinReward : ProtocolServiceBase
	{
        public GetDreamScoutWinReward.Request request = new GetDreamScoutWinReward.Request();
        public GetDreamScoutWinReward.Response response = new GetDreamScoutWinReward.Response();

        public override string url { get { return "api/GetDreamScoutWinReward/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast turns a response of another type into null.
                response = (value as GetDreamScoutWinReward.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象
            public Int32 status;               //!< ステータス
            /// <summary>
            /// The same DreamScoutWinReward type as currentWinReward in the game-info response.
            /// </summary>
            public List<Param.DreamScoutWinReward> rewards;   //!< ドリームスカウト勝利報酬一覧
        }
	}
}
