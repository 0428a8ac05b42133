/*
 * Gets the special-effect player detail for one team and one status type from
 * api/GetDreamScoutSpecialEffectPlayerDetailTeam/ and returns a single PlayerInfo.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutSpecialEffectPlayerDetailTeam : ProtocolServiceBase
	{
        public GetDreamScoutSpecialEffectPlayerDetailTeam.Request request = new GetDreamScoutSpecialEffectPlayerDetailTeam.Request();
        public GetDreamScoutSpecialEffectPlayerDetailTeam.Response response = new GetDreamScoutSpecialEffectPlayerDetailTeam.Response();

        public override string url { get { return "api/GetDreamScoutSpecialEffectPlayerDetailTeam/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast yields null for any mismatched response type.
                response = (value as GetDreamScoutSpecialEffectPlayerDetailTeam.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Takes one team ID, whereas the special-effect players call takes a list of IDs.
            /// </summary>
            public Int32 npbTeamId;   //!< NPBチームID
            /// <summary>
            /// Also present in the players list request, where it pairs with the team IDs in the
            /// same way.
            /// </summary>
            public Int32 paramType;   //!< 表示ステータス選手種別
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象
            public Int32 status;                       //!< ステータス
            public Param.PlayerInfo player;  //!< 選手情報
        }
	}
}
