/*
 * Plays a standing step clip that turns the fielder to face the cover position, then hands over to
 * the throw action once the clip reaches about 0.9 of its normalized time.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>フィルディング基本移動.</para>
    /// </summary>
    public class BaseballActionFieldingStep : BaseballActionState
    {
        /// <summary>
        /// Set in OnEnter and read every OnUpdate, so OnEnter must run first.
        /// </summary>
        private int nameHash;

        public override void OnEnter()
        {
            nameHash = ConstAnimatorStateName.FieldingStandStep;

            // アニメーション開始
            animator.CrossFade(nameHash, 0.1f);

            // カバー位置の方向へ向きを合わせる
            var flatPos = Context.property.ActionList.CoverPosition;
            // Computed once here and captured by the match callback below.
            UnityEngine.Vector3 vForward = Vector3Utility.FlattenDirection(Context.transform.position, flatPos);

            SetMatchTarget(nameHash, () =>
            {
                // Only rotation toward the cover position is matched, over 0.2 to 1.0 of the clip.
                animator.MatchTarget(UnityEngine.Vector3.zero, UnityEngine.Quaternion.LookRotation(vForward), UnityEngine.AvatarTarget.Root,
                                     new UnityEngine.MatchTargetWeightMask(UnityEngine.Vector3.zero, 1f), 0.2f, 1f);
            });
        }

        public override void OnUpdate(float deltaTime)
        {
            // 規定の正規化時間になったら Throw動作に移動
            if (!IsAnimating(nameHash, 0.9f))
            {
                // Leaves the clip before its end, so the throw can begin straight from the step.
                ChangeState(BaseballActionState.Throw);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
