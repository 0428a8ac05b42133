/*
 * Moves a GameObject along a scripted path instead of simulating physics. MoveTo splits the job
 * into horizontal legs along a list of targets and one vertical arc per duration. Movement, called
 * each frame, runs both in the Bound state, drops to Grounder when the arcs run out, and stops in
 * DontMove when the horizontal time ends. Horizontal progress eases out over the summed durations,
 * while each arc lasts only 70% of its duration, so the ball rolls flat for the rest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class BaseballPrecomputedBallController
    {
        /// <summary>
        /// 移動状態
        /// </summary>
        private enum MovementState
        {
            /// <summary>
            /// 移動しない
            /// </summary>
            DontMove,
            /// <summary>
            /// 跳ねて移動
            /// </summary>
            Bound,
            /// <summary>
            /// 跳ねずに移動
            /// </summary>
            Grounder
        }

        /// <summary>
        /// One arc from a start height to an end height under gravity.
        /// </summary>
        private class VerticalMovementParam
        {
            public float force; // 縦方向加速量
            public float seconds;   // 移動が終わるまでの秒数
            public float start;
            public float end;
        }

        /// <summary>
        /// One leg, stored as a full-length line shifted back so that overall progress maps onto
        /// it; normalizedPos is the fraction of total distance at which the leg begins.
        /// </summary>
        private class HorizontalMovementParam
        {
            public Vector3 start;
            public Vector3 end;
            public float normalizedPos;
        }

        /// <summary>
        /// Every arc lands at this height, and the ball rests here once the arcs are used up.
        /// </summary>
        private const float FLOOR_HEIGHT = 0.03f;
        /// <summary>
        /// Fraction of each duration spent in the air.
        /// </summary>
        private const float GROUNDER_RATIO = 0.7f;
        private GameObject gameObject;
        private List<VerticalMovementParam> verticalMovementParamList = new List<VerticalMovementParam>();
        private List<HorizontalMovementParam> horizontalMovementParamList = new List<HorizontalMovementParam>();
        private float eulerSpeed;
        private float verticalElapsedSeconds;
        private float verticalTotalSeconds;
        private int verticalMovementParamIndex;
        private float horizontalTotalSeconds;
        private float horizontalElapsedSeconds;
        private Vector3 horizontalEndPos;
        private MovementState movementState;

        private bool isTagupPlay = false;
        private float tagupCameraDelaySecond = 0.0f;

        private bool isBatted = false;

        public BaseballPrecomputedBallController(GameObject o)
        {
            this.gameObject = o;
            this.movementState = MovementState.DontMove;
            this.eulerSpeed = 0;
        }

        #region public メソッド

        public bool IsMoving
        {
            get { return (this.movementState != MovementState.DontMove); }
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        public void Movement(float deltaTime)
        {
            switch (this.movementState)
            {
                case MovementState.DontMove:
                    // なにもしない
                    break;

                case MovementState.Bound:
                    // Vertical movement writes only y and horizontal movement only x and z, so
                    // both can run in one frame without overwriting each other.
                    MovementVertical(deltaTime);
                    MovementHorizon(deltaTime);
                    break;

                case MovementState.Grounder:
                    MovementHorizon(deltaTime);
                    break;
            }
        }

        /// <summary>
        /// 垂直運動処理
        /// </summary>
        private void MovementVertical(float deltaTime)
        {
            this.verticalElapsedSeconds += deltaTime;
            if (this.verticalMovementParamIndex < verticalMovementParamList.Count)
            {
                VerticalMovementParam currentMovementParam = verticalMovementParamList[verticalMovementParamIndex];

                // At the end of an arc, y snaps to the end height and the next arc starts from 0,
                // dropping any overshoot.
                if (this.verticalElapsedSeconds >= currentMovementParam.seconds)
                {
                    var pos = gameObject.transform.position;
                    pos.y = currentMovementParam.end;
                    gameObject.transform.position = pos;
                    gameObject.transform.Rotate(Vector3.right, this.eulerSpeed * deltaTime);

                    if (isBatted == true && verticalMovementParamIndex == 0)
                    { // 打球移動では最初のバウンド時にフェア/ファールのコールを行う
                        BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData.CheckAndPlayFairCall(pos);
                    }

                    this.verticalMovementParamIndex++;
                    this.verticalElapsedSeconds = 0.0f;
                }
                else
                {
                    var pos = gameObject.transform.position;
                    // y = start + force*t - |g|*t*t/2, e.g. start 1, force 6.17 and t 0.7 with |g|
                    // 9.81 give about 2.92.
                    pos.y = currentMovementParam.start + (currentMovementParam.force * this.verticalElapsedSeconds - 0.5f * Mathf.Abs(Physics.gravity.y) * verticalElapsedSeconds * verticalElapsedSeconds);
                    gameObject.transform.position = pos;
                    gameObject.transform.Rotate(Vector3.right, this.eulerSpeed * deltaTime);
                }
            }
            else
            {
                var pos = gameObject.transform.position;
                pos.y = FLOOR_HEIGHT;
                gameObject.transform.position = pos;

                gameObject.transform.Rotate(Vector3.right, this.eulerSpeed * deltaTime);
                // No arcs are left, so the ball is pinned to the floor and only horizontal
                // movement goes on.
                movementState = MovementState.Grounder;
            }
        }

        /// <summary>
        /// 水平運動処理
        /// </summary>
        private void MovementHorizon(float deltaTime)
        {
            this.horizontalElapsedSeconds += deltaTime;
            if (this.horizontalElapsedSeconds >= this.horizontalTotalSeconds)
            {
                // Clamped so the last frame lands exactly on the end; the state is already
                // DontMove, but this frame still places the ball.
                this.horizontalElapsedSeconds = this.horizontalTotalSeconds;
                this.movementState = MovementState.DontMove;
            }

            // Fallback for when no leg starts before the current progress, e.g. an empty target
            // list, which keeps the last end position.
            var pos = new Vector3(this.horizontalEndPos.x, 0, this.horizontalEndPos.z);
            // Gives the fraction of total distance covered: with 2 s total and 1 s elapsed,
            // -(0.5)(0.5 - 2) = 0.75.
            var nowTime = (float)EaseoutQuad(1.0f, 0.0f, this.horizontalTotalSeconds, this.horizontalElapsedSeconds);

            // Searching from the last leg backward finds the leg that contains the current
            // progress.
            for (int i = horizontalMovementParamList.Count - 1; i >= 0; --i)
            {
                var horizontalMovementParam = horizontalMovementParamList[i];
                if (horizontalMovementParam.normalizedPos < nowTime)
                {
                    // Lands at total distance times progress, minus the leg's start distance,
                    // along the leg. For example, legs of 30 and 20 at progress 0.8 put the ball
                    // 10 units into the second leg.
                    pos = Vector3.Lerp(horizontalMovementParam.start, horizontalMovementParam.end, nowTime);
                    break;
                }
            }

            var p = gameObject.transform.position;
            p.x = pos.x;
            p.z = pos.z;
            gameObject.transform.position = p;
        }

        public void ToSleep()
        {
            this.movementState = MovementState.DontMove;
        }

        public void Batted(Vector3 pos, List<Vector3> targetList, BaseballAbstractBall.MovementParameter param)
        {
            this.MoveTo(pos, targetList, param.Seconds, true);
        }

        public void ThrowTo(Vector3 pos, List<Vector3> target, BaseballAbstractBall.MovementParameter param)
        {
            this.MoveTo(pos, target, param.Seconds, false);
        }

        public bool LessReachRemainingSeconds(float seconds)
        {
            if (this.IsMoving)
            {
                // Compares the remaining horizontal time, not the shorter vertical time; returns
                // false once stopped.
                return (this.horizontalTotalSeconds - this.horizontalElapsedSeconds) <= seconds;
            }

            return false;
        }

        /// <summary>
        /// Each entry of seconds adds to the total horizontal time and makes one arc; the number of
        /// entries is independent of targetList.
        /// </summary>
        public void MoveTo(Vector3 start, List<Vector3> targetList, List<float> seconds, bool bBatted = false)
        {
            isBatted = bBatted;
            // 移動時間を計算
            float totalSeconds = 0.0f;
            foreach (var second in seconds)
            {
                totalSeconds += second;
            }
            this.horizontalElapsedSeconds = 0.0f;
            this.horizontalTotalSeconds = totalSeconds;

            this.horizontalMovementParamList.Clear();
            // 距離を計算
            var totalDistance = 0.0f;
            var e = start;
            foreach (var target in targetList)
            {
                totalDistance += Vector3Utility.FlattenMagnitude(e, target);
                e = target;
            }

            // 水平運動パラメータを計算
            var s = start;
            var sumDistance = 0.0f;
            foreach (var target in targetList)
            {
                var horizontalParam = new HorizontalMovementParam();
                var dir = Vector3Utility.FlattenDirection(s, target);

                // Shifted back by the distance already covered, so a Lerp with overall progress in
                // MovementHorizon lands inside this leg.
                horizontalParam.start = s - dir * sumDistance;
                horizontalParam.end = horizontalParam.start + dir * totalDistance;
                horizontalParam.normalizedPos = sumDistance / totalDistance;

                this.horizontalMovementParamList.Add(horizontalParam);

                sumDistance += Vector3Utility.FlattenMagnitude(s, target);
                s = target;
                this.horizontalEndPos = target;
            }

            // 垂直運動パラメータを計算
            var grounderRatio = GROUNDER_RATIO;
            this.verticalTotalSeconds = totalSeconds * grounderRatio;
            this.verticalMovementParamIndex = 0;
            this.verticalElapsedSeconds = 0.0f;
            this.verticalMovementParamList.Clear();
            var startHeight = start.y;
            var targetHeight = FLOOR_HEIGHT;
            foreach (var second in seconds)
            {
                // 重力をかけたら適当なところで0になるように スタート座標、終了座標、かける時間の3つから加速度を求める
                var arcSeconds = second * grounderRatio;
                // Chosen so the arc lands at the floor after t = arcSeconds: start + f*t - g*t*t/2
                // = end.
                var f = (0.5f * Mathf.Abs(Physics.gravity.y) * arcSeconds) + ((targetHeight - startHeight) / arcSeconds);
                // For example, start 1, end 0.03, a 1.4 s arc and |g| 9.81 give force 6.87 - 0.69
                // = 6.17, landing at 0.03.
                var verticalParam = new VerticalMovementParam();
                verticalParam.force = f;
                verticalParam.seconds = arcSeconds;
                verticalParam.start = startHeight;
                verticalParam.end = targetHeight;
                this.verticalMovementParamList.Add(verticalParam);

                // Later arcs start and end on the floor, so their force is |g|*t/2, e.g. 3.43 for
                // 0.7 s.
                startHeight = targetHeight;
                targetHeight = FLOOR_HEIGHT;
            }

            // Always starts in Bound; with an empty seconds list, the first vertical step switches
            // straight to Grounder.
            this.movementState = MovementState.Bound;
        }

        public bool TryGetPredictivePoint(out Vector3 point, out float seconds)
        {
            point = Vector3.zero;
            seconds = 0;

            if (this.IsMoving)
            {
                point = this.horizontalEndPos;
                // seconds is the full horizontal duration, not the time left.
                seconds = this.horizontalTotalSeconds;

                return true;
            }

            return false;
        }

        #endregion public メソッド

        private double EaseinQuad(double change, double bs, double duration, double time)
        {
            time /= duration;
            return change * time * time + bs;
        }

        private double EaseoutQuad(double change, double bs, double duration, double time)
        {
            time /= duration;
            // Quadratic ease-out, -change*u*(u-2)+bs with u = time/duration, which moves fast at
            // first and flattens at the end.
            return -change * time * (time - 2) + bs;
        }
    }
}
