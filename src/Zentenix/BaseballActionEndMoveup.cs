/*
 * A runner state that crossfades into the run-to-first-base motion on entry and sets the
 * animator's playback speed back to 1.0 on exit.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballActionEndMoveup : BaseballActionState
    {
        public BaseballActionEndMoveup()
        {
        }

        public override void OnEnter()
        {
            animator.CrossFade(ConstAnimatorStateName.RunnerRunToFirstBase2, 0.1f);
        }

        public override void OnUpdate(float deltaTime)
        {
        }

        public override void OnLeave()
        {
            animator.speed = 1.0f;
        }
    }
}
