/*
 * Requests a hidden player card from api/GetDreamScoutGameHiddenPlayerInfo/, with payType choosing
 * payment by item or by AP. It returns the card, the changed point totals and the item and SC
 * amounts.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutGameHiddenPlayerInfo : ProtocolServiceBase
	{
        public GetDreamScoutGameHiddenPlayerInfo.Request request = new GetDreamScoutGameHiddenPlayerInfo.Request();
        public GetDreamScoutGameHiddenPlayerInfo.Response response = new GetDreamScoutGameHiddenPlayerInfo.Response();

        public override string url { get { return "api/GetDreamScoutGameHiddenPlayerInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast turns a mismatched response into null.
                response = (value as GetDreamScoutGameHiddenPlayerInfo.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Left unassigned, it stays 0, which the existing note gives as item payment.
            /// </summary>
            public Int32 payType;           //!< 支払種別 0:アイテム 1:AP
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象

            public Int32 status;                  //!< ステータス
            public Param.MiniPlayerInfo playerCard;   //!< プレイヤカード情報
            /// <summary>
            /// The same PointInfo type appears in the game-info response, so both calls report
            /// changed points in one shape.
            /// </summary>
            public Param.PointInfo pointInfo;   //!< SCやAPなどの変動したポイント情報
            public Int32 itemNum;                 //!< ツモ抜き時に必要な所持数
            public Int32 requireSC;               //!< ツモ抜き時に必要な所持数
            public Int32 requireItemNum;          //!< ツモ抜き時に必要な所持数
        }
	}
}
