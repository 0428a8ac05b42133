/*
 * Declares which player types, positions and teams a manager parameter effect targets.
 * Targetposition is grouped by tens: 0 for all, 10 to 15 for fielders and batting order, and 20 to
 * 22 for pitchers, followed by camel-case aliases.
 */
namespace Zentenix.Define
{
    public class ManagerParameterEffect
    {
        public ManagerParameterEffect()
        {
        }

        public enum Targetplayertype {
            /** 両方 */
            Both = 0,
            /// <summary>
            /// 1, undescribed, between Both and Legend.
            /// </summary>
            Active = 1,
            /** レジェンド */
            Legend = 2
        }

        public enum Targetposition {
            /** 全選手 */
            All = 0,
            /** 野手 */
            Fielder = 10,
            /** 内野手 */
            Infielder = 11,
            /** 外野手 */
            Outfielder = 12,
            /** 上位打者 */
            Battingordertop = 13,
            /** 中軸打者 */
            Battingordercenter = 14,
            /** 下位打者 */
            Battingorderbottom = 15,
            /** 投手 */
            Pitcher = 20,
            /** 先発投手 */
            Starterpitcher = 21,
            /** 中継ぎ投手 */
            Reliefpitcher = 22,
            /// <summary>
            /// Alias of Starterpitcher, 21; the four names after it equal 13, 14, 15 and 22.
            /// </summary>
            StartingPitcher = Starterpitcher,
            TopOrder = Battingordertop,
            CleanUp = Battingordercenter,
            LowerOrder = Battingorderbottom,
            ReliefPitcher = Reliefpitcher
        }

        public enum Targetteam {
            /** 全 */
            All = 0,
            /** 所属限定 */
            Affiliation = 1
        }
    }
}
