/*
 * Returns a runner from the lead to the base. On entry the runner replays the lead loop and turns
 * their look toward the ball. Once that clip finishes, OnUpdate plays the return animation and
 * uses target matching to pull the root onto the current base. OnLeave clears the speed and look
 * settings so they do not carry over. A home run message moves the runner to HomerunStay.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// リードから戻るステート。
    /// </summary>
    public class BaseballActionLeadToReturn : BaseballActionState
    {
        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionLeadToReturn()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            animator.CrossFade( ConstAnimatorStateName.RunnerLeadMoveLoop, 0.0f );

			// The runner keeps watching the ball for the whole state, with the weights below,
			// until OnLeave resets the look.
			SetLookAt(BallBehavior);
			SetWeightParameter(1.0f, 0.0f, 0.5f, 0.0f, 0.5f);
        }
    
        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            if (IsAnimationFinish(ConstAnimatorStateName.RunnerLeadMoveLoop))
            {
                animator.CrossFade(ConstAnimatorStateName.RunnerLeadToReturn, 0.0f);
                // The base position is read once, outside the lambda, so the match target stays
                // fixed even if currentBaseId changes later.
                var basePos = GetCurrentBasePosition(Context.property.currentBaseId);
                SetMatchTarget(ConstAnimatorStateName.RunnerLeadToReturn, () => 
                {
			        // The position weight is one and the rotation weight is zero, so only position
			        // is matched. It covers normalized time 0 to 1 of the clip, which means the
			        // whole return animation ends with the root on the base.
			        animator.MatchTarget(basePos, Quaternion.identity, AvatarTarget.Root,
				        new MatchTargetWeightMask(Vector3.one, 0f), 0f, 1f);
                });
            }
        }
    
        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {
            ResetAnimationSpeed();
            ResetLookAt();
        }

        /// <summary>
        /// イベントメッセージが来た時の処理。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // Base positions keep updating while the runner returns, so other states can use them.
            SetRunnerBaseInPosition(message);
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ChangeState(BaseballActionState.HomerunStay);
            }
        }
    }
}
