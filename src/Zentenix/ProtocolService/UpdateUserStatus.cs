/*
 * Polls api/UpdateUserStatus/ for the player's overall state. The request reports two client-side
 * states: the fortune-lottery step and whether the secretary intro was skipped. The response
 * returns a broad snapshot: user, team and point info, map, road, facility, task, effect and event
 * lists, shop, banner and icon data, event statuses and the latest asset version. The two
 * constants in the response name the values for scheduleUpdating.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class UpdateUserStatus : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int lotteryState; // おみくじのステータス 0:初期化 1:ノーマル枠選択 2:マスコット枠選択 3:ノーマル枠結果 4:マスコット枠結果 5:ハイパー枠結果
            public int isNotGetFlexibleSecretary; // 導入スキップしたか 0:スキップしていない 1:スキップした
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            /// <summary>
            /// Compare scheduleUpdating against these two names rather than against raw 0 and 1.
            /// </summary>
            public const int SCHEDULEUPDATING_OFF = 0;
            public const int SCHEDULEUPDATING_ON = 1;

            public int status;
            public Param.UserInfo userInfo;
            public Param.TeamInfo teamInfo;
            public Param.PointInfo pointInfo;
            public List<Param.MapInfo> mapInfo;
            public List<Param.RoadInfo> roadInfo;
            public List<Param.FacilityInfo> facilityInfo;
            public List<Param.TaskInfo> taskInfo;
            public List<Param.EffectInfo> effectInfo;
            public List<Param.EventGroup> eventGroupInfo;
            public Param.ScoutBonusInfo scoutBonusInfo;
            public Param.NextGameInfo nextGameInfo;
            /// <summary>
            /// Kept as the raw server string; the shown code does not parse it.
            /// </summary>
            public string updateBannerTime;
            public Param.MainIconInfo mainIconInfo;
            public Param.ShopInfo shopInfo;
            public int monument; // [0:記念館を建造していない 1:記念館を建造済み]
            public int hideSecretary; // [0:秘書を表示する 1:秘書を非表示にする]
            public long assetVer; // 最新AssetVerを返却する。
            public int updateInterval; // ステータス確認時間間隔
            /// <summary>
            /// The status is read by range. For example, 0 means not held, 42 falls in 1 to 99 and
            /// means running, and 150 is 100 or more and means scheduled.
            /// </summary>
            public int exciteMatchEventStatus; // エキサイトマッチ開催ステータス 0: 未開催 1~99: 開催中 100~: 開催予定
            public int exciteMatchEventRemaingSec; // エキサイトマッチ開催残り時間 秒
            public int exciteMatchEventOverSoon; // エキサイトマッチ開催強制終了フラグ 0:未登録 1:登録済み
            public Param.DreamScoutSummary dreamScoutSummary;
            public Param.PennantMedalInfo pennantMedalInfo; // ペナントメダル情報
            public int beginnersLeagueState; // 初心者専用リーグ開催状態 0:まだ開催してない 1:開催中 2:終了
            public List<Param.FunctionControlInfo> functionControlInfoList;
            public int isYCSale; // YCキャンペーンが期間内の時１
            public int scheduleUpdating;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UpdateUserStatus/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
