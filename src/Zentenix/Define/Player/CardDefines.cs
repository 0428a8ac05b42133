/*
 * Holds card thresholds and colors, plus static helpers that turn a parameter value into a rank,
 * sense or popularity ID through selectors from the ApplicationModel singleton. Each
 * selector-based helper first checks that ApplicationModel exists and otherwise returns a fixed
 * fallback, or in SetLabelValue returns without changes, so these helpers still return without the
 * model. The PlayerParam overloads sum the parameters with PlayerInfoExtends.PlayerParamSum and
 * rank the total. SetRemainingLabel colors a contract count against ThresholdContractLow, and
 * TryGetMainPosition folds fielder patterns into main positions.
 */
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Define.Player
{
    /// <summary>
    /// 選手カード用定義クラス.
    /// </summary>
    public class CardDefines : MonoBehaviourExtends
    {
        /// <summary> SPが赤くなる閾値 </summary>
        public const int ThresholdTired = 700;

        /// <summary> 守備センスがEランク判定になる敏捷値の閾値</summary>
        public const int ThresholdDefenseSense = 100;

        /// <summary> 守備センスがDランク判定になる敏捷値の閾値 ※特殊技なし時 </summary>
        public const int ThresholdAddSkillDefenseSense = 200;

        /// <summary> 守備力表示可能になる敏捷値の閾値</summary>
        public const int ThresholdInvisibleDefenseSence = 400;

        /// <summary> 延長契約の年数 </summary>
        public const int ExtendContractPeriod = 20;
        
        /// <summary> 契約が残り少ないとする閾値</summary>
        public const int ThresholdContractLow = 7;

        /// <summary> 契約残年数の文字色（通常時） </summary>
        public static Color ConstractNormalColor = new Color32( 255, 255, 255, 255 );

        /// <summary> 契約残年数の文字色（残年数が少ない時） </summary>
        public static Color ConstractLowColor = new Color32( 0, 255, 233, 255 );

        /// <summary>
        /// 基礎能力ランク取得用関数.
        /// </summary>
        /// <param name="num">
        /// 能力値
        /// </param>
        /// <returns>
        /// ランク
        /// </returns>
        public static int GetBasicParamerterRank(int num)
        {
            // Without the model, rank 3 is returned instead of a looked-up value.
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 3;
            }

            // The selector returns a spec for the value, and that spec's Rank field is the result.
            return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamBasicRankSpecSelector().Rank(num).Rank;
        }

        /// <summary>
        /// 投手能力値取得関数.
        /// </summary>
        /// <param name="num">
        /// 能力値
        /// </param>
        /// <returns>
        /// ランク
        /// </returns>
        public static int GetPitchingParameterId(int num)
        {
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 3;
            }

            // Uses the same basic-rank selector as GetBasicParamerterRank, so both give the same
            // rank for the same value.
            return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamBasicRankSpecSelector().Rank(num).Rank;
        }

        /// <summary>
        /// 打撃センス取得関数.
        /// </summary>
        /// <param name="num">能力値</param>
        /// <returns>打撃センスID</returns>
        public static int GetBattingSenseId(int num)
        {
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 5;
            }

            // The selector's rank is returned as an int; the fallback without the model is 5.
            return (int)MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamBattingAptitudeRankSelector().Rank(num);
        }

        /// <summary>
        /// 打撃センス取得関数.
        /// </summary>
        /// <param name="param">能力値</param>
        /// <returns>打撃センスID</returns>
        public static int GetBattingSenseId(PlayerParam param)
        {
            // Ranks the sum of all parameters, not any single one.
            return GetBattingSenseId(PlayerInfoExtends.PlayerParamSum(param));
        }

        /// <summary>
        /// 投手センス取得関数.
        /// </summary>
        /// <param name="num">能力値</param>
        /// <returns>投手センスID</returns>
        public static int GetPitchingSenseId(int num)
        {
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 5;
            }

            return (int)MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamPitchingAptitudeRankSelector().Rank(num);
        }

        /// <summary>
        /// 投手センス取得関数.
        /// </summary>
        /// <param name="param">能力値</param>
        /// <returns>投手センスID</returns>
        public static int GetPitchingSenseId(PlayerParam param)
        {
            // Same as the batting overload: the parameter sum is ranked by the pitching selector.
            return GetPitchingSenseId(PlayerInfoExtends.PlayerParamSum(param));
        }

        /// <summary>
        /// 守備センス取得関数.
        /// </summary>
        /// <param name="num">能力値</param>
        /// <returns>守備センスID</returns>
        public static int GetDefenceSenseId(int num)
        {
            // The fallback here is the integer 3, while GetDefenceSenseRank falls back to Rank.E.
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 3;
            }

            return (int)MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamFieldingAptitudeRankSelector().Rank(num);
        }

        /// <summary>
        /// 守備センス取得関数.
        /// </summary>
        /// <param name="num">能力値</param>
        /// <returns>守備センス</returns>
        public static Rank GetDefenceSenseRank(int num)
        {
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return Rank.E;
            }

            return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamFieldingAptitudeRankSelector().Rank(num);
        }

        /// <summary>
        /// 人気度取得関数.
        /// </summary>
        /// <param name="num">能力値</param>
        /// <returns>人気度ランク</returns>
        public static int GetPopularityId(int num)
        {
            // Popularity falls back to 0 without the model.
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return 0;
            }

            return (int)MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamPopularityRankSelector().Rank(num);
        }

        /// <summary>
        /// 能力値ラベル表示.
        /// </summary>
        /// <param name="label">
        /// 反映先ラベル
        /// </param>
        /// <param name="num">
        /// 値
        /// </param>
        public static void SetLabelValue(UILabel label, int num)
        {
            // Without the model the label is left untouched and keeps its old text and color.
            if (!MonoBehaviourSingleton<ApplicationModel>.IsExist)
            {
                return;
            }

            label.text = num.ToString();

            PlayerParamBasicRankSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamBasicRankSpecSelector().Rank(num);
            // The color comes from the spec for the value's rank and is always fully opaque.
            label.color = new Color32((byte)spec.ColorR, (byte)spec.ColorG, (byte)spec.ColorB, 255);
        }

        /// <summary>
        /// 契約期間を再設定する.
        /// </summary>
        /// <param name="label">出力先ラベル</param>
        /// <param name="num">値</param>
        public static void SetRemainingLabel(UILabel label, int num)
        {
            label.text = num.ToString();

            // A count at or below 7 uses the low color, so 7 counts as low and 8 as normal.
            if (num <= ThresholdContractLow)
            {
                label.color = ConstractLowColor;
            }
            else
            {
                label.color = ConstractNormalColor;
            }
        }

        /// <summary>
        /// 守備位置パターンから主属性位置を算出.
        /// </summary>
        /// <param name="position">
        /// 出力先
        /// </param>
        /// <param name="pattern">
        /// 変換元
        /// </param>
        /// <returns>
        /// 変換成功
        /// </returns>
        public static bool TryGetMainPosition( out MainPositionType position, FielderPositionPattern pattern )
        {
            // Set to 0 first because an out parameter must be assigned even when false is
            // returned.
            position = 0;

            switch( pattern )
            {
            case FielderPositionPattern.Catcher:
                position = MainPositionType.MC;
                break;

            case FielderPositionPattern.FirstBaseman:
                position = MainPositionType.FB;
                break;

            case FielderPositionPattern.SecondBaseman:
                position = MainPositionType.SB;
                break;

            case FielderPositionPattern.ThirdBaseman:
                position = MainPositionType.TB;
                break;

            case FielderPositionPattern.ShortBaseman:
                position = MainPositionType.SS;
                break;

            // Left, center and right fielders all map to OF.
            case FielderPositionPattern.LeftFielder:
                position = MainPositionType.OF;
                break;

            case FielderPositionPattern.CenterFielder:
                position = MainPositionType.OF;
                break;

            case FielderPositionPattern.RightFielder:
                position = MainPositionType.OF;
                break;

            // Any pattern not listed returns false, with position still 0.
            default:
                return false;
            }

            return true;
        }
    }
}
