/*
 * Handles the pitcher's follow-through after the pitch. On entry the pitcher watches the ball
 * through the after-action clip, and the home base position is cached. In its normal states
 * OnUpdate changes to the idle pose when that clip has finished. A NotifyError message makes the
 * pitcher dash toward home. Once within 3 units of home, measured on the ground plane, the pitcher
 * stops and goes back to Idle.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// 振り返るステート。
    /// </summary>
    public class BaseballActionLookBack : BaseballActionState
    {
        private GameObject targetObject;
        /// <summary>
        /// Cached on entry. Both the error handler and the distance check in OnUpdate use it.
        /// </summary>
        private Vector3   homeBasePosition;

        //==========================================================================================
        // プライベート関数
        //==========================================================================================
        /// <summary>
        /// 内部状態。
        /// </summary>
        private enum State
        {
            Idle,
            Watch,
            ErrorThrow,
        }

        /// <summary>
        /// Set to Idle on entry. Only NotifyError sets it to ErrorThrow, and reaching home sets it
        /// back to Idle.
        /// </summary>
        private State currentState;

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionLookBack()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            var atBatData    = CurrentAtBatData;
            var preSituation = atBatData.PreBaseSituation;
            var postSituation = atBatData.PostBaseSituation;

            // These look weights apply while the pitcher follows the ball, until OnLeave resets
            // the look.
            SetWeightParameter(0.8f, 0.0f, 0.25f, 0.0f, 0.5f);

            // このままのアニメーションでＯＫである場合、ボールを見るのみ。
            SetLookAt(BallBehavior);
            animator.CrossFade(ConstAnimatorStateName.PitcherAfterAct, 0.1f);

            homeBasePosition = GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);
            currentState = State.Idle;
        }

        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            switch (currentState)
            {
                case State.ErrorThrow:
                    // ホームベースへ進んだかを見る。
                    float distance = Vector3Utility.FlattenMagnitude(homeBasePosition, Context.transform.position);
                    // For example, at a flat distance of 2.9 units the pitcher stops; at 3.0 the
                    // dash goes on.
                    if (distance < 3.0f)
                    {
                        animator.CrossFade(ConstAnimatorStateName.FieldingStop, 0.0f);
                        // Going back to Idle returns control to the default branch, which only
                        // watches the after-action clip.
                        currentState = State.Idle;
                    }
                    break;
                // Idle and Watch both come here.
                default:
                    // 振り返るを実行した時にアニメーションが終了しているかを見る。
                    if (IsAnimationFinish(ConstAnimatorStateName.PitcherAfterAct))
                    {
                        // Once the follow-through clip has finished, the pitcher settles into the
                        // idle pose.
                        animator.CrossFade(ConstAnimatorStateName.PitcherIdle, 0.0f);
                    }
                    break;
            }
        }

        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {
            ResetLookAt();
        }

        /// <summary>
        /// イベントメッセージが来た時の処理。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                // This is the only message handled. Any others are ignored.
                case BaseballEventMessage.MessageType.NotifyError:
                    // エラーで転送。
                    animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);
                    // The pitcher faces home base, and OnUpdate ends the dash by distance.
                    Context.transform.LookAt(homeBasePosition);

                    currentState = State.ErrorThrow;
                    break;
            }
        }
    }
}
