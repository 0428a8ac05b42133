/*
 * A catcher state that waits for the irregular catch motion to finish. It then starts the dash
 * loop, turns toward the ball and switches to MoveToPassball. OnEnter does nothing, so the catch
 * motion is not started here.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// パスボール後、ボールを追い始めるまでの動作.
    /// </summary>
    public class BaseballActionPassballBegin : BaseballActionState
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionPassballBegin()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // --------------------------------------------
            // ジャンプキャッチが終了したら
            // --------------------------------------------
            if (IsAnimationFinish(ConstAnimatorStateName.CatcherCatchIrregular))
            {
                this.animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);

                // ボールの方を向く
                Vector3 ballPos = this.BallBehavior.WorldPosition;
                // Using the catcher's own height for the ball position keeps LookAt from tilting
                // the body up or down.
                ballPos.y = this.Context.transform.position.y;
                this.Context.transform.LookAt(ballPos);

                // The dash loop and the facing are set before the state changes. MoveToPassball's
                // entry starts no motion, so this dash loop is what plays during the chase.
                this.ChangeState(BaseballActionState.MoveToPassball);
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }
    }
}
