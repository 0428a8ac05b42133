/*
 * Declares Skillsystem, the skill groups, numbered by hundreds per the member comments: 1 and 2
 * for the mental and popularity groups, 100 to 113 for fielder skills and 200 to 208 for pitcher
 * skills. None is 0 and is the default.
 */
namespace Zentenix.Define
{
    public class Skill_info
    {
        public Skill_info()
        {
        }

        public enum Skillsystem {
            None = 0,
            /** 野手。メンタル素質グループ */
            Emotionalstrength = 1,
            /** 人気度素質グループ */
            Popularity = 2,
            /** 野手。バッティングコントロール */
            Battingcontrol = 100,
            /** 野手。バッティングパワー */
            Battingpower = 101,
            /// <summary>
            /// 102, undescribed, between the batting power and running codes.
            /// </summary>
            Bunt = 102,
            /** 野手。走力 */
            Runningability = 103,
            /** 野手。守備力 */
            Defense = 104,
            /// <summary>
            /// 105 to 113 have no descriptions and run without gaps, ending at Outfielderaptitude.
            /// </summary>
            Upperaptitude = 105,
            Cleanupaptitude = 106,
            Bottomaptitude = 107,
            Catcheraptitude = 108,
            Firstaptitude = 109,
            Secondaptitude = 110,
            Thirdaptitude = 111,
            Shortstopaptitude = 112,
            Outfielderaptitude = 113,
            /** 投手。フィジカル素質グループ */
            Physicalstrength = 200,
            /** 投手。球速素質 */
            Ballspeed = 201,
            /** 投手。変化球素質 */
            Ballpower = 202,
            /** 投手。決め球素質 */
            Breakingball = 203,
            /** 投手。ボールコントロール素質 */
            Ballcontrol = 204,
            /** 投手。先発適正素質 */
            Forerunneraptitude = 205,
            /** 投手。中継ぎ適正素質 */
            Relayaptitude = 206,
            /** 投手。セットアッパー適正素質 */
            Setupperaptitude = 207,
            /** 投手。重要な場面での適正素質 */
            Preventionaptitude = 208
        }
    }
}
