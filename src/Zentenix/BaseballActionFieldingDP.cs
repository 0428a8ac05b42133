/*
 * Sets up an infielder for a grounder double play in one of two roles chosen by
 * ActionList.IsCover. The cover man plays FieldingDPR and waits for a DoublePlayBegin message; the
 * other plays FieldingDPS timed to the ball. OnEnter takes a start pose from the current transform
 * or from world-space event data, then works out where in the clip to start and whether the catch
 * is a direct grab. It records all of this in fieldingSetting. OnUpdate only moves the non-cover
 * fielder, and ReceiveEventMessage only moves the cover fielder.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// ゴロの内野手ダブルプレー時の移動（モーションと移動速度の組み合わせで制御）
    /// </summary>
    public class BaseballActionFieldingDP : BaseballActionState
    {
        private float eventGrabBallSeconds = 0;        // グラブ秒数
        private bool isCover = false;       // 真ん中位置の捕球者か

        public BaseballActionFieldingDP()
        {
        }

        public override void OnEnter()
        {
            float at;
            Vector3 predictivePoint;
            if (BallBehavior.TryGetPredictivePoint(out predictivePoint, out at))
            {
                isCover = Context.property.ActionList.IsCover;

                // The R clip is used for the cover role and the S clip otherwise.
                int animNameHash = isCover ? ConstAnimatorStateName.FieldingDPR : ConstAnimatorStateName.FieldingDPS;
                
                Vector3 startPosition = Context.transform.position;
                Quaternion startRotation = Context.transform.rotation;
                
                float normalizeTime = 0;

                bool directGrab = false;

                BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(animNameHash);
                if (eventInfo != null)
                {
                    // With world-space event data the stored start is used as it is; otherwise the
                    // start stays at the fielder's current position and rotation.
                    if (eventInfo.worldSpace)
                    {
                        //ワールド座標系だったらモーションデータの値をそのまま採用してマッチモーション以上の処理をしない
                        startPosition = eventInfo.position;
                        startRotation = eventInfo.rotation;
                    }

                    if (isCover)
                    {
                        // The cover fielder only records whether its clip has a DirectGrabBall
                        // event; its grab time stays 0 because OnUpdate returns early for it.
                        directGrab = HasEventFireSeconds(animNameHash, BaseballEventMessage.MessageType.DirectGrabBall);
                    }
                    else
                    {
                        eventGrabBallSeconds = EventFireSeconds(animNameHash, BaseballEventMessage.MessageType.GrabBall);
                        // A clip with no GrabBall event (0 or less) falls back to the
                        // DirectGrabBall timing and is marked as a direct grab.
                        if (eventGrabBallSeconds <= 0)
                        {
                            // ダイレクトグラブの可能性があるかどうか
                            eventGrabBallSeconds = EventFireSeconds(animNameHash, BaseballEventMessage.MessageType.DirectGrabBall);
                            directGrab = true;
                        }

                        // A ball arriving before the grab point starts the clip part way in; e.g.
                        // grab at 0.8 s, ball in 0.3 s, clip 1.6 s gives leftSeconds 0.5 and a
                        // normalized start of 0.3125.
                        if (at < eventGrabBallSeconds)
                        {
                            // アニメーションローカル単位に戻して正規化時間に変換
                            float leftSeconds = eventGrabBallSeconds - at;
                            normalizeTime = leftSeconds / eventInfo.length;
                            // After this the stored grab time equals at, the time the ball still
                            // needs, which is what OnUpdate compares against; in the example 0.8
                            // becomes 0.3.
                            eventGrabBallSeconds -= leftSeconds;

                            // 地面に埋まらないようにちょっと移動させる
                            BaseballAnimationParameter.AnimationInfo animInfo = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder, eventInfo.clipName);
                            if (animInfo != null)
                            {
                                BaseballAnimationParameter.EventInfo animEventInfo = BaseballAnimationParameter.GetEventInfo(animInfo, BaseballEventMessage.MessageType.GrabBall.ToString());
                                if (animEventInfo != null)
                                {
                                    // This uses the reduced grab time. With a stored move distance
                                    // of 2, leftSeconds 0.5 and 0.3 s left, 2 × 0.5 / 0.3 − 0.6 ≈
                                    // 2.73 of extra travel toward the predicted point; results of
                                    // 0 or less leave the start as it is.
                                    float moveDistance = animEventInfo.moveDistance * (leftSeconds / eventGrabBallSeconds) - 0.6f;
                                    if (moveDistance > 0)
                                    {
                                        startPosition += (predictivePoint - startPosition).normalized * moveDistance;
                                    }
                                }
                            }
                        }
                    }
                }

                // Written back even without event info, in which case the pose is unchanged and
                // the clip starts at 0.
                Context.transform.position = startPosition;
                Context.transform.rotation = startRotation;

                Context.property.fieldingSetting.startPosition = startPosition;
                Context.property.fieldingSetting.startRotation = startRotation;
                Context.property.fieldingSetting.stateNameHash = animNameHash;
                Context.property.fieldingSetting.normalizedTime = normalizeTime;
                Context.property.fieldingSetting.duration = 0;
                // Tells the following state whether to grab directly rather than normally.
                Context.property.fieldingSetting.directGrab = directGrab;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            // The cover fielder waits for the DoublePlayBegin message instead of the ball's
            // timing.
            if (isCover)
            {
                return;
            }

            if (BallBehavior.LessReachRemainingSeconds(eventGrabBallSeconds))
            {
                ChangeState(FieldingDPS);
            }
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (!isCover)
            {
                return;
            }

            // FieldingDPS sends DoublePlayBegin on entry, so the cover fielder starts his R motion
            // once the other infielder begins his.
            if (message.message == BaseballEventMessage.MessageType.DoublePlayBegin)    // 送球可能条件の通知
            {
                ChangeState(FieldingDPR);
            }
        }
    }
}
