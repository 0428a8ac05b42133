/*
 * Static extension helpers that turn defined values into ints. Summary types become an index,
 * condition types become a correction value read from a spec, and an int battle type is compared
 * with an enum.
 */
using Zentenix.Define.Player;
using UnityEngine;
using GameSummaryType = Zentenix.Define.CommonDefine.GameSummaryType;


namespace Zentenix {

    /// <summary>
    /// 汎用的変換処理を提供する静的クラスです。
    /// </summary>
    public static class CommonDefineExtension {

        /// <summary>
        /// GameSummaryType の各項目を int 型へ変換します。
        /// 
        /// Player : 0
        /// Friend : 1
        /// </summary>
        public static int ConvertToInt(this GameSummaryType gameSummaryType) {

            // The 1P and 1F cases all map to 0, BATTING2F maps to 1, PITCHING2P to 2 and BATTINGVS
            // to 3.
            switch (gameSummaryType) {
            case GameSummaryType.BATTING1P:
                return 0;
            case GameSummaryType.BATTING1F:
                return 0;
            case GameSummaryType.BATTING2F:
                return 1;
            case GameSummaryType.BATTINGVS:
                return 3;
            case GameSummaryType.PITCHING2P:
                return 2;
            case GameSummaryType.PITCHING1F:
                return 0;
            case GameSummaryType.PITCHING1P:
                // PITCHING1P maps to 0, the Player value.
                return 0;
            // -1 marks a summary type not handled above and is not a valid index.
            default:
                return -1;
            }
        }

        /// <summary>
        /// int 型を ConditionType の int 値を元に各項目として取得可能な値へ変換します。
        /// </summary>
        /// <param name="condition">矯正に使用する ConditionType の int 値</param>
        public static int ConvertTo(this ConditionCorrectionSpec spec, int condition) {

            // The int is cast without a range check, so a value outside the enum falls through to
            // the default case.
            ConditionType type = (ConditionType)condition;
            switch (type) {
            // The Best and Worst conditions read the spec's VeryGood and VeryBad fields.
            case ConditionType.Best:
                return spec.VeryGood;
            case ConditionType.Good:
                return spec.Good;
            case ConditionType.Normal:
                return spec.Normal;
            case ConditionType.Bad:
                return spec.Bad;
            case ConditionType.Worst:
                return spec.VeryBad;
            case ConditionType.Slump:
                return spec.Slump;
            default:
                // An unknown condition returns 100 without reading the spec.
                return 100;
            }
        }

        /// <summary>
        /// int で持つ試合種別 (TeamOrganizationInfo.CurrentTeam) が指定の GameBattleType かどうか。
        /// </summary>
        public static bool EqualsCheck(this int battleType, Zentenix.Define.CommonDefine.GameBattleType type) {
            // Compares the raw int with the enum member's underlying value.
            return battleType == (int)type;
        }
    }
}
