/*
 * A batter-runner state heading for first base. On entry it fixes a ground-level target and starts
 * the run motion. Each frame it keeps facing the target and measures the flat distance to it. Once
 * that distance is under 5 units, it hands off to Run1B for the final approach. The state never
 * moves the transform itself.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 打者走者が一塁へ向かう.
    /// </summary>
    public class BaseballActionMoveToFirstBase : BaseballActionState
    {
        /// <summary>一塁の手前どこから駆け込みに切り替えるか(距離の二乗).</summary>
        private const float sqrDistance = 5.0f * 5.0f;

        /// <summary>走者のゴール。</summary>
        private Vector3 targetPosition;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionMoveToFirstBase()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // １塁が目的地　.
            this.targetPosition = this.GetPosition(ConstBaseballScene.Area.FirstBase);

            // 高さを0に丸めておく.
            this.targetPosition.y = 0.0f;

            // ポジションの向きを指定の方へ向ける
            this.Context.transform.LookAt(this.targetPosition);

            // 走りアニメーションのモーション開始
            animator.CrossFade(ConstAnimatorStateName.RunnerRun, 0.0f);
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // 目的地の方を向き続ける。
            this.Context.transform.LookAt(this.targetPosition);

            // ポジションとターゲットの距離差を求める
            Vector3 distance = this.targetPosition - this.Context.transform.position;

            // 高さを0に丸める
            distance.y = 0.0f;

            // 十分に近づいていれば、一塁への駆け込みに切り替える。
            if (distance.sqrMagnitude < sqrDistance)
            {
                // Squared values are compared to avoid a square root; sqrDistance is 25. A flat
                // gap of 4.9 gives 24.01 and switches state, while a gap of 5.1 gives 26.01 and
                // does not.
                ChangeState(BaseballActionState.Run1B);
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
            // Restores the animation speed on exit, whatever speed the state was left at.
            this.ResetAnimationSpeed();
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }
    }
}
