/*
 * Declares Paramtype, the keys 1 to 34 for original player parameters, with no gaps. The member
 * comments give units where there are any, such as minutes for Staminarecoverytime. Several keys
 * come as a divisor and a cap for the same bonus, for example Townparamdivisor at 20 with
 * Maxfacilitybonus at 21.
 */
namespace Zentenix.Define
{
    public class OriginalPlayerMiscParameter
    {
        public OriginalPlayerMiscParameter()
        {
        }

        public enum Paramtype {
            /** トレーニングの残数最大値 */
            Maxtrainingnum = 1,
            /** 休養時に取り返せる数 */
            Recovertrainingnumgain = 2,
            /** 休養した残りが最大値超過時に残せる数 */
            Maxrecovertrainingnum = 3,
            /** スタミナ最大値 */
            Maxstamina = 4,
            /** スタミナ回復時間間隔（単位：分） */
            Staminarecoverytime = 5,
            /** スタミナ回復アイテム１個あたりの回復量 */
            Staminarecoveryitemgain = 6,
            /// <summary>
            /// Hardtraininginterval and Maxhardtrainingnum, 7 and 8, have no description or unit.
            /// </summary>
            Hardtraininginterval = 7,
            Maxhardtrainingnum = 8,
            /// <summary>
            /// 9 to 12 form two min and max pairs without descriptions; the next key,
            /// Chancetimeduration, is given in hours.
            /// </summary>
            Minchancetimeinterval = 9,
            Maxchancetimeinterval = 10,
            Minchancetimeintervalfirst = 11,
            Maxchancetimeintervalfirst = 12,
            /** 奇跡時間継続時間（単位：時間） */
            Chancetimeduration = 13,
            /// <summary>
            /// 14, undescribed.
            /// </summary>
            Opencardratio = 14,
            /** トレーニングのカードセットのシャッフル可能回数 */
            Maxtrainingcardsetshufflenum = 15,
            /** 透視の連続使用可能回数 */
            Maxusefluoroscopenum = 16,
            /** プロとしてデビューしているオリジナル選手数 */
            Maxprofessionaloriginalplayernum = 17,
            /** 適性値取得に必須な人気度 */
            Aptitudebonuscost = 18,
            /// <summary>
            /// 19, the only undescribed key from 15 to 34.
            /// </summary>
            Defencereactionlvgainthreshold = 19,
            /** 強化パラメーターによる施設ボーナス係数 */
            Townparamdivisor = 20,
            /** 施設ボーナスの上限値 */
            Maxfacilitybonus = 21,
            /** デビュー人数ボーナス係数 */
            Debutnumdivisor = 22,
            /** デビュー人数ボーナスの上限値 */
            Maxdebutbonus = 23,
            /** トレーニング時間の上限値 */
            Maxtraininghour = 24,
            /** トレーニング時間ボーナス係数 */
            Traininghourdivisor = 25,
            /** トレーニング時間ボーナスの上限値 */
            Maxtrainingperiodbonus = 26,
            /** トレーニング時間ボーナスの下限値 */
            Mintrainingperiodbonus = 27,
            /** 見習い入れ替わりタイミング（曜日） */
            Cadetrefreshdayofweek = 28,
            /** 見習い入れ替わりタイミング（時間） */
            Cadetrefreshhours = 29,
            /** 見習い入れ替わりタイミング（分） */
            Cadetrefreshminutes = 30,
            /** 野手のスカウト時、打球センスランク付与の上限値 */
            Battingsenserankvalue = 31,
            /** 投手のスカウト時、投手センスランク付与の上限値 */
            Pitchingsenserankvalue = 32,
            /** FA移籍オリジナル選手の、デフォルト契約日数 */
            Contractdays = 33,
            /** 入団人数 */
            Minrecruitementcadetnum = 34
        }
    }
}
