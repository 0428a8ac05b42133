/*
 * Plays a run forced in: tells field players and players, hides the ground block, moves to the
 * ForceIn camera and hides all UI. It then waits for NextSceneEvent, sends Scoring to the UI,
 * waits again, and ends through FadeOutWitEvent. The single responseWaiting flag is raised by
 * CoPlay before each wait and cleared only by OnReceiveEventMessage. Each wait also ends on its
 * own after MAX_WAIT_SECONDS, so both waits together take at most about 40 seconds before the
 * fade.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 押し出しのイベント
    /// </summary>
    public class BaseballSceneEventForcedRun : BaseballSceneEvent
    {
        /// <summary>
        /// Fallback limit in seconds for each of the two waits, so a missing NextSceneEvent cannot
        /// hold the forced run.
        /// </summary>
        private const float MAX_WAIT_SECONDS = 20f;

        /// <summary>
        /// Shared by both waits, and cleared by any NextSceneEvent.
        /// </summary>
        private bool responseWaiting;

        public override bool Enabled
        {
            get { return BaseballSceneQuery.IsForcedRun(data.CurrentAtBatData); }
        }

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            responseWaiting = true;

            // 野手にイベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.ForcedRunBegin));

            // 選手にイベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.ForcedRunBegin));

            // ブロックを隠し，イベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballHighresStadiumGroundEventMessage(false));

            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.ForceIn);

            // ユーザインタフェースを切り替え
            BaseballUISelector.Instance.HideAll();

            // The first wait covers the runner being forced in, and the second covers the scoring
            // UI. Both are capped at MAX_WAIT_SECONDS.
            yield return StartCoroutine(WaitForResponse(MAX_WAIT_SECONDS));


            // 得点シーンに送る
            responseWaiting = true;
            // Raised again before the Scoring broadcast, because a reply that ended the first wait
            // leaves it false.
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.Scoring, data));
            yield return StartCoroutine(WaitForResponse(MAX_WAIT_SECONDS));

            // 終了時は通常終了に合流
            yield return StartCoroutine(FadeOutWitEvent());
        }

        public override void Exit()
        {
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                responseWaiting = false;
            }
        }

        IEnumerator WaitForResponse(float autoExitSeconds)
        {
            float elapsedSeconds = 0f;
            // The cap is checked before deltaTime is added, so the loop ends on the first frame at
            // or past 20 seconds if no reply comes.
            while (true)
            {
                yield return null;

                if (!responseWaiting)
                {
                    break;
                }

                if (elapsedSeconds >= autoExitSeconds)
                {
                    break;
                }

                elapsedSeconds += Yto3Time.deltaTime;
            }
        }
    }
}
