/*
 * Handles a home run that is not flagged as a walk-off. Enter plays the home-run sound and
 * notifies the UI directly. CoPlay then runs two handshakes in order: first HomerunBegin to the
 * fielders, then Scoring to the UI. Each handshake waits until OnReceiveEventMessage sees a
 * NextSceneEvent and clears responseWaiting.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 本塁打のイベント
    /// </summary>
    public class BaseballSceneEventHomerun : BaseballSceneEvent
    {
        #region Enabled

        public override bool Enabled
        {
            get
            {
                // Reads the per-at-bat isSayonara field, so a walk-off home run is left to other
                // events.
                if (data.CurrentAtBatData.isSayonara)
                {
                    return false;
                }

                return BaseballSceneQuery.IsHR(data.CurrentAtBatData.BattedResultInfo);
            }
        }

        #endregion
        #region 状態格納用

        bool responseWaiting;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
            // 本塁打時の音を再生，ブロック再生
            SeHandler.Instance.Play(2006);
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHR, data.CurrentAtBatData));
        }

        protected override IEnumerator CoPlay()
        {
            // The flag is raised before each broadcast, so a reply that arrives during the
            // broadcast is kept rather than overwritten.
            responseWaiting = true;

            // 野手にイベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.HomerunBegin));

            yield return StartCoroutine(WaitForResponse());

            // 得点シーンに送る
            responseWaiting = true;
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.Scoring, data));
            // responseWaiting was raised again before this broadcast, so this waits for a second
            // NextSceneEvent; the one that ended the first wait does not count.
            yield return StartCoroutine(WaitForResponse());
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

        IEnumerator WaitForResponse()
        {
            while (responseWaiting)
            {
                yield return null;
            }
        }
    }
}
