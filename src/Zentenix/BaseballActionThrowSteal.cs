/*
 * A catcher state that throws on a steal. On entry it reads the wait time. OnUpdate starts the
 * throw motion and signals the steal once ElapsedSeconds reaches that time. The motion's events do
 * the rest: GrabSwitch hands the ball to the bare hand, and ThrowBall picks the target and throw
 * kind. An over-throw error aims at the precompiled error position. Otherwise second, third and
 * first base each get a throw, and any other target only reports the batter result.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 盗塁守備.
    /// </summary>
    public class BaseballActionThrowSteal : BaseballActionState
    {
        /// <summary>投げたかどうか</summary>
        private bool isThrow;

        /// <summary>待ち時間</summary>
        private float waitSeconds;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionThrowSteal()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // Cleared on each entry so that the throw can happen again the next time the state is
            // used.
            this.isThrow = false;
            // The wait is read from the steal fielding parameters every time the state is entered.
            this.waitSeconds = BaseballPlaybackEngine.Instance.fieldingParameter.stealData.throwingIntervalSeconds;
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // With a 0.5 s interval, the throw starts on the first frame where ElapsedSeconds is
            // at least 0.5; isThrow keeps it from repeating on later frames.
            if (!this.isThrow && this.waitSeconds <= this.ElapsedSeconds)
            {
                // throwingDuration is used as the crossfade's transition length.
                this.animator.CrossFade(ConstAnimatorStateName.CatcherThrow, BaseballPlaybackEngine.Instance.fieldingParameter.stealData.throwingDuration);
                this.SignalThrowSteal();
                this.isThrow = true;
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                case BaseballEventMessage.MessageType.GrabSwitch:
                    BaseballBehaviorBall ball = this.BallBehavior;
                    if (ball != null)
                    {
                        ball.HoldInBareHand(this.Context.equipment, this.Context.behavior.appearanceData.ThrowsType);
                    }
                    break;

                // The default target is the cover position raised by 1.0 on y.
                case BaseballEventMessage.MessageType.ThrowBall:
                    // 盗塁の送球
                    Vector3 vThrowTargetPosition = this.Context.property.ActionList.CoverPosition + (Vector3.up * 1.0f);
                    ConstBaseballCommon.TargetBaseId targetBaseId = this.Context.property.ActionList.CurrentThrowingData.m_targetBaseId;
                    // An over-throw error replaces the target here, and the error branch below
                    // then wins over whatever base the throwing data names.
                    if (this.CurrentAtBatData.IsErrorThrowOver)
                    {
                        // 悪送球の最終形に投げる
                        vThrowTargetPosition = BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.overErrorPosition;
                    }

                    if (this.CurrentAtBatData.IsErrorThrowOver)
                    {
                        // 悪送球の演出
                        this.ThrowTo(vThrowTargetPosition, 7);
                        // カメラにシグナル通知
                        this.SignalThrowingToCamera(vThrowTargetPosition);
                    }
                    else if (targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
                    {
                        // Second base uses throw kind 5, third and first both use 6, and the error
                        // throw uses 7. These numbers are passed to ThrowTo as they stand.
                        this.ThrowTo(vThrowTargetPosition, 5);
                        // カメラにシグナル通知
                        this.SignalThrowingToCamera(vThrowTargetPosition);
                    }
                    else if (targetBaseId == ConstBaseballCommon.TargetBaseId.Third)
                    {
                        this.ThrowTo(vThrowTargetPosition, 6);
                        // カメラにシグナル通知
                        this.SignalThrowingToCamera(vThrowTargetPosition);
                    }
                    else if (targetBaseId == ConstBaseballCommon.TargetBaseId.First)
                    {
                        this.ThrowTo(vThrowTargetPosition, 6);
                        // カメラにシグナル通知
                        this.SignalThrowingToCamera(vThrowTargetPosition);
                    }
                    else
                    {
                        // With no error and any other target, there is no throw and no camera
                        // signal; only the batter result is reported.
                        this.SignalBatterResult(true, 0.0f);
                    }

                    break;
            }
        }
    }
}
