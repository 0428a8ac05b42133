/*
 * A runner state that stops and waits at first base. On entry it crossfades into the wait-stop
 * motion. Every incoming message is first passed to SetRunnerBaseInPosition. A HomerunBegin
 * message then switches to HomerunStay, and a BattedDetailedResult message plays a right turn. The
 * animation speed is reset on exit.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// １塁で止まって待つ走者.
    /// </summary>
    public class BaseballActionRun1BWait : BaseballActionState
    {
        /// <summary>アニメーションステートのハッシュ.</summary>
        private int nameHash;

        /// <summary>ベースを通過する時間の正規化.</summary>
        private float normalizeTime;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionRun1BWait()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            ConstBaseballCommon.TargetBaseId targetBaseId = Context.property.runnerActionInfo.TargetBaseId.ToTargetBaseId();


            // アニメーションのモーション開始
            this.animator.CrossFade(ConstAnimatorStateName.RunnerRunWaitStop, 0.1f);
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

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // This runs for every message type, before the type-specific checks below.
            this.SetRunnerBaseInPosition(message);

            // The two checks are separate ifs, but a message carries only one type, so at most one
            // of them fires.
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ////打者走者の場合、ステートの遷移優先度が一番高いステートにします。
                this.ChangeState(BaseballActionState.HomerunStay);
            }

            // The 0.5 transition blends into the turn more slowly than the 0.1 used on entry.
            if (message.message == BaseballEventMessage.MessageType.BattedDetailedResult)
            {
                // 打球の詳細結果を受けたら、右へターンする
                this.animator.CrossFade(ConstAnimatorStateName.RunnerTurnRight, 0.5f);
            }
        }
    }
}
