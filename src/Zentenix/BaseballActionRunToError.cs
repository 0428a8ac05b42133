/*
 * Sends a runner back to the current base after an error throw. The runner plays the slide-to-run
 * clip, and target matching moves the left foot onto the current base. Once the clip finishes, the
 * runner returns to RunToBase, which recomputes where to go. No event messages are handled during
 * this state.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
    /// エラー時 塁へ戻るステート。
    /// </summary>
    public class BaseballActionRunToError : BaseballActionState
    {
        /// <summary>
        /// Holds the slide-to-run hash so the same state name is used for the cross-fade and the
        /// match.
        /// </summary>
        int nameHash;

        //==========================================================================================
        // パブリック関数
        //==========================================================================================
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public BaseballActionRunToError()
        {

        }

        /// <summary>
        /// 入った時の処理。
        /// </summary>
        public override void OnEnter()
        {
            // The base position is read once on entry, and the match lambda uses it.
            var currentPosition = GetCurrentBasePosition(Context.property.currentBaseId);

            nameHash = ConstAnimatorStateName.RunnerSlidingToRun;
            // A 0.2 blend takes the runner out of the previous run.
            animator.CrossFade(nameHash, 0.2f);
            SetMatchTarget(nameHash, () =>
                {
                    // The left foot is placed on the base between 20% and 50% of the clip,
                    // matching position only.
                    animator.MatchTarget(currentPosition, Quaternion.identity, AvatarTarget.LeftFoot, new MatchTargetWeightMask(Vector3.one, 0), 0.2f, 0.5f);
                }
            );
        }

        /// <summary>
        /// 更新時の処理。
        /// </summary>
        /// <param name="deltaTime">前フレームからの経過時間。</param>
        public override void OnUpdate(float deltaTime)
        {
            if(IsAnimationFinish(ConstAnimatorStateName.RunnerSlidingToRun))
            {
                // Entering RunToBase runs its OnEnter again, which picks the target and next state
                // from the current base.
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
        /// メッセージを受け取ったとき。
        /// </summary>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            
        }
    }
}
