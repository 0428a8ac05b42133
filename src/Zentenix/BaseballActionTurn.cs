/*
 * Turns the fielder toward MoveDestination2D by playing the turn clip and matching root rotation
 * over the whole clip to face the destination. Once matching reports finished, the state changes
 * to Walk.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆プレイヤーを方向転換させる動作.</para>
    /// </summary>
    public class BaseballActionTurn : BaseballActionState
    {
        public override void OnEnter()
        {
            // 目標とする位置を取得し、目標位置へ方向転換させる
            UnityEngine.Vector3 dest = Context.property.MoveDestination2D;
            UnityEngine.Vector3 distance = dest - Context.transform.position;
            UnityEngine.Quaternion qtn = UnityEngine.Quaternion.LookRotation(distance);

            animator.CrossFade(ConstAnimatorStateName.FieldingTurn, 0.5f);

            SetMatchTarget(ConstAnimatorStateName.FieldingTurn, () =>
            {
                animator.MatchTarget(UnityEngine.Vector3.zero, qtn, UnityEngine.AvatarTarget.Root, new UnityEngine.MatchTargetWeightMask(UnityEngine.Vector3.zero, 1f), 0f, 1f);
            });
        }

        public override void OnUpdate(float deltaTime)
        {
            // 方向転換動作が完了してたら、走り動作に移る
            if (IsMatchTargetEnd)
            {
                ChangeState(BaseballActionState.Walk);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
