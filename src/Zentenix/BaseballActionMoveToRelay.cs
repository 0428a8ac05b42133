/*
 * A fielder state that runs to the relay position. On entry it caches the ball object and the
 * batted-ball position, then faces home for a grounder or the ball otherwise. The first update
 * starts the dash along a fixed flat direction. Every update re-reads the relay position and
 * steers toward it, and the state leaves for WaitOnRelay once the fielder has passed that point
 * within the relay stop distance. A ThrowingBegin message also sends it to WaitOnRelay at once.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 中継地点への移動.
    /// </summary>
    public class BaseballActionMoveToRelay : BaseballActionState
    {
        /// <summary>中継地点への移動のステート管理.</summary>
        private enum State
        {
            /// <summary>
            /// This is the value OnEnter sets; the first OnUpdate moves from here to Relay.
            /// </summary>
            Idle,

            /// <summary>
            /// Set by TryCatchBattedBall when it starts a grounder catch attempt.
            /// </summary>
            TryCatchGrounder,

            /// <summary>
            /// Set by TryCatchBattedBall when it starts a catch attempt on a low liner.
            /// </summary>
            TryCatchLiner,

            /// <summary>
            /// Set by RelayBegin. It keeps the movement block in OnUpdate running even when the
            /// dash animation is no longer the current one.
            /// </summary>
            Relay,
        }

        /// <summary>ボールのオブジェクト.</summary>
        private GameObject ballInstance;

        /// <summary>打球の位置.</summary>
        private Vector3 ballPosition;

        /// <summary>アニメションステートのハッシュ.</summary>
        private int nameHash;

        /// <summary>移動のターゲット位置.</summary>
        private Vector3 moveTargetPosition;

        /// <summary>移動の向いている方向.</summary>
        private Vector3 targetDir;

        /// <summary>移動の残り距離.</summary>
        private float sqrMagnitude;

        /// <summary>現在のステート.</summary>
        private State currentState;

        /// <summary>コンストラクタ.</summary>
        public BaseballActionMoveToRelay()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // ボールのオブジェクトを得る
            this.ballInstance = BaseballBehaviorBall.Behavior.Target;

            // 打球の位置を得る
            this.ballPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            // ステートの管理変数
            this.currentState = State.Idle;

            // ゴロの場合はホームベースへ向き、
            // それ以外は打球へ向く。
            if (this.CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
            {
                // For a grounder, the look target is home's current base position rather than the
                // ball.
                this.Context.behavior.transform.LookAt(this.GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home));
            }
            else
            {
                this.Context.behavior.transform.LookAt(this.ballPosition);
            }
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // 中継地点を更新
            this.moveTargetPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition;

            // 処理の共通化
            switch (this.currentState)
            {
                // Idle lasts a single frame, because RelayBegin switches to Relay.
                // moveTargetPosition has already been refreshed above, so RelayBegin works from
                // the current relay position.
                case State.Idle:
                    // --------------------------------------------
                    // ダッシュを開始する。
                    // --------------------------------------------
                    this.RelayBegin();
                    break;
            }

            // 移動の処理
            if (this.EqualAnimationName(ConstAnimatorStateName.FieldingDash)
                || this.currentState == State.Relay)
            {
                // --------------------------------------------
                // 中継地点への移動
                // --------------------------------------------

                // ターゲットまでの距離
                Vector3 distance = this.moveTargetPosition - this.Context.transform.position;
                // The stop test below needs two conditions. First, the dot product with targetDir
                // (fixed by RelayBegin) must be negative, meaning the fielder is past the target
                // along the original line. Second, the squared gap must be within the squared
                // relay distance. With a relay distance of 2 (squared 4), standing 1.5 past gives
                // a dot of −1 and 2.25 ≤ 4, so the fielder stops. Standing 1.5 short gives a
                // positive dot, so the fielder keeps running.
                distance.y = 0.0f;

                // 高さを0にしておく
                this.moveTargetPosition.y = 0.0f;

                // 中継地点の方を向く
                this.Context.behavior.transform.LookAt(this.moveTargetPosition);

                // ターゲットを通り過ぎたらストップさせる
                if (Vector3.Dot(distance.normalized, this.targetDir) < 0.0f
                    && distance.sqrMagnitude <= this.sqrMagnitude)
                {
                    // Before leaving, the fielder turns back toward the batted-ball position
                    // cached on entry.
                    this.Context.behavior.transform.LookAt(this.ballPosition);

                    // 結果キャッチ待ちに移行
                    this.ChangeState(WaitOnRelay);
                }
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// 打球に対する捕球開始の処理.
        /// </summary>
        private void TryCatchBattedBall()
        {
            // The variable firstBase actually holds home's current position. The player's flat
            // distance from home is laid along the home-to-batted-ball direction, and the sideways
            // gap from that point shows how far the player stands off that line. A catch attempt
            // starts only when the player is closer to the ball than the infield tryCatchDistance
            // and the sideways gap is under 8.0.
            BaseballFieldingParameter.InfieldFieldingData infieldFieldingData
                = BaseballPlaybackEngine.Instance.fieldingParameter.infieldFieldingData;

            // 打者の位置
            Vector3 firstBase = this.GetCurrentBasePosition(ConstBaseballCommon.BaseId.Home);

            // 打球の位置
            Vector3 battedBallPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;

            // 現在のボールの位置
            Vector3 ballPosNow = this.ballInstance.transform.position;

            // 現在の選手の位置
            Vector3 playPosNow = this.Context.transform.position;

            // 打者方向
            Vector3 dirBatter2Ball = Vector3Utility.FlattenDirection(firstBase,battedBallPos);//>ボール方向
            float magBatter2Ball = Vector3Utility.FlattenMagnitude(firstBase, battedBallPos);//>

            // 打者方向（現在のボール）
            Vector3 dirBatter2BallNow = Vector3Utility.FlattenDirection(firstBase, ballPosNow);//>現在のボール方向
            float magBatter2BallNow = Vector3Utility.FlattenMagnitude(firstBase, ballPosNow);//>

            // 打者方向（選手）
            Vector3 dirBatter2Player = Vector3Utility.FlattenDirection(firstBase, playPosNow);//>野手方向
            float magBatter2Player = Vector3Utility.FlattenMagnitude(firstBase, playPosNow);//>

            // 選手と現在のボールの位置
            Vector3 dirBall2BallNow = Vector3Utility.FlattenDirection(playPosNow, ballPosNow);//>選手と現在のボールの方向
            // This is the flat distance from the player to where the ball is now; it is compared
            // with tryCatchDistance.
            float magBall2BallNow = Vector3Utility.FlattenMagnitude(playPosNow, ballPosNow);

            // 打者からボールまでの距離を直線上にした時の選手位置
            Vector3 playPosNow2Line = firstBase + (magBatter2Player * dirBatter2Ball);
            // dirPlayer2Line points from the projected point to the player. For example, with the
            // ball line along +z and the player 20 from home, the point is home + (0,0,20). A
            // player at (5,0,20) is then 5 off the line, which is inside the 8.0 limit.
            Vector3 dirPlayer2Line = Vector3Utility.FlattenDirection(playPosNow2Line, playPosNow);
            float magPlayer2Line = Vector3Utility.FlattenMagnitude(playPosNow2Line, playPosNow);

            // 野手と現在のボールの距離
            if (magBall2BallNow < infieldFieldingData.tryCatchDistance
                && magPlayer2Line < 8.0f)
            {
                ////ゴロ
                if (this.CurrentAtBatData.BattedResultInfo.BattedBallType
                   == ConstBaseballCommon.BattedBallType.Grounder)
                {
                    // The grounder animation hash is picked from dirPlayer2Line, the sideways
                    // direction from the line to the player.
                    this.nameHash = this.GetTryCatchAnimationHashGrounder(dirPlayer2Line);
                    this.currentState = State.TryCatchGrounder;
                    this.animator.CrossFade(this.nameHash, 0.0f);
                }
                ////強い内野フライ
                else if (this.CurrentAtBatData.BattedResultInfo.BattedBallType
                   == ConstBaseballCommon.BattedBallType.Liner
                   && ballPosNow.y < infieldFieldingData.tryCatchLinerHeight)
                {
                    // Liners qualify only while the ball is currently below tryCatchLinerHeight.
                    // Any other ball type, or a higher liner, starts no attempt.
                    this.nameHash = this.GetTryCatchAnimationHashLiner(dirPlayer2Line);
                    this.currentState = State.TryCatchLiner;
                    this.animator.CrossFade(this.nameHash, 0.0f);
                }
            }
        }

        /// <summary>
        /// 中継開始.
        /// </summary>
        private void RelayBegin()
        {
            // 中継開始
            this.currentState = State.Relay;

            // 直進
            this.targetDir = Vector3Utility.FlattenDirection(
                this.Context.transform.position,
                this.moveTargetPosition);

            // 高さを0にしておく
            this.moveTargetPosition.y = 0.0f;

            // 基準の向きを変更
            this.Context.transform.LookAt(this.moveTargetPosition);

            // ダッシュのアニメーション再生
            this.nameHash = ConstAnimatorStateName.FieldingDash;
            // While FieldingDash is the current animation, the EqualAnimationName check in
            // OnUpdate also lets the movement block run.
            this.animator.CrossFade(this.nameHash, 0.1f);

            // 残り距離を取得
            this.sqrMagnitude = BaseballPlaybackEngine.Instance.fieldingParameter.relayFieldingData.magnitude;
            // The relay stop distance is squared once here, so OnUpdate can compare it directly
            // with the squared gap.
            this.sqrMagnitude = this.sqrMagnitude * this.sqrMagnitude;
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                // ThrowingBegin moves the fielder to WaitOnRelay even before the relay point has
                // been reached.
                case BaseballEventMessage.MessageType.ThrowingBegin:
                    this.ChangeState(WaitOnRelay);
                    break;
            }
        }
    }
}
