/*
 * Places the fielder so the shared catch clip's grab point lands on the ball's predicted point,
 * facing along the flattened line to home. It switches to FieldingFixedCatchMove once the ball's
 * remaining time drops under the stored grab time. Unlike the other begin states, it uses the
 * event's raw position rather than a per-behavior one and stores no target normalized time. The
 * start pose, clip hash and start time go into fieldingSetting for the move state to apply.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// Fixed捕球の初期ステート
    /// </summary>
    public class BaseballActionFieldingFixedCatchBegin : BaseballActionState
    {
        /// <summary>
        /// Grab time compared against the ball on each update; it is shortened to the ball's
        /// remaining time when the clip starts part way in.
        /// </summary>
        private float eventFireSeconds = 0;

        public BaseballActionFieldingFixedCatchBegin()
        {
        }

        public override void OnEnter()
        {
            float at;
            Vector3 predictivePoint;
            if (BallBehavior.TryGetPredictivePoint(out predictivePoint, out at))
            {
                int animNameHash = ConstAnimatorStateName.FieldingSharedCatch;
                Vector3 homePosition = GetPosition(ConstBaseballScene.Area.Home);
                Vector3 direction = Vector3Utility.FlattenDirection(predictivePoint, homePosition);
                Quaternion q = Quaternion.LookRotation(direction, Vector3.up);

                float normalTime = 0;

                // グラブ位置の計算
                Vector3 position = Vector3.zero;
                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(animNameHash);
                if (eventInfo != null)
                {
                    Matrix4x4 tm = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);
                    position = tm.MultiplyVector(eventInfo.position);

                    eventFireSeconds = EventFireSeconds(animNameHash, BaseballEventMessage.MessageType.GrabBall);

                    // E.g. grab at 0.6 s, ball in 0.2 s, clip 1.2 s: the clip starts at 0.4 / 1.2
                    // ≈ 0.33 and the stored grab time becomes 0.2.
                    if (at < eventFireSeconds)
                    {
                        // アニメーションローカル単位に戻して正規化時間に変換
                        float leftSeconds = eventFireSeconds - at;
                        normalTime = leftSeconds / eventInfo.length;
                        eventFireSeconds -= leftSeconds;
                    }
                }

                // The root goes to the predicted point minus the rotated glove offset, flattened
                // to y = 0.
                Vector3 start = predictivePoint - position;
                start.y = 0;

                Context.transform.position = start;
                Context.transform.rotation = q;

                Context.property.fieldingSetting.startPosition = start;
                Context.property.fieldingSetting.startRotation = q;
                Context.property.fieldingSetting.stateNameHash = animNameHash;
                Context.property.fieldingSetting.normalizedTime = normalTime;
                // Zero duration so the move state's crossfade switches at once.
                Context.property.fieldingSetting.duration = 0;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds))
            {
                ChangeState(FieldingFixedCatchMove);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
