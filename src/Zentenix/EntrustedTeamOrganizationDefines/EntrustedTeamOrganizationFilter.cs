/*
 * Builds player filters from tournament or match conditions and tests players against them during
 * automatic team organization. Each AbstractFilter subclass checks one property of a player, such
 * as legend or original status, team, league, age, hometown or player type, and carries a pair of
 * headcount limits: toValue and fromValue. A value of -1 means the limit is unset, and 0 is
 * described as unlimited. Filter.CreateInstance picks at most one such filter from the incoming
 * conditions. AnyMatch then looks up the player's spec once and reports whether any held filter
 * accepts the player, while ToValue and FromValue fold the limits into a single cap and floor.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.EntrustedTeamOrganizationDefines
{
    /// <summary>
    /// フィルタリング
    /// </summary> 
    public abstract class AbstractFilter
    {
        /// <summary>
        /// Upper headcount limit; -1 means no upper limit was given and 0 is described as
        /// unlimited. Filter.ToValue takes the minimum across filters.
        /// </summary>
        public int toValue;
        /// <summary>
        /// Lower headcount limit, with the same -1 and 0 conventions; Filter.FromValue takes the
        /// maximum across filters.
        /// </summary>
        public int fromValue;

        public AbstractFilter( int to, int from )
        {
            toValue = to;
            fromValue = from;
        }

        /// <summary>
        /// Decides whether one player counts toward this filter. Implementations receive the spec
        /// already looked up by Filter.AnyMatch, which may be null, and return false when the data
        /// they need is missing.
        /// </summary>
        public abstract bool Match(PlayerInfo info,PlayerSpec spec);

        /// <summary>
        /// Builds the one-line description that Filter.ToString lists under its header.
        /// </summary>
        public abstract string ToFilterDesc();
    }

    /// <summary>
    /// Counts players whose spec reports them as legend players.
    /// </summary>
    public class LegendFilter : AbstractFilter
    {
        public LegendFilter(int to, int from)
            : base(to, from)
        {

        }
        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            return spec.IsLegend();
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            // When both limits are set, the from block below runs last and its text replaces this
            // one, so only one limit is ever described; every ToFilterDesc in this file follows
            // the same pattern.
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("レジェンド選手 無制限");
                else
                    ret = string.Format("レジェンド選手 {0}人以下", toValue);
            }

            if (fromValue != -1)
            {
                if (fromValue == 0)
                    ret = string.Format("レジェンド選手 無制限");
                else
                    ret = string.Format("レジェンド選手 {0}人以上", fromValue);
            }
            return ret;
        }
    }

    public class OriginalFilter : AbstractFilter
    {
        public OriginalFilter(int to, int from)
            : base(to, from)
        {

        }
        /// <summary>
        /// Unlike the other filters this one reads PlayerInfo rather than the spec, so it can still
        /// match when no spec was found.
        /// </summary>
        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (info == null)
                return false;

            return info.IsOriginal();
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("つくろう選手 無制限");
                else
                    ret = string.Format("つくろう選手 {0}人以下", toValue);
            }

            if (fromValue != -1 )
            {
                if (fromValue == 0)
                    ret = string.Format("つくろう選手 無制限");
                else
                    ret = string.Format("つくろう選手 {0}人以上", fromValue);
            }
            return ret;
        }
    }

    public class LeagueFilter : AbstractFilter
    {
        /// <summary>
        /// Used only to choose the description text; matching relies on teamNoList.
        /// </summary>
        int leagueRestriction;
        /// <summary>
        /// Team numbers accepted by Match. Being a HashSet, duplicate adds are ignored and lookups
        /// do not scan the whole set.
        /// </summary>
        HashSet<Zentenix.Define.Player.TeamNo> teamNoList = new HashSet<Zentenix.Define.Player.TeamNo>();

        /// <summary>
        /// Both limits are fixed at 25. A league value of 1 or 2 selects one group of six teams;
        /// any other value leaves teamNoList empty, so Match rejects every player.
        /// </summary>
        public LeagueFilter(int league)
            : base(25, 25)
        {
            leagueRestriction = league;
            if ( leagueRestriction == 1 )
            {
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_0);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_1);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_2);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_3);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_4);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_5);
            }
            else if (leagueRestriction == 2 )
            {
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_0);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_1);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_2);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_3);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_4);
                teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_5);
            }
        }

        public LeagueFilter( Zentenix.Define.ExciteMatchCondition.Teamscope teamscope, int to, int from)
            : base( to, from )
        {
            // Stored as the enum's integer value, so ToFilterDesc recognises it only if that value
            // happens to equal 1 or 2.
            leagueRestriction = (int)teamscope;
            switch (teamscope)
            {
                case Zentenix.Define.ExciteMatchCondition.Teamscope.SamuraiLeague:
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_0);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_1);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_2);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_3);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_4);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_5);
                    break;
                case Zentenix.Define.ExciteMatchCondition.Teamscope.NinjaLeague:
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_0);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_1);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_2);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_3);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_4);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_5);
                        break;
                // These scopes accept players from all twelve teams of both groups; a scope not
                // listed in this switch leaves the set empty.
                case Zentenix.Define.ExciteMatchCondition.Teamscope.Undefined:
                case Zentenix.Define.ExciteMatchCondition.Teamscope.FeatureTeam1:
                case Zentenix.Define.ExciteMatchCondition.Teamscope.FeatureTeam2:
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_0);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_1);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_2);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_3);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_4);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_SAMURAI_5);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_0);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_1);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_2);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_3);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_4);
                    teamNoList.Add(Zentenix.Define.Player.TeamNo.TG_NINJA_5);
                        break;
            }
        }

        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            return teamNoList.Contains(spec.TeamNumber);
        }
        public override string ToFilterDesc()
        {
            // Returns a fixed text for restriction 1 or 2 and a fallback text for any other value,
            // regardless of the limits.
            if (leagueRestriction == 1)
                return "セリーグで制限";
            else if (leagueRestriction == 2)
                return "パリーグで制限";

            return string.Format("不正なフィルタです。");
        }
    }

    public class TeamFilter : AbstractFilter
    {
        Zentenix.Define.Player.TeamNo teamNo;

        public TeamFilter(int teamNo, int to, int from)
            : base(to, from)
        {
            // The int is cast to TeamNo without a range check; in the descriptions it prints as
            // the enum name, or as a bare number if the value is not defined.
            this.teamNo = (Zentenix.Define.Player.TeamNo)teamNo;
        }
        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            return spec.TeamNumber == teamNo;
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("球団[ {0} ] 無制限", teamNo);
                else
                    ret = string.Format("球団[ {0} ]の選手 {1}人以下", teamNo, toValue);
            }

            if (fromValue != -1)
            {
                if (fromValue == 0)
                    ret = string.Format("球団[ {0} ] 無制限", teamNo);
                else
                    ret = string.Format("球団[ {0} ]の選手 {1}人以上", teamNo, fromValue);
            }
            return ret;
        }
    }

    public class OverAgeFilter : AbstractFilter
    {
        /// <summary>
        /// Reference date for computing ages, fixed at construction; CreateInstance passes the
        /// current server time.
        /// </summary>
        DateTime dateTime;
        int age;

        public OverAgeFilter(DateTime dateTime, int age, int to, int from)
            : base(to, from)
        {
            this.dateTime = dateTime;
            this.age = age;
        }

        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            // Age in whole years at dateTime is the year difference, reduced by one if the
            // birthday has not yet come that year. Month*100+day turns each date into a comparable
            // number. For example, a reference of month 3 day 10 gives 310 and a birthday of month
            // 7 day 4 gives 704; since 310 < 704, a year difference of 30 becomes age 29.
            int y = dateTime.Year - spec.BirthYear;

            if (dateTime.Month * 100 + dateTime.Day < spec.BirthMonth * 100 + spec.BirthDay)
                --y;

            // Inclusive: a player exactly age years old matches.
            return y >= age;
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("{0}歳以上の選手 無制限", age);
                else
                    ret = string.Format("{0}歳以上の選手 {1}人以下", age, toValue);
            }

            if (fromValue != -1)
            {
                if (fromValue == 0)
                    ret = string.Format("{0}歳以上の選手 無制限", age);
                else
                    ret = string.Format("{0}歳以上の選手 {1}人以上", age, fromValue);
            }
            return ret;
        }
    }

    public class UnderAgeFilter : AbstractFilter
    {
        DateTime dateTime;
        int age;

        public UnderAgeFilter(DateTime dateTime, int age, int to, int from)
            : base(to, from)
        {
            this.dateTime = dateTime;
            this.age = age;
        }

        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            // Same whole-year age calculation as OverAgeFilter.
            int y = dateTime.Year - spec.BirthYear;

            if (dateTime.Month * 100 + dateTime.Day < spec.BirthMonth * 100 + spec.BirthDay)
                --y;

            // Also inclusive, so a player exactly age years old matches both an over-age and an
            // under-age filter with the same age.
            return y <= age;
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("{0}歳以下の選手 無制限", age);
                else
                    ret = string.Format("{0}歳以下の選手 {1}人以下", age, toValue);
            }

            if (fromValue != -1)
            {
                if (fromValue == 0)
                    ret = string.Format("{0}歳以下の選手 無制限", age);
                else
                    ret = string.Format("{0}歳以下の選手 {1}人以上", age, fromValue);
            }
            return ret;
        }
    }

    public class ForeignerFilter : AbstractFilter
    {
        public ForeignerFilter(int to, int from)
            : base(to, from)
        {

        }
        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            // Counts players whose hometown code is greater than 46; 46 itself does not match.
            return spec.Hometown > 46;
        }


        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1)
            {
                if (toValue == 0)
                    ret = string.Format("外国人選手 無制限");
                else
                    ret = string.Format("外国人選手 {0}人以下", toValue);
            }

            if (fromValue != -1 )
            {
                if (fromValue == 0)
                    ret = string.Format("外国人選手 無制限");
                else
                    ret = string.Format("外国人選手 {0}人以上", fromValue);
            }
            return ret;
        }
    }

    public class NormalPlayerFilter : AbstractFilter
    {
        public NormalPlayerFilter(int to, int from)
            : base(to, from)
        {

        }
        public override bool Match(PlayerInfo info, PlayerSpec spec)
        {
            if (spec == null)
                return false;

            // Both Normal and NormalLower types count; any other PlayerType does not.
            return spec.Type == Zentenix.Define.Player.PlayerType.Normal ||
                spec.Type == Zentenix.Define.Player.PlayerType.NormalLower;
        }

        public override string ToFilterDesc()
        {
            var ret = string.Empty;
            if (toValue != -1 )
            {
                if (toValue == 0)
                    ret = string.Format("ノーマル選手 無制限");
                else
                    ret = string.Format("ノーマル選手 {0}人以下", toValue);
            }

            if (fromValue != -1)
            {
                if (fromValue == 0)
                    ret = string.Format("ノーマル選手 無制限");
                else
                    ret = string.Format("ノーマル選手 {0}人以上", fromValue);
            }
            return ret;
        }
    }


    public class Filter
    {
        /// <summary>
        /// AnyMatch combines these filters with OR; CreateInstance fills in at most one.
        /// </summary>
        public List<AbstractFilter> Filters = new List<AbstractFilter>();

        public Filter()
        {

        }

        public bool AnyMatch(PlayerInfo info)
        {
            // The spec is fetched once and shared by every filter. info must be non-null, since
            // its cardId is read here. The loop returns true on the first accepting filter, and an
            // empty list gives false.
            var playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(info.cardId, info.originalPlayerId);

            for (int i = 0; i < Filters.Count; ++i)
            {
                if (Filters[i].Match(info, playerSpec))
                {
                    return true;
                }
            }
            return false;
        }

        public int ToValue
        {
            get
            {
                // Starting at 99999 lets the first filter's value always win, and the minimum
                // means the tightest cap applies: caps 3 and 5 give 3. A filter whose toValue is
                // -1 pulls the result down to -1. An empty list returns -1 rather than 99999.
                int ret = 99999;
                for (int i = 0; i < Filters.Count; ++i)
                {
                    ret = Mathf.Min(ret, Filters[i].toValue);
                }
                if ( Filters.Count <= 0 )
                    ret = -1;
                return ret;
            }
        }

        public int FromValue
        {
            get
            {
                // Starting at -1 makes an empty list yield -1; otherwise the largest floor wins,
                // so 2 and 4 give 4.
                int ret = -1;
                for (int i = 0; i < Filters.Count; ++i)
                {
                    ret = Mathf.Max(ret, Filters[i].fromValue);
                }
                return ret;
            }
        }

        /// <summary>
        /// Declared without override, so this text appears only when called through a Filter-typed
        /// reference. It writes one header line, then one line per filter description.
        /// </summary>
        public string ToString()
        {
            var builder = new StringBuilder();

            builder.AppendLine("下記の大会条件で編成します。");
            for (int i = 0; i < Filters.Count; ++i)
            {
                var bufStr = Filters[i].ToFilterDesc();
                builder.AppendLine(bufStr);
            }
            return builder.ToString();
        }   

        public static Filter CreateInstance(Zentenix.ProtocolService.Param.TournamentInfo info)
        {
            if (info == null)
                return null;

            // Conditions are checked in this fixed order, and the first one set returns a Filter
            // holding just that filter; later conditions are ignored even if they are also set.
            // Null info, or no condition set, returns null.
            if (info.legendFrom != -1 || info.legendTo != -1)
            {
                return new Filter() { Filters = { new LegendFilter(info.legendTo, info.legendFrom) } };
            }
            if (info.originalPlayerFrom != -1 || info.originalPlayerTo != -1)
            {
                return new Filter() { Filters = { new OriginalFilter(info.originalPlayerTo, info.originalPlayerFrom) } };
            }
            // Here 0 means no league restriction, unlike the -1 used by the other fields.
            if (info.leagueRestriction != 0)
            {
                return new Filter() { Filters = { new LeagueFilter(info.leagueRestriction) } };
            }
            // Team, over-age and under-age filters need both the target value and at least one
            // limit; a target alone is skipped.
            if (info.teamType != -1)
            {
                if (info.teamFrom != -1 || info.teamTo != -1)
                {
                    return new Filter() { Filters = { new TeamFilter(info.teamType, info.teamTo, info.teamFrom) } };
                }
            }
            if (info.overAge != -1)
            {
                if (info.overAgeFrom != -1 || info.overAgeTo != -1)
                {
                    // Server time is captured here, so ages are judged at the moment the Filter is
                    // built, not when it is matched.
                    return new Filter() { Filters = { new OverAgeFilter(RealServerTime.GetCurrentRealTime(), info.overAge, info.overAgeTo, info.overAgeFrom) } };
                }
            }
            if (info.underAge != -1)
            {
                if (info.underAgeFrom != -1 || info.underAgeTo != -1)
                {
                    return new Filter() { Filters = { new UnderAgeFilter(RealServerTime.GetCurrentRealTime(), info.underAge, info.underAgeTo, info.underAgeFrom) } };
                }
            }
            if (info.foreignFrom != -1 || info.foreignTo != -1)
            {
                return new Filter() { Filters = { new ForeignerFilter(info.foreignTo, info.foreignFrom) } };
            }
            if (info.normalFrom != -1 || info.normalTo != -1)
            {
                return new Filter() { Filters = { new NormalPlayerFilter(info.normalTo, info.normalFrom) } };
            }

            return null;
        }

        public static Filter CreateInstance(List<Zentenix.ProtocolService.Param.ExciteMatchCondition> condisionList)
        {
            if (condisionList == null)
                return null;

            foreach (var item in condisionList)
            {
                // Only the first condition with level 2 and type 4 is used. Its player limit
                // becomes the floor and no cap is set. A null list, or one with no such item,
                // gives null.
                if (item.level == 2 && item.type == 4)
                {
                    return new Filter() { Filters = { new LeagueFilter((Zentenix.Define.ExciteMatchCondition.Teamscope)item.teamScope, -1, item.playerNumLimit) } };
                }
            }

            return null;
        }
    }
}
