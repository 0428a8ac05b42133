/*
 * A relay fielder state that stops at the relay position and waits for the incoming throw. On
 * entry it plays the stop motion, matches the root onto the relay position facing the thrower, and
 * reads when the relay motion's GrabBall event fires. Each frame, once this fielder is the ball's
 * receiver and the ball's remaining time falls below that value, it switches to CatchOnRelay.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// リレーポジションで停止完了するのを待つ.
    /// </summary>
    public class BaseballActionWaitOnRelay : BaseballActionState
    {
        /// <summary>捕球イベントが発生するまでの秒数.</summary>
        private float eventFireSeconds;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionWaitOnRelay()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // リレープレイの停止モーション開始
            this.animator.CrossFade(ConstAnimatorStateName.FieldingStop, 0.0f);

            // 進行位置代入
            var throwingData = this.Context.property.ActionList.CurrentThrowingData;
            // The thrower is looked up by the position id in the current throwing data.
            GameObject throwPlayerInstance = BaseballObjectRepository.Instance.Get(throwingData.m_throwPlayerPosId);
            Vector3 throwDir = Vector3Utility.FlattenDirection(this.Context.transform.position, throwPlayerInstance.transform.position);
            SetMatchTarget(ConstAnimatorStateName.FieldingStop, () =>
            {
                // Full position and rotation weights, starting at 0.0, snap the root onto the
                // relay point while it faces the thrower.
                this.animator.MatchTarget(
                    BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition,
                    Quaternion.LookRotation(throwDir),
                    AvatarTarget.Root,
                    new MatchTargetWeightMask(Vector3.one, 1.0f),
                    0.0f);
            });

            // リレープレイの捕球イベント時間を求める
            this.eventFireSeconds = this.EventFireSeconds(ConstAnimatorStateName.FieldingRelay, BaseballEventMessage.MessageType.GrabBall);
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // Until the ball is addressed to this fielder's role, the timing check below is
            // skipped.
            if (this.BallBehavior.Receiver != this.Context.behavior.role)
            {
                return;
            }

            // アニメションが予定数値を下回ったらイベントを発行
            if (this.BallBehavior.LessReachRemainingSeconds(this.eventFireSeconds, ConstBaseballScene.Role.Invalid))
            {
                // The remaining-time check uses the GrabBall event time of FieldingRelay, which
                // was read on entry.
                this.ChangeState(BaseballActionState.CatchOnRelay);
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }
    }
}
