/*
 * Prepares a fly catch by placing the fielder so the shared fly-catch clip's grab point meets the
 * ball's predicted point. When there is time to spare, it backs him off along his facing and plays
 * a jog loop while he watches the ball. OnEnter stores the start pose, clip hash, start and target
 * normalized times and crossfade duration in fieldingSetting. OnUpdate switches to
 * FieldingFlyCatchMove once the ball's remaining time drops under the grab time, and OnLeave
 * clears the look-at.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 飛球捕球の走り込み前のアクション
    /// </summary>
    public class BaseballActionFieldingFlyCatchBegin : BaseballActionState
    {
        private float eventFireSeconds = 0;

        public BaseballActionFieldingFlyCatchBegin()
        {
        }

        public override void OnEnter()
        {
            float at;
            Vector3 predictivePoint;
            if (BallBehavior.TryGetPredictivePoint(out predictivePoint, out at))
            {
                int animNameHash = ConstAnimatorStateName.FieldingSharedFlyCatch;
                Vector3 homePosition = GetPosition(ConstBaseballScene.Area.Home);
                Vector3 direction = Vector3Utility.FlattenDirection(predictivePoint, homePosition);
                Quaternion q = Quaternion.LookRotation(direction, Vector3.up);
                Matrix4x4 tm = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);

                float normalTime = 0;
                float targetNormalTime = 0;
                float forwardAmount = 0;

                // グラブ位置の計算
                Vector3 position = Vector3.zero;
                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(animNameHash);
                if (eventInfo != null)
                {
                    position = tm.MultiplyVector(eventInfo.GetPosition(Context.behavior));

                    // 捕球までの時間を記憶しておいて、ボール座標で存在しているかのチェックに使用する
                    eventFireSeconds = EventFireSeconds(animNameHash, BaseballEventMessage.MessageType.GrabBall);
                    // Grab point as a fraction of the clip, e.g. 0.9 s of 1.8 s gives 0.5; it is
                    // used as the match end.
                    targetNormalTime = eventFireSeconds / eventInfo.length;

                    // If the ball comes sooner than the grab point, the clip starts part way in
                    // and the stored grab time is cut to the ball's remaining time.
                    if (at < eventFireSeconds)
                    {
                        // アニメーションローカル単位に戻して正規化時間に変換
                        float leftSeconds = eventFireSeconds - at;
                        normalTime = leftSeconds / eventInfo.length;
                        eventFireSeconds -= leftSeconds;
                    }
                    else
                    {
                        // ジョグ移動のちぐはぐ回避（キャッチャー肩の出番やり直しとか）
                        float departureSeconds = at - eventFireSeconds;
                        if (Context.behavior.role == ConstBaseballScene.Role.F7)
                        {
                            departureSeconds -= BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.defaultSecond;
                        }
                        forwardAmount = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.jogMovementInSecond * departureSeconds;
                    }
                }

                Vector3 start = predictivePoint - position;
                start.y = 0;

                // 捕球地点が近かったらジョグ移動を挟む
                if (forwardAmount > 0)
                {
                    Matrix4x4 tmView = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);
                    Context.transform.position = start + tmView.MultiplyVector(-Vector3.forward * forwardAmount);
                    Context.transform.rotation = q;
                    animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0);
                    Context.property.fieldingSetting.duration = 0.1f;
                    SetLookAt(BallBehavior);
                }
                else
                {
                    // Otherwise he is placed at the start point and the next clip cuts in with no
                    // blend.
                    Context.transform.position = start;
                    Context.transform.rotation = q;
                    Context.property.fieldingSetting.duration = 0;
                }

                // The stored start stays at the catch point even when the fielder is placed back
                // for the jog.
                Context.property.fieldingSetting.startPosition = start;
                Context.property.fieldingSetting.startRotation = q;
                Context.property.fieldingSetting.stateNameHash = animNameHash;
                Context.property.fieldingSetting.normalizedTime = normalTime;
                Context.property.fieldingSetting.targetNormalizedTime = targetNormalTime;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds))
            {
                ChangeState(FieldingFlyCatchMove);
            }
        }

        public override void OnLeave()
        {
            // Clears the ball look-at set for the jog, whichever state follows.
            ResetLookAt(true);
        }
    }
}
