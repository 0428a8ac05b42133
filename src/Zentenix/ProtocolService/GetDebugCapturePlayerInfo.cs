/*
 * Debug call that asks api/GetDebugCapturePlayerInfo/ for a player info list, based on a card ID,
 * a team number, a type and a rarity flag.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDebugCapturePlayerInfo:ProtocolServiceBase
	{
		public GetDebugCapturePlayerInfo.Request request = new GetDebugCapturePlayerInfo.Request ();
		public GetDebugCapturePlayerInfo.Response response = new GetDebugCapturePlayerInfo.Response ();

		public override string url { get { return "api/GetDebugCapturePlayerInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast yields null for any other response type.
				response = (value as GetDebugCapturePlayerInfo.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
			/// <summary>
			/// Both are const and therefore static, so they are not per-request instance fields;
			/// they name the values used by isRarity.
			/// </summary>
			public const Int32 ENABLE	= 1; //!< 有効
            public const Int32 DISABLE = 0; //!< 無効

			public Int32 cardId;                       //!< カードID
            public Int32 teamNo;                       //!< チームNo
            public Int32 type;                         //!< 種別
            /// <summary>
            /// Takes ENABLE (1) or DISABLE (0); the unassigned default of 0 equals DISABLE.
            /// </summary>
            public Int32 isRarity;                     //!< レアリティカード 0:無効 1:有効
		}

        [Serializable]
        public class Response : ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;				  //!< ステータス
            public List<Param.PlayerInfo> playerInfos;//!< 選手情報リスト
        }
	}
}
