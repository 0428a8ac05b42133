/*
 * Loads the top-level scout screen state from api/GetTopGachaInfo/ with an empty request. The
 * reply returns a status, the platinum type and remaining days, New flags for the scout and shop
 * screens, the special scout's gacha id, and a ScoutBonusInfo object.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTopGachaInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTopGachaInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Anything that is not this Response is stored as null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            //なし
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status; //処理結果・ステータス
            public int platinumType;
            public int platinumRemainDays;
            public int gachaNewFlag; //スカウト画面New表示フラグ
            public int shopNewFlag;    //ショップ画面New表示フラグ
            public int specialScoutId; //スペシャルスカウトのゲームスカウトガチャID
            /// <summary>
            /// An object reference, null in the default response until a reply is assigned.
            /// </summary>
            public ScoutBonusInfo scoutBonusInfo; //スカウトボーナス情報
        }
    }
}
