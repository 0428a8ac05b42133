/*
 * Loads the training camp event screen from api/GetTrainingCampInfo/ with an empty request. The
 * reply covers event data (id, name, start, end and grace-period end as strings, status, banner
 * and detail URLs) and experience state (total and next exp, per-menu exp lists, and whether each
 * side is at its cap). It also gives the bonus time rate, invitation ticket count and costs,
 * trainer status, stamps, and the texts for the detail and caution displays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTrainingCampInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTrainingCampInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Anything other than this Response becomes null.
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
            public int eventId;//イベントID
            public string eventName;//イベント名称
            /// <summary>
            /// Times arrive as strings, so comparing or showing them needs parsing by the caller;
            /// the format is not fixed by this class.
            /// </summary>
            public string startAt;//イベント開始日時
            public string endAt;//イベント終了日時
            public string defermentAt;//猶予期間の終了日時
            public int eventStatus;//イベントのステータス
            public string rewardBannerImageURL;//報酬の告知バナーのURL
            public string questBannerImageURL;//攻略法の告知バナーのURL
            public string shopBannerImageURL;//合宿食堂の告知バナーのURL
            public int totalExp;
            public int nextExp;
            /// <summary>
            /// Held apart from pitcherExpList; both are null until a reply is assigned.
            /// </summary>
            public List<int> fielderExpList;//野手練習メニューの経験値一覧
            public List<int> pitcherExpList;//投手練習メニューの経験値一覧
            public int fielderExpReachMax;//野手経験値が上限に達しているかどうか
            public int pitcherExpReachMax;//投手経験値が上限に達しているかどうか
            public CampEventInfo campEventInfo;//合宿イベント情報
            /// <summary>
            /// A double, the only non-integer number in this reply; GetTrainingCampResult returns
            /// its rate with the same type.
            /// </summary>
            public double bonusTimeRate;//ボーナスタイム倍率
            public int invitationTicketNum;//合宿招待券の所持枚数
            public int needInvitationTicketNum;//合宿のご招待に必要な合宿招待券の枚数(元値)
            public int needInvitationTsukutama;//合宿のご招待に必要なつくたまの額(元値)
            public int trainerStatus;//トレーナーの状態
            public int stamupNum;//スタンプの数
            public int unconfirmedResult;//確認が必要な結果があるかどうか
            /// <summary>
            /// The sense is inverted: 0 means the detail must be shown, so reading it as a boolean
            /// "show" flag would flip the behaviour.
            /// </summary>
            public int detailOpenStatus;//詳細の表示状態(0:表示要 1:表示不要)
            public string detailURL;//詳細押下時の飛び先URL
            public string eventDetail;//合宿イベントの概要テキスト
            public int initTicketNum;//付与初期数
            public string detailCaution;//詳細確認モーダルの注意テキスト
            public string totalWinCaution;//総勝利数の注意テキスト
        }
    }
}
