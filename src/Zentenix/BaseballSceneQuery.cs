/*
 * Static read-only queries over one at-bat's playback data: they classify the batted ball, choose
 * camera and cover areas, build per-fielder action lists, time throws to bases and compose result
 * labels. Most take a BaseballSceneAtBatData and walk two ordered lists on it,
 * fielderThrowingInfoList (one entry per throw) and runnerActionInfoList (one entry per runner);
 * the result of several checks depends on that list order. Some members also read shared state:
 * the BaseballPlaybackEngine.Instance singleton (field locations, throw timing table, persistent
 * scene data) and the static BaseballScenePersistentData.situationFlag bitmask. Those members need
 * the engine to exist before they are called. The larger queries reuse the smaller ones, such as
 * IsSteal, IsTargetBaseOut and IsDoublePlaySecondOrShort, so a change to a small predicate also
 * changes the larger answers built on it.
 */
namespace Zentenix
{
    /// <summary>
    /// Holds no instance state and no cache; every member is static, so the same inputs and engine
    /// state give the same answer in any call order.
    /// </summary>
    public class BaseballSceneQuery
    {
        /// <summary>
        /// Maps a batted result to a scene category. Extra-base totals are checked first, then
        /// outfield hits, then ball type combined with fielder zone. Example: a Liner hit for one
        /// base and fielded by Shortstop skips every total-base test and the outfield-hit test,
        /// then returns Liner from the ball-type switch.
        /// </summary>
        public static global::Zentenix.Baseball.ConstBaseballScene.BattedBall GetBattedBall(BaseballSceneBattedResultInfo result)
        {
            // The total-base tests come first and in descending order, so a three-base hit to Left
            // returns Over3 and never reaches HitOuter. A total of 4 or more always gives Over4,
            // whatever the result type.
            if (3 < result.m_battedTotalBases)
            {
                return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Over4;
            }
            if (2 < result.m_battedTotalBases)
            {
                return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Over3;
            }
            if (1 < result.m_battedTotalBases)
            {
                return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Over2;
            }
            // Only hits of one base or fewer reach this test. Outfield hits end here as HitOuter.
            // Infield hits fall through to the ball-type switch, as do outs, errors and fouls.
            if ((ConstBaseballCommon.BattedResultType.Hit == result.m_battedResultType))
            {
                switch (result.m_battedBallPosId)
                {
                    case ConstBaseballCommon.PosId.Left:
                    case ConstBaseballCommon.PosId.Center:
                    case ConstBaseballCommon.PosId.Right:
                        return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.HitOuter;
                }
            }
            // Each ball type splits into an outfield variant for Left, Center or Right and a plain
            // variant for every other fielder id.
            switch (result.m_battedBallType)
            {
                case ConstBaseballCommon.BattedBallType.Grounder:
                    // A bunt swing overrides the fielder zone, so a bunted grounder is GoroBunt
                    // even when Left fields it. Liners have no bunt variant.
                    if ((global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt == result.m_battedSwingType))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.GoroBunt;
                    }
                    switch (result.m_battedBallPosId)
                    {
                        case ConstBaseballCommon.PosId.Left:
                        case ConstBaseballCommon.PosId.Center:
                        case ConstBaseballCommon.PosId.Right:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.GoroOuter;
                        default:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Goro;
                    }

                case ConstBaseballCommon.BattedBallType.Liner:
                    switch (result.m_battedBallPosId)
                    {
                        case ConstBaseballCommon.PosId.Left:
                        case ConstBaseballCommon.PosId.Center:
                        case ConstBaseballCommon.PosId.Right:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.LinerOuter;
                        default:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Liner;
                    }

                case ConstBaseballCommon.BattedBallType.Fly:
                    if ((global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt == result.m_battedSwingType))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.FlyBunt;
                    }
                    switch (result.m_battedBallPosId)
                    {
                        case ConstBaseballCommon.PosId.Left:
                        case ConstBaseballCommon.PosId.Center:
                        case ConstBaseballCommon.PosId.Right:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.FlyOuter;
                        default:
                            return global::Zentenix.Baseball.ConstBaseballScene.BattedBall.Fly;
                    }

                // Ball types outside Grounder, Liner and Fly reach this throw, so callers must
                // pass a result whose type is one of those three.
                default:
                    throw new global::System.ArgumentOutOfRangeException(result.ToString());
            }
        }

        /// <summary>
        /// Picks the camera from the fielder who handles the ball. Pitcher, Catcher, First, Third,
        /// Right and any unlisted id always give FirstUp. Second, Shortstop and Center switch to
        /// Backnet only when a top runner exists. Left depends on hit status and ball direction.
        /// </summary>
        public static global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType GetCamera(BaseballSceneAtBatData atbatData)
        {
            switch (atbatData.BattedResultInfo.m_battedBallPosId)
            {
                case ConstBaseballCommon.PosId.Pitcher:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                case ConstBaseballCommon.PosId.Catcher:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                case ConstBaseballCommon.PosId.First:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                case ConstBaseballCommon.PosId.Second:
                    // BaseId.Invalid here means there is no top runner, so the FirstUp view is
                    // kept. Any valid base switches to Backnet.
                    if ((ConstBaseballCommon.BaseId.Invalid == atbatData.topRunnerBaseId))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                    }
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.Backnet;
                case ConstBaseballCommon.PosId.Shortstop:
                    if ((ConstBaseballCommon.BaseId.Invalid == atbatData.topRunnerBaseId))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                    }
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.Backnet;
                case ConstBaseballCommon.PosId.Third:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                case ConstBaseballCommon.PosId.Right:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                case ConstBaseballCommon.PosId.Center:
                    if ((ConstBaseballCommon.BaseId.Invalid == atbatData.topRunnerBaseId))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                    }
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.Backnet;
                case ConstBaseballCommon.PosId.Left:
                    // Left never looks at runners. A hit always uses Backnet. A non-hit uses
                    // Backnet only when its direction, converted from radians, is under 120
                    // degrees.
                    if ((atbatData.IsHit))
                    {
                        return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.Backnet;
                    }
                    else
                    {
                        // BattedBallDirection is in radians. Example: 1.9 rad × 57.2958 ≈ 108.9°,
                        // which is below 120, so the camera is Backnet. 2.2 rad ≈ 126° falls
                        // through to FirstUp.
                        if ((atbatData.BattedResultInfo.BattedBallDirection * global::UnityEngine.Mathf.Rad2Deg < 120f))
                        {
                            return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.Backnet;
                        }
                    }

                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
                // Covers PosId.None and any other id not listed above, so a result with no fielder
                // still gets a camera.
                default:
                    return global::Zentenix.Baseball.ConstBaseballScene.CameraPositionType.FirstUp;
            }
        }

        /// <summary>
        /// A null result gives false instead of throwing. A home run is a Hit with more than three
        /// total bases. This is the same threshold GetBattedBall uses for Over4, except that this
        /// test also requires the Hit result type.
        /// </summary>
        public static bool IsHR(BaseballSceneBattedResultInfo result)
        {
            if ((null == result))
            {
                return false;
            }

            return ((ConstBaseballCommon.BattedResultType.Hit == result.m_battedResultType) && (3 < result.m_battedTotalBases));
        }

        /// <summary>
        /// The answer comes only from the static situation bitmask, so it reflects shared scene
        /// state set elsewhere and stays the same until that flag is cleared.
        /// </summary>
        public static bool IsHRSwing(BaseballSceneAtBatData atbatData)
        {
            return ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_HOMERUN_SWING) != 0);
        }

        /// <summary>
        /// Returns -1 when no code applies. Otherwise it returns 0–2 for a right-handed batter
        /// whose ball goes under 67.5°, or 3–5 for a left-handed batter whose ball goes over
        /// 112.5°. Within each band the pitch course picks the offset.
        /// </summary>
        public static int getOppositeSideSwing(BaseballSceneAtBatData atbatData)
        {
            // A missing fielder id (None or a raw 0) or a catcher-fielded ball has no useful catch
            // angle, so it returns -1 before the batter spec is loaded.
            if ((atbatData.BattedResultInfo.m_battedBallPosId == ConstBaseballCommon.PosId.None) || (atbatData.BattedResultInfo.m_battedBallPosId == 0) || (atbatData.BattedResultInfo.m_battedBallPosId == ConstBaseballCommon.PosId.Catcher))
            {
                return -1;
            }

            global::PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
            // Atan2 takes the catch position's y before its x and returns radians in -π..π.
            // Converting to degrees gives, for example, (1,1) → 45° and (-1,1) → 135°.
            float angle = (global::UnityEngine.Mathf.Atan2(atbatData.BattedResultInfo.m_battedBallCatchPosition.y, atbatData.BattedResultInfo.m_battedBallCatchPosition.x) * global::UnityEngine.Mathf.Rad2Deg);
            bool isR = global::Zentenix.Define.Player.RightAndLeft.Right == spec.GetConcreteStrikesType();
            global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse stance = atbatData.GetPitchingCourseFromBatter();
            // Example: a right-handed batter with the ball at 45°. A course at or before Top
            // returns 2, a course at or after RowE returns 0, and any course between them returns
            // 1. These comparisons depend on PitchingCourse's enum order.
            if (isR && angle < 67.5f)
            {
                return stance <= global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.Top ? 2 : (stance >= global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.RowE ? 0 : 1);
            }
            else
            {
                // This is the mirror case for a non-right-handed batter with the ball past 112.5°.
                // It uses the same course thresholds, shifted by 3: Top or earlier gives 5, RowE
                // or later gives 3, otherwise 4. Angles between 67.5° and 112.5° give -1 for both
                // hands.
                if (!isR && 112.5f < angle)
                {
                    return stance <= global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.Top ? 5 : (stance >= global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.RowE ? 3 : 4);
                }
            }

            return -1;
        }

        /// <summary>
        /// Compares tech with the batter's technique ability against the pitcher's throwing hand:
        /// TechR when the pitcher throws right, TechL otherwise. The test is inclusive, so tech
        /// equal to the ability counts as true.
        /// </summary>
        public static bool IsOverTech(int tech, BaseballSceneAtBatData atbatData)
        {
            global::PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);
            return (global::Zentenix.Define.Player.RightAndLeft.Right == spec.ThrowsType) ? (tech <= atbatData.Batter.AbilityData.GetAbiliy(BaseballScenePlayerAbilityData.AbilityId.TechR)) : (tech <= atbatData.Batter.AbilityData.GetAbiliy(BaseballScenePlayerAbilityData.AbilityId.TechL));
        }

        /// <summary>
        /// A null at-bat gives false. The check reads the at-bat's own SwingType, not the batted
        /// result's swing type that GetBattedBall uses.
        /// </summary>
        public static bool IsBunt(BaseballSceneAtBatData atbatData)
        {
            return (null != atbatData) && (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt);
        }

        /// <summary>
        /// True only when the batter bunted, the entry at index 0 did not advance safely, and at
        /// least one of the entries at indices 1–3 did. All three conditions must hold.
        /// </summary>
        public static bool IsSacrificebunt(BaseballSceneAtBatData atbatData)
        {
            if (((atbatData.IsBatterBunt()) && (!IsMoveOnSuccess(atbatData, 0))))
            {
                // Stops at the first safe advance. Indices must stay within 1..3 because
                // IsMoveOnSuccess only indexes the list after isMoveOnRunner approves that index.
                for (int count = 1; count < 4; count++)
                {
                    if ((IsMoveOnSuccess(atbatData, count)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A runner counts only when isMoveOnRunner says it moved and its result is exactly Safe.
        /// Out and every other result give false, as does a runner that did not move.
        /// </summary>
        public static bool IsMoveOnSuccess(BaseballSceneAtBatData atbatData, int runnerIndex)
        {
            // This guard comes before runnerActionInfoList[runnerIndex], so the list is only read
            // for indices that isMoveOnRunner accepts.
            if ((atbatData.isMoveOnRunner(runnerIndex)))
            {
                BaseballSceneRunnerActionInfoRawData actionInfo = atbatData.runnerActionInfoList[runnerIndex];
                ConstBaseballCommon.RunnerResultType runnerResultType = actionInfo.ResultType;
                switch (runnerResultType)
                {
                    case ConstBaseballCommon.RunnerResultType.Safe:
                        return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Fails only for a squeeze play whose extra result is StealFail. Every other at-bat,
        /// squeeze or not, counts as safe.
        /// </summary>
        public static bool IsSqueezeToSafe(BaseballSceneAtBatData atbatData)
        {
            if (atbatData.IsSqueezePlay && (atbatData.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A Liner counts as a fly here, so every fly-based check below (catcher fly, infield foul
        /// fly, fly out) also matches liners. A null result gives false.
        /// </summary>
        public static bool IsFly(BaseballSceneBattedResultInfo result)
        {
            return (null != result) ? (result.m_battedBallType == ConstBaseballCommon.BattedBallType.Fly || result.m_battedBallType == ConstBaseballCommon.BattedBallType.Liner) : false;
        }

        public static bool IsCatcherGrounder(BaseballSceneBattedResultInfo result)
        {
            return ((result.m_battedBallType == ConstBaseballCommon.BattedBallType.Grounder) && (result.BattedBallPosId == ConstBaseballCommon.PosId.Catcher));
        }

        public static bool IsCatcherFly(BaseballSceneBattedResultInfo result)
        {
            return (IsFly(result) && (result.BattedBallPosId == ConstBaseballCommon.PosId.Catcher));
        }

        /// <summary>
        /// Needs three things: a fly or liner, the foul zone, and Catcher, Third or First as
        /// fielder. A foul fly caught by the Right fielder does not match.
        /// </summary>
        public static bool IsFoulFlyInfield(BaseballSceneBattedResultInfo result)
        {
            return ((IsFly(result)) && (result.IsFoulZone) && ((result.BattedBallPosId == ConstBaseballCommon.PosId.Catcher) || (result.BattedBallPosId == ConstBaseballCommon.PosId.Third) || (result.BattedBallPosId == ConstBaseballCommon.PosId.First)));
        }

        /// <summary>
        /// Errors count together with outs, so a dropped fly still reports as a fly out. Hits and
        /// fouls give false.
        /// </summary>
        public static bool IsFlyOut(BaseballSceneBattedResultInfo result)
        {
            if (IsFly(result))
            {
                if ((result.BattedResultType == ConstBaseballCommon.BattedResultType.Out) || (result.BattedResultType == ConstBaseballCommon.BattedResultType.Error))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the result label. Special cases return complete texts early: a failed bunt, a
        /// sacrifice or squeeze bunt with no outs or with an out at first, and a tag-up play.
        /// Otherwise it joins a fielder-position prefix with a result suffix. The early checks must
        /// stay before the result switch because they replace the whole label.
        /// </summary>
        public static string GetBattedName(BaseballSceneAtBatData atbatData, BaseballSceneData.DetailedResultData record)
        {
            TextManager textMgr = MonoBehaviourSingleton<TextManager>.Instance;
            string position_str = null;
            string result_suffix_str = null;
            // A failed bunt reuses the strikeout text and is checked before the bunt-type switch,
            // so a failed squeeze never reaches the sacrifice texts.
            if ((atbatData.isBuntFailed()))
            {
                return textMgr.GetText(TextId.PENNANT_STRIKE_OUT);
            }

            // With zero or fewer outs a sacrifice or squeeze bunt takes the same text id as a
            // one-base hit. With exactly one out and an out recorded at first, it takes the
            // sacrifice-bunt text. Any other out count breaks out and falls through to the tag-up
            // and result checks.
            switch (atbatData.GetBuntType())
            {
                case ConstBaseballCommon.BuntType.Sacrifice:
                case ConstBaseballCommon.BuntType.Squeeze:
                    if ((atbatData.Outs <= 0))
                    {
                        return textMgr.GetText(TextId.PENNANT_TOTAL_HIT_BEELINE);
                    }

                    if (((IsTargetBaseOut(atbatData, ConstBaseballCommon.TargetBaseId.First)) && (atbatData.Outs == 1)))
                    {
                        return textMgr.GetText(TextId.PENNANT_SACRIFICE_BANT_BEELINE);
                    }

                    break;
            }

            // The tag-up text wins over the batted result, so a caught fly with a tag-up never
            // gets the fly or position label.
            if ((atbatData.IsTagUpPlay))
            {
                return textMgr.GetText(TextId.PENNANT_SACRIFICE_FLY_TAGUP_BEELINE);
            }

            BaseballSceneBattedResultInfo result = record.result;
            // The label reads record.result, not atbatData.BattedResultInfo, so the two sources
            // must describe the same at-bat.
            switch (result.m_battedResultType)
            {
                case ConstBaseballCommon.BattedResultType.None:
                    switch (atbatData.PitBatResult)
                    {
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                            return textMgr.GetText(TextId.PENNANT_STRIKE_OUT);
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
                            return textMgr.GetText(TextId.PENNANT_FOUR_BALL);
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch:
                            return textMgr.GetText(TextId.PENNANT_DEAD_BALL);
                        // Any other non-batted outcome falls back to the strikeout text, so this
                        // branch always returns a text.
                        default:
                            return textMgr.GetText(TextId.PENNANT_STRIKE_OUT);
                    }

                // Uses the same total-base thresholds as GetBattedBall. Example: a total of 3
                // gives the triple suffix, and 1 or less gives the single-hit suffix.
                case ConstBaseballCommon.BattedResultType.Hit:
                    if ((3 < result.m_battedTotalBases))
                    {
                        result_suffix_str = textMgr.GetText(TextId.PENNANT_HOMERUN_SHORT);
                    }
                    else if ((2 < result.m_battedTotalBases))
                    {
                        result_suffix_str = textMgr.GetText(TextId.PENNANT_RBI_TRIPLE_SHORT);
                    }
                    else if ((1 < result.m_battedTotalBases))
                    {
                        result_suffix_str = textMgr.GetText(TextId.PENNANT_RBI_DOUBLE_SHORT);
                    }
                    else
                    {
                        result_suffix_str = textMgr.GetText(TextId.PENNANT_TOTAL_HIT_BEELINE);
                    }

                    break;
                case ConstBaseballCommon.BattedResultType.Foul:
                    result_suffix_str = textMgr.GetText(TextId.PENNANT_FOUL);
                    break;
                // Outs, errors and other result types are labeled by ball type. A fly in the foul
                // zone gets the foul suffix. A ball type not listed leaves the suffix null.
                default:
                    switch (result.m_battedBallType)
                    {
                        case ConstBaseballCommon.BattedBallType.Grounder:
                            result_suffix_str = textMgr.GetText(TextId.PENNANT_GROUNDER);
                            break;
                        case ConstBaseballCommon.BattedBallType.Fly:
                            if ((result.IsFoulZone))
                            {
                                result_suffix_str = textMgr.GetText(TextId.PENNANT_FOUL);
                            }
                            else
                            {
                                result_suffix_str = textMgr.GetText(TextId.PENNANT_FLY);
                            }

                            break;
                        case ConstBaseballCommon.BattedBallType.Liner:
                            result_suffix_str = textMgr.GetText(TextId.PENNNT_LINER);
                            break;
                    }

                    break;
            }

            // An id not listed, such as None, leaves the prefix null, so the label is the suffix
            // alone.
            switch (result.m_battedBallPosId)
            {
                case ConstBaseballCommon.PosId.First:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_FIRST);
                    break;
                case ConstBaseballCommon.PosId.Second:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_SECOND);
                    break;
                case ConstBaseballCommon.PosId.Third:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_THIRD);
                    break;
                case ConstBaseballCommon.PosId.Shortstop:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_SHORT);
                    break;
                case ConstBaseballCommon.PosId.Center:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_CENTER);
                    break;
                case ConstBaseballCommon.PosId.Left:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_LEFT);
                    break;
                case ConstBaseballCommon.PosId.Right:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_RIGHT);
                    break;
                case ConstBaseballCommon.PosId.Catcher:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_CATCHER);
                    break;
                case ConstBaseballCommon.PosId.Pitcher:
                    position_str = textMgr.GetText(TextId.COMM_SHORT_POSITION_PITCHER);
                    break;
                default:
                    break;
            }

            // C# string concatenation treats null as empty. A missing prefix or suffix shortens
            // the label and never throws. With both null, the label is "".
            return position_str + result_suffix_str;
        }

        /// <summary>
        /// Holds only in a Pitbat scene. Every pre-at-bat base slot must be non-negative, runs must
        /// have scored, and the outcome must be a walk or hit-by-pitch. Intentional walks are not
        /// listed.
        /// </summary>
        public static bool IsForcedRun(BaseballSceneAtBatData data)
        {
            if ((data.SceneType == global::Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat))
            {
                int[] preSituation = data.PreBaseSituation;
                // Slots 1–3 are read elsewhere as occupied bases when non-negative. This loop
                // checks every slot, slot 0 included, so all three bases plus slot 0 must hold a
                // value.
                foreach (int situation in preSituation)
                {
                    if (situation < 0)
                    {
                        return false;
                    }
                }

                // Zero runs gives false, even with the bases loaded and a walk.
                if ((0 < data.Run))
                {
                    switch (data.PitBatResult)
                    {
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
                        case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch:
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only at the batted result's fielding type, not at the throw list.
        /// </summary>
        public static bool IsErrorCatch(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A throwing error counts as a side error only when at least one throw's catching result
        /// is Side. A throwing error with no such catch gives false.
        /// </summary>
        public static bool IsSideError(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorThrow))
            {
                foreach (BaseballSceneFielderThrowingInfoRawData info in data.fielderThrowingInfoList)
                {
                    if ((info.m_catchingResult == ConstBaseballCommon.CatchingResult.Side))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same gate as IsSideError but looks for a CantCatch catch. Both can be true for
        /// one at-bat when the list holds both catch results.
        /// </summary>
        public static bool IsErrorRun(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorThrow))
            {
                foreach (BaseballSceneFielderThrowingInfoRawData info in data.fielderThrowingInfoList)
                {
                    if ((info.m_catchingResult == ConstBaseballCommon.CatchingResult.CantCatch))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// In this code BaseId.Num marks a run reaching home; the Equals helper maps
        /// TargetBaseId.Home onto it. Any runner entry aiming there makes this true.
        /// </summary>
        public static bool IsHomeIn(BaseballSceneAtBatData data)
        {
            foreach (BaseballSceneRunnerActionInfoRawData info in data.runnerActionInfoList)
            {
                if ((info.m_targetBaseId == ConstBaseballCommon.BaseId.Num))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects every throw that involves the role's fielder: as thrower, as catcher of a throw
        /// to a real base, or as backup. It then adds a cover entry for each base that fielder
        /// covers but has no catch recorded for. It returns null for a role with no fielder id or
        /// when nothing was collected.
        /// </summary>
        public static BaseballActionList GetActionList(global::Zentenix.Baseball.ConstBaseballScene.Role role, BaseballSceneAtBatData data)
        {
            ConstBaseballCommon.PosId posId = RoleExtension.ToPosId(role);
            if ((ConstBaseballCommon.PosId.None == posId))
            {
                return null;
            }

            System.Collections.Generic.List<BaseballSceneFielderThrowingInfoRawData> actionList = new System.Collections.Generic.List<BaseballSceneFielderThrowingInfoRawData>();
            // The else-if chain adds each throw at most once, and the thrower test comes first. A
            // fielder who both throws and catches a throw is therefore not listed twice.
            foreach (BaseballSceneFielderThrowingInfoRawData action in data.fielderThrowingInfoList)
            {
                if ((action.m_throwPlayerPosId == posId))
                {
                    actionList.Add(action);
                }
                else if ((action.m_catchPlayerPosId == posId))
                {
                    // A catch counts only when the throw has a real target. A catch with
                    // TargetBaseId.Invalid is skipped, unlike throws and backups.
                    if ((action.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid))
                    {
                        actionList.Add(action);
                    }
                }
                else if ((action.m_backupPlayerPosId == posId))
                {
                    actionList.Add(action);
                }
            }

            // The cover slot index is used as the base. Slot 0 is home, 1 is first, 2 is second
            // and 3 is third, the same meaning GetBaseCoverArea gives these slots.
            for (int cover = 0; cover < data.baseCoverFielderPosList.Length; cover++)
            {
                if ((data.baseCoverFielderPosList[cover] == posId))
                {
                    bool exist = false;
                    foreach (BaseballSceneFielderThrowingInfoRawData action in actionList)
                    {
                        // Any existing catch by this fielder suppresses the synthetic entry,
                        // whatever base that catch was at.
                        if ((action.m_catchPlayerPosId == data.baseCoverFielderPosList[cover]))
                        {
                            exist = true;
                        }
                    }

                    if (!exist)
                    {
                        BaseballSceneFielderThrowingInfoRawData raw = new BaseballSceneFielderThrowingInfoRawData();
                        raw.m_throwPlayerPosId = ConstBaseballCommon.PosId.None;
                        raw.m_throwingResult = ConstBaseballCommon.ThrowingResult.None;
                        raw.m_catchingResult = ConstBaseballCommon.CatchingResult.None;
                        raw.m_backupPlayerPosId = ConstBaseballCommon.PosId.None;
                        raw.m_catchPlayerPosId = data.baseCoverFielderPosList[cover];
                        // The index is cast straight to TargetBaseId, so the slot order of
                        // baseCoverFielderPosList must match TargetBaseId's numeric values.
                        raw.m_targetBaseId = (ConstBaseballCommon.TargetBaseId)((int)cover);
                        actionList.Add(raw);
                    }
                }
            }

            // Returns null rather than an empty wrapper, so callers can test for null alone.
            if ((0 < actionList.Count))
            {
                BaseballActionList actionListInfo = new BaseballActionList();
                actionListInfo.List = (actionList);
                actionListInfo.Role = (role);
                actionListInfo.BattedResultInfo = (data.BattedResultInfo);
                return actionListInfo;
            }

            return null;
        }

        /// <summary>
        /// Returns null for an empty list instead of throwing.
        /// </summary>
        public static BaseballSceneFielderThrowingInfoRawData GetFirstAction(BaseballSceneAtBatData data)
        {
            return (0 < data.fielderThrowingInfoList.Count) ? data.fielderThrowingInfoList[0] : null;
        }

        /// <summary>
        /// Finds a runner by its starting base. The Batter role starts at Home and RunnerN starts
        /// at base N. A null or empty list returns null silently. An unknown role logs an error and
        /// returns null. A known role with no matching runner also returns null.
        /// </summary>
        public static BaseballSceneRunnerActionInfoRawData GetRunnerAction(global::Zentenix.Baseball.ConstBaseballScene.Role role, BaseballSceneAtBatData data)
        {
            if (null != data.runnerActionInfoList && 0 < data.runnerActionInfoList.Count)
            {
                if (role == global::Zentenix.Baseball.ConstBaseballScene.Role.Batter)
                {
                    return global::System.Linq.Enumerable.FirstOrDefault<BaseballSceneRunnerActionInfoRawData>(data.runnerActionInfoList, (obj) => { return obj.CurrentBaseId == ConstBaseballCommon.BaseId.Home; });
                }
                else if (role == global::Zentenix.Baseball.ConstBaseballScene.Role.Runner1st)
                {
                    return global::System.Linq.Enumerable.FirstOrDefault<BaseballSceneRunnerActionInfoRawData>(data.runnerActionInfoList, (obj) => { return obj.CurrentBaseId == ConstBaseballCommon.BaseId.First; });
                }
                else if (role == global::Zentenix.Baseball.ConstBaseballScene.Role.Runner2nd)
                {
                    return global::System.Linq.Enumerable.FirstOrDefault<BaseballSceneRunnerActionInfoRawData>(data.runnerActionInfoList, (obj) => { return obj.CurrentBaseId == ConstBaseballCommon.BaseId.Second; });
                }
                else if (role == global::Zentenix.Baseball.ConstBaseballScene.Role.Runner3rd)
                {
                    return global::System.Linq.Enumerable.FirstOrDefault<BaseballSceneRunnerActionInfoRawData>(data.runnerActionInfoList, (obj) => { return obj.CurrentBaseId == ConstBaseballCommon.BaseId.Third; });
                }

                // Only roles other than the four above reach this log line. A known role with no
                // runner has already returned from FirstOrDefault.
                UnityEngine.Debug.LogError("not found runnder action info.");
                return null;
            }

            return null;
        }

        /// <summary>
        /// A steal needs both a runner whose action is Steal and a throw made by the Catcher. A
        /// steal with no catcher throw reports false.
        /// </summary>
        public static bool IsSteal(BaseballSceneAtBatData atBatData)
        {
            if (System.Linq.Enumerable.Any(atBatData.runnerActionInfoList, (obj) => { return obj.ActionType == ConstBaseballCommon.RunnerActionType.Steal; }))
            {
                if (System.Linq.Enumerable.Any(atBatData.fielderThrowingInfoList, (obj) => { return obj.m_throwPlayerPosId == ConstBaseballCommon.PosId.Catcher; }))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the stealing runner that a covering fielder should meet. It returns null when
        /// there is no steal or when the pitch was batted. Three rules are tried in order: a throw
        /// this fielder catches at a real base; else a throw to second, for the Second or Shortstop
        /// role only; else a backup on an over-throw error.
        /// </summary>
        public static BaseballSceneRunnerActionInfoRawData GetStealCoverAction(global::Zentenix.Baseball.ConstBaseballScene.Role role, BaseballSceneAtBatData atBatData)
        {
            if ((!IsSteal(atBatData)))
            {
                return null;
            }

            // Batted pitches are excluded even when IsSteal is true, so this helper serves only
            // non-batted steal scenes.
            if (atBatData.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted)
            {
                return null;
            }

            ConstBaseballCommon.PosId rolePos = RoleExtension.ToPosId(role);
            // Relay and Invalid targets are skipped because they do not map to a base a runner can
            // steal.
            BaseballSceneFielderThrowingInfoRawData baseCoverThrow = atBatData.fielderThrowingInfoList.Find((obj) => { return ((obj.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid) && (obj.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Relay) && (obj.m_catchPlayerPosId == rolePos)); });
            if ((null != baseCoverThrow))
            {
                ConstBaseballCommon.BaseId targetBaseId = TargetBaseIdExtension.ToBaseId(baseCoverThrow.m_targetBaseId);
                return atBatData.runnerActionInfoList.Find((obj) => { return (obj.ActionType == ConstBaseballCommon.RunnerActionType.Steal && obj.TargetBaseId == targetBaseId); });
            }
            else
            {
                // When no throw is caught by this fielder, a throw to second still links the
                // Second and Shortstop roles to the runner stealing second. Other roles fall
                // through to the error check.
                BaseballSceneFielderThrowingInfoRawData baseCoverThrowSecond = atBatData.fielderThrowingInfoList.Find((obj) => { return obj.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second; });
                if ((null != baseCoverThrowSecond))
                {
                    if ((role == global::Zentenix.Baseball.ConstBaseballScene.Role.Second || role == global::Zentenix.Baseball.ConstBaseballScene.Role.Shortstop))
                    {
                        ConstBaseballCommon.BaseId targetBaseId = TargetBaseIdExtension.ToBaseId(baseCoverThrowSecond.m_targetBaseId);
                        return atBatData.runnerActionInfoList.Find((obj) => { return obj.ActionType == ConstBaseballCommon.RunnerActionType.Steal && obj.TargetBaseId == targetBaseId; });
                    }
                }

                // Only over-throw errors let a backup fielder pick the runner heading for the base
                // the backed-up throw targeted.
                if ((atBatData.IsErrorThrowOver))
                {
                    BaseballSceneFielderThrowingInfoRawData beck = atBatData.fielderThrowingInfoList.Find((obj) => { return obj.m_backupPlayerPosId == rolePos; });
                    if ((null != beck))
                    {
                        ConstBaseballCommon.BaseId targetBaseId = TargetBaseIdExtension.ToBaseId(beck.m_targetBaseId);
                        return atBatData.runnerActionInfoList.Find((obj) => { return obj.ActionType == ConstBaseballCommon.RunnerActionType.Steal && obj.TargetBaseId == targetBaseId; });
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A Switch scene is never a fielding scene and a Fielding scene always is. A Pitbat scene
        /// is one only with a steal or a wild pitch, passed ball or uncaught third strike. Any
        /// other scene type gives false.
        /// </summary>
        public static bool IsFieldingScene(BaseballSceneAtBatData data)
        {
            if ((data.SceneType == global::Zentenix.Baseball.ConstBaseballScene.SceneType.Switch))
            {
                return false;
            }
            else if ((data.SceneType == global::Zentenix.Baseball.ConstBaseballScene.SceneType.Fielding))
            {
                return true;
            }
            else if ((data.SceneType == global::Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat))
            {
                foreach (BaseballSceneRunnerActionInfoRawData action in data.runnerActionInfoList)
                {
                    if ((action.ActionType == ConstBaseballCommon.RunnerActionType.Steal))
                    {
                        return true;
                    }
                }

                switch (data.PitBatResult)
                {
                    case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch:
                    case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall:
                    case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the starting base of the last stealing runner in list order, since the loop
        /// never breaks. With two steals, the later entry wins. With none, the result is Invalid.
        /// </summary>
        public static ConstBaseballCommon.BaseId GetStealBaseId(BaseballSceneAtBatData data)
        {
            ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Invalid;
            foreach (BaseballSceneRunnerActionInfoRawData action in data.runnerActionInfoList)
            {
                if ((action.ActionType == ConstBaseballCommon.RunnerActionType.Steal))
                {
                    baseId = action.CurrentBaseId;
                }
            }

            return baseId;
        }

        /// <summary>
        /// True when any stealing runner ends Safe. With a double steal, one safe runner is enough
        /// even if the other is out.
        /// </summary>
        public static bool CheckStealSuccess(BaseballSceneAtBatData data)
        {
            foreach (BaseballSceneRunnerActionInfoRawData action in data.runnerActionInfoList)
            {
                if ((action.ActionType == ConstBaseballCommon.RunnerActionType.Steal && ConstBaseballCommon.RunnerResultType.Safe == action.ResultType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts every runner whose action is Steal. Two or more means a double steal, so three
        /// stealing runners also count.
        /// </summary>
        public static bool checkDoubleSteal(BaseballSceneAtBatData data)
        {
            int stealCount = 0;
            foreach (BaseballSceneRunnerActionInfoRawData action in data.runnerActionInfoList)
            {
                if ((action.ActionType == ConstBaseballCommon.RunnerActionType.Steal))
                {
                    stealCount++;
                }
            }

            if ((2 <= stealCount))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first throw with a real thrower names the fielder who first handled the ball.
        /// Without one, the batted ball's fielder is used. If both are missing, an error is logged
        /// and None is returned.
        /// </summary>
        public static ConstBaseballCommon.PosId GetFirstCatcherPosId(BaseballSceneAtBatData data)
        {
            foreach (BaseballSceneFielderThrowingInfoRawData action in data.fielderThrowingInfoList)
            {
                if ((action.m_throwPlayerPosId != ConstBaseballCommon.PosId.None))
                {
                    return action.m_throwPlayerPosId;
                }
            }

            if ((ConstBaseballCommon.PosId.None != data.BattedResultInfo.BattedBallPosId))
            {
                return data.BattedResultInfo.BattedBallPosId;
            }

            UnityEngine.Debug.LogError("not found first catcher posId.");
            return ConstBaseballCommon.PosId.None;
        }

        /// <summary>
        /// False as soon as a runner at second or third has RosterType None. Otherwise true, which
        /// also covers a list with no runner at those bases.
        /// </summary>
        public static bool IsScoringPosition(BaseballSceneAtBatData data)
        {
            var actions2nd3rd = data.runnerActionInfoList.FindAll(delegate(BaseballSceneRunnerActionInfoRawData item) { return (item.CurrentBaseId == ConstBaseballCommon.BaseId.Third || item.CurrentBaseId == ConstBaseballCommon.BaseId.Second); });
            foreach (BaseballSceneRunnerActionInfoRawData action in actions2nd3rd)
            {
                if ((action.RosterType == ConstBaseballCommon.RosterType.None))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads slots 1–3 of the pre-at-bat base situation as first, second and third, with
        /// non-negative meaning occupied. Slot 0 is not read. Example: {x, 3, -1, 7} has first and
        /// third occupied and gives FirstAndThird.
        /// </summary>
        public static global::Zentenix.Baseball.ConstBaseballScene.BaseSituation GetBaseSituation(BaseballSceneAtBatData atbatData)
        {
            var s = atbatData.PreBaseSituation;
            if ((s[1] >= 0))
            {
                if ((s[2] >= 0))
                {
                    return ((s[3] >= 0)) ? global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.Full : global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.FirstAndSecond;
                }
                else
                {
                    return ((s[3] >= 0)) ? global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.FirstAndThird : global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.First;
                }
            }
            else
            {
                if ((s[2] >= 0))
                {
                    return ((s[3] >= 0)) ? global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.SecondAndThird : global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.Second;
                }
                return ((s[3] >= 0)) ? global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.Third : global::Zentenix.Baseball.ConstBaseballScene.BaseSituation.None;
            }
        }

        /// <summary>
        /// Computes the best score margin one play could give the team at bat: its lead plus the
        /// batter plus every runner on base. Example: runners on first and third make maxBackrun 3.
        /// Scores of 2 for this side and 4 for the other then give 2 − 4 + 3 = 1.
        /// </summary>
        public static int getMaxScoreDifferencePossibility(BaseballSceneAtBatData atbatData)
        {
            int maxBackrun = 1;
            for (int runner = 1; runner < 4; runner++)
            {
                if ((0 <= atbatData.PreBaseSituation[runner]))
                {
                    maxBackrun++;
                }
            }

            int mySide = (int)atbatData.TeamSide;
            // TeamSide is used as a 0/1 index into preScoreData, and 1 − mySide picks the other
            // team. Any other value would index outside the two slots.
            return atbatData.preScoreData[mySide] - atbatData.preScoreData[1 - mySide] + maxBackrun;
        }

        /// <summary>
        /// Pitcher and Catcher count as infield together with the four infielders. None and any
        /// unlisted id give PositionAreaType.None.
        /// </summary>
        public static ConstBaseballCommon.PositionAreaType GetPositionAreaType(ConstBaseballCommon.PosId posId)
        {
            switch (posId)
            {
                case ConstBaseballCommon.PosId.Pitcher:
                case ConstBaseballCommon.PosId.Catcher:
                case ConstBaseballCommon.PosId.First:
                case ConstBaseballCommon.PosId.Second:
                case ConstBaseballCommon.PosId.Third:
                case ConstBaseballCommon.PosId.Shortstop:
                    return ConstBaseballCommon.PositionAreaType.Infield;
                case ConstBaseballCommon.PosId.Left:
                case ConstBaseballCommon.PosId.Center:
                case ConstBaseballCommon.PosId.Right:
                    return ConstBaseballCommon.PositionAreaType.Outfield;
                default:
                    return ConstBaseballCommon.PositionAreaType.None;
            }
        }

        /// <summary>
        /// Home pairs with BaseId.Num, not with a home BaseId, matching how runner targets mark
        /// scoring. Relay and Invalid never match.
        /// </summary>
        public static bool Equals(ConstBaseballCommon.TargetBaseId targetBase, ConstBaseballCommon.BaseId baseId)
        {
            if ((((targetBase) == (ConstBaseballCommon.TargetBaseId.First)) && ((baseId) == (ConstBaseballCommon.BaseId.First))) || (((targetBase) == (ConstBaseballCommon.TargetBaseId.Second)) && ((baseId) == (ConstBaseballCommon.BaseId.Second))) || (((targetBase) == (ConstBaseballCommon.TargetBaseId.Third)) && ((baseId) == (ConstBaseballCommon.BaseId.Third))) || (((targetBase) == (ConstBaseballCommon.TargetBaseId.Home)) && ((baseId) == (ConstBaseballCommon.BaseId.Num))))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True if any throw in the list, relay legs included, targets the given base.
        /// </summary>
        public static bool CheckThrowBallToBase(BaseballSceneAtBatData atbatData, ConstBaseballCommon.TargetBaseId targetBase)
        {
            foreach (BaseballSceneFielderThrowingInfoRawData thtowingInfo in atbatData.fielderThrowingInfoList)
            {
                if (thtowingInfo.m_targetBaseId == targetBase)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Holds only in JustPlay playback. It passes each throw's list index, counted from 0, to
        /// IsTouchPlayThrowingIndex, so the index must advance on every iteration, matching or not.
        /// </summary>
        public static bool IsTouchPlayToTargetBase(BaseballSceneAtBatData atbatData, ConstBaseballCommon.TargetBaseId targetBase)
        {
            if ((BaseballPlaybackEngine.Instance.persistentData.scenePlayingType != BaseballScenePersistentData.ScenePlayingType.JustPlay))
            {
                return false;
            }

            ConstBaseballCommon.BaseId baseId = TargetBaseIdExtension.ToBaseId(targetBase);
            int index = 0;
            foreach (BaseballSceneFielderThrowingInfoRawData thtowingInfo in atbatData.fielderThrowingInfoList)
            {
                if ((thtowingInfo.m_targetBaseId == targetBase) && (atbatData.IsTouchPlayThrowingIndex(index)))
                {
                    return true;
                }

                index++;
            }

            return false;
        }

        /// <summary>
        /// Unlike CheckThrowBallToBase, a throw to the base counts only if its throwing result is
        /// BaseTouch.
        /// </summary>
        public static bool isBaseTouch(BaseballSceneAtBatData atbatData, ConstBaseballCommon.TargetBaseId targetBase)
        {
            foreach (BaseballSceneFielderThrowingInfoRawData thtowingInfo in atbatData.fielderThrowingInfoList)
            {
                if (thtowingInfo.m_targetBaseId == targetBase
                    && (thtowingInfo.m_throwingResult == ConstBaseballCommon.ThrowingResult.BaseTouch))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first throw in list order whose result is a side or over error, or null.
        /// Later error throws are ignored.
        /// </summary>
        public static BaseballSceneFielderThrowingInfoRawData GetErrorThrow(BaseballSceneAtBatData atbatData)
        {
            foreach (BaseballSceneFielderThrowingInfoRawData thtowingInfo in atbatData.fielderThrowingInfoList)
            {
                switch (thtowingInfo.m_throwingResult)
                {
                    case ConstBaseballCommon.ThrowingResult.ErrorSide:
                    case ConstBaseballCommon.ThrowingResult.ErrorOver:
                        return thtowingInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first runner entry in list order that targets home, then tests whether it
        /// started from currentBaseId. False when no runner scores.
        /// </summary>
        public static bool IsLastHomeinRunner(BaseballSceneAtBatData atbatData, ConstBaseballCommon.BaseId currentBaseId)
        {
            // ホーム生還のデータを検索.
            BaseballSceneRunnerActionInfoRawData homein = null;
            foreach (BaseballSceneRunnerActionInfoRawData info in atbatData.runnerActionInfoList)
            {
                if ((info.TargetBaseId == ConstBaseballCommon.BaseId.Num))
                {
                    homein = info;
                    break;
                }
            }

            if ((null != homein) && (homein.CurrentBaseId == currentBaseId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the walk-off runner. Counting occupied bases from third down to first, it returns
        /// the base of the runner who would push the count past the score gap. It returns Invalid
        /// when there are too few runners. The absolute gap is used, so it ignores which team
        /// leads.
        /// </summary>
        public static ConstBaseballCommon.BaseId getSayonaraRunner(BaseballSceneAtBatData atbatData)
        {
            int sayonararia = global::UnityEngine.Mathf.Abs(atbatData.preScoreData[0] - atbatData.preScoreData[1]);
            int count = 0;
            // Example: a gap of 1 with runners on third and first. Third makes count 1, which is
            // not above 1. First makes count 2, so it returns First. The cast assumes BaseId
            // values 1–3 are First–Third.
            for (int baseId = 3; 1 <= baseId; baseId--)
            {
                if ((0 <= atbatData.PreBaseSituation[baseId]))
                {
                    count++;
                    if ((sayonararia < count))
                    {
                        return (ConstBaseballCommon.BaseId)baseId;
                    }
                }
            }

            return ConstBaseballCommon.BaseId.Invalid;
        }

        /// <summary>
        /// Returns the last entry in list order whose roster type is non-negative, or null. The
        /// result therefore depends on runnerActionInfoList's ordering.
        /// </summary>
        public static BaseballSceneRunnerActionInfoRawData GetTopRunner(BaseballSceneAtBatData atbatData)
        {
            BaseballSceneRunnerActionInfoRawData top = null;
            foreach (BaseballSceneRunnerActionInfoRawData action in atbatData.runnerActionInfoList)
            {
                if ((0 <= action.m_rosterType))
                {
                    top = action;
                }
            }

            return top;
        }

        /// <summary>
        /// Same as GetTopRunner, but runners targeting home are skipped, so a scoring runner is
        /// never returned.
        /// </summary>
        public static BaseballSceneRunnerActionInfoRawData GetTopRunnerNotHomeIn(BaseballSceneAtBatData atbatData)
        {
            BaseballSceneRunnerActionInfoRawData top = null;
            foreach (BaseballSceneRunnerActionInfoRawData action in atbatData.runnerActionInfoList)
            {
                if ((0 <= action.m_rosterType) && (action.m_targetBaseId != ConstBaseballCommon.BaseId.Num))
                {
                    top = action;
                }
            }

            return top;
        }

        /// <summary>
        /// Adds throw flight times from a start point to the first real base target, measured on
        /// the ground plane. Relay legs end at relayPositon and become the next start. It returns
        /// true once a base leg is timed, or at an Invalid target with the time so far. It returns
        /// false when the list runs out without either.
        /// </summary>
        public static bool TryGetTotalSecondsGetToBase(out float seconds, global::UnityEngine.Vector3 from, global::UnityEngine.Vector3 relayPositon, BaseballSceneAtBatData data, BaseballBattedBallParameter.BattedDetail battedData, System.Collections.Generic.List<BaseballScenePersistentData.ThrowInformation> throwInformation)
        {
            seconds = 0f;
            global::UnityEngine.Vector3 localFrom = from;
            var engine = BaseballPlaybackEngine.Instance;
            for (int count = 0; count < data.fielderThrowingInfoList.Count; count++)
            {
                BaseballSceneFielderThrowingInfoRawData thtowingInfo = data.fielderThrowingInfoList[count];
                // An Invalid target ends the chain at once. seconds keeps the relay time already
                // added, which is 0 if this is the first entry.
                if ((ConstBaseballCommon.TargetBaseId.Invalid == thtowingInfo.m_targetBaseId))
                {
                    return true;
                }

                // Zeroing y keeps the distance horizontal, so throw height does not lengthen the
                // timed leg.
                if ((ConstBaseballCommon.TargetBaseId.Relay == thtowingInfo.m_targetBaseId))
                {
                    global::UnityEngine.Vector3 toDistance = relayPositon - localFrom;
                    toDistance.y = 0f;
                    var movementParam = engine.throwingBallParameter.GetMovementParameter(toDistance.magnitude);
                    seconds += movementParam.totalSeconds;
                    localFrom = relayPositon;
                }
                else
                {
                    // The target base goes to BaseId and then to a field area, whose stored
                    // location gives the leg's end point. Only this first base leg is timed before
                    // returning.
                    global::Zentenix.Baseball.ConstBaseballScene.Area area = BaseIdExtension.ToArea(TargetBaseIdExtension.ToBaseId(thtowingInfo.m_targetBaseId));
                    global::UnityEngine.Vector3 targetPosition = engine.locations[area].position;
                    global::UnityEngine.Vector3 toDistance = targetPosition - localFrom;
                    toDistance.y = 0f;
                    var movementParam = engine.throwingBallParameter.GetMovementParameter(toDistance.magnitude);
                    var touches = BaseballPlaybackEngine.Instance.persistentData.touchInformatinoList;
                    if (!touches.IsNullOrEmpty())
                    {
                        for (int touchIndex = 0; touchIndex < touches.Count; touchIndex++)
                        {
                            seconds += (movementParam.totalSeconds + touches[touchIndex].catchToTouchSecond);
                        }
                    }
                    else
                    {
                        seconds += movementParam.totalSeconds;
                    }

                    return true;
                }
            }

            // Reached only when every entry is a relay or the list is empty. seconds then holds
            // the relay time so far, or 0.
            return false;
        }

        /// <summary>
        /// Writes a throw time for each target into playtime. Steal throws are timed from the
        /// thrower's area, tag-up throws from `from`, and all others as a chain through relay and
        /// base points. Each time adds the matching catch-to-throw delay when throwInformation has
        /// an entry at that index. A null or empty throw list writes nothing.
        /// </summary>
        public static void GetTotalSecondsGetToBase(BaseballPlaytimeData playtime, global::UnityEngine.Vector3 from, global::UnityEngine.Vector3 relayPosition, BaseballSceneAtBatData data, System.Collections.Generic.List<BaseballScenePersistentData.ThrowInformation> throwInformation)
        {
            if (null != data.fielderThrowingInfoList && 0 < data.fielderThrowingInfoList.Count)
            {
                global::UnityEngine.Vector3 localFrom = from;
                var engine = BaseballPlaybackEngine.Instance;
                // Steal is checked before tag-up, so a scene with both a steal and a tag-up is
                // timed as a steal.
                if ((IsSteal(data)))
                {
                    for (int count = 0; count < data.fielderThrowingInfoList.Count; count++)
                    {
                        // Steal throws are not chained. Each one runs from its own thrower's area
                        // to its target area, measured flat, and localFrom is never moved.
                        float distance = global::Vector3Utility.FlattenMagnitude(GetAreaPosition(RoleExtension.ToArea(data.fielderThrowingInfoList[count].m_throwPlayerPosId))
                            , GetAreaPosition(TargetBaseIdExtension.ToArea(data.fielderThrowingInfoList[count].m_targetBaseId)));
                        var movementParam = engine.throwingBallParameter.GetMovementParameter(distance);
                        if ((null != throwInformation) && (count < throwInformation.Count))
                        {
                            movementParam.totalSeconds += throwInformation[count].catchToThrowSecond;
                        }

                        playtime.SetPlayingSeconds(data.fielderThrowingInfoList[count].m_targetBaseId, movementParam.totalSeconds);
                    }
                }
                else if ((data.IsTagUpPlay))
                {
                    // Every tag-up throw is measured from the same `from`, not from the previous
                    // target.
                    for (int count = 0; count < data.fielderThrowingInfoList.Count; count++)
                    {
                        float distance = global::Vector3Utility.FlattenMagnitude(from, GetAreaPosition(TargetBaseIdExtension.ToArea(data.fielderThrowingInfoList[count].m_targetBaseId)));
                        var movementParam = engine.throwingBallParameter.GetMovementParameter(distance);
                        if ((null != throwInformation) && (count < throwInformation.Count))
                        {
                            movementParam.totalSeconds += throwInformation[count].catchToThrowSecond;
                        }

                        playtime.SetPlayingSeconds(data.fielderThrowingInfoList[count].m_targetBaseId, movementParam.totalSeconds);
                    }
                }
                else
                {
                    // This chained branch stops at the first Invalid target and leaves later
                    // throws untimed. Relay legs set localFrom to the relay point.
                    for (int count = 0; count < data.fielderThrowingInfoList.Count; count++)
                    {
                        BaseballSceneFielderThrowingInfoRawData thtowingInfo = data.fielderThrowingInfoList[count];
                        // Returning here, not continuing, leaves any playtime entries past the
                        // Invalid throw unset.
                        if ((ConstBaseballCommon.TargetBaseId.Invalid == thtowingInfo.m_targetBaseId))
                        {
                            return;
                        }

                        if ((ConstBaseballCommon.TargetBaseId.Relay == thtowingInfo.m_targetBaseId))
                        {
                            float distance = global::Vector3Utility.FlattenMagnitude(localFrom, relayPosition);
                            var movementParam = engine.throwingBallParameter.GetMovementParameter(distance);
                            if ((null != throwInformation) && (count < throwInformation.Count))
                            {
                                movementParam.totalSeconds += throwInformation[count].catchToThrowSecond;
                            }

                            playtime.SetPlayingSeconds(thtowingInfo.m_targetBaseId, movementParam.totalSeconds);

                            localFrom = relayPosition;
                        }
                        else
                        {
                            global::Zentenix.Baseball.ConstBaseballScene.Area area = BaseIdExtension.ToArea(TargetBaseIdExtension.ToBaseId(thtowingInfo.m_targetBaseId));
                            global::UnityEngine.Vector3 targetPosition = engine.locations[area].position;
                            float distance = global::Vector3Utility.FlattenMagnitude(localFrom, targetPosition);
                            // Base-leg distance is shortened by 4 when it exceeds 8, then raised
                            // to at least 4. Examples: 10 → 6; 8.5 → 4.5; 8 stays 8; 3 → 4. The
                            // lower bound applies after the reduction.
                            if (8.0f < distance)
                            {
                                distance -= 4.0f;
                            }

                            if(distance < 4f)
                            {
                                distance = 4f;
                            }

                            BaseballAbstractBall.MovementParameter movementParam = null;
                            // Only the first throw, and only when the current batted ball's
                            // resultId is 8, picks a movement parameter variant from the
                            // FieldingId. FieldingId 0–3 gives variant 9, 4–5 gives variant 10,
                            // and any other value gives the default.
                            if (BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall.resultId == 8 && count == 0)
                            {
                                var integer = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall.GetInteger(ConstBattedBallCommon.IntegerParam.FieldingId);
                                switch (integer)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                        movementParam = engine.throwingBallParameter.GetMovementParameter(distance, 9);
                                        break;

                                    case 4:
                                    case 5:
                                        movementParam = engine.throwingBallParameter.GetMovementParameter(distance, 10);
                                        break;
                                    default:
                                        movementParam = engine.throwingBallParameter.GetMovementParameter(distance);
                                        break;
                                }

                            }
                            else
                            {
                                movementParam = engine.throwingBallParameter.GetMovementParameter(distance);
                            }

                            // throwInformation is optional and may be shorter than the throw list.
                            // Throws past its end keep their pure flight time.
                            if ((null != throwInformation) && (count < throwInformation.Count))
                            {
                                movementParam.totalSeconds += throwInformation[count].catchToThrowSecond;
                            }

                            playtime.SetPlayingSeconds(thtowingInfo.m_targetBaseId, movementParam.totalSeconds);

                            // The next leg starts at this base, so a throw to second and then to
                            // first is timed as two connected legs.
                            localFrom = targetPosition;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The listed quick pitching forms always count as quick. Any other form counts as quick
        /// only when a runner is on base.
        /// </summary>
        public static bool IsQuick(BaseballSceneAtBatData data)
        {
            global::PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Pitcher.PersonalInfo);
            switch (spec.PitchingForm1)
            {
                case global::Zentenix.Define.Player.PitchingFormType.SITA_RIGHT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.SITA_LEFT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.WAKI_RIGHT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.WAKI_LEFT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.EGGSAIDE_RIGHT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.EGGSAIDE_LEFT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.OVER_RIGHT_QUICK:
                case global::Zentenix.Define.Player.PitchingFormType.OVER_LEFT_QUICK:
                    return true;

                default:
                    return data.HasRunner;
            }
        }

        /// <summary>
        /// A fielder's choice never counts. Otherwise the first two throws must each record an out
        /// at their target bases. Throws after the second are ignored.
        /// </summary>
        public static bool IsDoublePlay(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FieldersChoice))
            {
                return false;
            }
            else if ((2 <= data.fielderThrowingInfoList.Count) && (IsTargetBaseOut(data, data.fielderThrowingInfoList[0].m_targetBaseId)) && (IsTargetBaseOut(data, data.fielderThrowingInfoList[1].m_targetBaseId)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the first throw gets an out and the second does not. It does not exclude
        /// fielder's choice, unlike IsDoublePlay.
        /// </summary>
        public static bool IsDoublePlayCorrupsed(BaseballSceneAtBatData data)
        {
            if ((2 <= data.fielderThrowingInfoList.Count) && (IsTargetBaseOut(data, data.fielderThrowingInfoList[0].m_targetBaseId)) && (!IsTargetBaseOut(data, data.fielderThrowingInfoList[1].m_targetBaseId)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Groups wild pitch, passed ball and uncaught third strike. IsFieldingScene and
        /// IsJustHomeIn test the same three outcomes separately.
        /// </summary>
        public static bool IsPassBall(BaseballSceneAtBatData data)
        {
            if ((data.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch) || (data.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall) || (data.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A relay or invalid target has no base, so it gives false. Otherwise any runner aiming at
        /// that base with result Out makes it true.
        /// </summary>
        public static bool IsTargetBaseOut(BaseballSceneAtBatData data, ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            if ((ConstBaseballCommon.TargetBaseId.Invalid == targetBaseId) || (ConstBaseballCommon.TargetBaseId.Relay == targetBaseId))
            {
                return false;
            }

            foreach (BaseballSceneRunnerActionInfoRawData action in data.runnerActionInfoList)
            {
                if ((action.TargetBaseId == TargetBaseIdExtension.ToBaseId(targetBaseId)) && (ConstBaseballCommon.RunnerResultType.Out == action.ResultType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires exactly two throws, made by Second and Shortstop in either order, and no
        /// fielder's choice. Any third throw makes it false.
        /// </summary>
        public static bool IsDoublePlaySecondOrShort(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FieldersChoice))
            {
                return false;
            }
            else if ((data.fielderThrowingInfoList.Count == 2))
            {
                if ((data.fielderThrowingInfoList[0].m_throwPlayerPosId == ConstBaseballCommon.PosId.Second) && (data.fielderThrowingInfoList[1].m_throwPlayerPosId == ConstBaseballCommon.PosId.Shortstop))
                {
                    return true;
                }
                else if ((data.fielderThrowingInfoList[0].m_throwPlayerPosId == ConstBaseballCommon.PosId.Shortstop) && (data.fielderThrowingInfoList[1].m_throwPlayerPosId == ConstBaseballCommon.PosId.Second))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A fine play counts for every grounder. For other balls it counts only when the first
        /// throw has no target, as when a catch ends the play. A fine play with no throws and no
        /// grounder gives false.
        /// </summary>
        public static bool IsFineplay(BaseballSceneAtBatData data)
        {
            if ((data.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay))
            {
                if ((data.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder))
                {
                    return true;
                }
                else if ((0 < data.fielderThrowingInfoList.Count))
                {
                    BaseballSceneFielderThrowingInfoRawData info = data.fielderThrowingInfoList[0];
                    if ((info.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Indexing the first throw is bounded because IsDoublePlaySecondOrShort runs first and
        /// guarantees exactly two throws. The &amp;&amp; short-circuits before the index when it is
        /// false.
        /// </summary>
        public static bool IsDoublePlayReceiver(BaseballSceneAtBatData data, global::Zentenix.Baseball.ConstBaseballScene.Role role)
        {
            if ((IsDoublePlaySecondOrShort(data)) && (data.fielderThrowingInfoList[0].m_catchPlayerPosId == RoleExtension.ToPosId(role)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks fixed throw patterns in order and returns the first match. Defaults are -1 and 0
        /// with false. The output values are passed on as given.
        /// </summary>
        public static bool TryGetFixedBattedDetail(out int integerParameter, out int battedResultId, BaseballSceneAtBatData data)
        {
            integerParameter = -1;
            battedResultId = 0;
            // Pattern one: the first throw is a base touch at first.
            if (0 < data.fielderThrowingInfoList.Count)
            {
                BaseballSceneFielderThrowingInfoRawData first = data.fielderThrowingInfoList[0];
                if ((first.m_throwingResult == ConstBaseballCommon.ThrowingResult.BaseTouch && first.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First))
                {
                    integerParameter = 0;
                    battedResultId = 10;
                    return true;
                }
            }

            // Pattern two: Third touches a base and then makes a real throw to first or second. A
            // real throw has a result that is neither None nor BaseTouch. A second throw to any
            // other target matches nothing here.
            if (1 < data.fielderThrowingInfoList.Count)
            {
                BaseballSceneFielderThrowingInfoRawData first = data.fielderThrowingInfoList[0];
                BaseballSceneFielderThrowingInfoRawData second = data.fielderThrowingInfoList[1];
                if ((first.m_throwPlayerPosId == ConstBaseballCommon.PosId.Third && first.m_throwingResult == ConstBaseballCommon.ThrowingResult.BaseTouch
                    && second.m_throwPlayerPosId == ConstBaseballCommon.PosId.Third
                    && second.m_throwingResult != ConstBaseballCommon.ThrowingResult.None
                    && second.m_throwingResult != ConstBaseballCommon.ThrowingResult.BaseTouch))
                {
                    if ((second.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First))
                    {
                        integerParameter = 9;
                        battedResultId = 10;
                        return true;
                    }
                    else if ((second.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second))
                    {
                        integerParameter = 10;
                        battedResultId = 10;
                        return true;
                    }
                }
            }

            // Pattern three: the first throw goes home and a second throw goes to an actual base.
            // Relay and Invalid are excluded for the second throw.
            if (1 < data.fielderThrowingInfoList.Count)
            {
                BaseballSceneFielderThrowingInfoRawData first = data.fielderThrowingInfoList[0];
                if ((ConstBaseballCommon.TargetBaseId.Home == first.m_targetBaseId))
                {
                    BaseballSceneFielderThrowingInfoRawData second = data.fielderThrowingInfoList[1];
                    if ((second.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Relay && second.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid))
                    {
                        integerParameter = -1;
                        battedResultId = 11;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True only on three balls, two strikes and two outs. Every other count gives false.
        /// </summary>
        public static bool isHitAndRun(BaseballSceneAtBatData data)
        {

            if ((data.BallCount == 3 && data.OutCount == 2 && data.StrikeCount == 2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Relay returns the relay point currently stored in persistent data. Invalid and any other
        /// id return Vector3.zero, which callers cannot tell apart from a real origin position.
        /// </summary>
        public static global::UnityEngine.Vector3 ToWorldPosition(ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            switch (targetBaseId)
            {
                case ConstBaseballCommon.TargetBaseId.Home:
                    return BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.Home].position;
                case ConstBaseballCommon.TargetBaseId.First:
                    return BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.FirstBase].position;
                case ConstBaseballCommon.TargetBaseId.Second:
                    return BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.SecondBase].position;
                case ConstBaseballCommon.TargetBaseId.Third:
                    return BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.ThirdBase].position;
                case ConstBaseballCommon.TargetBaseId.Relay:
                    return BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition;
                default:
                    return global::UnityEngine.Vector3.zero;
            }
        }

        /// <summary>
        /// Returns the catcher of the first throw to the base, in list order, or None when no throw
        /// targets it.
        /// </summary>
        public static ConstBaseballCommon.PosId GetBaseOnFielderPosId(BaseballSceneAtBatData atbatData, ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            foreach (BaseballSceneFielderThrowingInfoRawData fielder in atbatData.fielderThrowingInfoList)
            {
                if ((fielder.m_targetBaseId == targetBaseId))
                {
                    return fielder.m_catchPlayerPosId;
                }
            }

            return ConstBaseballCommon.PosId.None;
        }

        /// <summary>
        /// Chooses where a covering fielder stands by the cover slot they hold: home cover, first,
        /// second or third side. Slots 0–2 are read directly. Slot 3 is checked against the list
        /// length first. A fielder with no slot gets defaultArea.
        /// </summary>
        public static global::Zentenix.Baseball.ConstBaseballScene.Area GetBaseCoverArea(BaseballSceneAtBatData atbatData, ConstBaseballCommon.PosId fielderPosId, global::Zentenix.Baseball.ConstBaseballScene.Area defaultArea)
        {
            ConstBaseballCommon.BattedBallType battedType = atbatData.BattedResultInfo.m_battedBallType;
            if ((atbatData.baseCoverFielderPosList[0] == fielderPosId))
            {
                return global::Zentenix.Baseball.ConstBaseballScene.Area.HomeCover;
            }
            else if ((atbatData.baseCoverFielderPosList[1] == fielderPosId))
            {
                // With a runner on first the fielder takes the bag; without one, the first-base
                // side.
                return atbatData.isExistRunner(1) ? global::Zentenix.Baseball.ConstBaseballScene.Area.FirstBase : global::Zentenix.Baseball.ConstBaseballScene.Area.FirstBaseSide;
            }
            else if ((atbatData.baseCoverFielderPosList[2] == fielderPosId))
            {
                // && binds tighter than ||. A runner on first alone always sends the fielder to
                // the bag. A runner on second does so only on a fly or liner.
                if ((atbatData.isExistRunner(1) || atbatData.isExistRunner(2) && (battedType == ConstBaseballCommon.BattedBallType.Fly || battedType == ConstBaseballCommon.BattedBallType.Liner)))
                {
                    return global::Zentenix.Baseball.ConstBaseballScene.Area.SecondBase;
                }
                else if ((atbatData.BattedResultInfo.GetBattedBallCatchDirection() <= 90f))
                {
                    return global::Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideRight;
                }
                else
                {
                    return global::Zentenix.Baseball.ConstBaseballScene.Area.SecondBaseSideLeft;
                }
            }
            else if ((3 < atbatData.baseCoverFielderPosList.Length) && (atbatData.baseCoverFielderPosList[3] == fielderPosId))
            {
                return global::Zentenix.Baseball.ConstBaseballScene.Area.ThirdBaseSide;
            }

            return defaultArea;
        }

        /// <summary>
        /// True only for the Precomputed movement type.
        /// </summary>
        public static bool IsPrecomputedEnable(BaseballBattedBallParameter.BattedDetail detail)
        {
            return (BaseballBattedBallParameter.MovementType.Precomputed == detail.movementType);
        }

        /// <summary>
        /// Reads the engine's current at-bat, not a passed one. True when any runner targets the
        /// base. A target with no base id, such as relay, gives false before the list is read.
        /// </summary>
        public static bool IsRunnerStopped(ConstBaseballCommon.TargetBaseId targetBaseId)
        {
            var currentAtBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            var baseId = TargetBaseIdExtension.ToBaseId(targetBaseId);
            if ((ConstBaseballCommon.BaseId.Invalid == baseId))
            {
                return false;
            }

            var runnerList = currentAtBatData.runnerActionInfoList;
            foreach (var runnerInfo in runnerList)
            {
                if ((runnerInfo.TargetBaseId == baseId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True for a ball fielded in the infield, a wild pitch, a passed ball, an uncaught third
        /// strike or a double play. Outfield balls without those outcomes give false.
        /// </summary>
        public static bool IsJustHomeIn(BaseballSceneAtBatData atbatData)
        {
            if ((ConstBaseballCommon.PositionAreaType.Infield == GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId)))
            {
                return true;
            }

            if ((atbatData.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch))
            {
                return true;
            }

            if ((atbatData.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall))
            {
                return true;
            }

            if ((atbatData.PitBatResult == global::Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike))
            {
                return true;
            }

            if ((IsDoublePlay(atbatData)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first runner entry in list order whose stored target is home, or null when
        /// nobody scores.
        /// </summary>
        public static BaseballSceneRunnerActionInfoRawData GetLastHomeInRunnerData(BaseballSceneAtBatData atbatData)
        {
            // ホーム生還のデータを検索.
            BaseballSceneRunnerActionInfoRawData homein = null;
            foreach (BaseballSceneRunnerActionInfoRawData info in atbatData.runnerActionInfoList)
            {
                if ((info.m_targetBaseId == ConstBaseballCommon.BaseId.Num))
                {
                    homein = info;
                    break;
                }
            }

            return homein;
        }

        /// <summary>
        /// A runner is forced to a base when every base behind it is occupied. The batter forces
        /// first, so First always returns true. Example: runners on first and second make Third
        /// true, but Home needs first, second and third all occupied. Relay and Invalid give false.
        /// </summary>
        public static bool IsForceRunner(BaseballSceneAtBatData atbatData, ConstBaseballCommon.TargetBaseId target)
        {
            switch (target)
            {
                case ConstBaseballCommon.TargetBaseId.First:
                    return true;

                case ConstBaseballCommon.TargetBaseId.Second:
                    return (0 <= atbatData.preBaseSituationData[1]);

                case ConstBaseballCommon.TargetBaseId.Third:
                    return (0 <= atbatData.preBaseSituationData[2]) && (0 <= atbatData.preBaseSituationData[1]);

                case ConstBaseballCommon.TargetBaseId.Home:
                    return (0 <= atbatData.preBaseSituationData[3]) && (0 <= atbatData.preBaseSituationData[2]) && (0 <= atbatData.preBaseSituationData[1]);
            }

            return false;
        }

        /// <summary>
        /// Counts text elements, which are user-perceived characters rather than UTF-16 units.
        /// Names of 6–10 become half-width katakana and names of 1–5 full-width. Empty names and
        /// names over 10 stay unchanged. A null name makes the StringInfo constructor throw.
        /// </summary>
        public static string SetLabelParameter(string name)
        {
            global::System.Globalization.StringInfo strInfo = new global::System.Globalization.StringInfo(name);
            int elem = strInfo.LengthInTextElements;
            if ((0 < elem) && (elem <= 10))
            {
                if ((5 < elem))
                {
                    // フォント上余裕がないので半角にする.
                    name = StringConversion.ToKatakanaHalfFromKatakana(name);
                }
                else
                {
                    name = StringConversion.ToKatakanaFromKatakanaHalf(name);
                }
            }

            return name;
        }

        /// <summary>
        /// The first at-bat, index 0, always gives false. After that, a change of batting side from
        /// the previous at-bat marks the first pitch of a new half inning.
        /// </summary>
        public static bool IsFirstPitchToInning(BaseballSceneData sceneData)
        {
            if ((0 != sceneData.CurrentAtBatIndex))
            {
                var prevAtBatData = sceneData.GetAtBatData(sceneData.PreviousAtBatIndex);
                if (sceneData.CurrentAtBatData.TeamSide != prevAtBatData.TeamSide)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Index 0 has no previous at-bat and gives false. Otherwise it is true when the previous
        /// at-bat was a player-switch scene.
        /// </summary>
        public static bool IsSwitchPlayerToPrevScene(BaseballSceneData sceneData)
        {
            if ((0 != sceneData.CurrentAtBatIndex))
            {
                var prevAtBatData = sceneData.GetAtBatData(sceneData.PreviousAtBatIndex);
                if(global::Zentenix.Baseball.ConstBaseballScene.SceneType.Switch == prevAtBatData.SceneType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For a ball fielded on the first-base side (First or Right) or the third-base side (Third
        /// or Left), the sign of the cross product's y tells which side of that foul line the ball
        /// lies on. Any other fielder always counts as fair.
        /// </summary>
        public static bool IsFair(BaseballSceneAtBatData atbatData, global::UnityEngine.Vector3 ballPosition)
        {
            // ポジションのエリア位置からファウルゾーン判定
            global::UnityEngine.Vector3 homePos = BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.Home].position;
            global::UnityEngine.Vector3 linePos = new global::UnityEngine.Vector3();
            global::UnityEngine.Vector3 dir = new global::UnityEngine.Vector3();
            global::UnityEngine.Vector3 inLineDir = new global::UnityEngine.Vector3();
            switch (atbatData.BattedResultInfo.BattedBallPosId)
            {
                case ConstBaseballCommon.PosId.First:
                case ConstBaseballCommon.PosId.Right:
                    linePos = BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.FirstLine].position;
                    dir = global::Vector3Utility.FlattenDirection(homePos, linePos);
                    inLineDir = global::Vector3Utility.FlattenDirection(homePos, ballPosition);
                    // Both directions come from FlattenDirection, so only the y part of the cross
                    // product is non-zero. A negative value puts the ball on the fair side of the
                    // first-base line. Zero, on the line, gives false.
                    if (global::UnityEngine.Vector3.Cross(dir, inLineDir).y < 0)
                    {
                        return true;
                    }
                    break;
                case ConstBaseballCommon.PosId.Third:
                case ConstBaseballCommon.PosId.Left:
                    linePos = BaseballPlaybackEngine.Instance.locations[global::Zentenix.Baseball.ConstBaseballScene.Area.ThirdLine].position;
                    dir = global::Vector3Utility.FlattenDirection(homePos, linePos);
                    inLineDir = global::Vector3Utility.FlattenDirection(homePos, ballPosition);
                    if (global::UnityEngine.Vector3.Cross(dir, inLineDir).y > 0)
                    {
                        return true;
                    }
                    break;
                // Pitcher, Catcher, Second, Shortstop, Center and None skip the line test and
                // always count as fair.
                default:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a fielder zone to the umpire who watches it. First and Right go to UmpireFirst.
        /// Second, Shortstop and Center go to UmpireSecond. Third and Left go to UmpireThird.
        /// Catcher and Pitcher go to the home-plate Umpire. Anything else gives Invalid.
        /// </summary>
        public static global::Zentenix.Baseball.ConstBaseballScene.Role GetUmpireRoleInPosId(ConstBaseballCommon.PosId posId)
        {
            switch (posId)
            {
                case ConstBaseballCommon.PosId.First:
                case ConstBaseballCommon.PosId.Right:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.UmpireFirst;
                case ConstBaseballCommon.PosId.Second:
                case ConstBaseballCommon.PosId.Shortstop:
                case ConstBaseballCommon.PosId.Center:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.UmpireSecond;
                case ConstBaseballCommon.PosId.Third:
                case ConstBaseballCommon.PosId.Left:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.UmpireThird;
                case ConstBaseballCommon.PosId.Catcher:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.Umpire;
                case ConstBaseballCommon.PosId.Pitcher:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.Umpire;
                default:
                    return global::Zentenix.Baseball.ConstBaseballScene.Role.Invalid;
            }
        }

        /// <summary>
        /// With no engine instance it logs the area and returns Vector3.zero instead of throwing.
        /// The locations lookup itself is not guarded.
        /// </summary>
        public static global::UnityEngine.Vector3 GetAreaPosition(global::Zentenix.Baseball.ConstBaseballScene.Area area)
        {
            if (null != BaseballPlaybackEngine.Instance)
            {
                return BaseballPlaybackEngine.Instance.locations[area].position;
            }

            UnityEngine.Debug.LogError(string.Format("not found area position[ {0} ].", area));
            return global::UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Only outfield balls qualify. The catch position's x and y go onto the ground plane, and
        /// a distance of 0.99 or more from the origin counts as a fence play. Example: (0.7, 0.7)
        /// has length ≈ 0.99 and qualifies.
        /// </summary>
        public static bool IsFencePlay(BaseballSceneAtBatData atbatData)
        {
            if (ConstBaseballCommon.PositionAreaType.Outfield == GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId))
            {
                float distance = global::Vector3Utility.FlattenMagnitude(global::UnityEngine.Vector3.zero, new global::UnityEngine.Vector3(atbatData.BattedResultInfo.m_battedBallCatchPosition.x, 0f, atbatData.BattedResultInfo.m_battedBallCatchPosition.y));
                if (0.99f <= distance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a liner fielded by the pitcher. A liner fielded by any other infielder
        /// gives false.
        /// </summary>
        public static bool IsPitcherLiner(BaseballSceneAtBatData atbatData)
        {
            return (ConstBaseballCommon.PosId.Pitcher == atbatData.BattedResultInfo.BattedBallPosId)
                && (ConstBaseballCommon.BattedBallType.Liner == atbatData.BattedResultInfo.BattedBallType);
        }

        /// <summary>
        /// A bunt counts as a bunt fly out when the ball is a fly or liner and the result is Out.
        /// Errors do not count, unlike IsFlyOut.
        /// </summary>
        public static bool IsBuntFlyOut(BaseballSceneAtBatData atbatData)
        {
            bool isSac = false;
            if (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt)
            {
                if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly
                    || atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
                {
                    if (atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out)
                    {
                        isSac = true;
                    }
                }
            }

            return isSac;
        }

        /// <summary>
        /// First requires the running-catch-on-base bit in the shared static flag. Then the catcher
        /// of the first throw, converted to a role, must equal the given role.
        /// </summary>
        public static bool IsRunningCatchOnBase(BaseballSceneAtBatData atbatData, global::Zentenix.Baseball.ConstBaseballScene.Role role)
        {
            if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_RUNNING_CATCH_ON_BASE) == 0)
            {
                return false;
            }

            return RoleExtension.ToRole(atbatData.fielderThrowingInfoList[0].m_catchPlayerPosId) == role;

        }
    }
}
