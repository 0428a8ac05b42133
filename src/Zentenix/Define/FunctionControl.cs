/*
 * Declares the control states and function kinds that can be controlled; both enums add upper-case
 * aliases to their own values.
 */
namespace Zentenix.Define
{
    public class FunctionControl
    {
        public FunctionControl()
        {
        }

        public enum Controlstate {
            /** 開く */
            Open = 0,
            /** クローズ */
            Close = 1,
            ON = Open,
            CONTROL = Close,
            /// <summary>
            /// ENABLED, ENABLE and DISABLE are the new values 4, 5 and 6, not aliases; 2 and 3 have
            /// no member.
            /// </summary>
            ENABLED = 4,
            ENABLE = 5,
            DISABLE = 6,
            Web = 7
        }

        public enum Functiontype {
            /** ギルド */
            Guild = 1,
            /** ギルド間交流戦 */
            Gvg = 2,
            CLUB_MEMBER_GUILD = Guild,
            CLUB_MEMBER_EVENT = Gvg,
            EVENT_GVG = Gvg
        }
    }
}
