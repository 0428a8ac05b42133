/*
 * Turns a fielder toward the batted-ball position on entry, starts a jog loop, then waits; the
 * only later reaction is a jog stop when a fly catch is reported. OnUpdate and OnLeave do nothing,
 * so head tracking and animator parameters stay as they are.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// フィールダー アクション状態_フライ.
    /// </summary>
    public class BaseballActionFieldingActionFly : BaseballActionState
    {
        //----- field -----

        private int nameHash;

        private Vector3 targetPosition;

        private Vector3 ballPosition;

        private GameObject ball;

        // -----------------

        /// <summary>
        /// 状態開始処理.
        /// </summary>
        public override void OnEnter()
        {
            // 位置更新
            this.ballPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            this.ball = BaseballBehaviorBall.Behavior.Target;

            // The fielder faces the stored position without zeroing its height, so a ball position
            // with height also tilts the fielder.
            this.Context.transform.LookAt(this.ballPosition);

            nameHash = ConstAnimatorStateName.FieldingJogLoop;

            animator.CrossFade(nameHash, 0.1f);
        }

        /// <summary>
        /// State update.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public override void OnUpdate(float deltaTime)
        {
            // なし
        }

        /// <summary>
        /// State exit processing.
        /// </summary>
        public override void OnLeave()
        {
            // なし
        }

        /// <summary>
        /// 受信したイベントメッセージ処理.
        /// </summary>
        /// <param name="message">Message.</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {

            switch (message.message)
            {
                // Other messages, including ThrowingBegin, are ignored.
                case BaseballEventMessage.MessageType.NotifyCatchFly:

                    nameHash = ConstAnimatorStateName.FieldingJogStop;
                    animator.CrossFade(nameHash, 0.1f);
                    break;

                default:
                    break;
            }

        }
    }
}
