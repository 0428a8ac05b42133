namespace Zentenix
{
	/// <summary>
	/// Animation clip names looked up by string; each value must match a clip name exactly, so
	/// renaming a field is harmless but changing a value breaks the lookup.
	/// </summary>
	public class ConstAnimationClipName
	{
		// 共通
		public static readonly string P_TRW_WU = "P_TRW_WU_OV";
		/// <summary>
		/// Values differ from field names here (suffix _OV), so search by value, not by field name,
		/// when tracing a clip.
		/// </summary>
		public static readonly string P_TRW_SP = "P_TRW_SP_OV";
		/// <summary>
		/// Field prefix P but value is a shared clip, so other code may reuse it across roles.
		/// </summary>
		public static readonly string P_AF_ACT = "P_SHARED_AF";
		
		/// <summary>
		/// セットポジション　構え
		/// </summary>
		public static readonly string P_STD_SET_WU = "P_STD_SET_WU";
		/// <summary>
		/// セットポジション　ランナーLO 構え
		/// </summary>
		public static readonly string P_STD_SET_LP_WU = "P_STD_SET_LP_WU";
		/// <summary>
		/// セットポジション　セット開始
		/// </summary>
		public static readonly string P_STD_SET_SP = "P_STD_SET_SP";
		/// <summary>
		/// セットポジション　ランナーLO セット開始
		/// </summary>
		public static readonly string P_STD_SET_LP_SP = "P_STD_SET_LP_SP";
		
		/// <summary>
		/// バッターアクション　構え
		/// </summary>
		public static readonly string B_STD_ACT = "B_STD_ACT_1";
		/// <summary>
		/// バッターアクション　ボール見送り
		/// </summary>
		public static readonly string B_KL_F = "B_KL_F_1";
		/// <summary>
		/// バッターアクション　セット
		/// </summary>
		public static readonly string B_SET = "B_SET_SQ_1";
		/// <summary>
		/// バッターアクション　ランナーLO　セット
		/// </summary>
		public static readonly string B_TB = "B_TB_SQ_1";
		/// <summary>
		/// バッターアクション　バンド
		/// </summary>
		public static readonly string B_BB = "B_BB_0";
		
		/// <summary>
		/// ランナーアクション　バンド決定（バンド失敗）
		/// </summary>
		public static readonly string B_BT_FT_BUNT = "B_BT_FT_BUNT";
		/// <summary>
		/// ランナーアクション　バンド決定（バンド成功）
		/// </summary>
		public static readonly string B_BT_TB_BUNT = "B_BT_TB_BUNT";
		/// <summary>
		/// ランナーアクション　盗塁
		/// </summary>
		public static readonly string B_KS = "B_KS_F_IH";
		
		/// <summary>
		/// ランナーアクション　ヨミ逆モーション
		/// </summary>
		public static readonly string B_BT_SW = "B_BT_SW_MM";
		/// <summary>
		/// ランナーアクション　ヨミ（バンド失敗）
		/// </summary>
		public static readonly string B_BT_FT = "B_BT_FT_MM";
		/// <summary>
		/// ランナーアクション　ヨミ（バンド失敗・上手）
		/// </summary>
		public static readonly string B_BT_FT_CLEVERLY = "B_BT_FT_CLEVERLY_MM";
		/// <summary>
		/// ランナーアクション　ヨミ（バンド成功）
		/// </summary>
		public static readonly string B_BT_HR = "B_BT_HR_IL";
		/// <summary>
		/// ランナーアクション　ヨミ逆　３塁バンド
		/// </summary>
		public static readonly string B_FAN_BUNT = "B_FAN_BUNT_HI";
		/// <summary>
		/// ランナーアクション　様子見
		/// </summary>
		public static readonly string B_IPB = "B_IPB_0";
		/// <summary>
		/// ランナーアクション　進塁（態度）
		/// </summary>
		public static readonly string B_SHARED_TOBUNT = "B_SHARED_TOBUNT";
		/// <summary>
		/// ランナーアクション　スクイズ（態度）
		/// </summary>
		public static readonly string B_SHARED_SQUEEZE = "B_SHARED_SQUEEZE";
		/// <summary>
		/// ランナーアクション　走塁準備（フェアなど）
		/// </summary>
		public static readonly string B_SHARED_ACT_PH = "B_ACT_PH_2";
		
		/// <summary>
		/// キャッチャーアクション　構え（セット）
		/// </summary>
		public static readonly string C_SIT_ACT = "C_SIT_ACT_1";
		/// <summary>
		/// キャッチャーアクション　初球
		/// </summary>
		public static readonly string C_CAT_ACT = "C_TRW_STD_1ST";
		/// <summary>
		/// キャッチャーアクション　当り
		/// </summary>
		public static readonly string C_HIT = "C_HIT_1";
		/// <summary>
		/// キャッチャーアクション  セット
		/// </summary>
		public static readonly string C_SET = "C_CAT_B_MM_2_2";
		/// <summary>
		/// キャッチャーアクション  セット　ランナーLO
		/// </summary>
		public static readonly string C_SET_LP = "C_SET_SIT_MM_2_LP";
		/// <summary>
		/// キャッチャーアクション　投球前構え
		/// </summary>
		public static readonly string C_CAT_PRE = "C_CAT_B_MM_2_1";
		/// <summary>
		/// キャッチャーアクション　投球後構え
		/// </summary>
		public static readonly string C_CAT = "C_CAT_B_MM_2_3";
		/// <summary>
		/// キャッチャーアクション　投球後
		/// </summary>
		public static readonly string C_POST = "C_BG_WP_H_1_3";
		/// <summary>
		/// キャッチャーアクション　触球
		/// </summary>
		public static readonly string C_TOUCH = "C_SHARED_TOUCH";
		/// <summary>
		/// キャッチャーアクション　結果タッチ
		/// </summary>
		public static readonly string C_TOUCH_RESULT = "C_TAG_SAFE_1";
		/// <summary>
		/// キャッチャーアクション　サイン
		/// </summary>
		public static readonly string C_SIGN = "C_SHARED_SIGN";

		/// <summary>
		/// ランナーアクション　スライディング
		/// </summary>
		public static readonly string R_SLIDING = "R_SHARED_SLIDING";
		/// <summary>
		/// ランナーアクション　スライディングアウト用
		/// </summary>
		public static readonly string R_SLIDING_OUT = "R_SLD_1_2";
		/// <summary>
		/// ランナーアクション　スライディング（素手タッチ）
		/// </summary>
		public static readonly string R_SLIDING_HANDTOUCH = "R_SLD_4";
		/// <summary>
		/// ランナーアクション　帰塁
		/// </summary>
		public static readonly string R_HOMEIN = "R_SHARED_HOMEIN";
		/// <summary>
		/// ランナーアクション　ベースストップ
		/// </summary>
		public static readonly string R_STOPBASE = "R_SHARED_STOPBASE";
		/// <summary>
		/// ランナーアクション　進塁によるセカンドベースストップ
		/// </summary>
		public static readonly string R_ROUND_STOP_1 = "R_STP_B_1";
		/// <summary>
		/// ランナーアクション　セカンドの進塁でセカンドベースストップ
		/// </summary>
		public static readonly string R_ROUND_STOP_2 = "R_STP_B_2";
		/// <summary>
		/// ランナーアクション　
		/// </summary>
		public static readonly string R_ROUND_STOP_3 = "R_STP_B3_1";
		
		/// <summary>
		/// アンパイアアクション　コール
		/// </summary>
		public static readonly string U_CL = "U_CL_SO_1";
		/// <summary>
		/// アンパイアアクション　コール（セーフ）
		/// </summary>
		public static readonly string U_CL_SAFE = "U_CL_SAFE_1";
		/// <summary>
		/// アンパイアアクション　コール（アウト）
		/// </summary>
		public static readonly string U_CL_OUT = "U_CL_OUT_1";
		/// <summary>
		/// アンパイアアクション　投げる
		/// </summary>
		public static readonly string U_ACT = "U_ACT_2";
		/// <summary>
		/// アンパイアアクション　フライ
		/// </summary>
		public static readonly string U_ACT_9 = "U_ACT_9_1";
		/// <summary>
		/// アンパイアアクション　盗塁
		/// </summary>
		public static readonly string U_ACT_RUN_1 = "U_ACT_RUN_1";
		/// <summary>
		/// アンパイアアクション　セット
		/// </summary>
		public static readonly string U_SET = "U_SET_BU_LP";

        /// <summary>
        /// ディフェンス　キャッチャーフライの捕球（第１野手を転送）
        /// </summary>
        public static readonly string F_DP_CAT = "F_SHARED_DPS";
        /// <summary>
        /// ディフェンス　３塁を送球（第１野手を転送）
        /// </summary>
        public static readonly string F_DP_TRW = "F_SHARED_DPR";

        // 捕球
        public static readonly string F_SHARED_CATCH = "F_SHARED_CATCH";
        /// <summary>
        /// Catch variants for fly balls and errors; the names are passed as they stand.
        /// </summary>
        public static readonly string F_SHARED_FLY_CATCH = "F_SHARED_FLY_CATCH";
        /// <summary>
        /// Error catch is kept separate from a normal catch so a fumble can play its own motion.
        /// </summary>
        public static readonly string F_SHARED_ERR_CATCH = "F_SHARED_ERR_CATCH";

        // 送球
        public static readonly string F_SHARED_ERR_TRW = "F_SHARED_ERR_TRW";
        /// <summary>
        /// The dash or dive clip and its set variant below are separate names; changing one does
        /// not affect the other.
        /// </summary>
        public static readonly string F_SHARED_DAS_DIV = "F_SHARED_DAS_DIV";
        /// <summary>
        /// One throw clip per target base; callers pick by destination, so a missing base means no
        /// clip for that throw.
        /// </summary>
        public static readonly string F_SHARED_THROW_FIRST = "F_SHARED_THROW_FIRST";
        public static readonly string F_SHARED_THROW_SECOND = "F_SHARED_THROW_SECOND";
        public static readonly string F_SHARED_THROW_THIRD = "F_SHARED_THROW_THIRD";
        /// <summary>
        /// Steal clips for the fielder taking the throw and for the one covering.
        /// </summary>
        public static readonly string F_SHARED_STEAL = "F_SHARED_STEAL";
        public static readonly string F_SHARED_STEAL_COVER = "F_SHARED_STEAL_COVER";
        /// <summary>
        /// The LP variant is the base touch with a runner leading off, matching the LP suffix on
        /// the set clips above.
        /// </summary>
        public static readonly string F_SHARED_BASETOUCH = "F_SHARED_BASETOUCH";
        public static readonly string F_SHARED_BASETOUCH_LP = "F_SHARED_BASETOUCH_LP";
        /// <summary>
        /// Same tag name style as C_TOUCH but with F prefix, so fielders and the catcher play
        /// different clips for a touch.
        /// </summary>
        public static readonly string F_SHARED_TOUCH = "F_SHARED_TOUCH";
        public static readonly string F_SHARED_DAS_DIV_SET = "F_SHARED_DAS_DIV_SET";
        /// <summary>
        /// Catch action kept apart from F_SHARED_CATCH; both exist and are not interchangeable.
        /// </summary>
        public static readonly string F_SHARED_CATCH_ACT = "F_SHARED_CATCH_ACT";
        // フライの中継
        public static readonly string F_SHARED_FLY_RELAY = "F_STD_TRW2_RE_F000";

        // 3塁送球はなし
        public static readonly string F_SHARED_CUT_NO_THROW = "F_CUT_NO_TRW";
    }
}
