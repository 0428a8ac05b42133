/*
 * A batter-runner state for the final run into first base. On entry it sets the stop-at-first
 * parameter to 1 and arranges a left-foot match onto first base that ends at normalized time 0.28.
 * Once the motion is past that point, OnUpdate sends the run-finish signal a single time. Exit
 * clears the parameter and resets the animation speed. A HomerunBegin message switches to
 * HomerunStay.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// １塁へ駆け込む走者.
    /// </summary>
    public class BaseballActionRun1B : BaseballActionState
    {
        /// <summary>
        /// ハッシュ値.
        /// </summary>
        private int nameHash;

        /// <summary>
        /// ベースを通過する時間の正規化.
        /// </summary>
        private float normalizeTime;

        /// <summary>
        /// 送信したか
        /// </summary>
        private bool isSendMsg;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionRun1B()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            ConstBaseballCommon.TargetBaseId targetBaseId = Context.property.runnerActionInfo.TargetBaseId.ToTargetBaseId();

            // アニメーションのモーション開始
            this.nameHash = ConstAnimatorStateName.RunnerRunToFirstBase1;
            // 0.28 serves both as the end of the foot match and as the point that triggers the
            // run-finish signal.
            this.normalizeTime = 0.28f;
            // The parameter stays at 1 for the whole state; OnLeave sets it back to 0.
            animator.SetInteger(ConstAnimatorParameter.RunnerStopFirstBase, 1);

            // ベースにスナップ
            Vector3 basePos = this.GetCurrentBasePosition(ConstBaseballCommon.BaseId.First);
            this.SetMatchTarget(this.nameHash, () =>
            {
                // A position weight of Vector3.one with a rotation weight of 0 matches the foot's
                // full position but not its rotation.
                this.animator.MatchTarget(
                    basePos,
                    Quaternion.identity,
                    AvatarTarget.LeftFoot,
                    new MatchTargetWeightMask(Vector3.one, 0.0f),
                    0.0f, this.normalizeTime);
            });

            // Cleared on each entry so the signal can be sent again the next time the state is
            // used.
            this.isSendMsg = false;
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // 正規化された時間になったらベースを通過する判定を出す
            if (!this.IsAnimating(this.nameHash, this.normalizeTime) && !this.isSendMsg)
            {
                // The signal passes BaseId.Home. isSendMsg limits it to one send per entry.
                this.SendRunFinish(ConstBaseballCommon.BaseId.Home);
                this.isSendMsg = true;
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
            animator.SetInteger(ConstAnimatorParameter.RunnerStopFirstBase, 0);
            this.ResetAnimationSpeed();
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            // HomerunBegin takes over at whatever point the run into first base has reached.
            if (message.message == BaseballEventMessage.MessageType.HomerunBegin)
            {
                ////一塁にいるランナーの場合、ステートの遷移優先度が一番高いステートにします。
                this.ChangeState(BaseballActionState.HomerunStay);
            }
        }
    }
}
