/*
 * Plain container for one set of original-player data: players in training, candidates, active and
 * free records, home-town stats, ticket and timer counts, and three flags for which lists changed.
 * The constructor assigns nothing, so the lists and homeTownInfo stay null until set.
 */
using System.Collections.Generic;

using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Define.Original
{
    public class OriginalPlayerInfomation
    {
        // デフォルトコンストラクタ
        public OriginalPlayerInfomation()
        {
        }

		public List<OriginalPlayerDevelopmentInfo> trainingPlayers;	// 育成選手リスト
		public List<OriginalPlayerInfo> candidatePlayers;	// 監督候補リスト
		public List<DebutedOriginalPlayerInfo> activeRecorders;	// 選手記録リスト
		public List<DebutedOriginalPlayerInfo> freeRecorders;	// フリー選手記録リスト
		public OriginalHomeTownInfo homeTownInfo;	// 故郷アイコン情報

        public int recruitmentType;     // 監督採用スカウトタイプ
        public int staminaTicketNum;    // 監督スタミナチケット数     
		public int trainingTicketNum;    // 監督育成ポイントチケット数
		public int  restChanceTime;     // 監督候補休憩残り時間
		public int debutPlayerNum;		// レコーダー承諾者数

		public bool bTrainingUpdate;	// 育成選手更新フラグ
		public bool bCandidateUpdate;	// 候補選手更新フラグ
		public bool bRecoardUpdate;		// 記録選手更新フラグ
	}
}
