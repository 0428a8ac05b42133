/*
 * Sends a fielder toward a point and plays a jog stop once they come within a closing distance. On
 * a bunt, FieldingActionBunt sets the target for certain pairs of role and fielded position, the
 * fielder dashes, and the closing distance is 7. Otherwise the target is the batted-ball position,
 * the fielder jogs, and the distance is 10. OnEnter zeroes the target height, faces it and starts
 * head tracking on the ball; OnUpdate checks the flattened distance each frame and uses
 * isAnimation so the stop plays once.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// フィールダー アクション状態_カバー.
    /// </summary>
    public class BaseballActionFieldingActionCover : BaseballActionState
    {
        //----- field -----

        private int nameHash;

        private Vector3 targetPosition;

        private Vector3 ballPosition;

        private GameObject ball;

        /// <summary>
        /// Set once the distance-triggered stop has played and reset on every OnEnter. The message
        /// handler does not set it, so OnUpdate can still play the stop after a stop triggered by a
        /// message.
        /// </summary>
        private bool isAnimation;

        /// <summary>
        /// Flattened distance below which OnUpdate plays the stop; OnEnter always overwrites it
        /// with 7 or 10.
        /// </summary>
        private float m_fCloseDistance = 10.0f;

        // -----------------

        /// <summary>
        /// 状態開始処理.
        /// </summary>
        public override void OnEnter()
        {
            // 位置更新
            this.ballPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            this.ball = BaseballBehaviorBall.Behavior.Target;

            if (CurrentAtBatData.IsBatterBunt())
            {
                m_fCloseDistance = 7.0f;
                FieldingActionBunt();

                nameHash = ConstAnimatorStateName.FieldingDashLoop;

            }
            else
            {
                m_fCloseDistance = 10.0f;
                this.targetPosition = this.ballPosition;
                this.nameHash = ConstAnimatorStateName.FieldingJogLoop;
            }

            // The height is dropped so LookAt turns the fielder only horizontally.
            targetPosition.y = 0;

            
            
            this.Context.transform.LookAt(this.targetPosition);

            animator.CrossFade(nameHash, 0.0f);

            SetLookAt(this.BallBehavior);

            this.isAnimation = false;
        }

        

        private void CoverHomeBaseBack()
        {
            this.targetPosition = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.HomeCover);
        }

        /// <summary>
        /// For the listed pairs of fielded position and role, the target is a point
        /// limitBuntBallDistance from the ball along the ball-to-fielder direction; other pairs
        /// leave targetPosition as it was. Every case then moves the target one unit toward -z.
        /// Example: ball at (0,0,10), fielder at (3,0,14) and a limit of 2 give direction
        /// (0.6,0,0.8) and point (1.2,0,11.6), which becomes (1.2,0,10.6) after the shift.
        /// </summary>
        private void FieldingActionBunt()
        {
            // 迎えの限界距離
            var liimitDistance = BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData.limitBuntBallDistance;

            // 迎えの方向
            var direction = Vector3Utility.FlattenDirection(this.ballPosition, this.Context.transform.position);

            switch (this.CurrentAtBatData.BattedResultInfo.BattedBallPosId)
            {
                case ConstBaseballCommon.PosId.Pitcher:

                    switch (this.Context.behavior.role)
                    {
                        case Zentenix.Baseball.ConstBaseballScene.Role.First:
                            
                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        case Zentenix.Baseball.ConstBaseballScene.Role.Third:
                            this.targetPosition = this.ballPosition + direction * liimitDistance;
                            break;

                        default:
                            break;
                    }

                    break;

                case ConstBaseballCommon.PosId.Catcher:

                    switch (this.Context.behavior.role)
                    {
                        case Zentenix.Baseball.ConstBaseballScene.Role.Pitcher:

                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        case Zentenix.Baseball.ConstBaseballScene.Role.First:

                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        case Zentenix.Baseball.ConstBaseballScene.Role.Third:

                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        default:
                            break;
                    }

                    break;

                case ConstBaseballCommon.PosId.First:

                    switch (this.Context.behavior.role)
                    {
                        case Zentenix.Baseball.ConstBaseballScene.Role.Pitcher:
                            this.targetPosition = this.ballPosition + direction * liimitDistance;
                            break;

                        default:
                            break;
                    }

                    break;

                case ConstBaseballCommon.PosId.Third:

                    switch (Context.behavior.role)
                    {
                        case Zentenix.Baseball.ConstBaseballScene.Role.Pitcher:

                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        case Zentenix.Baseball.ConstBaseballScene.Role.First:

                            this.targetPosition = this.ballPosition + direction * liimitDistance;

                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }

            targetPosition.z--;
        }

        /// <summary>
        /// State update.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public override void OnUpdate(float deltaTime)
        {
            // Only measures the distance and triggers the stop animation; this state's code does
            // not move the fielder.
            float distance = Vector3Utility.FlattenMagnitude(this.Context.transform.position, this.targetPosition);

            if (distance < m_fCloseDistance)
            {
                if (!this.isAnimation)
                {
                    animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.1f);

                    this.isAnimation = true;
                }
            }
        }

        /// <summary>
        /// State exit processing.
        /// </summary>
        public override void OnLeave()
        {
            // Resets the grounder-follow parameter to -1 and releases the ball head tracking set
            // in OnEnter.
            animator.SetInteger(ConstAnimatorParameter.FielderFollowGrounder, -1);

            ResetLookAt(true);
        }

        /// <summary>
        /// 受信したイベントメッセージ処理.
        /// </summary>
        /// <param name="message">Message.</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                // A throw or fly catch plays the same stop immediately, whatever the distance.
                case BaseballEventMessage.MessageType.ThrowingBegin:
                case BaseballEventMessage.MessageType.NotifyCatchFly:

                    animator.CrossFade(ConstAnimatorStateName.FieldingJogStop, 0.1f);

                    break;

                default:
                    break;
            }

        }
    }
}
