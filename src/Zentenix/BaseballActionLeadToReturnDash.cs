/*
 * Plays the dash back to the base after a lead, once some play has happened. Entering starts the
 * lead-to-run clip and watches the ball. When that clip stops playing, a runner whose result is
 * Safe starts the return dash at once; any other runner waits for the FieldingBeginOverview
 * message. The dash matches the right hand to the base, and isAnimationChange ensures the switch
 * happens only once per entry.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// リードから何らかのアクション後に戻るステート。
    /// </summary>
    public class BaseballActionLeadToReturnDash : BaseballActionState
    {
        /// <summary>
        /// Set once the dash has started, so later frames do not restart it.
        /// </summary>
        private bool isAnimationChange;
        /// <summary>
        /// Read from the runner's result on entry. Only a Safe result lets the dash start without
        /// waiting for a message.
        /// </summary>
        private bool bSafe;
        /// <summary>
        /// Cleared on entry and set only by the FieldingBeginOverview message.
        /// </summary>
        private bool bBeginOverView;

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionLeadToReturnDash()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            animator.CrossFade(ConstAnimatorStateName.RunnerLeadToRun, 0.1f);

            SetLookAt(BallBehavior);
            SetWeightParameter(1.0f, 0.0f, 0.5f, 0.0f, 0.5f);

            isAnimationChange = false;
            var info    = Context.property.runnerActionInfo;
            bSafe = ( info.ResultType == ConstBaseballCommon.RunnerResultType.Safe );

            bBeginOverView = false;
        }
    
        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            // This runs only after the lead-to-run clip has played out and before the dash has
            // been started.
            if( !IsAnimating( ConstAnimatorStateName.RunnerLeadToRun, 1.0f ) && !isAnimationChange )
            {
                // A runner who is not safe holds here each frame until the overview message
                // arrives.
                if( !bSafe && !bBeginOverView )
                {
                    return;
                }

                // Blends in over 0.1 on layer 0, starting 10% into the dash clip.
                animator.CrossFade(ConstAnimatorStateName.RunnerR_RE_DASH, 0.1f, 0, 0.1f);
                var basePos  = GetCurrentBasePosition(Context.property.currentBaseId);
                // A rotation facing from the runner toward the base, built from the direction
                // FlattenDirection returns.
                var Direction = Vector3Utility.FlattenDirection(Context.transform.position, basePos);
                var rotation = Quaternion.LookRotation(Direction);
                SetMatchTarget(ConstAnimatorStateName.RunnerR_RE_DASH, () =>
                {
                    // The right hand is moved to the base between 20% and 38% of the clip. The
                    // rotation weight is zero, so only position is matched.
                    animator.MatchTarget(basePos, rotation, AvatarTarget.RightHand,
                        new MatchTargetWeightMask(Vector3.one, 0f), 0.2f, 0.38f );
                });

                isAnimationChange = true;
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
            // This is the only message this state handles. Base positions and home runs are not
            // processed here.
            if (message.message == BaseballEventMessage.MessageType.FieldingBeginOverview)
            {
                bBeginOverView = true;
            }
        }
    }
}
