/*
 * Builds, for one pitch of an at-bat, a table that maps each catcher animation clip name to the
 * asset path of the variant that should replace it. GetPair is the only public entry. It starts an
 * empty table and adds the random act clip and the catch-course clips. Then it adds the catcher's
 * steal throw when one applies, one branch chosen by the pitch result, and finally the tag-play
 * clips. Each choice indexes the ClipInfo entries of animationOverrideClip with a variant number
 * derived from batter, catcher and pitcher handedness, runners, outs, score, inning half and
 * catching course. Later steps either skip clips already present or remove and re-add them, so the
 * order of calls decides which variant wins; clips set through SetOverrideAnimation are also
 * recorded in overrideAnimationNameDictionary, which GetPair clears on each call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// Keeps no per-pitch state beyond the name table, which GetPair rebuilds, so one instance can
    /// serve successive pitches.
    /// </summary>
    public class BaseballAnimationOverrideCatcher : IBaseballAnimationOverride
    {        
        /// <summary>
        /// Every step reads this, so it must be assigned before GetPair runs. Indexing it by an
        /// original clip name yields a ClipInfo whose overrideClipName list and GetAssetPath(index)
        /// give the variant name and asset path for a variant number.
        /// </summary>
        public BaseballAnimationOverrideClip animationOverrideClip;

        /// <summary>
        /// Maps original clip name to chosen override clip name and is filled only by
        /// SetOverrideAnimation. Clips added straight into the path table (act, catch set, post,
        /// hit, sign) do not appear here. GetPair replaces it with a new empty dictionary each
        /// call, so it reflects only the latest pitch.
        /// </summary>
        public Dictionary<string, string> overrideAnimationNameDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Adds one variant to both the path table and the name table, each only when the original
        /// name is not yet a key. The first caller for a clip therefore keeps it, and later calls
        /// for the same clip are ignored without error. For example, a steal throw to second stores
        /// C_CAT_ACT variant 1, and a later HitByPitch request for 21 leaves it unchanged.
        /// </summary>
        private void SetOverrideAnimation(Dictionary<string, string> dict, string originalClipName, int overrideClipIndex)
        {
            // One ClipInfo feeds both tables: its asset path at the index goes to the path table,
            // and its overrideClipName entry at the same index goes to the name table.
            BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[originalClipName];
            if (!dict.ContainsKey(originalClipName))
            {
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(overrideClipIndex));
            }
            if (!overrideAnimationNameDictionary.ContainsKey(originalClipName))
            {
                overrideAnimationNameDictionary.Add(originalClipName, animationOverrideClip[originalClipName].overrideClipName[overrideClipIndex]);
            }
        }

        /// <summary>
        /// Returns a new dictionary keyed by original clip name with asset paths as values. Steps
        /// run in a fixed order: Act, Catch, optional Steal, the result branch, then TouchPlay. Act
        /// and the catch clips use Dictionary.Add, which throws ArgumentException on a repeated
        /// key, so they must run first on the empty table. Result branches that touch C_POST remove
        /// it before adding, so they override whatever Catch chose.
        /// </summary>
        public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            Vector3 precompiledPosition = precompiledData.battedBallPosition;

            // Reset here rather than per clip, so the first-write-wins rule of
            // SetOverrideAnimation applies within one pitch and never carries over from the
            // previous one.
            overrideAnimationNameDictionary = new Dictionary<string, string>();

            // Runs first on the fresh table, so its plain Add cannot collide with another key.
            Act(dict, atbatData);

            // Must precede the result branch, because WildPitch, PassBall and Intentional replace
            // the C_POST that Catch may add here.
            Catch(dict, atbatData, precompiledData);

            // The steal throw is set before the result branch so its C_CAT_ACT variant takes
            // precedence; strikeout or hit-by-pitch requests for the same clip are then ignored by
            // SetOverrideAnimation.
            if (IsCatchStealing(atbatData))
            {
                Steal(dict, atbatData);
            }

            // Selects at most one branch. Walk and any result not listed add nothing beyond the
            // common clips.
            switch (atbatData.PitBatResult)
            {
                case ConstBaseballScene.PitBatType.StrikeOut:
                    StrikeOut(dict, atbatData);
                    break;

                case ConstBaseballScene.PitBatType.Walk:
                    break;

                case ConstBaseballScene.PitBatType.Batted:
                    Batted(dict, atbatData, precompiledData);
                    // Sign adds C_SIGN with a plain Add; nothing earlier in GetPair sets that key,
                    // so it cannot collide here.
                    Sign(dict, atbatData);

                    // On a wasted squeeze the batted ball also gets the intentional C_POST.
                    // Intentional replaces any C_POST that Catch already set for this pitch.
                    if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_MASK) != 0)
                    {
                        Intentional(dict, atbatData);
                    }

                    break;

                // Passed balls and uncaught third strikes share the same course-based C_POST
                // replacement.
                case ConstBaseballScene.PitBatType.PassedBall:
                case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                    PassBall(dict, atbatData, precompiledData);
                    break;

                case ConstBaseballScene.PitBatType.WildPitch:
                    // Wild pitches always end with a fixed C_POST variant regardless of course.
                    WildPitch(dict, atbatData, precompiledData);
                    break;

                case ConstBaseballScene.PitBatType.HitByPitch:
                    // Only sets C_CAT_ACT, and only when Steal has not already filled it.
                    HitByPitch(dict, atbatData);
                    break;

                case ConstBaseballScene.PitBatType.Intentional:
                    // An intentional walk result replaces the C_POST that Catch chose.
                    Intentional(dict, atbatData);
                    break;

                default:
                    break;
            }
 
            // 場合によるので、現在はすべての投球で判定する
            TouchPlay(dict, atbatData);
            
            return dict;
        }

        /// <summary>
        /// Picks a random C_SIT_ACT variant. BaseballRandom.Range receives zero, the number of
        /// override names, and the clip name as a third argument, and the result is added with Add,
        /// so Act must run against a table that does not yet hold this clip.
        /// </summary>
        private void Act(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_SIT_ACT];
            int index = BaseballRandom.Range(0, clipInfo.overrideClipName.Count, ConstAnimationClipName.C_SIT_ACT);
            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(index));
        }

        private void Catch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            // The corrected course has already folded high pitches into middle rows and mirrored
            // sides for right-throwing catchers; see GetCorrectedCatchingCourse.
            ConstBaseballScene.CatchingCourse catchingCourse = GetCorrectedCatchingCourse(atbatData, precompiledData);

            // When the course is None, none of the catch clips, including C_POST, are added here.
            if (catchingCourse != ConstBaseballScene.CatchingCourse.None)
            {
                // Two indexes are kept. catchingCourseIndex drives C_SET_LP, C_CAT_PRE and C_CAT,
                // while orgCatchingCourseIndex drives only C_SET and may be shifted by the
                // bound-ball adjustment below.
                int catchingCourseIndex = (int)catchingCourse;
                int orgCatchingCourseIndex = catchingCourseIndex;

                // These specs are fetched once and shared by the index adjustment and the C_POST
                // table further down.
                global::PlayerSpec pitcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);
                global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);
				global::PlayerSpec batterSpec  = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);

                // Set only by the bound-ball shift below and read only by the bound squeeze C_POST
                // table.
                bool flagAddedCatchingCourse = false;

                // ランナーがいる場合は引数が異なる
                if (atbatData.HasRunner)
                {
                    // With runners on, each clip uses a second bank of nine variants, so the index
                    // moves up by nine; a course with int value 4 becomes 13.
                    catchingCourseIndex += 9;

                    // Reads the breaking ball type from the playback engine singleton's persistent
                    // data, so BaseballPlaybackEngine.Instance must exist before GetPair is
                    // called.
                    if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
                    {
                        // ランナーあり、ボウンド、右打者
                        if (orgCatchingCourseIndex >= 3 && pitcherSpec.ThrowsType == Define.Player.RightAndLeft.R && catcherSpec.ThrowsType == Define.Player.RightAndLeft.L && batterSpec.StrikesType == Define.Player.RightAndLeft.R)
                        {
                            // Shifts the C_SET index down by three within the first bank. Example:
                            // course value 4, runner, right-throwing pitcher, left-throwing
                            // catcher, right-hitting batter on a bound ball gives 4 - 3 = 1, then
                            // 10 for C_SET, while the other catch clips use 13. The guard of at
                            // least 3 keeps the result at zero or above.
                            orgCatchingCourseIndex -= 3;
                            flagAddedCatchingCourse = true;
                        }
                        // ランナーあり、ボウンド、左打者
                        else if (orgCatchingCourseIndex <= 5 && pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L && catcherSpec.ThrowsType == Define.Player.RightAndLeft.R && batterSpec.StrikesType == Define.Player.RightAndLeft.L)
                        {
                            // The mirror case shifts up by three: course value 2 under the
                            // left-batter conditions gives 5, then 14 for C_SET, while the other
                            // catch clips use 11. The guard of at most 5 keeps the result at 8 or
                            // below before the runner offset.
                            orgCatchingCourseIndex += 3;
                            flagAddedCatchingCourse = true;
                        }
                    }

                    // Added after the shift so the plus or minus three stays inside the first bank
                    // before the runner offset is applied.
                    orgCatchingCourseIndex += 9;
                }

                BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_SET];
                // C_SET is the only catch clip that takes the adjusted index.
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(orgCatchingCourseIndex));

                clipInfo = animationOverrideClip[ConstAnimationClipName.C_SET_LP];
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(catchingCourseIndex));

                clipInfo = animationOverrideClip[ConstAnimationClipName.C_CAT_PRE];
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(catchingCourseIndex));

                clipInfo = animationOverrideClip[ConstAnimationClipName.C_CAT];
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(catchingCourseIndex));

                // C_POST depends on whether BaseballSceneQuery reports a squeeze that ends safe.
                // When it does, a post clip is chosen only for bound balls; otherwise no C_POST is
                // added in that case.
                clipInfo = animationOverrideClip[ConstAnimationClipName.C_POST];
                // Not a safe squeeze: only batter side and catcher throwing arm matter. Both left
                // or both right gives 21, and opposite sides give 20. Any StrikesType other than L
                // takes the right-batter branch.
                if (!BaseballSceneQuery.IsSqueezeToSafe(atbatData))
                {
                    // 左打
                    if (batterSpec.StrikesType == Define.Player.RightAndLeft.L)
                    {
                        // 左投
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(21));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(20));
                        }
                    }
                    // 右打
                    else
                    {
                        // 左投
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(20));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(21));
                        }
                    }
                }
                else if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
                {
                    // for Bound

                    // 左打
                    if (batterSpec.StrikesType == Define.Player.RightAndLeft.L)
                    {
                        // 左投
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            // ランナーあり
                            if (atbatData.HasRunner)
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    // Example: left batter, left-throwing catcher, runner on,
                                    // left-throwing pitcher gives 11; the same with a
                                    // right-throwing pitcher gives 9.
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(11));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(9));
                                }
                            }
                            else
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(17));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(15));
                                }
                            }
                        }
                        else
                        {
                            if (atbatData.HasRunner)
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    // Left batter, right-throwing catcher, runner, left-throwing
                                    // pitcher: variant 6 only when the C_SET index was shifted up
                                    // by three above, otherwise 8.
                                    if (flagAddedCatchingCourse)
                                    {
                                        dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(6));
                                    }
                                    else
                                    {
                                        dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(8));
                                    }

                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(10));
                                }
                            }
                            else
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(14));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(16));
                                }
                            }
                        }
                    }
                    // 右打
                    else
                    {
                        // 左投
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            if (atbatData.HasRunner)
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(10));
                                }
                                else if (flagAddedCatchingCourse)
                                {
                                    // Right batter, left-throwing catcher, runner, non-left
                                    // pitcher: the case that may have shifted the C_SET index down
                                    // by three takes 6, otherwise 8.
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(6));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(8));
                                }
                            }
                            else
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(16));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(14));
                                }
                            }
                        }
                        else
                        {
                            if (atbatData.HasRunner)
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(9));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(11));
                                }
                            }
                            else
                            {
                                // 左投
                                if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(15));
                                }
                                else
                                {
                                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(17));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the catcher's C_HIT pose after contact. Balls the catcher handles (CastoffMask
        /// true) get a dash variant aimed at the ball's position. Otherwise, with runners on, a
        /// home run gives 4 and anything else gives 2; with bases empty, a ball to left, center or
        /// right field gives 0 and any other position gives 1.
        /// </summary>
        private void Batted(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            if (this.CastoffMask(atbatData))
            {
				bool bCatcherGrounder = BaseballSceneQuery.IsCatcherGrounder(atbatData.BattedResultInfo);
                // The dash variant comes from the precompiled batted ball position: 9 or 10 behind
                // the plate, otherwise 5 to 8 by side and runners.
                int  nDashAnimationClipIndex = this._getDashAnimationClipIndex(precompiledData.battedBallPosition, atbatData.HasRunner, bCatcherGrounder);

                BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_HIT];
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(nDashAnimationClipIndex));
            }
            // 常時走らせるポーズでは杓子定規に方向が決まらない為
            else if (atbatData.HasRunner)
            {
                if (atbatData.IsHR)
                {
                    BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_HIT];
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(4));
                }
                else
                {
                    BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_HIT];
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(2));
                }
            }
            else
            {
                ConstBaseballCommon.PosId posId = atbatData.BattedResultInfo.BattedBallPosId;
                // Example: bases empty and a ball whose position is the pitcher falls through to
                // variant 1.
                if (posId == ConstBaseballCommon.PosId.Left || posId == ConstBaseballCommon.PosId.Center || posId == ConstBaseballCommon.PosId.Right)
                {
                    BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_HIT];
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(0));
                }
                else
                {
                    BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_HIT];
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(1));
                }
            }
        }

        /// <summary>
        /// Sets the catcher's C_CAT_ACT after a strikeout, only when no steal base is recorded.
        /// Mid-inning, a bound ball gives 19. With bases empty, batter stance and catcher arm give
        /// 12 on the same side and 13 on opposite sides. With runners on, 18 is used only with zero
        /// or one out. On the inning-ending strikeout, the variant depends on inning half, catcher
        /// arm, runners and IsGutsPoseUsed.
        /// </summary>
        private void StrikeOut(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            // 先に調べておく
            global::PlayerSpec batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

            // A recorded steal base skips every strikeout variant, leaving C_CAT_ACT to Steal or
            // to later steps.
            if (BaseballSceneQuery.GetStealBaseId(atbatData) == ConstBaseballCommon.BaseId.Invalid)
            {
                if (!atbatData.IsInningChange)
                {
                    if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
                    {
                        SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 19);
                    }
                    else if (!atbatData.HasRunner)
                    {
                        // ここは単純に打者利きで良さそう
                        Define.Player.RightAndLeft battingStanceType = batterSpec.GetConcreteStrikesType();
                        // Stance comes from GetConcreteStrikesType here, whereas Catch reads
                        // StrikesType; any value other than L takes the right-batter branch.
                        if (battingStanceType == Define.Player.RightAndLeft.L)
                        {
                            if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 12);
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 13);
                            }
                        }
                        else
                        {
                            if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 13);
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 12);
                            }
                        }
                    }
                    // ２アウトならファースト送球をやめる
                    else if (atbatData.OutCount <= 1)
                    {
                        // With two outs this branch is skipped, so no C_CAT_ACT variant is
                        // requested for the strikeout.
                        SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 18);
                    }
                }
                else
                {
                    // On the inning-ending strikeout, the variant group swaps with the inning
                    // half. Top half with a left-throwing catcher, or bottom half with a
                    // right-throwing one, uses 9, 10, 11; the other two pairings use 6, 7, 8.
                    // Within a group, the first number is runners on with a guts pose, the second
                    // is runners on without one, and the third is bases empty.
                    bool isGutsPoseUsed = IsGutsPoseUsed(atbatData);

                    if (atbatData.InningSide == ConstBaseballCommon.InningSide.Top)
                    {
                        // 左投げ
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            // ランナーあり
                            if (atbatData.HasRunner)
                            {
                                if (isGutsPoseUsed)
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 9);
                                }
                                else
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 10);
                                }
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 11);
                            }
                        }
                        // 右投げ
                        else
                        {
                            // ランナーあり
                            if (atbatData.HasRunner)
                            {
                                if (isGutsPoseUsed)
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 6);
                                }
                                else
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 7);
                                }
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 8);
                            }
                        }
                    }
                    else
                    {
                        // 左投げ
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            // ランナーあり
                            if (atbatData.HasRunner)
                            {
                                if (isGutsPoseUsed)
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 6);
                                }
                                else
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 7);
                                }
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 8);
                            }
                        }
                        // 右投げ
                        else
                        {
                            // ランナーあり
                            if (atbatData.HasRunner)
                            {
                                if (isGutsPoseUsed)
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 9);
                                }
                                else
                                {
                                    SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 10);
                                }
                            }
                            else
                            {
                                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 11);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces C_POST with variant 0 for every wild pitch. Remove runs before Add so the call
        /// works whether or not Catch already set C_POST.
        /// </summary>
        private void WildPitch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            ConstBaseballScene.CatchingCourse catchingCourse = atbatData.GetCatchingCourse(precompiledData);
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

            // 球種に関する三振ポーズのバリエーションが発想されなかった為、固定ポーズにて対応している。

            {
                BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_POST];
                dict.Remove(clipInfo.originalClipName);
                dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(0));
            }
        }

        /// <summary>
        /// Replaces C_POST for passed balls and uncaught third strikes based on the raw,
        /// uncorrected catching course, so high courses count here. Middle and right courses give 5
        /// for a left-throwing catcher and 4 otherwise; left courses give 3 and 2.
        /// </summary>
        private void PassBall(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            ConstBaseballScene.CatchingCourse catchingCourse = atbatData.GetCatchingCourse(precompiledData);
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

            switch (catchingCourse)
            {
                case ConstBaseballScene.CatchingCourse.MH:
                case ConstBaseballScene.CatchingCourse.ML:
                case ConstBaseballScene.CatchingCourse.MM:
                case ConstBaseballScene.CatchingCourse.RH:
                case ConstBaseballScene.CatchingCourse.RL:
                case ConstBaseballScene.CatchingCourse.RM:
                    {
                        BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_POST];
                        // Removing first lets Add succeed even when Catch already stored a C_POST.
                        dict.Remove(clipInfo.originalClipName);
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(5));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(4));
                        }
                    }

                    break;

                case ConstBaseballScene.CatchingCourse.LH:
                case ConstBaseballScene.CatchingCourse.LL:
                case ConstBaseballScene.CatchingCourse.LM:
                    {
                        BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_POST];
                        dict.Remove(clipInfo.originalClipName);
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(3));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(2));
                        }
                    }

                    break;

                default:
                    // Any other course, including None, only logs an error. C_POST is neither
                    // removed nor replaced, so whatever Catch set stays in place.
                    Debug.LogError("invalid wildpitch course.");
                    break;
            }
        }

        /// <summary>
        /// Sets C_CAT_ACT to 21 with runners on and 20 with bases empty. Like every
        /// SetOverrideAnimation call, this is ignored if Steal already filled that clip.
        /// </summary>
        private void HitByPitch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            if (atbatData.HasRunner)
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 21);
            }
            else
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 20);
            }
        }

        /// <summary>
        /// Batter and catcher on the same side give 19, opposite sides give 18. The clip replaces
        /// any earlier C_POST.
        /// </summary>
        private void Intentional(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            // 左右によって動きが軽く変わる以外は共用ですと断言された為、ひとまずこれで。
            global::PlayerSpec batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

            BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_POST];
            // Dictionary.Remove returns false for a missing key, so this works both after Catch
            // added C_POST and when it did not.
            dict.Remove(clipInfo.originalClipName);
            // GetConcreteStrikesType decides the batter side; any value other than L counts as
            // right.
            if (batterSpec.GetConcreteStrikesType() == Define.Player.RightAndLeft.L)
            {
                if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                {
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(19));
                }
                else
                {
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(18));
                }
            }
            else
            {
                if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                {
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(18));
                }
                else
                {
                    dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(19));
                }
            }
        }

        /// <summary>
        /// Runs for every pitch result. The tag clip uses variant 4 for a left-throwing catcher and
        /// 5 otherwise. The result clip uses 1 when IsTargetBaseOut reports the play at home as
        /// out, and 0 otherwise. Both go through SetOverrideAnimation, so they also appear in the
        /// name table.
        /// </summary>
        private void TouchPlay(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            // 投げる方を右左。
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);
            if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_TOUCH, 4);
            }
            else
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_TOUCH, 5);
            }

            // アウトorセーフを判定。
            if (BaseballSceneQuery.IsTargetBaseOut(atbatData, ConstBaseballCommon.TargetBaseId.Home))
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_TOUCH_RESULT, 1);
            }
            else
            {
                SetOverrideAnimation(dict, ConstAnimationClipName.C_TOUCH_RESULT, 0);
            }
        }

        /// <summary>
        /// Called only when IsCatchStealing held, so the first throw entry exists and targets a
        /// valid base. A throw to second gives 1. First and third use 0 and 2 mirrored by catcher
        /// arm: a left-thrower gets 0 to first and 2 to third, a right-thrower the reverse. A throw
        /// home or to any other target sets nothing.
        /// </summary>
        private void Steal(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

            // 比較のため参照を持っておく
            BaseballSceneFielderThrowingInfoRawData throwInfo = atbatData.fielderThrowingInfoList[0];

            // Repeats the thrower check from IsCatchStealing, so nothing is set if the first throw
            // came from another fielder.
            if (throwInfo.m_throwPlayerPosId == ConstBaseballCommon.PosId.Catcher)
            {
                Define.Player.RightAndLeft catcherThrowingType = catcherSpec.ThrowsType;

                switch (throwInfo.m_targetBaseId)
                {
                    case ConstBaseballCommon.TargetBaseId.First:
                        if (catcherThrowingType == Define.Player.RightAndLeft.L)
                        {
                            SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 0);
                        }
                        else
                        {
                            SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 2);
                        }
                        break;

                    case ConstBaseballCommon.TargetBaseId.Second:
                        SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 1);
                        break;

                    case ConstBaseballCommon.TargetBaseId.Third:
                        if (catcherThrowingType == Define.Player.RightAndLeft.L)
                        {
                            SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 2);
                        }
                        else
                        {
                            SetOverrideAnimation(dict, ConstAnimationClipName.C_CAT_ACT, 0);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds C_SIGN only for a grounder whose batted-ball position is the pitcher, using the
        /// first throw entry's target base. Any other ball leaves C_SIGN unset. The throw list must
        /// hold at least one entry when that condition holds.
        /// </summary>
        private void Sign(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            BaseballAnimationOverrideClip.ClipInfo clipInfo = animationOverrideClip[ConstAnimationClipName.C_SIGN];

            // ポジション判定
            if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Pitcher)
            {
                // The catcher's throwing arm selects between mirrored variants for throws to first
                // and third.
                global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);

                // 送球方向判定
                switch (atbatData.fielderThrowingInfoList[0].m_targetBaseId)
                {
                    // First base gives 1 for a left-throwing catcher and 3 otherwise. Third base
                    // mirrors this (3 for left, 1 otherwise). Second is always 2, and any other
                    // target falls back to 1.
                    case ConstBaseballCommon.TargetBaseId.First:
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(1));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(3));
                        }
                        break;

                    case ConstBaseballCommon.TargetBaseId.Second:
                        dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(2));
                        break;

                    case ConstBaseballCommon.TargetBaseId.Third:
                        if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.L)
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(3));
                        }
                        else
                        {
                            dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(1));
                        }
                        break;

                    default:
                        dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(1));
                        break;

                }
            }
        }

        /// <summary>
        /// 盗塁死イベントの検出・データのクラスの有無だけではなく、盗塁中かそうでないかも必要で、少し特殊。
        /// </summary>
        private bool IsCatchStealing(BaseballSceneAtBatData data)
        {
            // Becomes true as soon as any runner entry has the Steal action. Both this and the
            // throw check below must hold, so a catcher throw with nobody stealing returns false.
            bool bStealing = false;

            // 盗塁中かどうか
            foreach (var v in data.runnerActionInfoList)
            {
                if (v.ActionType == ConstBaseballCommon.RunnerActionType.Steal)
                {
                    bStealing = true;
                    break;
                }
            }

            if (bStealing)
            {
                // 捕手からの送球と送球先を指定している
                if (data.fielderThrowingInfoList.Count > 0 && data.fielderThrowingInfoList[0].m_throwPlayerPosId == ConstBaseballCommon.PosId.Catcher && data.fielderThrowingInfoList[0].m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
                {
                    // The Count check guards the index 0 reads that follow and that Steal relies
                    // on later.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ガッツポーズを行わせるべき状況なのかをチェックする関数。
        /// 守備側が1点差以上2点差以下でリードしていて、
        /// 2塁3塁に走者がいると判断される場合に true を返す。
        /// </summary>
        private bool IsGutsPoseUsed(BaseballSceneAtBatData data)
        {
            int preTopScore = data.GetPreScore(ConstBaseballCommon.InningSide.Top);
            int preBottomScore = data.GetPreScore(ConstBaseballCommon.InningSide.Bottom);

            // In the top half the bottom team is fielding, so its score must exceed the top score
            // by one or two; ties and larger leads return false. Example: top 3 and bottom 5
            // passes the score check, while bottom 6 does not. The runner filter then has to match
            // exactly two entries.
            if (data.InningSide == ConstBaseballCommon.InningSide.Top)
            {
                if (preBottomScore > preTopScore && Mathf.Abs(preBottomScore - preTopScore) <= 2)
                {
                    // 2塁3塁に走者がいる
                    return data.runnerActionInfoList
                               .Count(obj => obj.RosterType != ConstBaseballCommon.RosterType.None && 
                                             obj.CurrentBaseId == ConstBaseballCommon.BaseId.Second ||
                                             obj.CurrentBaseId == ConstBaseballCommon.BaseId.Third) == 2;
                }
            }
            else if (preTopScore > preBottomScore && Mathf.Abs(preBottomScore - preTopScore) <= 2)
            {
                // 2塁3塁に走者がいる
                return data.runnerActionInfoList.Count(obj => obj.RosterType != ConstBaseballCommon.RosterType.None &&
                                                       obj.CurrentBaseId == ConstBaseballCommon.BaseId.Second ||
                                                       obj.CurrentBaseId == ConstBaseballCommon.BaseId.Third) == 2;
            }

            // Reached when the fielding side is not ahead by one or two runs.
            return false;
        }

        /// <summary>
        /// Chooses a dash variant from the sign of the ball position's z and x components. A dot
        /// product with Vector3.forward is just z: negative z gives 9 for a catcher grounder and 10
        /// otherwise. Otherwise, positive x gives 6 with runners and 8 without, and x of zero or
        /// less gives 5 or 7. Example: (2, 0, 5) with runners gives 6; (0, 0, 5) with bases empty
        /// gives 7.
        /// </summary>
        private int _getDashAnimationClipIndex(Vector3 target, bool hasRunner, bool bCatcherGrounder)
        {
            if (Vector3.Dot(target, Vector3.forward) < 0.0f)
            {
                return bCatcherGrounder ? 9 : 10;
            }
            else if (Vector3.Dot(target, Vector3.right) > 0.0f)
            {
                return hasRunner ? 6 : 8;
            }
            else
            {
                return hasRunner ? 5 : 7;
            }
        }

        /// <summary>
        /// Converts the raw course into the one Catch indexes with. RH and MH fold into RM and MM,
        /// and None becomes LM. Then, for a right-throwing catcher, LM, LL, RM and RL swap sides,
        /// while MM, ML and LH stay as they are. Example: a right-throwing catcher with RH gives
        /// RM, then LM.
        /// </summary>
        private ConstBaseballScene.CatchingCourse GetCorrectedCatchingCourse(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            ConstBaseballScene.CatchingCourse catchingCourse = atbatData.GetCatchingCourse(precompiledData);

            ConstBaseballCommon.BreakingBallType hyouhenCurve = precompiledData.modifiedBreakingBallType;

            if (catchingCourse == ConstBaseballScene.CatchingCourse.RH)
            {
                catchingCourse = ConstBaseballScene.CatchingCourse.RM;
            }

            if (catchingCourse == ConstBaseballScene.CatchingCourse.MH)
            {
                catchingCourse = ConstBaseballScene.CatchingCourse.MM;
            }

            if (catchingCourse == ConstBaseballScene.CatchingCourse.None)
            {
                catchingCourse = ConstBaseballScene.CatchingCourse.LM;
            }

            global::PlayerSpec catcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Catcher.PersonalInfo);
            // For a left-throwing catcher the folded course is returned unchanged.
            if (catcherSpec.ThrowsType == Define.Player.RightAndLeft.R)
            {
                if (catchingCourse == ConstBaseballScene.CatchingCourse.None)
                {
                    return ConstBaseballScene.CatchingCourse.RH;
                }

                if (catchingCourse == ConstBaseballScene.CatchingCourse.LM)
                {
                    return ConstBaseballScene.CatchingCourse.RM;
                }

                if (catchingCourse == ConstBaseballScene.CatchingCourse.LL)
                {
                    return ConstBaseballScene.CatchingCourse.RL;
                }

                if (catchingCourse == ConstBaseballScene.CatchingCourse.RH)
                {
                    return ConstBaseballScene.CatchingCourse.LH;
                }

                if (catchingCourse == ConstBaseballScene.CatchingCourse.RM)
                {
                    return ConstBaseballScene.CatchingCourse.LM;
                }

                if (catchingCourse == ConstBaseballScene.CatchingCourse.RL)
                {
                    return ConstBaseballScene.CatchingCourse.LL;
                }
            }

            return catchingCourse;
        }

        /// <summary>
        /// FLY（禁止指定）、キャッチャー方向へのボテボテは、送球ポーズになる為除外
        /// </summary>
        private bool CastoffMask(BaseballSceneAtBatData data)
        {
            // Returns true for a catcher fly or for any ball whose batted-ball position is the
            // catcher; a true result sends Batted to the dash variants instead of the fixed poses.
            if (BaseballSceneQuery.IsCatcherFly(data.BattedResultInfo))
            {
                return true;
            }
            if (data.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher)
            {
                return true;
            }

            return false;
        }
    }
}
