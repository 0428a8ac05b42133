/*
 * Reads the outcome of a training camp from api/GetTrainingCampResult/ with an empty request. The
 * reply holds the trainer type and count, the stamp total and overflow, and the treasure box
 * gauge. It also holds per-player exp before and after, the bonus flags with bonus time length and
 * rate, the achievement entries, and whether fielder and pitcher exp reached their caps.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTrainingCampResult : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTrainingCampResult/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Any non-Response value, or null, leaves response null.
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
            public int trainerType;//トレーナーの種類
            public int useTrainerNum;//合宿結果が確認されたトレーナーの人数
            public int stampNum;//合宿結果確認後の保有するスタンプの数
            public int stampOver;//付与分スタンプのあふれ分の数
            public int treasureBoxGauge;//宝箱ゲージのカウント
            /// <summary>
            /// Read with afterExp at the same index for each player; for example, 100 before and
            /// 120 after is a gain of 20.
            /// </summary>
            public List<int> prevExp;//選手ごとの合宿前経験値
            public List<int> afterExp;//選手ごとの合宿後経験値
            /// <summary>
            /// An int flag rather than a bool; isBonusTime follows the same style.
            /// </summary>
            public int isRareBonus;//稀に発生するボーナスが発生したかどうかのフラグ
            public int isBonusTime;//ボーナスタイムが発生したかどうかのフラグ
            public int bonusTimeSec;//ボーナスタイムの秒数(ボーナスタイム合計時間)
            public double bonusTimeRate;//ボーナスタイムの倍率
            public List<TrainingCampAchieveInfo> achieveInfoList;//合宿達成情報
            public int fielderExpReachMax;//野手経験値が上限に達したかどうか
            public int pitcherExpReachMax;//投手経験値が上限に達したかどうか

        }
    }
}
