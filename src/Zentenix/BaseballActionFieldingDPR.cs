/*
 * Runs the pivot fielder's part of a double play at second base after the cover fielder's entry
 * state hands over. OnEnter restores the pose and clip position that entry state stored, then
 * steers the left foot onto second base by the grab moment. The rest is driven by animation and
 * throw messages: the incoming throw is caught and the runner at second is called out, the grip
 * switch moves the ball to the bare hand, and the throw event advances the action list and throws
 * to the next base.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 6-4-3 4のDP
    /// </summary>
    public class BaseballActionFieldingDPR : BaseballActionState
    {
        /// <summary>
        /// The phase moves from None to GrabSwitch to Throw as messages arrive; only None is
        /// checked, so a catch message arriving after the grip switch or the throw is ignored.
        /// </summary>
        enum FieldingState
        {
            None,
            GrabSwitch,
            Throw,
        }
        private FieldingState fieldingState = FieldingState.None;

        public BaseballActionFieldingDPR()
        {
        }

        public override void OnEnter()
        {
            // These values come from the fieldingSetting the DP entry state fills in, whose cover
            // path leaves normalizedTime at 0 and duration at 0, so the clip starts at once from
            // its beginning.
            int nameHash = Context.property.fieldingSetting.stateNameHash;

            Context.transform.position = Context.property.fieldingSetting.startPosition;
            Context.transform.rotation = Context.property.fieldingSetting.startRotation;
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);

            // The match target ends where the grab fires, as a fraction of clip length; for
            // example a grab at 0.8 seconds in a 1.6 second clip gives 0.5.
            float finishNormalizeTime = 0;
            {
                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(nameHash);
                float eventFireSeconds = 0;
                // A GrabBall event is preferred; the DirectGrabBall time is used only when the
                // clip has no GrabBall event.
                if (HasEventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall))
                {
                    eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
                }
                else
                {
                    eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.DirectGrabBall);
                }
                // eventInfo is used without a null check, so the cover clip must have event data,
                // or this throws.
                finishNormalizeTime = eventFireSeconds / eventInfo.length;
            }

            SetMatchTarget(nameHash, () =>
            {
                // Only the left foot's horizontal position is drawn to second base, with no
                // rotation, so it ends on the bag by the grab time.
                animator.MatchTarget(GetPosition(ConstBaseballScene.Area.SecondBase), Quaternion.identity, AvatarTarget.LeftFoot, new MatchTargetWeightMask(Vector3Utility.plane, 0), 0.1f, finishNormalizeTime);
            });
            // Reset on every entry so a reused state instance accepts the catch again.
            fieldingState = FieldingState.None;
        }

        public override void OnUpdate(float deltaTime)
        {
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
            {
                // 受け取り者として処理
                if (message as BaseballCatchThrowingBallEventMessage is var args && args != null && args.receiver == Context.behavior.role
                    && fieldingState == FieldingState.None)
                {
                    // directGrab was set in the entry state from whether the clip has a
                    // DirectGrabBall event.
                    if (Context.property.fieldingSetting.directGrab)
                    {
                        GrabBallDirectly(true);
                    }
                    else
                    {
                        GrabBall(true);
                    }

                    // The out is final only when the action list has no next step.
                    SignalRunnerResult(Context.property.ActionList.CurrentThrowingData.m_targetBaseId, !Context.property.ActionList.HasNext, BaseballActionProperty.FildingActionCondition.JastOut, 0.0f);

                    // 2塁がアウト通知
                    SendCallUmpireResult();
                }
            }
            else if (message.message == BaseballEventMessage.MessageType.GrabSwitch)
            {
                BaseballBehaviorBall behaviorBall = this.BallBehavior;
                if (behaviorBall != null)
                {
                    // The bare hand is picked from the fielder's throwing side.
                    behaviorBall.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
                }
                fieldingState = FieldingState.GrabSwitch;
            }
            else if (message.message == BaseballEventMessage.MessageType.ThrowBall)
            {
                // 進行方向の一つ前の登録
                Context.property.ActionList.StepNext();
                // The target is read after StepNext, so it is the next base in the action list
                // rather than second base.
                Vector3 target = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);
                ThrowTo(target, 2);
                SignalThrowingToCamera(target);
                fieldingState = FieldingState.Throw;
            }
        }
    }
}
