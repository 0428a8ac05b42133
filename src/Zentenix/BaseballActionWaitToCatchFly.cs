/*
 * Faces the ball on the ground plane and waits until this fielder is the ball's receiver. It also
 * waits until the vertical gap to the ball is under catchingMagnitude. It then enters
 * CatchFlyError or CatchFly, depending on whether the at-bat's fielding result is an error catch.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    ///  飛球待機動作.
    /// </summary>
    public class BaseballActionWaitToCatchFly : BaseballActionState
    {
        public override void OnEnter()
        {
            // ボールの方向へ体を向ける
            UnityEngine.Vector3 ballPos = BallBehavior.WorldPosition;
            // Looks at the ball's point at height 0, so the body turns without tilting toward a
            // high ball.
            Context.transform.LookAt(new UnityEngine.Vector3(ballPos.x, 0f, ballPos.z));

            Vector3 tgt = Context.property.MoveDestination2D;
        }

        public override void OnUpdate(float deltaTime)
        {
            var param = BaseballPlaybackEngine.Instance.fieldingParameter.flyFieldingData;
            float catchingMagnitude = param.catchingMagnitude;

            // ボールの捕球役になった場合のみ処理する
            if (BallBehavior.Receiver != Context.behavior.role)
            {
                return;
            }

            // 高さ方向の差で捕球を判定する
            float height = Mathf.Abs(BallBehavior.WorldPosition.y - Context.transform.position.y);
            if (height < catchingMagnitude)
            {
                BaseballSceneAtBatData atBatData = CurrentAtBatData;
                if (atBatData.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch)
                {
                    ChangeState(BaseballActionState.CatchFlyError);// エラーありの捕球アクション
                }
                else
                {
                    ChangeState(BaseballActionState.CatchFly);// 通常の捕球アクション
                }
                return;
            }
        }

        public override void OnLeave()
        {
        }
    }
}
