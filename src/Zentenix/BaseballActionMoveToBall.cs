/*
 * Runs the fielder toward the batted ball position, facing it on a flat line. After
 * intervalSeconds, once the ball drops below height 2, the target switches to the ball's current
 * position and the fielder turns toward it gradually. When the flat target comes within
 * magnitudeCatchupHit, the state changes to Catch.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆ ボール追尾動作.</para>
    /// </summary>
    public class BaseballActionMoveToBall : BaseballActionState
    {
        private UnityEngine.Vector3 wayPoint;  // 追跡を終了する位置（ボールが通過する位置）
        /// <summary>
        /// Once set, it stays true for the rest of this state, so the fielder keeps tracking the
        /// ball's live position.
        /// </summary>
        private bool targetChanged;

        public override void OnEnter()
        {
            // 走りアニメーションに移行
            animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);

            // プレイヤーの目標をボールにする
            UnityEngine.GameObject ball = BallBehavior.Target;
            Context.property.SetMoveDestination(ball.transform);

            // ボールの通過予定の位置を取る。
            wayPoint = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
            // Flattening to the fielder's height keeps LookAt level and lets the distance check
            // ignore height.
            wayPoint.y = Context.transform.position.y;
            Context.transform.LookAt(wayPoint);

            targetChanged = false;
        }

        public override void OnUpdate(float deltaTime)
        {
            BaseballFieldingParameter.OutfieldFieldingData param = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData;
            if (!targetChanged && ElapsedSeconds > param.intervalSeconds)
            {
                // 一定時間経過後、ボールが低い位置に来たら追跡先をボールに切り替える
                UnityEngine.Vector3 wPos = BallBehavior.WorldPosition;
                if (wPos.y < 2f)
                {
                    targetChanged = true;
                }
            }
            if (targetChanged)
            {
                // ボールの現在位置を向かう位置に設定
                wayPoint = BallBehavior.WorldPosition;
                wayPoint.y = Context.transform.position.y;

                // ボールの軌道に向かってゆっくりと方向転換
                UnityEngine.Vector3 nowDirection = Context.transform.forward;
                UnityEngine.Vector3 toBallDirection = (wayPoint - Context.transform.position).normalized;
                // MoveTowards limits the change in the direction vector per frame to rotationSpeed
                // * deltaTime of vector length, not degrees. Example: 2 at 0.016 s gives 0.032.
                UnityEngine.Vector3 newDirection = UnityEngine.Vector3.MoveTowards(nowDirection, toBallDirection, param.rotationSpeed * deltaTime);
                Context.transform.rotation = UnityEngine.Quaternion.LookRotation(newDirection);
            }

            // 目標位置に十分近づいたら捕球へ
            float distance = param.magnitudeCatchupHit;
            // Compares squared lengths to avoid a square root. Example: magnitudeCatchupHit 1.5
            // means catching starts below a squared distance of 2.25.
            float distance2 = (wayPoint - Context.transform.position).sqrMagnitude;
            if (distance2 < (distance * distance))
            {
                ChangeState(BaseballActionState.Catch);
            }

        }

        public override void OnLeave()
        {
        }
    }
}
