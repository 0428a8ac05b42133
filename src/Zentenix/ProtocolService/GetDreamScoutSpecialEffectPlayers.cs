/*
 * Requests the special-effect players for a set of team IDs, a status type and a fetch type from
 * api/GetDreamScoutSpecialEffectPlayers/, and returns MiniPlayerInfo entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutSpecialEffectPlayers : ProtocolServiceBase
	{
        public GetDreamScoutSpecialEffectPlayers.Request request = new GetDreamScoutSpecialEffectPlayers.Request();
        public GetDreamScoutSpecialEffectPlayers.Response response = new GetDreamScoutSpecialEffectPlayers.Response();

        public override string url { get { return "api/GetDreamScoutSpecialEffectPlayers/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // If the value is not this Response type, the as cast sets null.
                response = (value as GetDreamScoutSpecialEffectPlayers.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// The class does not create this list, so it stays null until the caller assigns one.
            /// </summary>
            public List<Int32> npbTeamIds;   //!< NPBチームID
            public Int32 paramType;          //!< 表示ステータス選手種別
            /// <summary>
            /// Defaults to 0 like paramType when left unassigned.
            /// </summary>
            public Int32 getType;            //!< 取得処理種別
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象
            public Int32 status;                          //!< ステータス
            public List<Param.MiniPlayerInfo> players;  //!< 10選手選手情報
        }
	}
}
