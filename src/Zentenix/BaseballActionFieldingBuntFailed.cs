/*
 * A batter state for a failed bunt. It tosses the bat with a zero vector, turns toward first base
 * on the ground plane, switches straight into the run-to-first motion and reports the batter
 * result. It has no per-frame logic and resets the animation speed on exit.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// バント失敗処理のステート.
    /// </summary>
    public class BaseballActionFieldingBuntFailed : BaseballActionState
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionFieldingBuntFailed()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // バットは落とす
            this.Context.equipment.TossBat(Vector3.zero);

            // １塁のほうを向く
            Vector3 pos = this.GetPosition(ConstBaseballScene.Area.FirstBase);
            // y is zeroed so that LookAt turns the batter only about the vertical axis, without
            // tilting toward the base's height.
            pos.y = 0.0f;
            this.Context.transform.LookAt(pos);

            // A transition length of 0.0 switches to the run motion with no blend.
            this.animator.CrossFade(ConstAnimatorStateName.RunnerRunToFirstBase2, 0.0f);

            // 打者の結果を通知する
            this.SignalBatterResult(true, 0.0f);
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
            this.ResetAnimationSpeed();
        }
    }
}
