/*
 * Runner states around home plate and special entries: a double-play slide matched on the root,
 * parking at StandByPosition during a homerun, the home-in run with timing chosen by batting side
 * and situation, and a forced run from a set point to home. Each follows the OnEnter, OnUpdate and
 * OnLeave pattern, reads CurrentAtBatData and Context.property, and hands off by name through
 * ChangeState to states such as HomerunSayonara, BeLazy and WalkToPoint.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballActionSlidingDP : BaseballActionState
    {
        private int nameHash;
        /// <summary>
        /// At 1 the root is matched over the whole clip, and the speed reset in OnUpdate waits
        /// until normalized time passes 1, after the first full play.
        /// </summary>
        private float targetMatchEndTime = 1f;

        public override void OnEnter()
        {
            nameHash = ConstAnimatorStateName.RunnerSlidingDP;
            animator.CrossFade(nameHash, 0f);
            Vector3 targetPos = GetNextBasePosition(Context.property.currentBaseId);
            // Holds the runner's current height so the root match moves it only across the ground.
            targetPos.y = Context.transform.position.y;

            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(targetPos, Quaternion.identity,
                    AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.0f, targetMatchEndTime);
            });
        }

        public override void OnUpdate(float deltaTime)
        {
            AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.fullPathHash == nameHash && currentState.normalizedTime > targetMatchEndTime)
            {
                ResetAnimationSpeed();
            }
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }
    }

    public class BaseballActionHomerunStay : BaseballActionState
    {
        public override void OnEnter()
        {
            // Moves the runner straight to StandByPosition with identity rotation, with no walk
            // there.
            Context.transform.position = Zentenix.Baseball.ConstBaseballScene.StandByPosition;
            Context.transform.rotation = Quaternion.identity;

            animator.CrossFade(ConstAnimatorStateName.RunnerWarmup, 0f);
        }

        public override void OnUpdate(float deltaTime)
        {
        }

        public override void OnLeave()
        {
            ResetAnimationSpeed();            
        }
    }

    public class BaseballActionHomein : BaseballActionState
    {
        private const float sqrMagnitude = 1f;
        private Vector3 targetPosition;
        private int nameHash;
        private bool homeInFlag;

        public override void OnEnter()
        {
            homeInFlag = false;
            float targetNomalizeTime;
            BaseballSceneAtBatData atbatData = CurrentAtBatData;
            nameHash = ConstAnimatorStateName.RunnerHomeIn;
            // Match end time by batting side: for the home side, 0.45 on reversal, 0.32 on a just
            // home-in, else 0.45; for the away side, 0.33, 0.15 and 0.33. Since the match starts
            // at 0.1, an away just home-in matches over only 0.1 to 0.15.
            if (atbatData.Batter.TeamSide == ConstBaseballCommon.TeamSide.Home)
            {
                if (atbatData.isReversal)
                {
                    targetNomalizeTime = 0.45f;
                }
                else if (BaseballSceneQuery.IsJustHomeIn(atbatData))
                {
                    targetNomalizeTime = 0.32f;
                }
                else
                {
                    targetNomalizeTime = 0.45f;
                }
            }
            else
            {
                if (atbatData.isReversal)
                {
                    targetNomalizeTime = 0.33f;
                }
                else if (BaseballSceneQuery.IsJustHomeIn(atbatData))
                {
                    targetNomalizeTime = 0.15f;
                }
                else
                {
                    targetNomalizeTime = 0.33f;
                }
            }

            animator.CrossFade(nameHash, 0.1f);

            targetPosition = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
            SetMatchTarget(nameHash, () =>
            {
                animator.MatchTarget(targetPosition, Quaternion.identity,
                    AvatarTarget.LeftFoot, new MatchTargetWeightMask(Vector3.one, 0.0f), 0.1f, targetNomalizeTime);
            });

            // The camera gets the home-in message only when the at-bat scored at least one run.
            if (CurrentAtBatData.Run > 0)
            {
                BaseballMessageManager.Instance.SendEventMessage(
                            BaseballMessageManager.Layer.Camera,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.HomeIn, Context.property));
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            // Only the safe, last runner to reach home sets homeInFlag and restores speed, once;
            // other runners leave the flag false and fail the inner check on each frame.
            if (CheckHomein(targetPosition) && !homeInFlag)
            {
                // ホームインしたタイミングでスロー解除
                if (Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe &&
                    BaseballSceneQuery.IsLastHomeinRunner(CurrentAtBatData, Context.property.runnerActionInfo.CurrentBaseId))
                {
                    homeInFlag = true;
                    ResetAnimationSpeed();
                }
            }

            if (IsAnimationFinish(nameHash))
            {
                // The walk loop cross-fade starts before the hand-off: the walk-off runner goes to
                // HomerunSayonara, others to BeLazy.
                animator.CrossFade(ConstAnimatorStateName.RunnerWalkLoop, 0.1f);
                
                if(CurrentAtBatData.IsWalkOff && Context.property.runnerActionInfo.CurrentBaseId == BaseballSceneQuery.getSayonaraRunner(CurrentAtBatData))
                {
                    ChangeState(HomerunSayonara);
                }
                else
                {
                    ChangeState(BeLazy);
                }
            }
        }
        
        public override void OnLeave()
        {
            // Sets the RunnerHomeInType animator integer back to 0 on leave.
            animator.SetInteger(ConstAnimatorParameter.RunnerHomeInType, 0);
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
                ChangeState(HomerunStay);
        }
    }

    /// <summary>
    /// Places the runner at the forced-run spot facing home and jogs there. Within 0.5 units, since
    /// 0.25 is a squared distance, it plays a sound and requests the next scene, then goes to
    /// walk-off or walks to its bench.
    /// </summary>
    public class BaseballActionForcedRun : BaseballActionState
    {
        private const float sqrMagnitude = 0.25f;
        private Vector3 targetPos;

        public override void OnEnter()
        {
            targetPos = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);

            Vector3 initPos = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.ForcedRun);
            initPos.y = 0; // 高さを0に固定
            Vector3 dir = (targetPos - initPos).normalized;
            // Height is zeroed after normalizing, so dir may be shorter than one, which
            // LookRotation accepts since it uses only the direction.
            dir.y = 0; // 高さを0に固定

            Context.transform.position = initPos;
            Context.transform.rotation = Quaternion.LookRotation(dir);

            animator.CrossFade(ConstAnimatorStateName.RunnerJogLoop, 0f);
        }

        public override void OnUpdate(float deltaTime)
        {
            Vector3 delta = targetPos - Context.transform.position;
            delta.y = 0;
            if (delta.sqrMagnitude <= sqrMagnitude)
            {
                BaseballSeUtility.PlayWithAisac(1014); // 到達したので「ランナー生還」
                // The next-scene request carries the current at-bat data and is sent before this
                // runner's own state change.
                BaseballMessageManager.Instance.SendEventMessage(
                    Zentenix.BaseballMessageManager.Layer.Scene,
                    new BaseballNextSceneEventMessage(CurrentAtBatData));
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

        public override void OnLeave()
        {
            ResetAnimationSpeed();
        }
    }
}
