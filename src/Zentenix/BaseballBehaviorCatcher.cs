/*
 * Drives the catcher in a baseball playback scene by reacting to event messages. OnBehaviorStart
 * registers one private handler per message type in responseCallback, so messages reach these
 * handlers only after it has run. Most handlers read the at-bat result, the situation flags or the
 * modified breaking-ball type and choose an animator state. Some also hold, throw or deflect the
 * shared ball reached through BaseballBehaviorBall.Behavior, or forward a CatchBall message to the
 * UI layer. The handlers share gloveIKInfo and receiveCastMask, which ResponseReposition clears
 * before each new play.
 */
using UnityEngine;
using Zentenix.Baseball;
using static Zentenix.Baseball.ConstBaseballScene;

namespace Zentenix
{
    /// <summary>
    /// Unity adds each listed component when this behaviour is added and blocks their removal while
    /// it is present.
    /// </summary>
    [RequireComponent(typeof(BaseballPlayerAvatar))]
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(BaseballActionMonoBehavior))]
    [RequireComponent(typeof(BaseballLookController))]
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    public class BaseballBehaviorCatcher : BaseballBehavior
    {
        /// <summary>
        /// Mutable glove-hand target that this class writes but never reads. GrabBall fills it when
        /// the catcher gets the ball, and ResponseReposition switches it off.
        /// </summary>
        public class IKInfo
        {
            public bool enabled;
            /// <summary>
            /// GrabBall sets this to 0 and nothing in this class raises it.
            /// </summary>
            public float weight;
            public Vector3 position;
            /// <summary>
            /// Copied from appearanceData.ThrowsType in GrabBall, which also uses it to pick the
            /// glove hand.
            /// </summary>
            public Define.Player.RightAndLeft throwsType;
            /// <summary>
            /// Set true in ResponseCatchBall on a steal and cleared in GrabBall and
            /// ResponseReposition. GrabBall runs before the steal check in ResponseCatchBall, so a
            /// caught pitch with a steal ends with this flag true.
            /// </summary>
            public bool bSteal;
        }

        /// <summary>
        /// Set only by ResponseCastMask and cleared by ResponseReposition, so it tells whether the
        /// mask has been thrown in the current play.
        /// </summary>
        public bool receiveCastMask = false;
        public IKInfo gloveIKInfo = new IKInfo();

        /// <summary>
        /// The base start runs first, so anything it sets up comes before these registrations.
        /// </summary>
        protected override void OnBehaviorStart()
        {
            base.OnBehaviorStart();

            responseCallback.Add(BaseballEventMessage.MessageType.VisualSetting, ResponseVisualSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.AnimatorSetting, ResponseAnimatorSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.PropsSetting, ResponsePropsSetting);
            responseCallback.Add(BaseballEventMessage.MessageType.Warmup, ResponseWarmup);

            responseCallback.Add(BaseballEventMessage.MessageType.ProfileBatterBegin, ResponseProfileBatterBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.BattersBoxBegin, ResponseBattersBoxBegin);

            responseCallback.Add(BaseballEventMessage.MessageType.PitchBegin, ResponsePitchBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.Takeback, ResponseTakeback);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchBallBegin, ResponseCatchBallBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchIrregularBallBegin, ResponseCatchIrregularBallBegin);
            responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
            responseCallback.Add(BaseballEventMessage.MessageType.JudgeBall, ResponseJudgeBall);
            responseCallback.Add(BaseballEventMessage.MessageType.TouchRunner, ResponseTouchRunner);

            responseCallback.Add(BaseballEventMessage.MessageType.GrabSwitch, ResponseGrabSwitch);
            responseCallback.Add(BaseballEventMessage.MessageType.ThrowBall, ResponseThrowBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CastMask, ResponseCastMask);

            responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);

            responseCallback.Add(BaseballEventMessage.MessageType.FieldingBeginOverview, ResponseFieldingBeginOverview);
        }

        /// <summary>
        /// Returns the catcher to a neutral state between plays. It snaps to idle with a
        /// zero-length crossfade and clears the glove and mask state set by earlier handlers.
        /// </summary>
        protected override void ResponseReposition(BaseballEventMessage message)
        {
            ResetLookAt(false);

            animator.CrossFade(ConstAnimatorStateName.CatcherIdle, 0.0f);

            gloveIKInfo.enabled = false;
            gloveIKInfo.position = Vector3.zero;
            gloveIKInfo.bSteal = false;
            receiveCastMask = false;
        }

        private void ResponseVisualSetting(BaseballEventMessage message)
        {
            // The as-cast gives null for any other message class, and the handler then does
            // nothing.
            BaseballVisualSettingEventMessage visualSettingMessage = message as BaseballVisualSettingEventMessage;

            if (visualSettingMessage != null)
            {
                if (visualSettingMessage.catcherSwitched == true)
                {
                    // Appearance is refreshed before equipment, and only when the catcher has
                    // actually been switched.
                    UpdatePersonality(appearanceData, true);
                    UpdateEquipment(Baseball.VisualType.Catcher);
                }
            }
        }

        private void ResponseAnimatorSetting(BaseballEventMessage message)
        {
            BaseballAnimatorSettingEventMessage animatorSettingMessage = message as BaseballAnimatorSettingEventMessage;
            if (animatorSettingMessage != null)
            {
                if (animatorSettingMessage.catcherUpdated == true)
                {
                    var playerSetting = BaseballPlaybackEngine.Instance.persistentData.CatcherClip;
                    // The coroutine swaps in the catcher's clips first, so the idle crossfade and
                    // mask setup in the callback run only after the override, against the new
                    // clips.
                    StartCoroutine(CoOverrideAnimationClips(playerSetting, () =>
                    {
                        animator.CrossFade(ConstAnimatorStateName.CatcherIdle, 0.0f);
                        equipment.SetupMask(appearanceData);
                    }));
                }
            }
        }

        private void ResponsePropsSetting(BaseballEventMessage message)
        {
            // Speed 0 freezes the catcher on the start of CatcherAct. ResponseProfileBatterBegin
            // sets it back to 1.
            animator.CrossFade(ConstAnimatorStateName.CatcherAct, 0.0f);
            animator.speed = 0;
        }

        private void ResponseWarmup(BaseballEventMessage message)
        {
            BaseballWarmupEventMessage warmupMessage = message as BaseballWarmupEventMessage;
            if (warmupMessage != null)
            {
                transform.position = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Catcher].position;
                transform.rotation = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Catcher].rotation;
                animator.CrossFade(ConstAnimatorStateName.CatcherWarmup, 0.0f);
            }
        }

        /// <summary>
        /// Pairs with ResponsePropsSetting, which leaves the animator stopped at speed 0.
        /// </summary>
        private void ResponseProfileBatterBegin(BaseballEventMessage message)
        {
            // プロファイル用アニメーションを再生しているプレイヤーがいるので（移動入りと退場）
            // ここでアニメーション速度を初期化しておく必要がある
            animator.speed = 1;
        }

        private void ResponseBattersBoxBegin(BaseballEventMessage message)
        {
            // Position is reset before the sit animation starts.
            ResetPosition();
            BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
            // The last CrossFade argument is a normalized start offset with zero transition time.
            // Quick at-bats jump halfway into CatcherToSit, and others start at 20 percent.
            if (BaseballSceneQuery.IsQuick(atBatData))
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherToSit, 0.0f, 0, 0.5f);
            }
            else
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherToSit, 0.0f, 0, 0.2f);
            }
        }

        private void ResponsePitchBegin(BaseballEventMessage message)
        {
            BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
            // Intentional walks get the trigger and the irregular catch state at pitch start, so
            // ResponseReleaseBall skips its pre-catch pose for them.
            if (atBatData.PitBatResult == PitBatType.Intentional)
            {
                animator.SetTrigger(ConstAnimatorParameter.CatcherIntentional);
                animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f);
            }
        }

        private void ResponseTakeback(BaseballEventMessage message)
        {
            // Bit test on the shared situation flags: any set bit in the wasted-squeeze mask
            // switches to the irregular catch at takeback.
            if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_MASK) != 0)
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f);
            }
        }

        private void ResponseReleaseBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
            // Skips exactly the two cases already put into CatcherCatchIrregular by
            // ResponsePitchBegin and ResponseTakeback, so only the remaining pitches get
            // CatcherPreCatch.
            if (atBatData.PitBatResult != PitBatType.Intentional && (BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_MASK) == 0)
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherPreCatch, 0.05f);
            }
        }

        private void ResponseCatchBallBegin(BaseballEventMessage message)
        {
            var batData = message.GetUserData<BaseballSceneAtBatData>();
            // Any at-bat that IsSqueezeToSafe rejects ends here in the irregular catch. Only
            // squeeze-to-safe at-bats go on to the later checks.
            if (BaseballSceneQuery.IsSqueezeToSafe(batData) == false)
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f);
                return;
            }

            // A Bound breaking-ball type also forces the irregular catch, before the result is
            // examined.
            if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f);
                return;
            }

            // The listed results leave the animator as it is. Any other result, such as Strike or
            // Ball, crossfades into CatcherCatch over 0.2 of the state length.
            switch (batData.PitBatResult)
            {
                case PitBatType.Intentional:
                case PitBatType.HitByPitch:
                case PitBatType.WildPitch:
                case PitBatType.Batted:
                case PitBatType.PassedBall:
                case PitBatType.UncaughtThirdStrike:
                    // Nothing
                    break;
                default:
                    animator.CrossFade(ConstAnimatorStateName.CatcherCatch, 0.2f);
                    break;
            }
        }

        private void ResponseCatchIrregularBallBegin(BaseballEventMessage message)
        {
            var batData = message.GetUserData<BaseballSceneAtBatData>();
            // PassedBall and UncaughtThirdStrike start the irregular catch from its beginning,
            // WildPitch starts it 30 percent in, and other results change nothing.
            switch (batData.PitBatResult)
            {
                case PitBatType.PassedBall:
                case PitBatType.UncaughtThirdStrike:
                    animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f);
                    break;
                case PitBatType.WildPitch:
                    animator.CrossFade(ConstAnimatorStateName.CatcherCatchIrregular, 0.1f, 0, 0.3f);
                    break;
            }
        }

        private void ResponseImpactBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData batData = message.GetUserData<BaseballSceneAtBatData>();
            // Only a batted ball changes the animation, but the UI CatchBall message below is sent
            // for every result.
            switch (batData.PitBatResult)
            {
                case PitBatType.Batted:
                    animator.CrossFade(ConstAnimatorStateName.CatcherHit, 0.2f);
                    break;
            }
            SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.CatchBall, batData));
        }

        private void ResponseCatchBall(BaseballEventMessage message)
        {
            var batData = message.GetUserData<BaseballSceneAtBatData>();
            // Chooses the catch outcome. Ordinary takes put the ball in the glove, while the
            // relief cases deflect it with physics through AddMovementForceToBall.
            switch (batData.PitBatResult)
            {
                case PitBatType.Batted:
                    animator.CrossFade(ConstAnimatorStateName.CatcherHit, 0.2f);
                    break;

                case PitBatType.Strike:
                case PitBatType.Ball:
                case PitBatType.StrikeOut:
                case PitBatType.Walk:
                case PitBatType.Intentional:
                    GrabBall(message);
                    break;
                case PitBatType.HitByPitch:
                    HitByPitch(message);
                    break;
                case PitBatType.WildPitch:
                    WildPitch(message);
                    break;
                case PitBatType.PassedBall:
                    Passball(message);
                    break;
                case PitBatType.UncaughtThirdStrike:
                    UncaughtThirdStrike(message);
                    break;

                // An unlisted result only logs. The sound checks and the UI message below still
                // run.
                default:
                    Debug.LogError("not support pitbattype[ " + batData.PitBatResult.ToString() + " ].");
                    break;
            }

            // Steal is tested first, so the pass-ball sounds play only when there is no steal.
            if (BaseballSceneQuery.IsSteal(batData))
            {
                // 盗塁成功音
                BaseballSeUtility.PlayWithAisac(1026);
                gloveIKInfo.bSteal = true;
            }
            else if (BaseballSceneQuery.IsPassBall(batData))
            {
                BaseballSeUtility.PlayWithAisac(1025);
                BaseballSeUtility.PlayWithAisac(1026);
            }

            // The UI receives the same at-bat data for every result, including unsupported ones.
            SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.CatchBall, batData));
        }

        private void ResponseJudgeBall(BaseballEventMessage message)
        {
            var batData = message.GetUserData<BaseballSceneAtBatData>();
            // The existing note covers this early exit, which comes before any result is checked.
            if (BaseballSceneQuery.IsFieldingScene(batData))
            {
                // フィールディング時はそもそもキャッチャー対応は不要。
                return;
            }
            switch (batData.PitBatResult)
            {
                case ConstBaseballScene.PitBatType.Strike:
                case ConstBaseballScene.PitBatType.StrikeOut:
                    // スクイズ案件で三振した場合アウトになる事がある。
                    // アウトになった場合、他の塁にランナーがいなければそのままベンチに戻るし、
                    // 他の塁にランナーがいれば三塁送球の段取りが入るのでキャンセルする。
                    if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
                    {
                        break;
                    }

                    // All three branches start the same throw, timed in seconds because
                    // CrossFadeInFixedTime is used. With a runner on, two or more outs and no
                    // inning change, no branch matches and no throw happens.
                    if (batData.IsInningChange)
                    {
                        // チェンジの場合
                        animator.CrossFadeInFixedTime(ConstAnimatorStateName.CatcherThrow, 0.5f);
                    }
                    else if (batData.HasRunner == false)
                    {
                        // ノーランナー
                        animator.CrossFadeInFixedTime(ConstAnimatorStateName.CatcherThrow, 0.5f);
                    }
                    else if (batData.OutCount <= 1)
                    {
                        // ツーアウトではない
                        animator.CrossFadeInFixedTime(ConstAnimatorStateName.CatcherThrow, 0.5f);
                    }
                    break;

                case ConstBaseballScene.PitBatType.HitByPitch:
                    // A hit-by-pitch always starts the throw back, whatever the runners or outs.
                    animator.CrossFadeInFixedTime(ConstAnimatorStateName.CatcherThrow, 0.5f);
                    break;
            }
        }

        private void ResponseTouchRunner(BaseballEventMessage message)
        {
            // スクイズケースで塁に到達することなく三振した場合
            if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
            {
                var batData = message.GetUserData<BaseballSceneAtBatData>();
                animator.CrossFade(ConstAnimatorStateName.CatcherThrow, 0.35f, 0, 0.37f);
            }
        }

        private void ResponseGrabSwitch(BaseballEventMessage message)
        {
            // 投球の瞬間に呼ばれる
            // ここで正式に投球指がリリースされるのでOKとする。
            BaseballBehaviorBall behaviorBall = BaseballBehaviorBall.Behavior;
            if (behaviorBall != null)
            {
                // Moves the shared ball into the throwing hand chosen by the catcher's ThrowsType.
                // Nothing happens if no ball behaviour exists.
                behaviorBall.HoldInBareHand(equipment, appearanceData.ThrowsType);
            }
        }

        private void ResponseThrowBall(BaseballEventMessage message)
        {
            BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
            // Without at-bat data no throw is made.
            if (atBatData == null)
            {
                return;
            }
            // The catcher throws only when no steal base is set, the inning is not changing and
            // there is no runner.
            if (BaseballSceneQuery.GetStealBaseId(atBatData) == ConstBaseballCommon.BaseId.Invalid &&
                atBatData.IsInningChange == false && atBatData.HasRunner == false)
            {
                var battier = BaseballPlayerSpecProxy.GetPlayerSpec(atBatData.Batter.PersonalInfo);
                // A right-handed batter sends the throw to first base. Any other value sends it to
                // third base, and both throws use the same category value.
                if (battier.GetConcreteStrikesType() == Define.Player.RightAndLeft.RIGHT)
                {
                    // 右打者なので一塁送球
                    Vector3 destPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.FirstBase].position;
                    ThrowTo(destPos, 8);
                }
                else
                {
                    // 左打者なので三塁送球
                    Vector3 destPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.ThirdBase].position;
                    ThrowTo(destPos, 8);
                }
            }
        }

        private void ResponseCastMask(BaseballEventMessage message)
        {
            // Force and torque come from the shared fielding parameters, and the flag records that
            // the mask has now been thrown.
            var data = BaseballPlaybackEngine.Instance.fieldingParameter.catcherCastMaskData;
            equipment.CastMask(data.force, data.torque);
            receiveCastMask = true;
        }

        private void ResponseCutSceneBegin(BaseballEventMessage message)
        {
            BaseballCutSceneBeginEventMessage eventMessage = message as BaseballCutSceneBeginEventMessage;
            if (eventMessage != null)
            {
                // The clip override uses this behaviour's role and has no completion callback.
                StartCoroutine(CoOverrideCutSceneAnimationClip(eventMessage, role, null));
            }
        }

        private void ResponseFieldingBeginOverview(BaseballEventMessage message)
        {
            BaseballSceneAtBatData atBatData = message.GetUserData<BaseballSceneAtBatData>();
            if (atBatData == null)
            {
                return;
            }
        }
        /// <summary>
        /// Puts the ball in the glove for ordinary takes. The glove target starts at the ball's
        /// current position taken from the animator-simulated ball object, with weight 0, before
        /// the ball is attached to the glove hand and the catch sound plays.
        /// </summary>
        private void GrabBall(BaseballEventMessage message)
        {
            BaseballBehaviorBall behaviorBall = BaseballBehaviorBall.Behavior;
            if (behaviorBall != null)
            {
                BaseballAbstractBall ballObject = behaviorBall.GetBallObject(BaseballBehaviorBall.SimulateType.Animator);
                gloveIKInfo.enabled = true;
                gloveIKInfo.weight = 0f;
                gloveIKInfo.position = ballObject.transform.position;
                gloveIKInfo.throwsType = appearanceData.ThrowsType;
                gloveIKInfo.bSteal = false;
                behaviorBall.HoldInGroveHand(equipment, appearanceData.ThrowsType);

                SeHandler.Instance.Play(1000);
            }
        }

        #region 救済ケース
        /// <summary>
        /// 死球演出
        /// </summary>
        /// <param name="message"></param>
        private void HitByPitch(BaseballEventMessage message)
        {
            // ボールをキャッチャーマットに当たらせる
            Vector3 target = Vector3.zero;
            // The course x is truncated toward zero before comparing. For example, 4.7 becomes 4
            // and picks Passball2, while 5.0 picks Passball1. Passball and UncaughtThirdStrike use
            // a strict less-than 4, so 4.7 goes to Passball1 there.
            if ((int)BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse.x <= 4)
            {
                target = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball2].position;
            }
            else
            {
                target = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball1].position;
            }
            BaseballBallParameter.MovementForce data = BaseballPlaybackEngine.Instance.ballParameter.physicalMovementForceData.hitByPitch;
            // The hitByPitch force set gives the deflection strength, and the catcher is passed as
            // receiver.
            AddMovementForceToBall(target, data, ConstBaseballScene.Role.Catcher);
        }

        /// <summary>
        /// 暴投演出
        /// </summary>
        /// <param name="message"></param>
        private void WildPitch(BaseballEventMessage message)
        {
            var batData = message.GetUserData<BaseballSceneAtBatData>();

            Vector3 target = Vector3.zero;
            // The catching course comes from the current precompiled data. Each branch below
            // resolves to HomerunStay3.
            var course = batData.GetCatchingCourse(BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData);
            switch (course)
            {
                case ConstBaseballScene.CatchingCourse.Left:
                    target = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.HomerunStay3].position;
                    break;
                case ConstBaseballScene.CatchingCourse.Right:
                    target = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.HomerunStay3].position;
                    break;
                default:
                    target = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.HomerunStay3].position;
                    break;
            }

            BaseballBallParameter.MovementForce data = BaseballPlaybackEngine.Instance.ballParameter.physicalMovementForceData.wildPitch;
            AddMovementForceToBall(target, data, ConstBaseballScene.Role.Catcher);
        }

        /// <summary>
        /// パスボール演出
        /// </summary>
        /// <param name="message"></param>
        private void Passball(BaseballEventMessage message)
        {
            // Truncated course x below 4 picks Passball2 and anything else picks Passball1. For
            // example, 3.9 becomes 3 and picks Passball2.
            Vector3 target = ((int)BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse.x < 4) ?
                BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball2].position :
                BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball1].position;

            BaseballBallParameter.MovementForce data = BaseballPlaybackEngine.Instance.ballParameter.physicalMovementForceData.passBall;

            AddMovementForceToBall(target, data, ConstBaseballScene.Role.Catcher);
        }

        /// <summary>
        /// 振り逃げ演出
        /// </summary>
        /// <param name="message"></param>
        private void UncaughtThirdStrike(BaseballEventMessage message)
        {
            Vector3 target = ((int)BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse.x < 4) ?
                BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball2].position :
                BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Passball1].position;

            // Same target choice as Passball, with the uncaughtThirdStrike force set.
            BaseballBallParameter.MovementForce data = BaseballPlaybackEngine.Instance.ballParameter.physicalMovementForceData.uncaughtThirdStrike;

            AddMovementForceToBall(target, data, ConstBaseballScene.Role.Catcher);
        }
        #endregion


        /// <summary>
        /// Throws the shared ball to a point one unit high above the target. Only the flat distance
        /// from the catcher selects the movement parameters. For example, a catcher at (0,0,0) and
        /// a target at (3,0,4) give the aim point (3,1,4) and a distance of 5.
        /// </summary>
        private void ThrowTo(Vector3 targetPos, int throwCategory)
        {
            BaseballBehaviorBall behaviorBall = BaseballBehaviorBall.Behavior;
            if (behaviorBall != null)
            {
                Vector3 p0 = targetPos;
                p0.y = 1f;
                Vector3 p1 = p0 - transform.position;
                p1.y = 0;
                BaseballAbstractBall.MovementParameter parameter = BaseballPlaybackEngine.Instance.throwingBallParameter.GetMovementParameter(p1.magnitude, throwCategory);
                // The throw is sent with an Invalid receiver role.
                behaviorBall.ThrowTo(p0, parameter, ConstBaseballScene.Role.Invalid);
            }
        }

        /// <summary>
        /// Deflects the shared ball toward target. The horizontal parts of the unit direction are
        /// scaled by horizon, and the vertical part is replaced by a fixed value. For example, a
        /// direction of (3,0,4) normalizes to (0.6,0,0.8), and with horizon 10 and vertical 2 the
        /// force becomes (6,2,8).
        /// </summary>
        private void AddMovementForceToBall(Vector3 target, BaseballBallParameter.MovementForce data, ConstBaseballScene.Role receiver)
        {
            BaseballBehaviorBall behaviorBall = BaseballBehaviorBall.Behavior;
            if (behaviorBall != null)
            {
                // Normalizing before scaling keeps the strength independent of how far the ball is
                // from the target.
                Vector3 force = (target - behaviorBall.WorldPosition).normalized;
                force.x *= data.horizon;
                force.y = data.vertical;
                force.z *= data.horizon;
                behaviorBall.Passed(force, receiver);
            }
        }
    }
}
