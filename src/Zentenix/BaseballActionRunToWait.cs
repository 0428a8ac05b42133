/*
 * Holds a runner after a run until the fielding overview begins. On entry the runner plays the
 * lead-to-return clip with the look target cleared. OnUpdate does nothing. When
 * FieldingBeginOverview arrives, the same clip restarts with target matching that brings the left
 * foot to the current base. This state never changes state itself.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// リードから戻るステート。
    /// </summary>
    public class BaseballActionRunToWait : BaseballActionState
    {
        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionRunToWait()
        {

        }

        /// <summary>
        /// The state hash shared by the entry cross-fade and the match on the overview message.
        /// </summary>
        int nameHash;

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            nameHash = ConstAnimatorStateName.RunnerLeadToReturn;
            // The clip starts without a blend or a match target, so the runner plays it in place.
            animator.CrossFade( nameHash, 0.0f );

            // The runner does not look at anything while waiting.
            ResetLookAt();
        }
    
        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">1フレームの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
        }
    
        /// <summary>
        /// 終了時の処理。
        /// </summary>
        public override void OnLeave()
        {
            ResetLookAt();
            // OnLeave also clears the speed, so a runner speed set earlier does not carry into the
            // next state.
            ResetAnimationSpeed();
        }

        /// <summary>
        /// イベントメッセージが来た時の処理。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.FieldingBeginOverview)
            {
                // リードに戻るのに対応する。
                var currentPosition = GetCurrentBasePosition(Context.property.currentBaseId);
                // The clip restarts with no blend, so that the match applies to a fresh play.
                nameHash = ConstAnimatorStateName.RunnerLeadToReturn;
                animator.CrossFade(nameHash, 0);
                SetMatchTarget(nameHash, () =>
                {
                    // The left foot reaches the current base by 85% of the clip, matching position
                    // only.
                    animator.MatchTarget(currentPosition, Quaternion.identity, AvatarTarget.LeftFoot,
                        new MatchTargetWeightMask(Vector3.one, 0), 0f, 0.85f);
                });
            }
        }
    }
}
