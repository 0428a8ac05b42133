/*
 * Drives a fielder who catches a batted ball and then steps on a base to force a runner out, as a
 * state machine advanced once per OnUpdate call. OnEnter can place the fielder so that the catch
 * clip's grab event lands on the batted ball. It also chooses a quick or normal approach and
 * stores the target base position. OnUpdate then moves through WaitBall, CatchBall, DashToBase and
 * OnBase, and through LookRunner on the quick path, before reaching Idle and finally None. Runner
 * results and umpire calls are sent when the fielder reaches the base, and also earlier for
 * liners. Any raised animation speed is eased back to 1 in Idle and None.
 */
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// <para>◆塁ベースタッチ動作.</para>
    /// </summary>
    public class BaseballActionBaseTouch : BaseballActionState
    {
        /// <summary>
        /// Phases read by OnUpdate. OnEnter always starts at WaitBall. None is the final phase,
        /// where only speed easing still runs.
        /// </summary>
        private enum State
        {
            None,
            Idle,
            WaitBall,
            CatchBall,
            DashToBase,
            OnBase,
            LookRunner,
        }

        /// <summary>
        /// Seconds until the catch clip's GrabBall event. OnEnter shortens it when the ball arrives
        /// sooner than the event, so WaitBall starts the catch in time.
        /// </summary>
        private float eventFireSeconds;
        private Vector3 vBasePos;
        /// <summary>
        /// Flat distance below which the OnBase phase treats the fielder as standing on the base.
        /// </summary>
        private readonly float onBaseDistance = 0.5f;
        /// <summary>
        /// Flat distance to the base that ends DashToBase: 1.5 on the quick path, otherwise taken
        /// from the fielding parameters. It is only reassigned when a predicted ball point exists;
        /// otherwise it keeps its earlier value.
        /// </summary>
        private float m_fCloseDistance = 5f;
        private float m_fAnimationSpeed = 1f;
        /// <summary>
        /// Last flat distance to the base. It is reset to 10000 at the start of each moving phase,
        /// so the first comparison never reads as moving away. A later rise in distance means the
        /// fielder has passed the base.
        /// </summary>
        private float m_fDistancePrev;
        /// <summary>
        /// Animator state hash whose end the Idle phase waits for. It is set to FieldingBaseTouch
        /// on the normal path and to FieldingSharedErrorThrow on the quick path.
        /// </summary>
        private int m_nLastStateIndex;
        /// <summary>
        /// Quick path flag. When set, the close distance is shorter, the base point is shifted, and
        /// the fielder turns toward the runners instead of stepping onto the base.
        /// </summary>
        private bool m_bQuick;

        private State currentState;
        public override void OnEnter()
        {
            m_fAnimationSpeed = 1f;
            m_bQuick = false;

            float simulateSeconds;
            Vector3 ballPos;
            // The fielder is repositioned and fieldingSetting is written only when a predicted
            // ball point exists. Without one, only the base position and the first phase are set.
            if (BallBehavior.TryGetPredictivePoint(out ballPos, out simulateSeconds))
            {
                // 予測地点ではなく打球位置を基準にする
                ballPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

                int nameHash = ConstAnimatorStateName.FieldingCatch;
                Vector3 homePos = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
                // The facing runs from the ball toward home plate, flattened to the ground, so the
                // catch clip is played facing home.
                Vector3 dirBallToHome = Vector3Utility.FlattenDirection(ballPos, homePos);
                Quaternion rot = Quaternion.LookRotation(dirBallToHome, Vector3.up);

                float normalizedTime = 0f;
                Vector3 eventPos = Vector3.zero;
                var evInfo = GetEventInfo(nameHash);
                if (evInfo != null)
                {
                    // Rotation-only matrix: it turns the clip's event offset into world
                    // orientation without moving it.
                    Matrix4x4 localToWorld = Matrix4x4.TRS(Vector3.zero, rot, Vector3.one);

                    eventPos = localToWorld.MultiplyVector(evInfo.position);
                    eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
                    // Example: the event fires at 0.8 s but the ball arrives in 0.5 s. Then
                    // shortSec is 0.3, the clip starts 0.3/length into itself, and
                    // eventFireSeconds becomes 0.5, matching the ball's arrival.
                    if (simulateSeconds < eventFireSeconds)
                    {
                        float shortSec = eventFireSeconds - simulateSeconds;
                        normalizedTime = shortSec / evInfo.length;
                        eventFireSeconds -= shortSec;
                    }
                }

                // Subtracting the rotated event offset places the fielder so the grab point
                // coincides with the ball. y is zeroed to keep the fielder on the ground.
                Vector3 pos = ballPos - eventPos;
                pos.y = 0f;
                Context.transform.position = pos;
                Context.transform.rotation = rot;

                // These values are read by BaseballActionFieldingMove when it enters, to replay
                // the same pose, clip and start time.
                Context.property.fieldingSetting.startPosition = pos;
                Context.property.fieldingSetting.startRotation = rot;
                Context.property.fieldingSetting.stateNameHash = nameHash;
                Context.property.fieldingSetting.normalizedTime = normalizedTime;
                Context.property.fieldingSetting.duration = 0f;

                // クイック判定
                if (Context.behavior.role == Zentenix.Baseball.ConstBaseballScene.Role.First)
                {
                    // First baseman only. A liner to first with at least two outs speeds up the
                    // animation to 1.22 instead. Otherwise, with at most one prior out and a value
                    // of 0 or more at PreBaseSituation index 2 or 3, the quick path is chosen.
                    if (CurrentAtBatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.First
                        && CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner
                        && CurrentAtBatData.Outs >= 2)
                    {
                        m_fAnimationSpeed = 1.22f;
                        SetAnimationSpeed(m_fAnimationSpeed);
                    }
                    else if (CurrentAtBatData.PreOutCount <= 1)
                    {
                        if (CurrentAtBatData.PreBaseSituation[2] >= 0 || CurrentAtBatData.PreBaseSituation[3] >= 0)
                        {
                            m_bQuick = true;
                        }
                    }
                }

                if (m_bQuick)
                {
                    m_fCloseDistance = 1.5f;
                }
                else
                {
                    m_fCloseDistance = BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData.baseTouchDistance;
                }
            }

            // The target base comes from the current throwing data. On the quick path its x is
            // shifted by 0.3.
            vBasePos = GetCurrentBasePosition(Context.property.ActionList.CurrentThrowingData.m_targetBaseId.ToBaseId());
            if (m_bQuick)
            {
                // クイック時はBase位置をずらす
                vBasePos.x += 0.3f;
            }

            currentState = State.WaitBall;
        }

        public override void OnUpdate(float deltaTime)
        {
            switch (currentState)
            {
                case State.WaitBall:
                    // Once the ball's remaining time is within eventFireSeconds, the catch clip
                    // starts with no blend, so its GrabBall event meets the ball.
                    if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds))
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingCatch, 0f);
                        currentState = State.CatchBall;
                    }
                    break;

                case State.CatchBall:
                    // Waits until the catch clip has played through to normalized time 1. The
                    // fielder then faces the base and blends into the dash loop.
                    if (!IsAnimating(ConstAnimatorStateName.FieldingCatch, 1f))
                    {
                        Context.behavior.transform.LookAt(vBasePos);
                        animator.CrossFade(ConstAnimatorStateName.FieldingBaseTouchLoop, 0.5f);

                        currentState = State.DashToBase;
                        m_fDistancePrev = 10000f;
                        // For liners, the runner result and a FlyOut umpire call are sent as the
                        // fielder turns toward the base. The OnBase phase still sends its own
                        // result and a ForceOut call later.
                        if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
                        {
                            // ライナー時は塁へ向かう時点でrunnerの挙動を解決させる
                            SignalRunnerResult(Context.property.ActionList.CurrentThrowingData.m_targetBaseId, !Context.property.ActionList.HasNext,
                                BaseballActionProperty.FildingActionCondition.None, 0f);
                            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                                new BaseballNotifyCallUmpireEventMessage(Context.property.ActionList.CurrentThrowingData.m_targetBaseId.ToBaseId(),
                                                                         ConstBaseballCommon.RunnerResultType.FlyOut));
                        }
                    }
                break;

                case State.DashToBase:
                    {
                        float distance = Vector3Utility.FlattenMagnitude(vBasePos, Context.transform.position);
                        // The dash ends inside the close distance or on overshoot. Example:
                        // readings of 3.0 then 3.2 end it, because the previous 3.0 is less than
                        // 3.2.
                        if (distance < m_fCloseDistance || m_fDistancePrev < distance )
                        {
                            if (m_bQuick)
                            {
                                Vector3 vForward;
                                // The facing point is a 70/30 blend of two base positions. It
                                // leans toward third and home when PreBaseSituation index 3 is 0
                                // or more, otherwise toward second and third.
                                if (CurrentAtBatData.PreBaseSituation[3] >= 0)
                                {
                                    // 3塁走者がいる時はホームベース寄りの方向を向く
                                    vForward = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.ThirdBase) * 0.7f
                                        + GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home) * 0.3f;
                                }
                                else
                                {
                                    vForward = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.SecondBase) * 0.7f
                                        + GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.ThirdBase) * 0.3f;
                                }

                                // ダッシュから直立状態に変更
                                Vector3 dir = Vector3Utility.FlattenDirection(Context.transform.position, vForward);
                                animator.CrossFade(ConstAnimatorStateName.FieldingBaseTouch, 0.2f);
                                Quaternion vFw = Quaternion.LookRotation(dir);

                                // アニメーション終点で向きを合わせる
                                SetMatchTarget(ConstAnimatorStateName.FieldingBaseTouch, () =>
                                {
                                    // Only rotation is matched: the position weight is zero and
                                    // the rotation weight is 1, over normalized time 0.2 to 1.
                                    animator.MatchTarget(Vector3.zero, vFw, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1f), 0.2f, 1f);
                                });
                            }
                            else
                            {
                                m_nLastStateIndex = ConstAnimatorStateName.FieldingBaseTouch;
                                animator.CrossFade(m_nLastStateIndex, 0.5f);
                                // アニメーション終点でベース上に移動
                                SetMatchTarget(ConstAnimatorStateName.FieldingBaseTouch, () =>
                                {
                                    // Only position is matched: the right foot is moved onto
                                    // vBasePos between normalized time 0 and 0.47.
                                    animator.MatchTarget(vBasePos, Quaternion.identity, AvatarTarget.RightFoot, new MatchTargetWeightMask(Vector3.one, 0), 0f, 0.47f);
                                });
                            }
                            currentState = State.OnBase;
                            // Resets the previous distance so the OnBase overshoot test starts
                            // fresh.
                            m_fDistancePrev = 10000f;
                        }
                        else
                        {
                            m_fDistancePrev = distance;
                        }
                    }
                break;

                case State.OnBase:
                    {
                        float distance = Vector3Utility.FlattenMagnitude(vBasePos, Context.transform.position);
                        // Same arrival rule as DashToBase: within 0.5, or the distance starting to
                        // grow.
                        if( distance < onBaseDistance || m_fDistancePrev < distance )
                        {
                            // The quick path goes through LookRunner, which sets the clip Idle
                            // waits for. The normal path goes straight to Idle, which waits for
                            // FieldingBaseTouch.
                            if (m_bQuick)
                            {
                                currentState = State.LookRunner;
                            }
                            else
                            {
                                currentState = State.Idle;
                            }

                            // ターゲットベースのrunnnerの挙動を解決する
                            SignalRunnerResult( Context.property.ActionList.CurrentThrowingData.m_targetBaseId, !Context.property.ActionList.HasNext,
                                BaseballActionProperty.FildingActionCondition.None, 0f);

                            // Announces a force out at the throw's target base to the field-player
                            // layer.
                            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                                            new BaseballNotifyCallUmpireEventMessage(Context.property.ActionList.CurrentThrowingData.m_targetBaseId.ToBaseId(),
                                                                                     ConstBaseballCommon.RunnerResultType.ForceOut));
                        }
                        else
                        {
                            m_fDistancePrev = distance;
                        }
                    }
                break;

                case State.LookRunner:
                    // After the base touch clip ends, speed is reset. FieldingSharedErrorThrow is
                    // then blended in from normalized time 0.3 on layer 0.
                    if (IsAnimationFinish(ConstAnimatorStateName.FieldingBaseTouch))
                    {
                        ResetAnimationSpeed();

                        m_nLastStateIndex = ConstAnimatorStateName.FieldingSharedErrorThrow;
                        animator.CrossFade(m_nLastStateIndex, 0.5f, 0, 0.3f);
                        currentState = State.Idle;
                    }
                break;

                case State.Idle:
                    // Keeps easing the speed down while the last clip plays. When it finishes, the
                    // fielder returns to the base wait pose.
                    _speedDown(deltaTime);

                    if (IsAnimationFinish(m_nLastStateIndex))
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.5f);
                        currentState = State.None;
                    }
                    break;

                default:
                    _speedDown(deltaTime);
                    break;
            }
        }

        public override void OnLeave()
        {
        }
        
        /// <summary>
        /// Returns without sending anything if there is no throw to this fielder, the base is
        /// invalid, the catch is not Ok, or no runner targets that base.
        /// </summary>
        private void SendCallUmpireResult()
        {
            // Uses the first throwing info whose catching position is this fielder's. It then uses
            // the first runner info aimed at that base and sends that runner's own result type.
            ConstBaseballCommon.PosId posId = Context.behavior.role.ToPosId();
            BaseballSceneFielderThrowingInfoRawData throwingInfo = CurrentAtBatData.fielderThrowingInfoList.FirstOrDefault(obj => obj.m_catchPlayerPosId == posId);
            if (throwingInfo == null)
            {
                return;
            }

            ConstBaseballCommon.BaseId baseId = throwingInfo.m_targetBaseId.ToBaseId();
            if (baseId == ConstBaseballCommon.BaseId.Invalid)
            {
                return;
            }

            if (throwingInfo.m_catchingResult == ConstBaseballCommon.CatchingResult.Ok)
            {
                BaseballSceneRunnerActionInfoRawData runnnerInfo = CurrentAtBatData.runnerActionInfoList.FirstOrDefault(obj => obj.m_targetBaseId == baseId);
                if (runnnerInfo == null)
                {
                    return;
                }

                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                    new BaseballNotifyCallUmpireEventMessage(baseId, runnnerInfo.m_resultType));
            }
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // The clip's GrabBall event is where the ball is handed to the fielder, with
            // GrabBall(false).
            if( message.message == BaseballEventMessage.MessageType.GrabBall )
            {
                GrabBall(false);
            }
        }

        /// <summary>
        /// Lowers an animation speed above 1 by 0.1 per second and clamps it at 1. Example: easing
        /// from 1.22 takes about 2.2 seconds.
        /// </summary>
        private void _speedDown(float fDeltaTime)
        {
            if( m_fAnimationSpeed > 1f )
            {
                m_fAnimationSpeed -= fDeltaTime * 0.1f;
                if( m_fAnimationSpeed < 1f )
                    m_fAnimationSpeed = 1f;
                SetAnimationSpeed( m_fAnimationSpeed );
            }
        }
    }
}
