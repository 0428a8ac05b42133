/*
 * Places the fielder for the shared catch clip so that its grab point meets the ball's predicted
 * point, then waits until the ball is close enough in time to start the move. OnEnter rotates the
 * clip's glove offset into a facing along the flattened line between the predicted point and home.
 * It then stores the start pose, clip hash and normalized times in
 * Context.property.fieldingSetting. OnUpdate compares the ball against eventFireSeconds and hands
 * over to FieldingCatchMoveOld, which reads those settings back.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 捕球の初期ステート
    /// </summary>
    public class BaseballActionFieldingCatchBegin : BaseballActionState
    {
        /// <summary>
        /// Seconds from clip start to the GrabBall event; it stays 0 when there is no prediction or
        /// no event info, and OnUpdate compares the ball against it.
        /// </summary>
        private float eventFireSeconds = 0;

        public BaseballActionFieldingCatchBegin()
        {
        }

        public override void OnEnter()
        {
            float at;
            Vector3 predictivePoint;
            // Without a predictive point nothing is placed or stored, so fieldingSetting keeps
            // whatever an earlier state wrote.
            if (BallBehavior.TryGetPredictivePoint(out predictivePoint, out at))
            {
                int animNameHash = ConstAnimatorStateName.FieldingSharedCatch;
                Vector3 homePosition = GetPosition(ConstBaseballScene.Area.Home);
                Vector3 direction = Vector3Utility.FlattenDirection(predictivePoint, homePosition);
                Quaternion q = Quaternion.LookRotation(direction, Vector3.up);
                // Rotation-only matrix, so MultiplyVector turns the clip-space glove offset into
                // the fielder's facing without moving it.
                Matrix4x4 tm = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);

                float normalTime = 0;
                float targetNormalTime = 0;

                // グラブ位置の計算
                Vector3 position = Vector3.zero;
                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(animNameHash);
                if (eventInfo != null)
                {
                    position = tm.MultiplyVector(eventInfo.GetPosition(Context.behavior));

                    // 捕球までの時間を記憶しておいて、ボール座標で存在しているかのチェックに使用する
                    eventFireSeconds = EventFireSeconds(animNameHash, BaseballEventMessage.MessageType.GrabBall);
                    // Grab point as a fraction of the clip, later the match-target end; e.g. an
                    // event at 0.6 s in a 1.2 s clip gives 0.5.
                    targetNormalTime = eventFireSeconds / eventInfo.length;


                    // When the ball arrives sooner than the clip reaches its grab, the clip starts
                    // part way in; e.g. event 0.6 s, ball in 0.2 s, clip 1.2 s gives 0.4 / 1.2 ≈
                    // 0.33. Otherwise it starts at 0.
                    if (at < eventFireSeconds)
                    {
                        // アニメーションローカル単位に戻して正規化時間に変換
                        float leftSeconds = eventFireSeconds - at;
                        normalTime = leftSeconds / eventInfo.length;
                    }
                }

                // Subtracting the rotated offset puts the root where the glove lands on the
                // predicted point; y is zeroed to keep the feet on the ground plane.
                Vector3 start = predictivePoint - position;
                start.y = 0;

                Context.transform.position = start;
                Context.transform.rotation = q;

                // Handoff to the next state, which reads these on entry; a duration of 0 makes its
                // crossfade switch at once.
                Context.property.fieldingSetting.startPosition = start;
                Context.property.fieldingSetting.startRotation = q;
                Context.property.fieldingSetting.stateNameHash = animNameHash;
                Context.property.fieldingSetting.normalizedTime = normalTime;
                Context.property.fieldingSetting.targetNormalizedTime = targetNormalTime;
                Context.property.fieldingSetting.duration = 0;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            // Moves on once the ball reports its remaining reach time below the grab offset, so
            // the clip can run to its event as the ball arrives.
            if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds))
            {
                ChangeState(FieldingCatchMoveOld);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
