/*
 * Plays a cut scene for the current at-bat when its streak record list holds a cycle-hit entry.
 * Enabled decides whether the event runs. CoPlay then fades out, hides all UI, runs a
 * BaseballCutScenePlayer until its completion callback fires, fades back in and broadcasts
 * ShowCycleHit to the UI layer. It then waits for OnReceiveEventMessage to receive NextSceneEvent,
 * which clears the shared isPlaying flag, before fading out again.
 */
namespace Zentenix
{
    using System;
    using System.Collections;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// イベント: 打席の演出
    /// </summary>
    public class BaseballSceneEventCutScene : BaseballSceneEvent
    {
        /// <summary>
        /// Set true when the cut scene starts and cleared only by a NextSceneEvent message;
        /// CoPlayTheCycle checks it every frame after showing the cycle-hit UI.
        /// </summary>
        private bool isPlaying = false;

        /// <summary>
        /// イベントが発生するかどうか
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // 結果なしは、演出を再生しない
                if (this.data.CurrentAtBatData.StreakAtBatRecordInfoList.Count == 0)
                {
                    return false;
                }

                // Only a TheCycle entry enables the event, so a non-empty list holding only other
                // types still returns false.
                var cycleHitInfo = this.data.CurrentAtBatData.StreakAtBatRecordInfoList.FirstOrDefault((item) => item.Type == ConstBaseballCommon.MatchPointType.TheCycle);
                if (cycleHitInfo != null)
                {
                    // サイクル安打達成なら、演出を再生。
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// リセットする
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// 開始する
        /// </summary>
        public override void Enter()
        {
        }

        /// <summary>
        /// 演出の再生
        /// </summary>
        protected override IEnumerator CoPlay()
        {
            // サイクル安打
            yield return this.StartCoroutine(this.CoPlayTheCycle("EV_RECORD"));
        }

        /// <summary>
        /// サイクル安打の演出の再生
        /// </summary>
        /// <param name="eventName">演出のイベント名</param>
        private IEnumerator CoPlayTheCycle(string eventName)
        {
            yield return this.StartCoroutine(this.FadeOutWitEvent()); // UI非表示

            BaseballUISelector.Instance.HideAll();

            // Set before playback, so a NextSceneEvent that arrives during the cut scene clears it
            // early and the later wait ends at once.
            this.isPlaying = true;

            // カットシーンプレイヤーを作成
            var isWaiting = true;
            var cutScenePlayer = this.gameObject.AddComponent<BaseballCutScenePlayer>();
            cutScenePlayer.Play(eventName, () =>
            {
                isWaiting = false;
            });

            // Checked once per frame; the flag changes only through the completion callback passed
            // to Play.
            while (isWaiting)
            {
                yield return null;
            }

            yield return this.StartCoroutine(this.FadeInWithEvent());

            // UI表示
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowCycleHit, this.data));

            while (this.isPlaying)
            {
                yield return null;
            }

            yield return this.StartCoroutine(this.FadeOutWitEvent()); // UI非表示
        }

        /// <summary>
        /// 終了する
        /// </summary>
        public override void Exit()
        {
        }

        /// <summary>
        /// メッセージを受け取る
        /// </summary>
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // Other message types are ignored.
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                // 次のイベントへ進む
                this.isPlaying = false;
            }
        }
    }
}
