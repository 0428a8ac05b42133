/*
 * Plays the double-play motion prepared in fieldingSetting and drives its catch, hand switch and
 * throw from animation event messages. On entry it restores the stored start pose and starts the
 * clip at the stored normalized time. It also broadcasts DoublePlayBegin to the field-player
 * layer, which the waiting cover fielder in FieldingDP reacts to. Later messages grab the ball
 * (directly if flagged), move it to the bare hand and throw it toward the cover position.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 6-4-3 6のDP
    /// </summary>
    public class BaseballActionFieldingDPS : BaseballActionState
    {
        public BaseballActionFieldingDPS()
        {
        }

        public override void OnEnter()
        {
            int nameHash = Context.property.fieldingSetting.stateNameHash;
            // The pose is reapplied from fieldingSetting, where the previous state left it.
            Context.transform.position = Context.property.fieldingSetting.startPosition;
            Context.transform.rotation = Context.property.fieldingSetting.startRotation;
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);

            // With no message manager instance the broadcast is skipped, so the cover fielder is
            // not started by it.
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.DoublePlayBegin));
            }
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
                BaseballBehaviorBall behaviorBall = this.BallBehavior;
                if (behaviorBall != null)
                {
                    behaviorBall.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
                }
            }
            else if (message.message == BaseballEventMessage.MessageType.ThrowBall)
            {
                // The throw aims 1.25 above the cover position rather than at ground level.
                Vector3 target = Context.property.ActionList.CoverPosition + Vector3.up * 1.25f;

                // Position values 0–3 throw with 9 and 4–5 with 10; other values skip ThrowTo but
                // still signal the camera.
                int outBaseType = CurrentBattedBallData.GetInteger(ConstBattedBallCommon.IntegerParam.Position);
                switch (outBaseType)
                {
                    // 3B前の場合
                    case 0: case 1: case 2: case 3:
                        {
                            ThrowTo(target, 9); //一塁.
                        }
                        break;

                    // 2B前の場合
                    case 4: case 5:
                        {
                            ThrowTo(target, 10); //二塁.
                        }
                        break;
                }
                SignalThrowingToCamera(target);
            }
        }
    }
}
