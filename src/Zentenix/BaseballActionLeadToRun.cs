/*
 * Moves a runner from the lead into the run. OnEnter zeroes the shared play timer, plays the
 * lead-to-run clip and sends a run-begin for the runner's base. Once the clip passes the shared
 * end rate, OnUpdate switches to RunToBase. While the transition plays, messages still update base
 * positions and forced-run waits, and a home run goes to HomerunStay.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// リードから走り始めるステート。
    /// </summary>
    public class BaseballActionLeadToRun : BaseballActionState
    {
        private BaseballMessageResponse messageResponse = new BaseballMessageResponse();

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionLeadToRun()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            // RunToBase compares Context.m_fPlayTime with its tag-up stop time, so zeroing it here
            // makes that time count from the start of this run.
            Context.m_fPlayTime = 0;

            int nextState = ConstAnimatorStateName.RunnerLeadToRun;
            animator.CrossFade(nextState, 0f);

            // The run-begin uses the base recorded in the runner's action info, not currentBaseId.
            SendRunBegin(Context.property.runnerActionInfo.CurrentBaseId);
        }
    
        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            // This switches when the clip is no longer playing below m_fAnimationEndRate, so
            // RunToBase takes over near the end of the clip rather than after it.
            if (!IsAnimating(ConstAnimatorStateName.RunnerLeadToRun, BaseballActionState.m_fAnimationEndRate))
            {
                ChangeState(BaseballActionState.RunToBase);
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

            // A home run cancels the run before RunToBase is reached.
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ChangeState(BaseballActionState.HomerunStay);
            }
        }
    }
}
