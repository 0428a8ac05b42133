/*
 * Plays a base runner's lead-off step and then hands over to LeadToRun. OnEnter either starts the
 * lead loop at once or, in one forced-out case, delays it by 0.6 s. OnUpdate counts that delay
 * down, starts the loop, and changes state once the loop has played through. Event messages update
 * base positions and forced-run waits, and a home run moves the runner to HomerunStay.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// リードステート。
    /// </summary>
    public class BaseballActionLead : BaseballActionState
    {
        private BaseballMessageResponse messageResponse = new BaseballMessageResponse();
        /// <summary>
        /// リード前に何秒かウェイトさせる。
        /// </summary>
        private float m_fStartWait = -1.0f;

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionLead()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            // Clears any speed change left by an earlier state before the lead clip plays.
            ResetAnimationSpeed();

            // ベース上、ランナーのリード。
            if (this.CurrentAtBatData.OutCount == 2 && Context.property.currentBaseId == ConstBaseballCommon.BaseId.First &&
                Context.property.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.Second
                && Context.property.runnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.ForceOut)
            {
                // Delay case: two outs, a runner on first heading to second who is forced out.
                // This is the only place a delay is set, and the field is not reset on entry, so
                // after a countdown it stays at or below zero.
                this.m_fStartWait = 0.6f;
            }

            // With no delay pending the lead loop starts immediately and OnUpdate goes straight to
            // the end-of-loop check.
            if (m_fStartWait <= 0.0f)
            {
                this.animator.CrossFade(ConstAnimatorStateName.RunnerLeadMoveLoop, 0.0f);
            }
        }

        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            if (m_fStartWait > 0.0f)
            {
                // For example, with a deltaTime of 0.016 s the 0.6 s delay runs out after 38
                // frames, and the loop starts in that frame.
                m_fStartWait -= deltaTime;
                if (m_fStartWait <= 0.0f)
                {
                    this.animator.CrossFade(ConstAnimatorStateName.RunnerLeadMoveLoop, 0.0f);
                }
            }
            else if (!IsAnimating(ConstAnimatorStateName.RunnerLeadMoveLoop, 1.0f))
            {
                // The lead is finished once the loop no longer counts as playing within its full
                // length.
                ChangeState(BaseballActionState.LeadToRun);
            }
        }

        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// イベントメッセージが来た時の処理。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            SetRunnerBaseInPosition(message);
            WaitForceRunEvent(message);

            // A home run overrides the lead, whatever stage the lead has reached.
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ChangeState(BaseballActionState.HomerunStay);
            }
        }
    }
}
