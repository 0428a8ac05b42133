/*
 * A catcher state that tags a runner at home on a squeeze. On entry it grabs the ball, places the
 * catcher at the home area, and starts the tag motion part-way through so that its TouchRunner
 * event falls at the runner's arrival time. OnUpdate counts that arrival time down and, when it
 * reaches zero, sends the runner result and the umpire call once. When the tag motion ends, it
 * moves to the base wait motion.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// スクイズでホームベースを挟んでタッチアウト.
    /// </summary>
    public class BaseballActionTouchPlaySqueeze : BaseballActionState
    {
        /// <summary>アニメーションステートのハッシュ.</summary>
        private int nameHash;

        /// <summary>
        /// タッチにいくタイミング.
        /// </summary>
        private float touchSecond;

        /// <summary>
        /// ベースインしてくるまでの時間.
        /// </summary>
        private float baseInSecond;

        /// <summary>
        /// 送信したか
        /// </summary>
        private bool isSend;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionTouchPlaySqueeze()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            this.nameHash = ConstAnimatorStateName.CatcherTouch;
            this.GrabBall(true);

            // Cleared on each entry so the call can be sent again the next time the state is used.
            this.isSend = false;

            // 立ち位置を変更
            this.Context.transform.position = this.GetPosition(ConstBaseballScene.Area.Home);

            // ベースインまでの時間を取得
            this.baseInSecond = this.GetBaseInSecond(CurrentAtBatData, ConstBaseballCommon.BaseId.Num);

            // These defaults make the tag motion start from its beginning when no event info is
            // found.
            float nowNormalizeTime = 0.0f;
            this.touchSecond = 0.0f;
            // For a failed steal on a bunt or a strikeout, the third-base runner object is moved
            // to a fixed spot and the arrival time is forced to 0.78 s. This happens only when
            // that object exists.
            if (CurrentAtBatData.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail)
            {
                // 三塁走者の位置とベースインまでの時間を調整する
                if (CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.Bunt
                    || CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.StrikeOut)
                {
                    GameObject coachInstance = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Runner3rd);
                    if (coachInstance != null)
                    {
                        coachInstance.transform.position = new Vector3(3.7f, 0.0f, -3.7f);
                        this.baseInSecond = 0.78f;
                    }
                }
            }

            // アニメーションのイベント発生までのアニメーションの時間を取得する
            BaseballAnimationEventInfoList.EventInfo eventInfo = this.GetEventInfo(this.nameHash);
            if (eventInfo != null)
            {
                // touchSecond is the time from clip start to the touch event, minus the time to
                // the runner's arrival. Starting the clip that far in makes the event fire as the
                // runner arrives.
                this.touchSecond = this.EventFireSeconds(this.nameHash, BaseballEventMessage.MessageType.TouchRunner);
                // For example, an event at 1.2 s with arrival at 0.78 s gives 0.42, and with a 1.4
                // s length the start is 0.3 normalized. If arrival comes later than the event, the
                // offset is negative and is passed on unchanged.
                this.touchSecond = this.touchSecond - baseInSecond;

                // CrossFade(arg5)に設定するnormalized timeを逆算して求める
                nowNormalizeTime = this.touchSecond / eventInfo.length;

                // ホームへ向かう走者のデータを取得
                BaseballSceneRunnerActionInfoRawData nowData = null;
                // The loop stops at the first runner entry whose target is BaseId.Num.
                foreach (var data in this.CurrentAtBatData.runnerActionInfoList)
                {
                    if (data.TargetBaseId == ConstBaseballCommon.BaseId.Num)
                    {
                        nowData = data;
                        break;
                    }
                }
            }

            // The tag motion starts on layer 0 at the computed normalized offset, with a 0.01
            // transition.
            this.animator.CrossFade(this.nameHash, 0.01f, 0, nowNormalizeTime);
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // baseInSecond counts down from the arrival time set on entry.
            this.baseInSecond -= deltaTime;

            // ベースインした時間になったら
            if (this.baseInSecond <= 0.0f && !this.isSend)
            {
                // isSend limits the call to one per entry, because baseInSecond stays at or below
                // zero from then on.
                this.SendCallUmpireResult();
                this.isSend = true;
            }

            // アニメが終わったらベース上の待機へ
            if (this.IsAnimationFinish(this.nameHash))
            {
                this.animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.2f);
                // On later frames, IsAnimationFinish is given -1 instead of the tag motion's hash.
                this.nameHash = -1;
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }

        /// <summary>
        /// アウトのコールを送る
        /// </summary>
        private void SendCallUmpireResult()
        {
            // Reports the runner result at home, then sends a touch-out umpire call for BaseId.Num
            // on the field player layer.
            this.SignalRunnerResult(ConstBaseballCommon.TargetBaseId.Home, true, BaseballActionProperty.FildingActionCondition.None, 0.0f);
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage(ConstBaseballCommon.BaseId.Num, ConstBaseballCommon.RunnerResultType.TouchOut));
        }
    }
}
