/*
 * A fielder state that turns toward the base named by the first entry of the current at-bat's
 * throwing list and plays a dash loop. Each frame it measures its flat distance to that base and,
 * once closer than 1.0, crossfades into the stop motion. The stop flag is cleared on every entry,
 * so the stop can fire again the next time the state is used.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// フライ落球後リレー送球予定先へのダッシュ.
    /// </summary>
    public class BaseballActionBackup : BaseballActionState
    {
        /// <summary>最初の送球予定先ベースの位置.</summary>
        private Vector3 throwBasePositionFirst;

        /// <summary>ストップに遷移済みか.</summary>
        private bool isStopping;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionBackup()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // Only index 0 of the throwing list is read. If that entry is null,
            // throwBasePositionFirst keeps its previous value, and both the LookAt and the
            // distance check then use that value.
            BaseballSceneFielderThrowingInfoRawData throwlist = this.CurrentAtBatData.fielderThrowingInfoList[0];
            if (throwlist != null)
            {
                this.throwBasePositionFirst = this.GetCurrentBasePosition(throwlist.m_targetBaseId.ToBaseId());
            }

            this.isStopping = false;

            // 送球予定先を向く。
            this.Context.transform.LookAt(this.throwBasePositionFirst);

            // ダッシュループに遷移。
            this.animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // 送球予定先に近づいたらストップに遷移
            float distance = Vector3Utility.FlattenMagnitude(this.Context.transform.position, this.throwBasePositionFirst);
            // isStopping makes the stop crossfade fire only once. Without it, CrossFade would
            // restart on every frame spent inside the 1.0 radius. For example, at a flat distance
            // of 0.6 the first frame sets the flag and later frames do nothing.
            if (distance < 1.0f && !this.isStopping)
            {
                // 目的地に到着。停止へ。
                this.isStopping = true;
                this.animator.CrossFade(ConstAnimatorStateName.FieldingStop, 0.2f);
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
