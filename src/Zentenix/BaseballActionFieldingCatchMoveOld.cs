/*
 * Plays the catch clip set up by a begin state and steers the glove onto the ball with a match
 * target, then grabs the ball and goes straight to Throw. All timing comes from
 * Context.property.fieldingSetting, so a begin state must fill it before this state is entered.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 捕球時の移動（モーションと MatchTarget の組み合わせで制御）
    /// </summary>
    public class BaseballActionFieldingCatchMoveOld : BaseballActionState
    {
        private int nameHash = 0;

        public BaseballActionFieldingCatchMoveOld()
        {
        }

        public override void OnEnter()
        {
            nameHash = Context.property.fieldingSetting.stateNameHash;
            animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
            // The match starts at the crossfade duration plus the start normalized time and ends
            // at targetNormalizedTime, the grab point.
            MatchGloveTarget(nameHash, Context.property.fieldingSetting.duration + Context.property.fieldingSetting.normalizedTime, Context.property.fieldingSetting.targetNormalizedTime);
        }

        public override void OnUpdate(float deltaTime)
        {
            // The grab fires once the clip is no longer playing before the target normalized time.
            if (!IsAnimating(nameHash, Context.property.fieldingSetting.targetNormalizedTime))
            {
                // 捕球
                GrabBall(true);

                // そのままスローイングに行く
                ChangeState(Throw);
            }
        }

        public override void OnLeave()
        {
        }

        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }
    }
}
