/*
 * Stores one player's counting stats in a fixed int array indexed by StatsId and sized by the
 * STATS_ID_NUM sentinel. getStats and setStats bounds-check the id: getStats returns -1 and
 * setStats does nothing when it is out of range. The copy, increment and streak helpers all go
 * through these two accessors.
 */
namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneStatsData
    {
        /// <summary>
        /// Member order fixes each stat's array slot; STATS_ID_NUM must stay last because it sizes
        /// the array and bounds both checks.
        /// </summary>
        public enum StatsId
        {
            //投手
            STATS_ID_PITCHING_GAME,		    //登板
            STATS_ID_PITCHING_WIN,			//勝利
            STATS_ID_PITCHING_LOSE,			//敗北
            STATS_ID_PITCHING_SAVE,			//セーブ
            STATS_ID_PITCHING_OUT,			//アウト
            STATS_ID_PITCHING_ER,			//失点
            STATS_ID_PITCHING_SO,			//奪三振
            STATS_ID_PITCHING_HIT,			//被安打数
            STATS_ID_PITCHING_WALK,			//与四死球数
            STATS_ID_PITCHING_RUN,			//自失点
            STATS_ID_PITCHING_NP,			//投球数
            STATS_ID_PITCHING_BF,			//対戦打者数
            //打者
            STATS_ID_BATTING_PA,			//打席
            STATS_ID_BATTING_AB,			//打数
            STATS_ID_BATTING_HIT,			//安打
            STATS_ID_BATTING_HR,			//本塁打
            STATS_ID_BATTING_RBI,			//打点
            STATS_ID_BATTING_SO,			//三振
            STATS_ID_BATTING_WALK,			//四球
            STATS_ID_BATTING_OBPD,			//出塁
            STATS_ID_BATTING_TB,			//塁打
            STATS_ID_BATTING_SB,			//盗塁
            STATS_ID_BATTING_HIT_SINGLE,	//単打
            STATS_ID_BATTING_HIT_DOUBLE,	//二塁打
            STATS_ID_BATTING_HIT_TRIPLE,	//三塁打
            STATS_ID_BATTING_CYCLE_HIT,		//サイクルヒット
            STATS_ID_NUM
        }

        /// <summary>
        /// Private but marked SerializeField so Unity serializes it; every entry starts at 0.
        /// </summary>
        [UnityEngine.SerializeField] private int[] m_statsList = new int[(int)StatsId.STATS_ID_NUM];

        public BaseballSceneStatsData()
        {
        }

        public int getStats(StatsId statsId)
        {
            int retval = -1;
            if ((int)statsId >= 0 && (int)statsId < (int)StatsId.STATS_ID_NUM )
            {
                retval = m_statsList[(int)statsId];
            }
            return retval;
        }

        public void setStats(StatsId statsId, int stats)
        {
            if ((int)statsId >= 0 && (int)statsId < (int)StatsId.STATS_ID_NUM )
            {
                m_statsList[(int)statsId] = stats;
            }
        }

        /// <summary>
        /// Copies values slot by slot through the checked accessors, so dst keeps its own array and
        /// only the ints are shared.
        /// </summary>
        public static void copy(BaseballSceneStatsData dst, BaseballSceneStatsData src )
        {
            for( int i=0; i<(int)StatsId.STATS_ID_NUM; i++ )
            {
			    dst.setStats((StatsId)i,src.getStats((StatsId)i));
            }
	    }

        //!< 算術インクリメント. とくに制限無し、常に行える、
        public int incrementStats(StatsId statsId, int delta = 1)
        {
            var value = getStats(statsId);
            value += delta;
            setStats(statsId, value);
            return value;
        }

        //!< 連チャン系の加算: 条件成立なら加算、
        //条件不成立ならゼロクリア
        public int updateStreakStats(StatsId statsId, bool flag)
        {
            var value = getStats(statsId);
            if (flag)
            {
                value++;
            }
            else
            {
                value = 0;
            }
            setStats(statsId, value);
            return value;
        }
    }
}
