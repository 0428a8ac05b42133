/*
 * A catcher state that chases a passed ball. On entry it sets the ball's transform as the move
 * destination and reads the catch distance and turn speed from the passball fielding parameters.
 * Each frame it turns the body toward the ball at a capped rate. Once the flat distance is within
 * the catch distance, it switches to CatchPassball. Its own entry starts no motion, so whatever
 * animation the previous state left playing continues during the chase.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// パスボールの捕球地点への移動.
    /// </summary>
    public class BaseballActionMoveToPassball : BaseballActionState
    {
        /// <summary>キャッチ開始の距離.</summary>
        private float catchBeginThresholdDistance;

        /// <summary>回転スピード.</summary>
        private float rotationSpeed;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionMoveToPassball()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // ボールを追いかけるようにため、ボールを取得
            GameObject ballInstance = this.BallBehavior.Target;

            // ボールを目的地として入れ、追いかける
            this.Context.property.SetMoveDestination(ballInstance.transform);

            // パスボールの守備パラメータを取得
            BaseballFieldingParameter.PassballFieldingData passballData = BaseballPlaybackEngine.Instance.fieldingParameter.passballFieldingData;

            // This is stored as a plain distance; OnUpdate squares it before comparing it with the
            // squared flat distance.
            this.catchBeginThresholdDistance = passballData.magnitude;
            // The turn speed is applied per second; OnUpdate multiplies it by deltaTime.
            this.rotationSpeed = passballData.rotationSpeed;
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // ポジションの座標を取得
            Vector3 vBallPos = this.BallBehavior.WorldPosition;
            // Below, MoveTowards moves the forward vector toward the flat ball direction by at
            // most rotationSpeed × deltaTime per frame. At 4.0 and 0.016 s that is a step of
            // 0.064, so the body turns gradually rather than snapping.
            Vector3 pos = this.Context.transform.position;

            // Playerから見たボールの方向を取得
            Vector3 directionFlat = Vector3Utility.FlattenDirection(pos, vBallPos);

            // ボールの方向に線形補間で体を向ける
            Vector3 forward = Vector3.MoveTowards(this.Context.transform.forward, directionFlat, this.rotationSpeed * deltaTime);

            // ポジションの向きを変更
            this.Context.transform.rotation = Quaternion.LookRotation(forward);

            // ボールとの距離を測る
            float magnitude = Vector3Utility.FlattenSqrMagnitude(vBallPos, pos);

            // ------------------------------------------------------------
            // ボールに接近したら、キャッチモーションへ移行
            // ------------------------------------------------------------
            if (magnitude <= (this.catchBeginThresholdDistance * this.catchBeginThresholdDistance))
            {
                // Both sides of the comparison are squared. With a catch distance of 1.5, the
                // switch happens once the squared flat distance is 2.25 or less.
                this.ChangeState(BaseballActionState.CatchPassball);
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
