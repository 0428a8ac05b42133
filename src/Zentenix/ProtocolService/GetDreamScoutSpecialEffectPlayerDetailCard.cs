/*
 * Looks up one player's special-effect detail for a given player card ID via
 * api/GetDreamScoutSpecialEffectPlayerDetailCard/ and returns a full PlayerInfo.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutSpecialEffectPlayerDetailCard : ProtocolServiceBase
	{
        public GetDreamScoutSpecialEffectPlayerDetailCard.Request request = new GetDreamScoutSpecialEffectPlayerDetailCard.Request();
        public GetDreamScoutSpecialEffectPlayerDetailCard.Response response = new GetDreamScoutSpecialEffectPlayerDetailCard.Response();

        public override string url { get { return "api/GetDreamScoutSpecialEffectPlayerDetailCard/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast stores null when the assigned response is not this type.
                response = (value as GetDreamScoutSpecialEffectPlayerDetailCard.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Sent as 0 if the caller does not set a card ID.
            /// </summary>
            public Int32 playerCardId;       //!< プレイヤカードID
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象
            public Int32 status;                          //!< ステータス
            /// <summary>
            /// A full PlayerInfo, where the list call for special-effect players returns lighter
            /// MiniPlayerInfo entries.
            /// </summary>
            public Param.PlayerInfo player;      //!< 選手情報
        }
	}
}
