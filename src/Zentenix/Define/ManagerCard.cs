/*
 * Declares the appearance and profile codes of a manager card: blood type, face, glasses, hair
 * colour, hair style, hand skin colour, target team and version. Every enum here starts at 0, so
 * an unset field takes its first member, for example Bloodtype.A rather than Unknown at 4.
 */
namespace Zentenix.Define
{
    public class ManagerCard
    {
        public ManagerCard()
        {
        }

        public enum Bloodtype {
            /** A */
            A = 0,
            /** B */
            B = 1,
            /** O */
            O = 2,
            /** AB */
            Ab = 3,
            /** 不明 */
            Unknown = 4
        }

        /// <summary>
        /// Eight values, 0 to 7, with no gaps and no descriptions.
        /// </summary>
        public enum Facetype {
            Yellow10 = 0,
            Yellow11 = 1,
            Yellow30 = 2,
            Yellow31 = 3,
            White0 = 4,
            Black10 = 5,
            Black11 = 6,
            Brown10 = 7
        }

        public enum Glasstype {
            /** なし */
            None = 0,
            /** ゴーグル */
            Goggle = 1
        }

        public enum Haircolortype {
            /** オールバックカール　ゴールド */
            Goldcurly = 0,
            Brownpunch = 1,
            /** オールバックカール　黒 */
            Blackcurly = 2,
            Blackpunch = 3,
            /** クロップトップ　茶 */
            Browncroppe = 4,
            /** ストレート分け目なし　茶 */
            Brown = 5
        }

        /// <summary>
        /// Short, Short2 and Short3 are separate values 0, 2 and 4, not aliases.
        /// </summary>
        public enum Hairtype {
            Short = 0,
            Medium = 1,
            Short2 = 2,
            Long = 3,
            Short3 = 4
        }

        public enum Handskincolortype {
            /** 通常　黄色 */
            Yellow1 = 0
        }

        public enum Targetteam {
            /** 全チーム */
            All = 0,
            /** 所属チーム限定 */
            Affiliation = 1
        }

        public enum Versioninfo {
            /** なし */
            None = 0,
            /** 開幕 */
            Opening = 1,
            /** シーズン */
            Season = 2,
            /** 最終日 */
            Final = 3
        }
    }
}
