/*
 * Runner action states for the baseball scene, each driven through OnEnter, per-frame OnUpdate and
 * OnLeave, with ReceiveEventMessage where messages matter. OnEnter usually picks an animator state
 * hash, cross-fades to it, and registers a MatchTarget callback through SetMatchTarget that pins a
 * body part to a base by a normalized time. That time often comes from when the StepOnBase event
 * fires in the clip, divided by the clip length. OnUpdate polls animator progress or horizontal
 * distance and calls ChangeState by name to hand off, for example ReturnToBase to WalkToPoint to
 * Stand. Shared data flows through Context.property, CurrentAtBatData and BaseballMessageManager
 * layers, and most states undo SetAnimationSpeed with ResetAnimationSpeed in OnLeave.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// Plays three clips in a row, lead-to-run, run-wait-return and dash-stop, and moves to the
    /// next clip only when the current one has finished.
    /// </summary>
    public class BaseballActionRunWaitStop : BaseballActionState
    {
        private int nameHash;
        /// <summary>
        /// Names the clip now playing, so the switch in OnUpdate can choose which clip comes next;
        /// the WaitReturn phase has no case there, so after the stop clip starts nothing more
        /// changes in this state.
        /// </summary>
        private enum State
        {
            Idle,
            LeadToRun,
            WaitStop,
            WaitReturn,
        }
        private State currentState;

        public override void OnEnter()
        {
            // nameHash is kept in a field so that IsAnimationFinish in OnUpdate checks the clip
            // most recently requested, not a fixed one.
            nameHash = ConstAnimatorStateName.RunnerLeadToRun;
            animator.CrossFade(nameHash, 0f);
            currentState = State.LeadToRun;

            ResetLookAt();
        }

        public override void OnUpdate(float deltaTime)
        {
            // The whole step logic is gated on the current clip ending, so a phase lasts exactly
            // as long as its clip.
            if (IsAnimationFinish(nameHash))
            {
                switch (currentState)
                {
                    case State.LeadToRun:
                        nameHash = ConstAnimatorStateName.RunnerRunWaitReturn;
                        currentState = State.WaitStop;
                        animator.CrossFade(nameHash, 0.1f);
                        break;
                    case State.WaitStop:
                        nameHash = ConstAnimatorStateName.FieldingDashStop2;
                        currentState = State.WaitReturn;
                        animator.CrossFade(nameHash, 0.1f);
                        // 強制的に向きを変更する
                        Context.behavior.transform.LookAt(GetCurrentBasePosition(ConstBaseballCommon.BaseId.Third));
                        break;
                }
            }
        }

        public override void OnLeave()
        {

        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }
    }

    /// <summary>
    /// Rounds a base: plays the round clip, pins the left foot onto the current base by the
    /// step-on-base moment, and when the clip ends continues to RunToBase, or to EndMoveup if a
    /// move-up end message arrived meanwhile.
    /// </summary>
    public class BaseballActionRunTurning : BaseballActionState
    {
        private int nameHash = ConstAnimatorStateName.RunnerRunRound;
        private bool isMoveUp;
        private float stepNormalizeTime;

        public override void OnEnter()
        {
            // Every listed base picks the same hash as the field initializer; any other base id
            // keeps whatever nameHash already holds.
            switch (Context.property.currentBaseId)
            {
                case ConstBaseballCommon.BaseId.First:
                case ConstBaseballCommon.BaseId.Second:
                case ConstBaseballCommon.BaseId.Third:
                    nameHash = ConstAnimatorStateName.RunnerRunRound;
                    break;

            }

            stepNormalizeTime = 0.0f;
            AnimationClip ac = GetAnimationClipToFilePathHash(nameHash);
            // Converts the StepOnBase event time in seconds into the 0 to 1 normalized range
            // MatchTarget uses, e.g. an event at 0.6 s in a 1.2 s clip gives 0.5.
            stepNormalizeTime = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.StepOnBase) / ac.length;
            animator.CrossFadeInFixedTime(nameHash, 0.1f);
            Vector3 basePos = GetCurrentBasePosition(Context.property.currentBaseId);
            // Position weight one and rotation weight zero, so only the foot position is pulled
            // onto basePos between normalized time 0 and stepNormalizeTime; basePos is captured
            // once at entry.
            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(basePos, Quaternion.identity,
                    AvatarTarget.LeftFoot, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, stepNormalizeTime);
            });
            // Cleared on each entry; only ReceiveEventMessage sets it, and OnUpdate reads it when
            // the round clip ends.
            isMoveUp = false;

            // SEメッセージ送信を行う
            BaseballMessageManager.Instance.SendEventMessage(
                            BaseballMessageManager.Layer.Player,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.StepOnBase, Context.property));
        }

        public override void OnUpdate(float deltaTime)
        {
            // The end test uses the inherited m_fAnimationEndRate, so the hand-off can happen
            // before the clip reaches its last frame.
            if (!IsAnimating(nameHash, m_fAnimationEndRate))
            {
                if (isMoveUp)
                    ChangeState(EndMoveup);
                else
                    ChangeState(RunToBase);
            }
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
            // A move-up end only sets a flag, so the round clip still plays out before EndMoveup,
            // while HomerunBegin switches state at once.
            if (IsEndMoveup(message, Context.property.runnerActionInfo.TargetBaseId.ToTargetBaseId()))
                isMoveUp = true;

            else if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
                ChangeState(HomerunStay);
        }
    }

    /// <summary>
    /// Stops the runner at its target base. If the ball is thrown to that base, it plays a hard
    /// stop matched on the root and faces the base. Otherwise it plays a per-base round-stop clip
    /// matched on the left foot, looks at the ball, and from 60 percent of the clip pulls the root
    /// back onto the base.
    /// </summary>
    public class BaseballActionStopOnBase : BaseballActionState
    {
        private int nameHash;
        private enum State
        {
            BaseIn,
            BaseReturn,
        }
        private State currentState;

        private float targetNormalizeTime;
        private Vector3 basePos;
        private bool isBackToBase;
        private bool isSendMessage;
        /// <summary>
        /// A normalized time: the point where the return-to-base match begins, used both as the
        /// trigger in OnUpdate and as the match start time.
        /// </summary>
        private readonly float ReturnBaseStart = 0.6f;

        /// <summary>
        /// The body part for the first match; the callback reads this field, so the value chosen in
        /// OnEnter is the one used.
        /// </summary>
        private AvatarTarget targetParts = AvatarTarget.LeftFoot;

        public override void OnEnter()
        {
            ConstBaseballCommon.BaseId baseId = Context.property.runnerActionInfo.TargetBaseId;
            isBackToBase = false;
            // With a throw to this base the runner has no back-to-base move, so isBackToBase stays
            // false and the return match in OnUpdate never starts.
            if (BaseballSceneQuery.CheckThrowBallToBase(CurrentAtBatData, baseId.ToTargetBaseId()))
            {
                nameHash = ConstAnimatorStateName.RunnerRunStop1;
                targetParts = AvatarTarget.Root;
                Context.transform.LookAt(GetCurrentBasePosition(baseId));
            }
            else
            {
                targetParts = AvatarTarget.LeftFoot;
                isBackToBase = true;
                switch (baseId)
                {
                    case ConstBaseballCommon.BaseId.First:
                        nameHash = ConstAnimatorStateName.RunnerRoundStop1st;
                        break;
                    case ConstBaseballCommon.BaseId.Second:
                        nameHash = ConstAnimatorStateName.RunnerRoundStop2nd;
                        break;
                    case ConstBaseballCommon.BaseId.Third:
                        nameHash = ConstAnimatorStateName.RunnerRoundStop3rd;
                        break;
                    // Any base id other than the three listed, home included, falls back to the
                    // first-base round-stop clip.
                    default:
                        nameHash = ConstAnimatorStateName.RunnerRoundStop1st;
                        break;
                }

                SetLookAt(BallBehavior);
            }

            AnimationClip ac = GetAnimationClipToFilePathHash(nameHash);
            targetNormalizeTime = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.StepOnBase) / ac.length;

            animator.CrossFadeInFixedTime(nameHash, 0.1f);
            // Stored in a field because the return match registered later in OnUpdate reuses the
            // same base position.
            basePos = GetCurrentBasePosition(Context.property.runnerActionInfo.TargetBaseId);
            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(basePos, Quaternion.identity,
                    targetParts, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, targetNormalizeTime);
            });

            // カメラメッセージ送信を行う
            BaseballMessageManager.Instance.SendEventMessage(
                        BaseballMessageManager.Layer.Camera,
                        new BaseballEventMessage(BaseballEventMessage.MessageType.StopOnBase, Context.property));

            // SEメッセージ送信を行う
            BaseballMessageManager.Instance.SendEventMessage(
                        BaseballMessageManager.Layer.Player,
                        new BaseballEventMessage(BaseballEventMessage.MessageType.StopOnBase, Context.property));

            // Resets the phase and the send flag so that each entry sends the run-finish message
            // once.
            currentState = State.BaseIn;
            isSendMessage = false;
        }

        public override void OnUpdate(float deltaTime)
        {
            // This local shadows the currentState field; the enum field is reached through
            // this.currentState in the check below.
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
            // Fires once per entry: after passing 0.6 normalized time on the round-stop clip it
            // registers a root match from 0.6 to 1.0 and moves to BaseReturn, so the condition is
            // false afterwards.
            if (isBackToBase &&
                currentState.fullPathHash == nameHash && currentState.normalizedTime > ReturnBaseStart
                && this.currentState == State.BaseIn)
            {
                SetMatchTarget(nameHash, () =>
                {
                    animator.MatchTarget(basePos, Quaternion.identity,
                        AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 0.0f), ReturnBaseStart, 1.0f);
                });
                this.currentState = State.BaseReturn;
            }

            if (currentState.fullPathHash == nameHash)
            {
                // One-shot: e.g. with targetNormalizeTime 0.4 the run-finish message goes out on
                // the first frame past 40 percent of the clip, and isSendMessage blocks repeats.
                if (currentState.normalizedTime > targetNormalizeTime && !isSendMessage)
                {
                    SendRunFinish(Context.property.runnerActionInfo.CurrentBaseId);
                    isSendMessage = true;
                }

                // Past 1.0 the clip has played through once; the look-at is then cleared again on
                // each frame that stays past 1.0.
                if (currentState.normalizedTime > 1.0f)
                {
                    ResetLookAt();
                }
            }
        }

        public override void OnLeave()
        {
            ResetLookAt();
            // Sets the RunnerStopBaseType animator integer to -1 on the way out.
            animator.SetInteger(ConstAnimatorParameter.RunnerStopBaseType, -1);
            ResetAnimationSpeed();
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }
    }

    /// <summary>
    /// Walks toward Context.property.MoveDestination and switches to Stand once within 0.5 units
    /// horizontally, since 0.25 is compared against a squared distance.
    /// </summary>
    public class BaseballActionWalkToPoint : BaseballActionState
    {
        private const float sqrMagnitude = 0.25f;
        private Vector3 targetPos;

        public override void OnEnter()
        {
            animator.CrossFade(ConstAnimatorStateName.RunnerWalkLoop, 0f);

            targetPos = Context.property.MoveDestination;
            // Zeroing the height keeps LookAt from tilting the runner toward a raised or lowered
            // destination.
            targetPos.y = 0f;
            Context.transform.LookAt(targetPos);
        }

        public override void OnUpdate(float deltaTime)
        {
            Vector3 delta = targetPos - Context.transform.position;
            // Height is ignored so the distance test is purely on the ground plane.
            delta.y = 0f;
            if (delta.sqrMagnitude <= sqrMagnitude)
                ChangeState(Stand);
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }
    }

    /// <summary>
    /// Sets MoveDestination to the runner's current base and, on the first update, hands off to
    /// WalkToPoint, whose OnEnter reads that destination; the destination must be set here before
    /// that hand-off.
    /// </summary>
    public class BaseballActionReturnToBase : BaseballActionState
    {
        public override void OnEnter()
        {
            Vector3 basePos = GetCurrentBasePosition(Context.property.runnerActionInfo.CurrentBaseId);
            Context.property.SetMoveDestination(basePos);
            ResetLookAt();
        }

        public override void OnUpdate(float deltaTime)
        {
            ChangeState(WalkToPoint);
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }
    }

    public class BaseballActionRunToSteal : BaseballActionState
    {
        private Vector3 targetPos;
        /// <summary>
        /// A distance of 8 units; OnEnter squares it into sqrMagnitute so it can be compared with
        /// the squared distance.
        /// </summary>
        private float sqrMag = 8.0f;
        private float sqrMagnitute;
        private string stopStateName;

        public override void OnEnter()
        {
            animator.CrossFade(ConstAnimatorStateName.RunnerRunLoop, 0f);

            targetPos = GetNextBasePosition(Context.property.currentBaseId);
            targetPos.y = 0f;
            Context.transform.LookAt(targetPos);

            // 8 squared gives 64, so the slide begins once the runner is within 8 units of the
            // next base on the ground plane.
            sqrMagnitute = sqrMag * sqrMag;

            // Foot and Head pick the slide state; any other sliding type leaves stopStateName
            // unchanged from before.
            switch (Context.property.runnerActionInfo.SlidingType)
            {
                case ConstBaseballCommon.SlidingType.Foot:
                    stopStateName = Sliding;
                    break;

                case ConstBaseballCommon.SlidingType.Head:
                    stopStateName = HeadSliding;
                    break;
            }

        }

        public override void OnUpdate(float deltaTime)
        {
            // Re-aimed every frame so the runner keeps facing the base while running.
            Context.transform.LookAt(targetPos);
            Vector3 delta = targetPos - Context.transform.position;
            delta.y = 0f;
            if (delta.sqrMagnitude <= sqrMagnitute)
                ChangeState(stopStateName);
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
            // Only for a squeeze play that is not safe, at the start of the fielding overview.
            if (message.message == BaseballEventMessage.MessageType.FieldingBeginOverview
                && CurrentAtBatData.IsSqueezePlay && !BaseballSceneQuery.IsSqueezeToSafe(CurrentAtBatData))
            {
                // あまりにも滑ってしまうので、次の塁で止める処理
                Vector3 dirToBatter = Vector3Utility.FlattenDirection(targetPos, Context.transform.position);
                // Places the runner sqrMag units from the target base along the flattened
                // direction, which is the slide trigger distance, so the slide state is chosen on
                // the following update.
                Context.behavior.transform.position = targetPos + sqrMag * dirToBatter;
            }
            
        }
    }

    /// <summary>
    /// Waits for a tag-up. A StartTagupCamera message plays the return clip with the left foot
    /// matched to the current base, then the wait clip follows. A NotifyCatchFly message plays the
    /// dash at running speed, and the dash clip's progress decides the hand-off to RunToBase.
    /// </summary>
    public class BaseballActionWaitTagup : BaseballActionState
    {
        private int nameHash;

        public override void OnEnter()
        {
        }

        public override void OnUpdate(float deltaTime)
        {
            // The hash check makes only the return clip chain into the wait clip; the wait and
            // dash clips do not restart it.
            if (IsAnimationFinish(nameHash) && nameHash == ConstAnimatorStateName.RunnerTagUpReturn)
            {
                nameHash = ConstAnimatorStateName.RunnerTagUpWait;
                animator.CrossFade(nameHash, 0f);
            }

            if (!IsAnimating(ConstAnimatorStateName.RunnerTagUpDash, 0.9f))
                ChangeState(RunToBase);
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
            if (message.message == BaseballEventMessage.MessageType.StartTagupCamera)
            {
                nameHash = ConstAnimatorStateName.RunnerTagUpReturn;
                animator.CrossFade(nameHash, 0f);
                // Matches over the whole clip, normalized time 0 to 1, so the foot lands on the
                // base as the return clip ends.
                SetMatchTarget(nameHash, () =>
                {
                    // アニメーションの進行度 0～1 の間でこの関数内の処理が実行される)
                    animator.MatchTarget(GetCurrentBasePosition(Context.property.currentBaseId), Quaternion.identity,
                    AvatarTarget.LeftFoot, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, 1.0f);

                });
            }
            else if (message.message == BaseballEventMessage.MessageType.NotifyCatchFly)
            {
                nameHash = ConstAnimatorStateName.RunnerTagUpDash;
                animator.CrossFade(nameHash, 0f);
                // The dash plays at the runner's speed, and OnLeave restores it.
                SetAnimationSpeed(Context.property.runningSpeed);
            }
        }
    }

    /// <summary>
    /// Slides into the next base. The clip and matched body part depend on the situation: wild
    /// pitch or passed ball, the last runner to reach home, or safe versus out. It then sends
    /// run-finish once at the step-on-base time and plays crowd sounds once near the base. At home,
    /// after the clip it goes to the walk-off state or walks to the bench.
    /// </summary>
    public class BaseballActionSliding : BaseballActionState
    {
        private Vector3 targetPos;
        private bool soundFlag;
        private int nameHash;
        private float targetMatchEndTime;
        private bool isSendMassage;

        public override void OnEnter()
        {
            // Defaults to the right foot; in the last-home-in branch a sliding type other than
            // Foot or HandTouch leaves nameHash from the previous entry.
            AvatarTarget matchTarget = AvatarTarget.RightFoot;
            if (CurrentAtBatData.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch
                || CurrentAtBatData.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall)
            {
                nameHash = ConstAnimatorStateName.RunnerSliding3;
                matchTarget = AvatarTarget.RightFoot;
            }
            else if (BaseballSceneQuery.IsLastHomeinRunner(CurrentAtBatData, Context.property.runnerActionInfo.CurrentBaseId))
            {
                switch (Context.property.runnerActionInfo.SlidingType)
                {
                    case ConstBaseballCommon.SlidingType.Foot:
                        nameHash = ConstAnimatorStateName.RunnerSliding3;
                        matchTarget = AvatarTarget.RightFoot;
                        break;

                    case ConstBaseballCommon.SlidingType.HandTouch:
                        nameHash = ConstAnimatorStateName.RunnerSlidingHandTouch;
                        matchTarget = AvatarTarget.LeftHand;
                        break;
                }
            }
            else
            {
                if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                {
                    nameHash = ConstAnimatorStateName.RunnerSliding1;
                    matchTarget = AvatarTarget.RightFoot;
                }
                else
                {
                    nameHash = ConstAnimatorStateName.RunnerSlidingOut;
                    matchTarget = AvatarTarget.LeftFoot;
                }
            }

            AnimationClip ac = GetAnimationClipToFilePathHash(nameHash);
            // Same seconds-to-normalized conversion as the other states, using the chosen clip's
            // StepOnBase event.
            targetMatchEndTime = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.StepOnBase) / ac.length;

            animator.CrossFadeInFixedTime(nameHash, 0);

            targetPos = GetNextBasePosition(Context.property.currentBaseId);
            // Keeps the target at the runner's own height so the full position weight in the match
            // does not pull the body up or down.
            targetPos.y = Context.transform.position.y;
            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(targetPos, Quaternion.identity,
                    matchTarget, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, targetMatchEndTime);
            });

            soundFlag = false;
            isSendMassage = false;
            // The speed set here is reset once the step-on-base time passes in OnUpdate, and again
            // in OnLeave.
            SetAnimationSpeed(Context.property.runningSpeed);
        }

        public override void OnUpdate(float deltaTime)
        {
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.fullPathHash == nameHash && currentState.normalizedTime > targetMatchEndTime && !isSendMassage)
            {
                ResetAnimationSpeed();
                SendRunFinish(Context.property.runnerActionInfo.CurrentBaseId);
                isSendMassage = true;
            }

            if (CheckRangeInTargetPosition(targetPos))
            {
                // soundFlag is shared by the steal sounds and the home-in sounds, so in one entry
                // only the first group that fires plays.
                if (Context.property.runnerActionInfo.ActionType == ConstBaseballCommon.RunnerActionType.Steal && !soundFlag)
                {
                    BaseballSeUtility.PlayWithAisac(1021); // スライディング読み
                    if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                    {
                        BaseballSeUtility.PlayWithAisac(1013); // 到達したのでざわめき
                    }
                    else
                    {
                        BaseballSeUtility.PlayWithAisac(1015); // 到達したけど死んだのでどよめき
                    }
                    soundFlag = true;
                }

                if (CheckHomein(targetPos))
                {
                    if (BaseballSceneQuery.IsLastHomeinRunner(CurrentAtBatData, Context.property.runnerActionInfo.CurrentBaseId) && !soundFlag)
                    {
                        // 率先ランナーのみ実行
                        if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                        {
                            BaseballSeUtility.PlayWithAisac(1014); // 到達したので「ランナー生還」
                        }
                        else
                        {
                            BaseballSeUtility.PlayWithAisac(1015); // 到達したけど死んだのでどよめき
                        }
                        soundFlag = true;

                        // エラーによって進むベースがある場合は、アニメーション完了を待たずに、次のシーンに遷移可能と通知を行う
                        if (BaseballSceneQuery.GetErrorThrow(CurrentAtBatData) != null)
                        {
                            // Notifies home as safe right away instead of waiting for the clip to
                            // finish.
                            SignalRunnerResult(ConstBaseballCommon.TargetBaseId.Home, true, Context.property.runningCondition);
                        }
                    }

                    // This check sits inside the home-in branch, so the bench or walk-off hand-off
                    // only happens for a slide into home.
                    if (IsAnimationFinish(nameHash))
                    {
                        if (CurrentAtBatData.IsWalkOff)
                        {
                            ChangeState(HomerunSayonara);
                        }
                        else
                        {
                            // The away side walks to the visitor bench and the home side to the
                            // home bench, via MoveDestination, which WalkToPoint reads.
                            if (CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
                            {
                                Context.property.SetMoveDestination(GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.BenchVisitor));
                            }
                            else
                            {
                                Context.property.SetMoveDestination(GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.BenchHome));
                            }
                            ChangeState(WalkToPoint);
                        }
                    }
                }
            }
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }

        // 走者状況メッセージ受け取り
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
        }
    }

    /// <summary>
    /// Head-first slide using the same flow as the feet-first slide, but with one fixed clip and a
    /// fixed match end at 0.25 normalized time, matching a hand instead of a foot.
    /// </summary>
    public class BaseballActionHeadSliding : BaseballActionState
    {
        /// <summary>
        /// A fixed normalized time rather than one derived from a StepOnBase event.
        /// </summary>
        private float targetMatchEndTime = 0.25f;
        private Vector3 targetPos;
        private bool soundFlag;
        private int nameHash;
        private bool isSendMassage;

        public override void OnEnter()
        {
            nameHash = ConstAnimatorStateName.RunnerHeadSliding;
            animator.CrossFade(nameHash, 0f);
            targetPos = GetNextBasePosition(Context.property.currentBaseId);
            targetPos.y = Context.transform.position.y;

            AvatarTarget touchHand = AvatarTarget.RightHand;
            // Leaving third means the slide is into home, where the left hand is matched instead
            // of the right.
            if (Context.property.currentBaseId == ConstBaseballCommon.BaseId.Third)
            {
                touchHand = AvatarTarget.LeftHand;
            }

            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(targetPos, Quaternion.identity,
                    touchHand, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, targetMatchEndTime);
            });

            soundFlag = false;
            isSendMassage = false;
            SetAnimationSpeed(Context.property.runningSpeed);
        }

        public override void OnUpdate(float deltaTime)
        {
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.fullPathHash == nameHash && currentState.normalizedTime > targetMatchEndTime)
            {
                // Unlike the send below, this reset repeats on every frame past 0.25.
                ResetAnimationSpeed();
                if (!isSendMassage)
                {
                    SendRunFinish(Context.property.runnerActionInfo.CurrentBaseId);
                    isSendMassage = true;
                }
            }

            if (CheckRangeInTargetPosition(targetPos))
            {
                if (Context.property.runnerActionInfo.ActionType == ConstBaseballCommon.RunnerActionType.Steal && !soundFlag)
                {
                    BaseballSeUtility.PlayWithAisac(1021); // スライディング読み
                    if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                    {
                        BaseballSeUtility.PlayWithAisac(1013); // 到達したのでざわめき
                    }
                    else
                    {
                        BaseballSeUtility.PlayWithAisac(1015); // 到達したけど死んだのでどよめき
                    }
                    soundFlag = true;
                }

                if (CheckHomein(targetPos))
                {
                    if (BaseballSceneQuery.IsLastHomeinRunner(CurrentAtBatData, Context.property.runnerActionInfo.CurrentBaseId) && !soundFlag)
                    {
                        // 率先ランナーのみ実行
                        if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                        {
                            BaseballSeUtility.PlayWithAisac(1014); // 到達したので「ランナー生還」
                        }
                        else
                        {
                            BaseballSeUtility.PlayWithAisac(1015); // 到達したけど死んだのでどよめき
                        }
                        soundFlag = true;

                        // エラーによって進むベースがある場合は、アニメーション完了を待たずに、次のシーンに遷移可能と通知を行う
                        if (BaseballSceneQuery.GetErrorThrow(CurrentAtBatData) != null)
                        {
                            SignalRunnerResult(ConstBaseballCommon.TargetBaseId.Home, true, Context.property.runningCondition);
                        }
                    }

                    // As with the feet-first slide, only a slide into home moves on to walk-off or
                    // the bench after the clip ends.
                    if (IsAnimationFinish(nameHash))
                    {
                        if (CurrentAtBatData.IsWalkOff)
                        {
                            ChangeState(HomerunSayonara);
                        }
                        else
                        {
                            if (CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
                            {
                                Context.property.SetMoveDestination(GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.BenchVisitor));
                            }
                            else
                            {
                                Context.property.SetMoveDestination(GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.BenchHome));
                            }
                            ChangeState(WalkToPoint);
                        }
                    }
                }
            }
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }
    }
}
