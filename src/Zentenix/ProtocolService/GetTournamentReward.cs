/*
 * Lists the reward tiers of one tournament from api/GetTournamentReward/. The request sets
 * tournamentId. The reply carries separate RewardInfo lists for victory, participation, best 1
 * through best 16 and representatives, plus the points earned for winning and RankingRewardInfo
 * entries for the ranking games.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentReward : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentReward/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A reply of another type, or null, leaves response null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int tournamentId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public List<RewardInfo> victoryRewardList;           //優勝報酬リスト
            public List<RewardInfo> participationRewardList;     //参加報酬リスト
            /// <summary>
            /// The best-N lists follow bracket sizes 1, 2, 4, 8 and 16 with one field each, so any
            /// further tier would need its own field.
            /// </summary>
            public List<RewardInfo> best1RewardList;             //ベスト１報酬リスト
            public List<RewardInfo> best2RewardList;             //ベスト２報酬リスト
            public List<RewardInfo> best4RewardList;             //ベスト４報酬リスト
            public List<RewardInfo> best8RewardList;             //ベスト８報酬リスト
            public List<RewardInfo> best16RewardList;            //ベスト１６報酬リスト
            public List<RewardInfo> representativeRewardList;    //代表報酬リスト
            public int winnerGamePoint;                          //優勝時獲得ポイント
            /// <summary>
            /// Null, like every list here, until a reply replaces the default response.
            /// </summary>
            public List<RankingRewardInfo> rankingRewardList;    //順位決定戦順位別報酬リスト
        }
    }
}
