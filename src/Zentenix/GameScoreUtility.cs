/*
 * Computes baseball statistics from raw counts, turns them into display strings, works out league
 * promotion and relegation borders, and assembles the parameter object for a game scene. The
 * calculators report undefined results with sentinels instead of throwing: -1 when a denominator
 * is zero, -2 for some zero-inning cases, or positive infinity in RC/27 and wOBA. The Fix*
 * formatters and the text getters map those sentinels to localized hyphen or infinity text, or to
 * fixed strings. Team data is read from the shared ApplicationModel.Instance, and RankUpDownBorder
 * also writes to it. All text goes through TextManager.Instance.
 */
using System;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public static class GameScoreUtility
    {
        /// <summary>
        /// Keys 1 to 7 map Monday to Sunday. CreatePennantDay returns a blank for any day number
        /// outside this range.
        /// </summary>
        private static Dictionary<int, string> WeekDayDictionary =
            new Dictionary<int, string>
            {
                { 1, TextId.COMM_MONDAY },
                { 2, TextId.COMM_TUESDAY },
                { 3, TextId.COMM_WEDNESDAY },
                { 4, TextId.COMM_THURSDAY },
                { 5, TextId.COMM_FRIDAY },
                { 6, TextId.COMM_SATURDAY },
                { 7, TextId.COMM_SUNDAY }
            };

        /// <summary>
        /// Only these six game types have a display name; GetGameTypeName returns an empty string
        /// for any other type.
        /// </summary>
        private static Dictionary<UIBaseballHelper.GameType, string> GameTypeDictionary =
            new Dictionary<UIBaseballHelper.GameType, string>
            {
                { UIBaseballHelper.GameType.Pennant, TextId.PENNANT_PENNANT_GAME },
                { UIBaseballHelper.GameType.Interleague, TextId.PENNANT_INTERLEAGUE },
                { UIBaseballHelper.GameType.ClimaxTournament, TextId.COMM_CLIMAXTOURNAMENT },
                { UIBaseballHelper.GameType.ChampionSeries, TextId.COMM_CHAMPIONSHIPTOURNAMENT },
                { UIBaseballHelper.GameType.Strengthening, TextId.COMM_FRIENDLYMATCH },
                { UIBaseballHelper.GameType.ExciteMatch, TextId.COMM_EXCITEMATCH },
            };

        /// <summary>
        /// Round text ids used by GetRoundName; a round value not listed here yields an empty
        /// string.
        /// </summary>
        private static Dictionary<UIBaseballHelper.CTRound, string> ClimaxRoundDictionary =
            new Dictionary<UIBaseballHelper.CTRound, string>
            {
                { UIBaseballHelper.CTRound.First, TextId.PENNANT_FIRST },
                { UIBaseballHelper.CTRound.Second, TextId.PENNANT_SECOND },
                { UIBaseballHelper.CTRound.Final, TextId.PENNANT_FINAL },
            };

        /// <summary>
        /// Outputs the ranking at or above which a team is promoted (up) and at or below which it
        /// is relegated (down), with 0 meaning no border. Beginner leagues get neither, B only up,
        /// A both, S both, and SS only down.
        /// </summary>
        public static void RankUpDownBorder(CommonDefine.League leagueRank, out int up, out int down, bool overlap = false, bool now = true)
        {
            // Both outputs start at 0, so the beginner cases and any league not handled in the
            // switch report no border.
            up = 0;
            down = 0;

            switch (leagueRank)
            {
                case CommonDefine.League.Beginner1:
                case CommonDefine.League.Beginner2:
                    break;
                case CommonDefine.League.B:
                    up = ApplicationModel.Instance.GetBClassRankUpBorder();
                    break;
                case CommonDefine.League.A:
                    up = ApplicationModel.Instance.GetAClassRankUpBorder();
                    down = ApplicationModel.Instance.GetAClassRankDownBorder();
                    break;
                case CommonDefine.League.S:
                    // S promotion needs promotionChance equal to 1 and now true; passing now false
                    // leaves only the relegation border.
                    if(ApplicationModel.Instance.teamInfo.promotionChance == 1 && now)
                        up = ApplicationModel.Instance.GetSClassRankUpBorder();
                    down = ApplicationModel.Instance.GetSClassRankDownBorder();
                    break;
                case CommonDefine.League.SS:
                    down = ApplicationModel.Instance.GetSSClassRankDownBorder();
                    break;
            }

            // Has a side effect on shared state: a non-zero maxLeagueRank outside 1..6 is
            // overwritten with 5 in teamInfo. A value of 0 is left alone.
            if (ApplicationModel.Instance.teamInfo.maxLeagueRank != 0)
            {
                if (ApplicationModel.Instance.teamInfo.maxLeagueRank > 6
                    || ApplicationModel.Instance.teamInfo.maxLeagueRank < 1)
                    ApplicationModel.Instance.teamInfo.maxLeagueRank = 5;
            }

            // The league whose enum value equals the team's maxLeagueRank gets no promotion
            // border.
            if (leagueRank == (CommonDefine.League)ApplicationModel.Instance.teamInfo.maxLeagueRank)
                up = 0;

            //レート戦の場合１つも動かせないので、降格しか表示しない
            if (overlap && up != 0 && down != 0 && (down - up) <= 1)
                down = 0;
        }

        /// <summary>
        /// Returns 1 for promotion, -1 for relegation and 0 otherwise, using RankUpDownBorder with
        /// its defaults (overlap false, now true). With up 2 and down 9, ranking 1 gives 1, 9 gives
        /// -1 and 5 gives 0.
        /// </summary>
        public static int CheckRankUpDown(CommonDefine.League leagueRank, int ranking)
        {
            // A ranking of zero or below counts as unranked and never moves.
            if (ranking <= 0) return 0;

            int upValue;
            int downValue;
            RankUpDownBorder(leagueRank, out upValue, out downValue);

            if (ranking <= upValue) return 1;
            // The 0 < downValue check is needed because 0 means no border; without it every
            // ranking would be at or past it. Promotion is tested first, so it wins if both apply.
            if (ranking >= downValue && 0 < downValue) return -1;
            return 0;
        }

        /// <summary>
        /// Rounds each value in place to digit-1 decimals. Any value that would then equal another
        /// gets digit decimals so the two stay apart. For example, with digit 2, 0.31 and 0.34 both
        /// round to 0.3, so they keep 0.31 and 0.34, while a lone 0.5 stays 0.5.
        /// </summary>
        public static void FixParameterDigit(List<double> paramList, int digit)
        {
            // Holds the coarse-rounded copies for comparison only, so the in-place updates to
            // paramList below don't change which values count as duplicates.
            List<double> argParam = new List<double>();

            double prevDigit = Math.Pow(10, digit - 1);
            double nextDigit = Math.Pow(10, digit);

            for (int i = 0; i < paramList.Count; ++i)
            {
                // Floor(x * 10^k + 0.5) rounds halves toward positive infinity, so -0.25 with k 1
                // becomes -0.2.
                double base30 = Math.Floor(paramList[i] * prevDigit + 0.5);
                argParam.Add(base30 / prevDigit);
            }

            // 調整する
            for (int i = 0; i < argParam.Count; ++i)
            {
                bool isMatched = false;
                for (int j = 0; j < argParam.Count; ++j)
                {
                    if (i == j) continue;

                    // Exact double equality is used here; both sides came out of the same rounding
                    // formula.
                    if (argParam[i] == argParam[j])
                    {
                        paramList[i] = Math.Floor(paramList[i] * nextDigit + 0.5) / nextDigit;
                        isMatched =  true;
                        break;
                    }
                }
                if (!isMatched)
                    paramList[i] = Math.Floor(paramList[i] * prevDigit + 0.5) / prevDigit;
            }
        }

        //割り算
        public static double GetDivision(double a, double b, int digit = 0)
        {
            // A zero divisor gives the -1 sentinel, which FixPennantScore shows as a hyphen.
            if (0 == b) return -1;
            return a / b;
        }

        //足し算
        public static double GetAddtion(params double[] values)
        {
            // No arguments give 0.
            double ret = 0;
            foreach(var value in values)
            {
                ret += value;
            }
            return ret;
        }

        /// <summary>
        /// Rounds to digit-1 decimals, with halves rounded away from zero. With digit 2, 1.25
        /// becomes 1.3 and -1.25 becomes -1.3. Zero goes to the Ceiling branch and stays 0.
        /// </summary>
        public static double ToHalfAdjust(double value, int digit)
        {
            double base30 = Math.Pow(10, digit - 1);
            return (value > 0) ? Math.Floor(value * base30 + 0.5) / base30 : Math.Ceiling(value * base30 - 0.5) / base30;
        }

        //投手回数 (小数点以下) 1/3 をかける。
        public static double GetInningParam(double value, double inning, int digit = 2)
        {
            // Zero innings give -1 before any division.
            if (0 == inning) return -1;

            //小数に変換して端数を球数に変えて計算する
            double intIning = (int)inning;
            // Innings use the .1/.2 notation for thirds. For 5.2 the fraction rounds to 0.2, and
            // 0.2 * 10 / 3 adds about 0.667, giving 5.667 innings.
            double innSou = ToHalfAdjust(inning - intIning, 2);

            if(innSou > 0)
                inning = intIning + (innSou * 10 / 3);

            return value / inning;
        }

        // 状況パラメータ計算(OBS)
        public static double GetOutBaseParam(double hit, double bb, double hbp, double ab, double sf)
        {
            // A zero denominator returns -1; otherwise (hits + walks + hit-by-pitch) divided by
            // (at-bats + walks + hit-by-pitch + sacrifice flies).
            if (ab + bb + hbp + sf == 0) return -1;
            return (hit + bb + hbp) / (ab + bb + hbp + sf);
        }

        // 貢献度
        public static double GetContribution(double po, double ao, double inning)
        {
            // Scaled to nine innings. Unlike GetInningParam, the fractional part of inning is used
            // as a plain decimal, not converted to thirds.
            if (0 == inning) return -1;
            return (po + ao) / inning * 9;
        }

        // SQ 勝率
        public static double GetWinRate(double win, double lose)
        {
            // No decisions return -1, which FixWinRate shows as ".000".
            if (win + lose == 0) return -1;

            return win / (win + lose);
        }

        // 安打数
        public static double GetHitCount(double tpa, double bb, double hbp, double sh, double sf)
        {
            // Result is tpa minus the sum of the other four counts; nothing keeps it from going
            // negative.
            return tpa - (bb + hbp + sh + sf);
        }

        // 塁打
        public static double GetTotalBase(double hit, double second, double third, double homerun)
        {
            // hit counts every hit once, and the extra bases are added on top. 10 hits with 2
            // doubles, 1 triple and 1 home run give 10 + 2 + 2 + 3 = 17.
            return hit + second + third * 2 + homerun * 3;
        }

        // 防御率
        public static double GetDefenseRate(double er, double inning)
        {
            //回数0で、失点が1以上ならエラー
            if (0 == inning && 0 < er) return -2;
            else if (0 == inning) return -1;
            //小数に変換して端数を球数に変えて計算する
            double intIning = (int)inning;
            // The innings are turned into outs: 6.1 becomes 6 * 3 + 0.1 * 10 = 19.
            double innSou = ToHalfAdjust(inning - intIning, 2);
            inning = intIning * 3 + innSou * 10;
            // er * 27 / outs: 3 earned runs over 19 outs give about 4.26.
            double ret = (er * 9 * 3) / inning;
            // Capped at 99.99 so very large rates stay within the display width.
            if (ret >= 100)
                ret = 99.99;
            return (ret);
        }

        // 守備機会
        public static double GetGuardRate(double po, double ao, double e)
        {
            if (po + ao + e == 0) return -1;

            return (po + ao) / (po + ao + e);
        }

        // RC/27
        public static double GetRC27(double hit, double four, double dead, double sbout, double doublePlay, double baseHit, double fly, double goro, double sb, double strike, double atBat)
        {
            // Weights the counts into a runs-created value rc, then scales it per 27 outs. outs is
            // at-bats minus hits plus ground and fly outs, caught stealing and double plays.
            double rc27 = 0;
            double runs = (hit + four + dead - sbout - doublePlay);
            double firstBase = (baseHit + 0.26 * (four + dead) + 0.53 * (fly + goro) + 0.64 * sb - 0.03 * strike);
            double outbase = (atBat + four + dead + fly + goro);
            double outs = atBat - hit + goro + fly + sbout + doublePlay;
            // A zero denominator returns positive infinity, which FixPennantScore renders as a
            // hyphen, or as 0 when hyphen is false.
            if (outbase == 0 || outs == 0) return double.PositiveInfinity;
            double rc = ((runs + 2.4 * outbase) * (firstBase + 3 * outbase) / (9 * outbase) - 0.9 * outbase);
            rc27 = 27 * rc / outs;
            return (rc27);
        }

        public static double GetwOBA(double four, double ibb, double dead, double first, double second, double third, double homerun, double atBat, double fly)
        {
            double wOBA = 0;
            // Intentional walks are removed from both the walk weight and the denominator. A zero
            // denominator yields positive infinity.
            if (atBat + four - ibb + fly + dead == 0) return double.PositiveInfinity;
            wOBA = (0.69 * (four - ibb) + 0.73 * dead + 0.87 * first + 1.29 * second + 1.74 * third + 2.07 * homerun) / (atBat + four - ibb + fly + dead);
            return (wOBA);
        }

        /// <summary>
        /// (hits + walks) per inning, with the same thirds conversion as GetInningParam: 3 hits and
        /// 2 walks over 7.2 innings give 5 / 7.667, about 0.652. Zero innings return -2, which
        /// formatters show as infinity text.
        /// </summary>
        public static double GetWHIP(double hit, double four, double inning)
        {
            double whip = 0;
            //回数0ならエラー
            if (0 == inning) return -2;
            //小数に変換して端数を球数に変えて計算する
            double intIning = (int)inning;
            double innSou = ToHalfAdjust(inning - intIning, 2);
            if(innSou > 0)
                inning = intIning + (innSou * 10 / 3);
            whip = (hit + four) / inning;
            return (whip);
        }

        /// <summary>
        /// Builds a custom format from the flags. zero chooses a leading "0" or "#" before the
        /// point, then digit-1 required zeros follow, plus one optional "#" when digit is above 1.
        /// With digit 3 and zero true the format is "0.00#", so 0.5 prints "0.50" and 0.125 prints
        /// "0.125".
        /// </summary>
        public static string FixPennantScore(double value, int digit = 0, bool zero = true, bool hyphen = true, bool over = false)
        {
            //0除算時には-1か処理上での0扱いか(0の場合の除算処理は -1で返ってくる事）
            //もしくは無限を返してくる
            if (value == -1 || System.Double.IsInfinity(value))
            {
                // The sentinel becomes a hyphen, or with hyphen false it is reset to 0 and
                // formatted like any other value.
                if (hyphen)
                {
                    return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
                }
                else
                {
                    value = 0;
                }
            }
            //上記に加え、回数が0で失点だけある場合は∞でかえって来る！！
            else if (value == -2)
            {
                // -2 comes from GetDefenseRate or GetWHIP with zero innings.
                return TextManager.Instance.GetText(TextId.PENNANT_INFINITY);
            }

            // The "1.000" literal ignores digit and zero.
            if(over && 1<= value)
            {
                return "1.000";
            }

            string str = "{0:";

            if (zero)
            {
                str += "0.";
            }
            else
            {
                str += "#.";
            }

            for (int i = 0; i < digit - 1; ++i)
            {
                str += "0";
            }

            if (1 < digit)
            {
                str += "#";
            }

            str += "}";
            return string.Format(str, value);
        }

        /// <summary>
        /// Maps -1 to a hyphen and -2 to infinity text, clamps infinity or anything at or above
        /// 99.99 to 99.99, and turns NaN into 0.
        /// </summary>
        public static string FixPitcherDefense(double pitcherDefense, bool adjust = true)
        {
            string str = string.Empty;
            //0除算時には-1で返ってくる
            if (pitcherDefense == -1)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            //上記に加え、回数が0で失点だけある場合は∞でかえって来る！！
            else if (pitcherDefense == -2)
            {
                return TextManager.Instance.GetText(TextId.PENNANT_INFINITY);
            }

            if (Double.IsInfinity(pitcherDefense) || 99.99 <= pitcherDefense)
            {
                pitcherDefense = 99.99;
            }
            else if (Double.IsNaN(pitcherDefense) || pitcherDefense == 0)
            {
                pitcherDefense = 0;
            }

            if (adjust)
            {
                // ToHalfAdjust with 3 keeps two decimals: 3.125 becomes 3.13, which the "0.00#"
                // format prints as "3.13".
                pitcherDefense = ToHalfAdjust(pitcherDefense, 3);
            }
            
            // Negative values below -1 that are not -2 fall back to a hyphen.
            if (pitcherDefense < -1)
            {
                str = TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            else
            {
                str = string.Format("{0:0.00#}", pitcherDefense);
            }
            return str;
        }

        /// <summary>
        /// Values at or above 1 are fixed at "1.000" and negatives, including the -1 sentinel,
        /// become a hyphen. The "#.000#" format drops the leading zero, so 0.3 prints ".300" and
        /// 0.3125 prints ".3125".
        /// </summary>
        public static string FixBatting(double batting)
        {
            if (1 <= batting)
            {
                return "1.000";
            }
            else if (batting < 0)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }

            return string.Format("{0:#.000#}", batting);
        }

        /// <summary>
        /// Only negatives get a hyphen; there is no cap at 1, and the format drops the leading zero
        /// as in FixBatting.
        /// </summary>
        public static string FixGuardRate(double guard)
        {
            if (guard < 0)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }

            return string.Format("{0:#.000#}", guard);
        }

        /// <summary>
        /// Infinity is shown as 99.9 and NaN as 0. A negative value, such as -1 from zero innings,
        /// becomes a hyphen. The "0.000#" format keeps the leading zero, so 4.5 prints "4.500".
        /// </summary>
        public static string FixContribution(double contribution)
        {
            string str = string.Empty;
            if (Double.IsInfinity(contribution))
            {
                contribution = 99.9;
            }
            else if (Double.IsNaN(contribution) || contribution == 0)
            {
                contribution = 0;
            }

            if (contribution < 0)
            {
                str = TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            else
            {
                str = string.Format("{0:0.000#}", contribution);
            }
            return str;
        }

        /// <summary>
        /// Unlike the other rate formatters, NaN and negative values print ".000" rather than a
        /// hyphen.
        /// </summary>
        public static string FixWinRate(double winrate)
        {
            if (1 <= winrate)
            {
                return "1.000";
            }
            else if (Double.IsNaN(winrate))
            {
                return ".000";
            }
            else if (winrate < 0)
            {
                return ".000";
            }
            return string.Format("{0:#.000#}", winrate);
        }

        /// <summary>
        /// Same cases as FixWinRate, but the leading zero is kept, giving "0.000" and formats like
        /// "0.500".
        /// </summary>
        public static string FixTeamWinRate(double winrate)
        {
            if (1 <= winrate)
            {
                return "1.000";
            }
            else if (Double.IsNaN(winrate))
            {
                return "0.000";
            }
            else if (winrate < 0)
            {
                return "0.000";
            }
            return string.Format("{0:0.000#}", winrate);
        }

        /// <summary>
        /// Builds the format "{0:#.000#}", the same as FixBatting, but negatives are checked before
        /// the cap at 1.
        /// </summary>
        public static string FixStealBase(double value)
        {
            if (value < 0)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            else if (1 <= value)
            {
                return "1.000";
            }

            string str = "{0:#.";
            for (int i = 0; i < 3; ++i)
            {
                str += "0";
            }
            str += "#";
            str += "}";
            return string.Format(str, value);
        }

        /// <summary>
        /// Zero is also shown as a hyphen here, not only negatives.
        /// </summary>
        public static string FixPIP(double value)
        {
            if (value <= 0)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }

            string str = "{0:0.00#}";
            return string.Format(str, value);
        }

        /// <summary>
        /// Exactly 1 prints "1.00" and exactly 0 prints ".000", whatever digit is. Other values use
        /// "#." plus digit-1 zeros and an optional "#": with digit 3, 0.25 prints ".25" and 0.125
        /// prints ".125".
        /// </summary>
        public static String FixPitcherScore(double value, int digit = 0, bool hyphen = true)
        {
            if (value < 0)
            {
                if (hyphen)
                {
                    return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
                }
                else
                {
                    value = 0;
                }
            }

            if (1 == value)
            {
                return "1.00";
            }
            else if (0 == value)
            {
                return ".000";
            }

            string str = "{0:#.";
            for (int i = 0; i < digit - 1; ++i)
            {
                str += "0";
            }

            if (1 < digit)
            {
                str += "#";
            }

            str += "}";
            return string.Format(str, value);
        }

        /// <summary>
        /// Negatives become a hyphen and values above 100 print "99.99". Exactly 100 is not above
        /// 100, so it goes through the "0.00#" format as "100.00".
        /// </summary>
        public static String FixGOAO(double value)
        {
            if (0 > value)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }

            if (100 < value)
            {
                return "99.99";
            }
            else if (0 == value)
            {
                return "0.00";
            }

            string str = "{0:0.";
            for (int i = 0; i < 2; ++i)
            {
                str += "0";
            }
            str += "#";
            str += "}";
            return string.Format(str, value);
        }

        /// <summary>
        /// Only values below -1 become a hyphen. 1 and 0 have fixed texts, and others use "#.00#",
        /// so 0.5 prints ".50" and 2.25 prints "2.25".
        /// </summary>
        public static String FixKBB(double value)
        {
            if (-1 > value)
            {
                return TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            if (1 == value)
            {
                return "1.000";
            }
            else if (0 == value)
            {
                return "0.00";
            }
            string str = "{0:#.";
            for (int i = 0; i < 2; ++i)
            {
                str += "0";
            }
            str += "#";
            str += "}";
            return string.Format(str, value);
        }

        /// <summary>
        /// AVG
        /// 打率
        /// </summary>
        /// <param name="ab"></param>
        /// <param name="hits"></param>
        /// <returns></returns>
        public static string GetAVGText(int ab, int hits)
        {
            string avg = string.Empty;
            
            if (ab > 0)
            {
                // Float division of hits by at-bats; 3 of 10 prints ".300". Zero at-bats fall to
                // the hyphen branch.
                float avgInt = (float)hits / (float)ab;
                avg = string.Format("{0:.000}", avgInt);
            }
            else
            {
                avg = TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }

            return avg;
        }

        /// <summary>
        /// ERA
        /// 防御率
        /// </summary>
        /// <param name="er"></param>
        /// <param name="outs"></param>
        /// <param name="games"></param>
        /// <returns></returns>
        public static string GetERAText(int er, int outs, int games)
        {
            // The string is used when there are outs recorded as zero but earned runs exist.
            string max = "99.99";

            string era = string.Empty;

            if (games > 0)
            {
                if (outs > 0)
                {
                    // er * 27 is computed as an integer before the float division: 2 earned runs
                    // over 18 outs give 3.00.
                    float eraInt = (er * 27) / (float)outs;
                    if (eraInt > 99.99f)
                    {
                        eraInt = 99.99f;
                    }
                    era = string.Format("{0:.00}", eraInt);
                }
                else if (er > 0)
                {
                    // Runs allowed without recording an out show the cap string. No games, or no
                    // outs and no runs, show a hyphen.
                    era = max;
                }
                else
                {
                    era = TextManager.Instance.GetText(TextId.COMM_HYPHEN);
                }
            }
            else
            {
                era = TextManager.Instance.GetText(TextId.COMM_HYPHEN);
            }
            
            return era;
        }

        /// <summary>
        /// Copies ids, day, round and logos from the receiver. It derives the season name and game
        /// type, and fills in victory details only when the user's team took part in a won game.
        /// The type and victory fields depend on CheckGameType running first.
        /// </summary>
        public static UIBaseballHelper.Param CreateGameSceneParam(ProtocolService.GetBaseballSceneInfo.Response response, ScoreBoardWorker.ScoreBoardReceiver receiver, UIBaseballHelper.SceneType type, int timeZone = 0, UIBaseballHelper.Inning inning = null, bool isNpbMatch = false)
        {
            UIBaseballHelper.Param param = new UIBaseballHelper.Param();
            param.data = response;
            param.gameId = receiver.GameId;
            param.type = type;
            param.inning = inning;
            
            param.seasonName = CreateSeasonName(receiver.Season);
            param.pennantDay = receiver.PennantDay;
            param.isNpbMatch = isNpbMatch;

            param.GameType = CheckGameType(receiver.GameSeries, receiver.PennantDay, receiver.Season);
            // The round number is cast without checking; a value with no enum member passes
            // through, and GetRoundName then returns an empty string for it.
            param.ctRound = (UIBaseballHelper.CTRound)receiver.ClimaxRound;
            // TryParse already fills gameCount; the conditional parses again on success and stores
            // 0 for null or non-numeric text.
            param.gameCount = int.TryParse(receiver.GameCount, out param.gameCount)
                              ? int.Parse(receiver.GameCount)
                              : 0;

            // Needs a victory flag or a won championship, and the user's team as home or visitor.
            if ((receiver.Victory || response.winChampionShip == 1) &&
                // ユーザーのチーム？
                (receiver.HomeTeamId == ApplicationModel.Instance.teamInfo.teamId ||
                 receiver.VisitorTeamId == ApplicationModel.Instance.teamInfo.teamId))
            {
                // Pennant
                switch (param.GameType)
                {
                    case UIBaseballHelper.GameType.Pennant:
                        param.victoryType = UIBaseballHelper.VictoryType.Pennant;
                        break;

                    case UIBaseballHelper.GameType.Interleague:
                        param.victoryType = UIBaseballHelper.VictoryType.InterLeague;
                        break;

                    case UIBaseballHelper.GameType.ClimaxTournament:
                        param.victoryType = UIBaseballHelper.VictoryType.ClimaxTournament;
                        break;

                    case UIBaseballHelper.GameType.ChampionSeries:
                        param.victoryType = UIBaseballHelper.VictoryType.ChampionSeries;
                        break;

                    // Strengthening and ExciteMatch games get no victory type even when won.
                    default:
                        param.victoryType = UIBaseballHelper.VictoryType.None;
                        break;
                }

                // Home is chosen when the user's team id matches the home team; otherwise the
                // visitor side is assumed, which the outer condition guarantees is the user's
                // team.
                param.victoryTeam = receiver.HomeTeamId == ApplicationModel.Instance.teamInfo.teamId
                               ? UIBaseballHelper.VictoryTeam.Home
                               : UIBaseballHelper.VictoryTeam.Visitor;
            }
            else
            {
                param.victoryTeam = UIBaseballHelper.VictoryTeam.None;
                param.victoryType = UIBaseballHelper.VictoryType.None;
            }

            param.homeTeamLogo = receiver.HomeTeamLogo;
            param.visitorTeamLogo = receiver.VisitorTeamLogo;
            // The owner level always comes from the home side, whichever side the user is on.
            param.ownerLevel = response.homeOwnerLevel;
            return param;
        }

        /// <summary>
        /// Series codes 1, 2, 3 and -1 map to fixed types. Code 0 is a pennant game, or an
        /// interleague game on day 3 outside beginner seasons. Any other code also falls back to
        /// Pennant.
        /// </summary>
        private static UIBaseballHelper.GameType CheckGameType(int gameSeries, int pennantDay, int season)
        {
            switch (gameSeries)
            {
                case 1:
                    return UIBaseballHelper.GameType.ClimaxTournament;

                case 2:
                    return UIBaseballHelper.GameType.ChampionSeries;

                case 3:
                    return UIBaseballHelper.GameType.Strengthening;

                case -1:
                    return UIBaseballHelper.GameType.ExciteMatch;

                case 0:
                    // Pennant
                    if (pennantDay == 3 && !(ApplicationModel.Instance.CheckBegginerSeason(season)))
                    {
                        return UIBaseballHelper.GameType.Interleague;
                    }
                    return UIBaseballHelper.GameType.Pennant;
            }

            return UIBaseballHelper.GameType.Pennant;
        }

        /// <summary>
        /// ペナントで表示する曜日の文字列を取得
        /// 5 → 金
        /// メッセージＩＤは入れない
        /// </summary>
        public static string CreatePennantDay(UIBaseballHelper.Param param)
        {
            // ExciteMatch games and day numbers outside 1..7 return a single space instead of a
            // weekday name.
            if (param.GameType == UIBaseballHelper.GameType.ExciteMatch || !WeekDayDictionary.ContainsKey(param.pennantDay))
            {
                return " ";
            }

            return TextManager.Instance.GetText(WeekDayDictionary[param.pennantDay]);
        }

        /// <summary>
        /// Non-positive seasons return a single space. The team's own beginnerSeason gets the
        /// class-D label, any other beginner season gets the comeback-league text, and the rest get
        /// the numbered season text.
        /// </summary>
        public static string CreateSeasonName(int season)
        {
            if (season <= 0)
            {
                return " ";
            }

            string seasonName = " ";

            // Ｄリーグ?
            if (season == ApplicationModel.Instance.teamInfo.beginnerSeason)
            {
                seasonName = TextManager.Instance.GetText(TextId.PENNANT_CLASS_D) + TextManager.Instance.GetText(TextId.PENNANT_CLASS);
            }
            else if (ApplicationModel.Instance.CheckBegginerSeason(season))
            {
                seasonName = TextManager.Instance.GetText(TextId.PENNANT_COMBACK_LEAGUE);
            }
            else
            {
                // The wildcard is set right before the lookup so the numbered text is filled in
                // with this season.
                TextManager.Instance.SetWildCard(TextWildCard.NUMBER, season.ToString());
                seasonName = TextManager.Instance.GetText(TextId.PENNANT_SEASON_NUMBER_WC);
            }

            return seasonName;
        }

        /// <summary>
        /// ラウンド名の取得
        /// </summary>
        /// <param name="round">ラウンド</param>
        public static string GetRoundName(UIBaseballHelper.CTRound round)
        {
            string textId;
            // Unknown rounds, including unchecked casts from CreateGameSceneParam, return an empty
            // string.
            return ClimaxRoundDictionary.TryGetValue(round, out textId) ? TextManager.Instance.GetText(textId) : string.Empty;
        }

        /// <summary>
        /// 試合タイプ名の取得
        /// </summary>
        /// <param name="gameType">試合タイプ</param>
        public static string GetGameTypeName(UIBaseballHelper.GameType gameType)
        {
            string textId;
            // Game types missing from GameTypeDictionary return an empty string rather than a text
            // id.
            return GameTypeDictionary.TryGetValue(gameType, out textId) ? TextManager.Instance.GetText(textId) : string.Empty;
        }

    }

}
