/*
 * Declares the codes for excite match order conditions: which players a condition covers, which
 * teams it covers, and which count or cost it checks. Each enum lists its distinct values first
 * and then aliases that reuse them.
 */
namespace Zentenix.Define
{
    public class ExciteMatchCondition
    {
        public ExciteMatchCondition()
        {
        }

        public enum Playerscope {
            /** 全員 */
            All = 0,
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2,
            /** 内野手 */
            Infielder = 3,
            /** 外野手 */
            Outfielder = 4,
            /** 控え選手 */
            Benchplayer = 5,
            /** 先発投手 */
            Forerunner = 6,
            /** 中継ぎ投手 */
            Relief = 7,
            ALL = All,
            INFIELDER = Infielder,
            /// <summary>
            /// Alias of Outfielder, 4.
            /// </summary>
            OUTFIELLDER = Outfielder,
            BENCH = Benchplayer,
            STARTING = Forerunner,
            RELIEF = Relief,
            FIELDER = Fielder,
            PITCHER = Pitcher
        }

        public enum Teamscope {
            /** 全 */
            All = 0,
            /** セ */
            Centralleague = 1,
            /** パ */
            Pasificleague = 2,
            /** 西地区 */
            Westernleague = 3,
            /** 東地区 */
            Easternleague = 4,
            /// <summary>
            /// SamuraiLeague and NinjaLeague equal Centralleague, 1, and Pasificleague, 2; 5 and 6
            /// have no member, and the values resume at 7.
            /// </summary>
            SamuraiLeague = Centralleague,
            NinjaLeague = Pasificleague,
            Undefined = 7,
            FeatureTeam1 = 8,
            FeatureTeam2 = 9
        }

        public enum Type {
            /** チーム数 */
            Teamnum = 0,
            /** 1チーム～？人（相手チームごとに何人選手を選んだか） */
            Teamplayernum = 1,
            /** コスト合計値で計算したランク */
            Playercost = 2,
            /** 合計コスト */
            Totalcost = 3,
            /** 合計選手数 */
            Totalplayernum = 4,
            /// <summary>
            /// The aliases are not in value order: BELONG_TEAM is 0 and EACH_TEAM_NUM is 1.
            /// </summary>
            BELONG_TEAM = Teamnum,
            COST = Playercost,
            COST_TOTAL = Totalcost,
            EACH_TEAM_NUM = Teamplayernum,
            TOTAL_NUM = Totalplayernum
        }
    }
}
