/*
 * Applies the start pose and clip stored in fieldingSetting and then acts only on animation event
 * messages. It catches the thrown ball when it is the named receiver, moves the ball to the bare
 * hand on GrabSwitch, and throws to the ActionList target on ThrowBall. No match target is set, so
 * the clip alone carries the fielder from the start pose.
 */
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define.Player;
namespace Zentenix
{
    /// <summary>
    /// Fixed捕球＞モーション値固定移動（→Fixed捕球＞Idle（→キャッチャー送球時プロトタイプ判定状態））
    /// </summary>
    public class BaseballActionFieldingFixedCatchMove : BaseballActionState
    {
        private int nameHash = 0;

        public BaseballActionFieldingFixedCatchMove()
        {
        }

        public override void OnEnter()
        {
            nameHash = Context.property.fieldingSetting.stateNameHash;

            // The pose is set before the crossfade so the clip starts from the point the begin
            // state computed.
            Context.transform.position = Context.property.fieldingSetting.startPosition;
            Context.transform.rotation = Context.property.fieldingSetting.startRotation;

            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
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
                if (message as BaseballCatchThrowingBallEventMessage is var args && args != null && args.receiver == Context.behavior.role)
                {
                    if (Context.property.fieldingSetting.directGrab)
                    {
                        GrabBallDirectly(true);
                    }
                    else
                    {
                        GrabBall(true);
                    }
                }
            }
            else if (message.message == BaseballEventMessage.MessageType.GrabSwitch)
            {
                // Nothing is moved when no ball behavior is found.
                BaseballBehaviorBall behaviorBall = this.BallBehavior;
                if (behaviorBall != null)
                {
                    behaviorBall.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
                }
            }
            else if (message.message == BaseballEventMessage.MessageType.ThrowBall)
            {
                // The target is chosen from the fielder's current position, after the clip has
                // moved him.
                Vector3 target = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);
                ThrowTo(target);
                SignalThrowingToCamera(target);
            }
        }
    }
}
