/*
 * Replays the fielding pose stored in fieldingSetting, for example by BaseballActionBaseTouch. It
 * restores the position and rotation, blends into the stored clip at its stored normalized time
 * and duration, and matches the glove toward the target. Once the clip reaches
 * targetNormalizedTime, the fielder grabs the ball, glove matching is interrupted, and the state
 * changes to Throw.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>フィルディング基本移動(連続ベース).</para>
    /// </summary>
    public class BaseballActionFieldingMove : BaseballActionState
    {
        private int nameHash;

        public override void OnEnter()
        {
            nameHash = Context.property.fieldingSetting.stateNameHash;

            Context.transform.position = Context.property.fieldingSetting.startPosition;
            Context.transform.rotation = Context.property.fieldingSetting.startRotation;
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);

            // Glove matching runs from the stored start time to targetNormalizedTime, the same
            // time OnUpdate uses to end this state.
            MatchGloveTarget(nameHash,
                Context.property.fieldingSetting.normalizedTime,
                Context.property.fieldingSetting.targetNormalizedTime);
        }

        public override void OnUpdate(float deltaTime)
        {
            // 規定の正規化時間になったら補間中断
            if (!IsAnimating(nameHash, Context.property.fieldingSetting.targetNormalizedTime))
            {
                GrabBall(true);
                InterruptMatchTarget(true);
                ChangeState(BaseballActionState.Throw);
            }
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // ストップ後のボール受取
            if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
            {
                BaseballCatchThrowingBallEventMessage catchMessage = message as BaseballCatchThrowingBallEventMessage;
                if (catchMessage != null &&
                    catchMessage.receiver == Context.behavior.role)
                {
                    // 中断しない
                }
            }
        }
    }
}
