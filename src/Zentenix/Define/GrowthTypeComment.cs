/*
 * Declares growth types and player types for growth comments. Growthtype runs from 1 to 13 with no
 * gaps and no zero member. Playertype uses fielder 1 and pitcher 2, the same numbers as
 * OriginalPlayerImage.Playertype, though the two are separate types.
 */
namespace Zentenix.Define
{
    public class GrowthTypeComment
    {
        public GrowthTypeComment()
        {
        }

        public enum Growthtype {
            /** 頭脳 */
            Brain = 1,
            /** 広角打法 */
            Nicehit = 2,
            /** 長打力 */
            Longhit = 3,
            /** 走力 */
            Running = 4,
            /** 器用さ */
            Technic = 5,
            /** 守備力 */
            Defense = 6,
            /** 精神力 */
            Spirit = 7,
            /** 球速 */
            Ballspeed = 8,
            /** 変化球力 */
            Ballpower = 9,
            /** ボールコントロール */
            Ballcontrol = 10,
            /** 決め球 */
            Brakingball = 11,
            /** 先発適性 */
            Forerunner = 12,
            /** 中継ぎ適性 */
            Relief = 13
        }

        public enum Playertype {
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2
        }
    }
}
