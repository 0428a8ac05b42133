/*
 * Sends the fielder past the batted ball, by predictivePosOffset along the ball's direction from
 * the world origin. The fielder faces that point and dashes to it. The state moves to
 * WaitToCatchFly on arrival within arrivalPosMagnitude, or once the fielder has passed the point.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆飛球追尾動作.</para>
    /// </summary>
    public class BaseballActionMoveToCatchFly : BaseballActionState
    {
        /// <summary>
        /// Fielder-to-destination vector taken at entry. OnUpdate compares it with the current
        /// vector to detect overshooting.
        /// </summary>
        UnityEngine.Vector3 targetDir;

        public override void OnEnter()
        {
            // 目的地を設定する。
            UnityEngine.Vector3 ballPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            float distance = BaseballPlaybackEngine.Instance.fieldingParameter.flyFieldingData.predictivePosOffset;

            // 目的地
            UnityEngine.Vector3 d = (ballPos - UnityEngine.Vector3.zero).normalized;
            d.y = 0f;
            ballPos += d * distance;

            Context.property.SetMoveDestination(ballPos);
            Context.transform.LookAt(ballPos);

            targetDir = (ballPos - Context.transform.position);

            // 走りアニメーションに移行
            animator.CrossFade(ConstAnimatorStateName.FieldingDash, 0f);
        }

        public override void OnUpdate(float deltaTime)
        {
            var param = BaseballPlaybackEngine.Instance.fieldingParameter.flyFieldingData;
            float marginDistance = param.arrivalPosMagnitude;

            UnityEngine.Vector3 tgt = Context.property.MoveDestination2D;
            UnityEngine.Vector3 vec = (tgt - Context.transform.position);
            Context.transform.LookAt(tgt);

            // 行き過ぎたり、到着したならば次へ
            if (UnityEngine.Vector3.Dot(vec, targetDir) < 0f || (marginDistance * marginDistance) >= vec.sqrMagnitude)
            {
                ChangeState(BaseballActionState.WaitToCatchFly);
            }
        }

        public override void OnLeave()
        {
        }
    }
}
