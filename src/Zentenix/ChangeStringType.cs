/*
 * Converts between the scene's Role and Area enums and the common PosId, RosterType, BaseId and
 * TargetBaseId enums, and turns batting and pitching form types into small integers, all as
 * extension methods. Role lookups read two static dictionaries built once when the class
 * initializes, while the other conversions are switch statements. Unmatched input is handled
 * differently by each method: some log an error and return a fallback member such as First, some
 * return None or Invalid without logging, and the form conversions log a warning and return 0.
 * Several fallbacks equal a genuine mapping, so only the log shows that a conversion failed.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// Role and PosId conversions. The two dictionaries are private and are only read by the
    /// methods shown.
    /// </summary>
    public static class RoleExtension
    {
        /// <summary>
        /// Batter is resolved from the appearance data rather than the dictionary, because its area
        /// depends on the side the player hits from. a is read only in that branch, so callers
        /// passing any other role may pass anything for it. Every other role goes through
        /// toAreaDictionary; a role missing from it, such as Invalid, is logged as an error and
        /// mapped to Area.First.
        /// </summary>
        public static Baseball.ConstBaseballScene.Area ToArea(this Baseball.ConstBaseballScene.Role r,
            IBaseballPersonalAppearanceData a )
        {
            if (r == Baseball.ConstBaseballScene.Role.Batter)
            {
                // Only an exact Left value gives BatterLeft; every other value of
                // ConcreteStrikesType falls to BatterRight.
                return a.ConcreteStrikesType == Define.Player.RightAndLeft.Left
                    ? Baseball.ConstBaseballScene.Area.BatterLeft
                    : Baseball.ConstBaseballScene.Area.BatterRight;
            }

            if (toAreaDictionary.ContainsKey(r))
            {
                return toAreaDictionary[r];
            }

            Debug.LogError($"cannot convert area[ {r} ].");

            // The fallback is a real area, so apart from the log a failed lookup looks the same as
            // a first baseman's result.
            return Baseball.ConstBaseballScene.Area.First;
        }

        /// <summary>
        /// Non-extension variant with no appearance data. Batter is not in the dictionary, so this
        /// returns None for it, as it does for any other unmapped role, and nothing is logged.
        /// </summary>
        public static Baseball.ConstBaseballScene.Area GetArea(Baseball.ConstBaseballScene.Role role)
        {
            if (toAreaDictionary.ContainsKey(role))
            {
                return toAreaDictionary[role];
            }

            return Baseball.ConstBaseballScene.Area.None;
        }
        
        /// <summary>
        /// Maps each non-batter role with a fixed spot to its area. It holds 49 entries: nine
        /// fielders, six umpires, three runners, two managers, three coaches and thirteen bench
        /// slots per team. The first, second and third base umpires map to the OutSide areas.
        /// Role.Batter is absent because ToArea handles it before this lookup.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role,
            Baseball.ConstBaseballScene.Area>
            toAreaDictionary = new System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role,
                Baseball.ConstBaseballScene.Area>
                {
                    {Baseball.ConstBaseballScene.Role.Pitcher, Baseball.ConstBaseballScene.Area.Pitcher},
                    {Baseball.ConstBaseballScene.Role.Catcher, Baseball.ConstBaseballScene.Area.Catcher},
                    {Baseball.ConstBaseballScene.Role.First, Baseball.ConstBaseballScene.Area.First},
                    {Baseball.ConstBaseballScene.Role.Second, Baseball.ConstBaseballScene.Area.Second},
                    {Baseball.ConstBaseballScene.Role.Third, Baseball.ConstBaseballScene.Area.Third},
                    {Baseball.ConstBaseballScene.Role.Shortstop, Baseball.ConstBaseballScene.Area.Shortstop},
                    {Baseball.ConstBaseballScene.Role.Left, Baseball.ConstBaseballScene.Area.Left},
                    {Baseball.ConstBaseballScene.Role.Center, Baseball.ConstBaseballScene.Area.Center},
                    {Baseball.ConstBaseballScene.Role.Right, Baseball.ConstBaseballScene.Area.Right},
                    {Baseball.ConstBaseballScene.Role.Umpire, Baseball.ConstBaseballScene.Area.Umpire},
                    {Baseball.ConstBaseballScene.Role.UmpireFirst, Baseball.ConstBaseballScene.Area.UmpireFirstOutSide},
                    {Baseball.ConstBaseballScene.Role.UmpireSecond, Baseball.ConstBaseballScene.Area.UmpireSecondOutSide},
                    {Baseball.ConstBaseballScene.Role.UmpireThird, Baseball.ConstBaseballScene.Area.UmpireThirdOutSide},
                    {Baseball.ConstBaseballScene.Role.UmpireLeft, Baseball.ConstBaseballScene.Area.UmpireLeft},
                    {Baseball.ConstBaseballScene.Role.UmpireRight, Baseball.ConstBaseballScene.Area.UmpireRight},
                    {Baseball.ConstBaseballScene.Role.Runner1st, Baseball.ConstBaseballScene.Area.Runner1st},
                  {Baseball.ConstBaseballScene.Role.Runner2nd, Baseball.ConstBaseballScene.Area.Runner2nd},
                    {Baseball.ConstBaseballScene.Role.Runner3rd, Baseball.ConstBaseballScene.Area.Runner3rd},
                    {Baseball.ConstBaseballScene.Role.ManagerVisitor, Baseball.ConstBaseballScene.Area.ManagerVisitor},
                    {Baseball.ConstBaseballScene.Role.ManagerHome, Baseball.ConstBaseballScene.Area.ManagerHome},
                    {Baseball.ConstBaseballScene.Role.Coach, Baseball.ConstBaseballScene.Area.Coach},
                    {Baseball.ConstBaseballScene.Role.Coach1st, Baseball.ConstBaseballScene.Area.Coach1st},
                    {Baseball.ConstBaseballScene.Role.Coach3rd, Baseball.ConstBaseballScene.Area.Coach3rd},
                    {Baseball.ConstBaseballScene.Role.BenchHome1, Baseball.ConstBaseballScene.Area.BenchHome01},
                    {Baseball.ConstBaseballScene.Role.BenchHome2, Baseball.ConstBaseballScene.Area.BenchHome02},
                    {Baseball.ConstBaseballScene.Role.BenchHome3, Baseball.ConstBaseballScene.Area.BenchHome03},
                    {Baseball.ConstBaseballScene.Role.BenchHome4, Baseball.ConstBaseballScene.Area.BenchHome04},
                    {Baseball.ConstBaseballScene.Role.BenchHome5, Baseball.ConstBaseballScene.Area.BenchHome05},
                    {Baseball.ConstBaseballScene.Role.BenchHome6, Baseball.ConstBaseballScene.Area.BenchHome06},
                    {Baseball.ConstBaseballScene.Role.BenchHome7, Baseball.ConstBaseballScene.Area.BenchHome07},
                    {Baseball.ConstBaseballScene.Role.BenchHome8, Baseball.ConstBaseballScene.Area.BenchHome08},
                    {Baseball.ConstBaseballScene.Role.BenchHome9, Baseball.ConstBaseballScene.Area.BenchHome09},
                    {Baseball.ConstBaseballScene.Role.BenchHome10, Baseball.ConstBaseballScene.Area.BenchHome10},
                    {Baseball.ConstBaseballScene.Role.BenchHome11, Baseball.ConstBaseballScene.Area.BenchHome11},
                    {Baseball.ConstBaseballScene.Role.BenchHome12, Baseball.ConstBaseballScene.Area.BenchHome12},
                    {Baseball.ConstBaseballScene.Role.BenchHome13, Baseball.ConstBaseballScene.Area.BenchHome13},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor1, Baseball.ConstBaseballScene.Area.BenchVisitor01},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor2, Baseball.ConstBaseballScene.Area.BenchVisitor02},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor3, Baseball.ConstBaseballScene.Area.BenchVisitor03},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor4, Baseball.ConstBaseballScene.Area.BenchVisitor04},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor5, Baseball.ConstBaseballScene.Area.BenchVisitor05},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor6, Baseball.ConstBaseballScene.Area.BenchVisitor06},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor7, Baseball.ConstBaseballScene.Area.BenchVisitor07},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor8, Baseball.ConstBaseballScene.Area.BenchVisitor08},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor9, Baseball.ConstBaseballScene.Area.BenchVisitor09},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor10, Baseball.ConstBaseballScene.Area.BenchVisitor10},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor11, Baseball.ConstBaseballScene.Area.BenchVisitor11},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor12, Baseball.ConstBaseballScene.Area.BenchVisitor12},
                    {Baseball.ConstBaseballScene.Role.BenchVisitor13, Baseball.ConstBaseballScene.Area.BenchVisitor13}
                };
        
        /// <summary>
        /// Only the nine fielding roles have a PosId; runners, umpires, coaches and bench roles are
        /// absent and take the error path in ToPosId.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role, ConstBaseballCommon.PosId> toPosIdDictionary =
            new System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role, ConstBaseballCommon.PosId>
            {
                { Baseball.ConstBaseballScene.Role.Pitcher, ConstBaseballCommon.PosId.Pitcher },
                { Baseball.ConstBaseballScene.Role.Catcher, ConstBaseballCommon.PosId.Catcher },
                { Baseball.ConstBaseballScene.Role.First, ConstBaseballCommon.PosId.First },
                { Baseball.ConstBaseballScene.Role.Second, ConstBaseballCommon.PosId.Second },
                { Baseball.ConstBaseballScene.Role.Third, ConstBaseballCommon.PosId.Third },
                { Baseball.ConstBaseballScene.Role.Shortstop, ConstBaseballCommon.PosId.Shortstop },
                { Baseball.ConstBaseballScene.Role.Left, ConstBaseballCommon.PosId.Left },
                { Baseball.ConstBaseballScene.Role.Center, ConstBaseballCommon.PosId.Center },
                { Baseball.ConstBaseballScene.Role.Right, ConstBaseballCommon.PosId.Right }
            };
        
        /// <summary>
        /// For the nine fielders this is the inverse of ToRole. For example, Role.Shortstop gives
        /// PosId.Shortstop, which ToRole turns back into Role.Shortstop. Any other role logs an
        /// error and yields PosId.None.
        /// </summary>
        public static ConstBaseballCommon.PosId ToPosId(this Baseball.ConstBaseballScene.Role r)
        {
            if (toPosIdDictionary.ContainsKey(r))
            {
                return toPosIdDictionary[r];
            }

            Debug.LogError($"cannot convert posId[ {r} ].");

            return ConstBaseballCommon.PosId.None;
        }

        /// <summary>
        /// Each listed case returns directly, and PosId.None maps to Role.Invalid without logging.
        /// An unlisted value reaches the default, which throws so that the catch below logs the
        /// exception carrying the value's name, and control then falls out to the Role.First
        /// fallback.
        /// </summary>
        public static Baseball.ConstBaseballScene.Role ToRole(this ConstBaseballCommon.PosId p)
        {
            try 
            {
                switch (p)
                {
                    case ConstBaseballCommon.PosId.None:
                        return Baseball.ConstBaseballScene.Role.Invalid;
                    case ConstBaseballCommon.PosId.Pitcher:
                        return Baseball.ConstBaseballScene.Role.Pitcher;
                    case ConstBaseballCommon.PosId.Catcher:
                        return Baseball.ConstBaseballScene.Role.Catcher;
                    case ConstBaseballCommon.PosId.First:
                        return Baseball.ConstBaseballScene.Role.First;
                    case ConstBaseballCommon.PosId.Second:
                        return Baseball.ConstBaseballScene.Role.Second;
                    case ConstBaseballCommon.PosId.Third:
                        return Baseball.ConstBaseballScene.Role.Third;
                    case ConstBaseballCommon.PosId.Shortstop:
                        return Baseball.ConstBaseballScene.Role.Shortstop;
                    case ConstBaseballCommon.PosId.Left:
                        return Baseball.ConstBaseballScene.Role.Left;
                    case ConstBaseballCommon.PosId.Right:
                        return Baseball.ConstBaseballScene.Role.Right;
                    case ConstBaseballCommon.PosId.Center:
                        return Baseball.ConstBaseballScene.Role.Center;
                    default:
                        throw new System.ArgumentOutOfRangeException(p.ToString());
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            // For example, PosId.FielderNum is not listed, so it is logged and returns Role.First,
            // the same result as a genuine PosId.First.
            return Baseball.ConstBaseballScene.Role.First;
        }
        
        /// <summary>
        /// For each fielder this gives the same area that Role.ToArea gives for the matching role,
        /// so PosId.Left and Role.Left both reach Area.Left. None maps to Area.None without
        /// logging, while an unlisted value is logged through the thrown exception and also ends as
        /// Area.None; only the log tells these two cases apart.
        /// </summary>
        public static Baseball.ConstBaseballScene.Area ToArea(this ConstBaseballCommon.PosId p)
        {
            try
            {
                switch (p)
                {
                    case ConstBaseballCommon.PosId.None:
                        return Baseball.ConstBaseballScene.Area.None;
                    case ConstBaseballCommon.PosId.Pitcher:
                        return Baseball.ConstBaseballScene.Area.Pitcher;
                    case ConstBaseballCommon.PosId.Catcher:
                        return Baseball.ConstBaseballScene.Area.Catcher;
                    case ConstBaseballCommon.PosId.First:
                        return Baseball.ConstBaseballScene.Area.First;
                    case ConstBaseballCommon.PosId.Second:
                        return Baseball.ConstBaseballScene.Area.Second;
                    case ConstBaseballCommon.PosId.Third:
                        return Baseball.ConstBaseballScene.Area.Third;
                    case ConstBaseballCommon.PosId.Shortstop:
                        return Baseball.ConstBaseballScene.Area.Shortstop;
                    case ConstBaseballCommon.PosId.Left:
                        return Baseball.ConstBaseballScene.Area.Left;
                    case ConstBaseballCommon.PosId.Right:
                        return Baseball.ConstBaseballScene.Area.Right;
                    case ConstBaseballCommon.PosId.Center:
                        return Baseball.ConstBaseballScene.Area.Center;
                    default:
                        throw new System.ArgumentOutOfRangeException(p.ToString());
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            return Baseball.ConstBaseballScene.Area.None;
        }
        
        /// <summary>
        /// Left is returned as a literal string and every other value goes through ToString. The
        /// result is therefore the member name, or the number for a value with no named member.
        /// </summary>
        public static string ToPositionName(this ConstBaseballCommon.PosId p)
        {
            try
            {
                switch (p)
                {
                    case ConstBaseballCommon.PosId.Left:
                        return "Left";
                    default:
                        return p.ToString();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            // Reached only if the block above throws; it returns the name of Area.None.
            return Baseball.ConstBaseballScene.Area.None.ToString();
        }
        
        /// <summary>
        /// Maps a fielding position to its roster slot; unlisted values are logged and become
        /// RosterType.First.
        /// </summary>
        public static ConstBaseballCommon.RosterType ToRosterType(this ConstBaseballCommon.PosId p)
        {
            try
            {
                switch (p)
                {
                    case ConstBaseballCommon.PosId.None:
                        return ConstBaseballCommon.RosterType.None;
                    case ConstBaseballCommon.PosId.Pitcher:
                        // Pitcher maps to RosterType.Sp rather than to a member named after the
                        // position.
                        return ConstBaseballCommon.RosterType.Sp;
                    case ConstBaseballCommon.PosId.Catcher:
                        return ConstBaseballCommon.RosterType.Catcher;
                    case ConstBaseballCommon.PosId.First:
                        return ConstBaseballCommon.RosterType.First;
                    case ConstBaseballCommon.PosId.Second:
                        return ConstBaseballCommon.RosterType.Second;
                    case ConstBaseballCommon.PosId.Third:
                        return ConstBaseballCommon.RosterType.Third;
                    case ConstBaseballCommon.PosId.Shortstop:
                        return ConstBaseballCommon.RosterType.Shortstop;
                    case ConstBaseballCommon.PosId.Left:
                        return ConstBaseballCommon.RosterType.Left;
                    case ConstBaseballCommon.PosId.Right:
                        return ConstBaseballCommon.RosterType.Right;
                    case ConstBaseballCommon.PosId.Center:
                        return ConstBaseballCommon.RosterType.Center;
                    // FielderNum is unlisted in ToRole and ToArea, but here it is given
                    // RosterType.Dh.
                    case ConstBaseballCommon.PosId.FielderNum:
                        return ConstBaseballCommon.RosterType.Dh;
                    default:
                        throw new System.ArgumentOutOfRangeException(p.ToString());
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            // As with ToRole, this fallback equals a real mapping, the one for PosId.First, so
            // only the log reveals the failure.
            return ConstBaseballCommon.RosterType.First;
        }

    }

    public static class BattingFormTypeExtension
    {
        /// <summary>
        /// Packs the twelve batting forms into 0 through 11 in groups of four: right-handed forms
        /// take 0 to 3, left-handed forms 4 to 7 and switch forms 8 to 11. For example,
        /// Left_LeftForm gives 6 and Switch_RightCommitmentForm gives 9. Any other value logs a
        /// warning and returns 0, the same as Right_NonRightForm.
        /// </summary>
        public static int ConvertTo(this Define.Player.BattingFormType t)
        {
            switch (t)
            {
                case Define.Player.BattingFormType.Right_NonRightForm:
                    return 0;
                case Define.Player.BattingFormType.Right_RightForm:
                    return 1;
                case Define.Player.BattingFormType.Right_RightFormAntiRight:
                    return 2;
                case Define.Player.BattingFormType.Right_RightBunt:
                    return 3;
                
                // Left_Invalid still takes slot 4, so the left-handed group starts at 4 and the
                // switch group at 8.
                case Define.Player.BattingFormType.Left_Invalid:
                    return 4;
                case Define.Player.BattingFormType.Left_NonLeftForm:
                    return 5;
                case Define.Player.BattingFormType.Left_LeftForm:
                    return 6;
                case Define.Player.BattingFormType.Left_LeftFormAntiRight:
                    return 7;
                
                case Define.Player.BattingFormType.Switch_RightNonCommitmentForm:
                    return 8;
                case Define.Player.BattingFormType.Switch_RightCommitmentForm:
                    return 9;
                case Define.Player.BattingFormType.Switch_LeftNonCommitmentForm:
                    return 10;
                case Define.Player.BattingFormType.Switch_LeftCommitmentForm:
                    return 11;
                
                default:
                    Debug.LogWarning($"cannot convert to int[ {t} ].");
                    return 0;
            }
        }
    }
    
    public static class PitchingFormTypeExtension
    {
        /// <summary>
        /// Numbers pitching forms within each hand. Right-handed forms give 0 to 7, and left-handed
        /// forms reuse 0 to 7 in matching order, so Right_RightFormRunner and Left_LeftFormRunner
        /// both give 5. The hand is not encoded in the result and must be known separately. Any
        /// other value logs a warning and returns 0.
        /// </summary>
        public static int ConvertTo(this Define.Player.PitchingFormType t)
        {
            switch (t)
            {
                case Define.Player.PitchingFormType.Right_NonRightForm:
                    return 0;
                case Define.Player.PitchingFormType.Right_RightForm:
                    return 1;
                case Define.Player.PitchingFormType.Right_RightFormAntiLeft:
                    return 2;
                case Define.Player.PitchingFormType.Right_RightBunt:
                    return 3;
                case Define.Player.PitchingFormType.Right_RightFormAntiSwitch:
                    return 4;
                case Define.Player.PitchingFormType.Right_RightFormRunner:
                    return 5;
                case Define.Player.PitchingFormType.Right_RightFormAntiLeftSwitch:
                    return 6;
                case Define.Player.PitchingFormType.Right_RightFormCommitment:
                    return 7;
                
                // Numbering restarts at 0 for the left-handed group.
                case Define.Player.PitchingFormType.Left_NonLeftForm:
                    return 0;
                case Define.Player.PitchingFormType.Left_LeftForm:
                    return 1;
                case Define.Player.PitchingFormType.Left_LeftFormAntiRight:
                    return 2;
                case Define.Player.PitchingFormType.Left_LeftBunt:
                    return 3;
                case Define.Player.PitchingFormType.Left_LeftFormAntiSwitch:
                    return 4;
                case Define.Player.PitchingFormType.Left_LeftFormRunner:
                    return 5;
                case Define.Player.PitchingFormType.Left_LeftFormAntiRightSwitch:
                    return 6;
                case Define.Player.PitchingFormType.Left_LeftFormCommitment:
                    return 7;
                
                default:
                    Debug.LogWarning($"cannot convert to int[ {t} ].");
                    return 0;
            }
        }
    }
    
    public static class TargetBaseIdExtension
    {
        /// <summary>
        /// Home maps to BaseId.Num, not BaseId.Home. BaseId.ToTargetBaseId turns both back into
        /// TargetBaseId.Home, so Home survives the round trip. Unlisted values, including Invalid,
        /// give BaseId.Invalid without logging.
        /// </summary>
        public static ConstBaseballCommon.BaseId ToBaseId(this ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            switch (targetBaseId)
            {
                case ConstBaseballCommon.TargetBaseId.Home:
                    return ConstBaseballCommon.BaseId.Num;
                case ConstBaseballCommon.TargetBaseId.First:
                    return ConstBaseballCommon.BaseId.First;
                case ConstBaseballCommon.TargetBaseId.Second:
                    return ConstBaseballCommon.BaseId.Second;
                case ConstBaseballCommon.TargetBaseId.Third:
                    return ConstBaseballCommon.BaseId.Third;
                default:
                    return ConstBaseballCommon.BaseId.Invalid;
            }
        }

        /// <summary>
        /// Targets map to the base areas such as FirstBase, which are separate from the fielder
        /// areas First, Second and Third that Role.ToArea returns. Unlisted values give Area.None
        /// without logging.
        /// </summary>
        public static Baseball.ConstBaseballScene.Area ToArea(this ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            switch (targetBaseId)
            {
                case ConstBaseballCommon.TargetBaseId.Home:
                    return Baseball.ConstBaseballScene.Area.Home;
                case ConstBaseballCommon.TargetBaseId.First:
                    return Baseball.ConstBaseballScene.Area.FirstBase;
                case ConstBaseballCommon.TargetBaseId.Second:
                    return Baseball.ConstBaseballScene.Area.SecondBase;
                case ConstBaseballCommon.TargetBaseId.Third:
                    return Baseball.ConstBaseballScene.Area.ThirdBase;
                default:
                    return Baseball.ConstBaseballScene.Area.None;
            }
        }
    }

    public static class BaseIdExtension
    {
        /// <summary>
        /// Both Home and Num give Area.Home, so the BaseId that TargetBaseId.ToBaseId produces for
        /// home still resolves to the Home area. For every target, converting through BaseId gives
        /// the same area as TargetBaseId.ToArea.
        /// </summary>
        public static Baseball.ConstBaseballScene.Area ToArea(this ConstBaseballCommon.BaseId baseId)
        {
            switch (baseId)
            {
                case ConstBaseballCommon.BaseId.Home:
                    return Baseball.ConstBaseballScene.Area.Home;
                case ConstBaseballCommon.BaseId.First:
                    return Baseball.ConstBaseballScene.Area.FirstBase;
                case ConstBaseballCommon.BaseId.Second:
                    return Baseball.ConstBaseballScene.Area.SecondBase;
                case ConstBaseballCommon.BaseId.Third:
                    return Baseball.ConstBaseballScene.Area.ThirdBase;
                case ConstBaseballCommon.BaseId.Num:
                    return Baseball.ConstBaseballScene.Area.Home;
                default:
                    return Baseball.ConstBaseballScene.Area.None;
            }
        }
        
        /// <summary>
        /// Inverse of TargetBaseId.ToBaseId: Home and Num both collapse to TargetBaseId.Home, the
        /// three bases map by name, and anything else gives TargetBaseId.Invalid.
        /// </summary>
        public static ConstBaseballCommon.TargetBaseId ToTargetBaseId(this ConstBaseballCommon.BaseId baseId)
        {
            switch (baseId)
            {
                case ConstBaseballCommon.BaseId.Home:
                case ConstBaseballCommon.BaseId.Num:
                    return ConstBaseballCommon.TargetBaseId.Home;
                case ConstBaseballCommon.BaseId.First:
                    return ConstBaseballCommon.TargetBaseId.First;
                case ConstBaseballCommon.BaseId.Second:
                    return ConstBaseballCommon.TargetBaseId.Second;
                case ConstBaseballCommon.BaseId.Third:
                    return ConstBaseballCommon.TargetBaseId.Third;
                default:
                    return ConstBaseballCommon.TargetBaseId.Invalid;
            }
        }
    }
}
