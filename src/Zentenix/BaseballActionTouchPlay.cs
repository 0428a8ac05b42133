/*
 * Handles a fielder who receives a throw and tags a runner. The ball is taken on entry if this
 * fielder already holds it, or on a later CatchThrowingBall message. Taking it starts the touch
 * clip at a point that lines up the TouchRunner event with the runner's arrival, and turns the
 * fielder toward the runner. The TouchRunner event resolves the runner and umpire call, and may
 * make a catcher play a result gesture chosen from the scene hash. OnUpdate returns to the base
 * wait pose when the clip ends, and switches to Throw when the action list steps to a next throw.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// <para>◆タッチプレイ動作.</para>
    /// </summary>
    public class BaseballActionTouchPlay : BaseballActionState
    {
        private bool isBallGrabbed;
        private bool bSetTouchResultAnimation;
        private int nameHash;
        private float normalizedTime;
        private float touchEvnetNormalizeTime;
        private float touchTransitionTime;

        public override void OnEnter()
        {
            isBallGrabbed = false;
            bSetTouchResultAnimation = false;
            nameHash = ConstAnimatorStateName.FieldingSharedTouch;

            // Catchers use their own touch clip. Every other position uses the shared one.
            if (Context.behavior.role == Zentenix.Baseball.ConstBaseballScene.Role.Catcher) nameHash = ConstAnimatorStateName.CatcherTouch;

            // 既にボールを受け取っていれば獲得処理を行う
            BaseballAbstractBall ball = BallBehavior.GetBallObject(BaseballBehaviorBall.SimulateType.Calculated);
            // Covers the case where the throw landed before this state began, so no
            // CatchThrowingBall message will follow.
            if (ball != null &&
                ball.ReceivedFielder == Context.behavior.role)
            {
                _grabbedProc();
            }
        }



        public override void OnUpdate(float deltaTime)
        {
            // タッチアニメーション終了後
            if (IsAnimationFinish(nameHash))
            {
                animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.2f);
                // Cleared to -1 after the return to the base wait pose.
                nameHash = -1;
            }
            // 次の行き先の決定動作＆投球まで
            if (isBallGrabbed && 
                Context.property.ActionList.HasNext)
            {
                // Checked on every update while a next action exists. If the step fails, the wait
                // pose is kept and the check runs again next frame.
                if (Context.property.ActionList.StepNext())
                {
                    ChangeState(BaseballActionState.Throw);
                }
                else
                {
                    // アニメーション継続
                    animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.2f);
                }
            }

            // Once the touch clip passes normalized time 0.65, the catcher's result gesture is
            // blended in, only once.
            if (bSetTouchResultAnimation && !IsAnimating(nameHash, 0.65f))
            {
                animator.CrossFade(ConstAnimatorStateName.CatcherTouchResult, 0.05f);
                bSetTouchResultAnimation = false;
            }
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // 送球の受取
            if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
            {
                _grabbedProc();
            }
            if (message.message == BaseballEventMessage.MessageType.TouchRunner)
            {
                // **タッチ方式**：アニメーションイベント内でタイミングを通知されて解決
                SignalRunnerResult(Context.property.ActionList.CurrentThrowingData.m_targetBaseId, !Context.property.ActionList.HasNext,
                                   BaseballActionProperty.FildingActionCondition.None, 0.5f);
                SendCallUmpireResult();

                if (Context.behavior.role == Zentenix.Baseball.ConstBaseballScene.Role.Catcher)
                {
                    // キャッチャー限定。ホームでのアウト判定に応じて、タッチ後の仕草を再生するか決める。
                    if (BaseballSceneQuery.IsTargetBaseOut(CurrentAtBatData, ConstBaseballCommon.TargetBaseId.Home))
                    {
                        // For non-negative hashes, remainders 0 to 700 play the gesture after an
                        // out at home, and 0 to 500 otherwise. Example: SceneHash 12345 gives 345,
                        // which plays in both cases.
                        bSetTouchResultAnimation = (CurrentAtBatData.SceneHash % 1000) <= 700 ? true : false;
                    }
                    else
                    {
                        bSetTouchResultAnimation = (CurrentAtBatData.SceneHash % 1000) <= 500 ? true : false;
                    }
                }

            }
        }

        private void _grabbedProc()
        {
            // Both OnEnter and the CatchThrowingBall message lead here, so the flag makes the grab
            // and clip start happen once.
            if (isBallGrabbed)
            {
                return;
            }
            GrabBall(true);
            isBallGrabbed = true;
            animator.Play(nameHash);


            // The value GetBaseInSecond returns for the target base is compared below with the
            // time from the grab event to the touch event.
            float baseInSec = GetBaseInSecond(CurrentAtBatData, Context.property.ActionList.CurrentThrowingData.m_targetBaseId.ToBaseId());
            float length = animator.GetCurrentAnimatorStateInfo(0).length;
            normalizedTime = 0f;

            Vector3 runnerPos = Vector3.zero;
            var evInfo = GetEventInfo(nameHash);
            if (evInfo != null)
            {
                float evSec = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
                float eventFire = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.TouchRunner);
                touchEvnetNormalizeTime = eventFire / evInfo.length;

                // After this, eventFire holds the seconds from GrabBall to TouchRunner, and the
                // clip starts at the grab.
                eventFire -= evSec;
                normalizedTime = evSec / evInfo.length;

                BaseballSceneRunnerActionInfoRawData runnerInfo = null;
                foreach (BaseballSceneRunnerActionInfoRawData d in CurrentAtBatData.runnerActionInfoList)
                {
                    // The first runner entry whose TargetBaseId is BaseId.Num supplies the
                    // position the fielder turns toward.
                    if (d.TargetBaseId == ConstBaseballCommon.BaseId.Num)
                    {
                        runnerInfo = d;
                        runnerPos = GetRunnerPosition(runnerInfo.CurrentBaseId);
                        break;
                    }
                }

                // Example: grab at 0.2 s and touch at 0.9 s give eventFire 0.7. With baseInSec
                // 0.4, waitSec is 0.3, so on a 1.5 s clip the start becomes 0.5/1.5 ≈ 0.33. The
                // touch then comes 0.4 s after the start. For a safe runner, waitSec is scaled by
                // SafeWait.
                if (baseInSec < eventFire)
                {
                    float waitSec = eventFire - baseInSec;
                    if (runnerInfo != null && runnerInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
                    {
                        waitSec *= BaseballPlaybackEngine.Instance.fieldingParameter.touchPlayData.SafeWait;
                    }
                    normalizedTime += waitSec / evInfo.length;
                }
            }

            animator.CrossFade(nameHash, touchTransitionTime, 0, normalizedTime);

            AvatarTarget target = Context.behavior.appearanceData.ThrowsType == Zentenix.Define.Player.RightAndLeft.Left ? AvatarTarget.LeftHand : AvatarTarget.RightHand;
            // The fielder is turned to read the rotation facing the runner, then restored, so only
            // MatchTarget performs the turn.
            Quaternion baseRot = Context.transform.rotation;
            Context.transform.LookAt(runnerPos);//ランナー向く
            Quaternion targetRotation = Context.transform.rotation;
            Context.transform.rotation = baseRot;

            SetMatchTarget(ConstAnimatorStateName.CatcherTouch, () =>
            {
                // Root rotation only, matched from the clip start to the TouchRunner event's
                // normalized time, so the fielder faces the runner at the touch.
                animator.MatchTarget(Vector3.zero, targetRotation, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1f), normalizedTime + touchTransitionTime, touchEvnetNormalizeTime);
            });
        }
    }
}
