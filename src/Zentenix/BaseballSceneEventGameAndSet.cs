/*
 * Closes the game on the final at-bat. It hides the ground block, switches to the
 * GameAndSetScoreboard camera and hides the UI, fades in over 0.4 seconds and waits one second. It
 * then shows the ChangeInning UI and updated stats and waits for NextSceneEvent before fading out.
 * There is no time limit and no skip check, so playback moves on only after that message.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// ゲームセット
    /// </summary>
    public class BaseballSceneEventGameAndSet : BaseballSceneEvent
    {
        #region Enabled

        /// <summary>
        /// Runs only on the final at-bat and shows the scoreboard until input.
        /// </summary>
        public override bool Enabled
        {
            // BaseballSceneEventEndOfInning returns false on the last at-bat, so this event, not
            // the inning change, plays the final scoreboard.
            get { return data.IsLast; }
        }

        #endregion

        #region 状態格納用

        /// <summary>
        /// Raised only after the ChangeInning UI is toggled, so a NextSceneEvent that arrives
        /// before that is overwritten.
        /// </summary>
        bool isPause = false;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            // ブロックを隠し，イベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballHighresStadiumGroundEventMessage(false));

            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.GameAndSetScoreboard);

            // すべてのインタフェースを隠す
            BaseballUISelector.Instance.HideAll();

            // フェード
            yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));

            yield return new UnityEngine.WaitForSeconds(1f);
            
            // ユーザインタフェースの切り替え
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ChangeInning);

            // イベント待ちフラグを立てる
            isPause = true;

            // 戦績の更新
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));

            // 終了の入力待ち
            while (isPause)
            {
                // Polls each frame; only OnReceiveEventMessage clears the flag.
                yield return null;
            }

            // フェードアウト
            yield return StartCoroutine(FadeOutWitEvent());
        }

        /// <summary>
        /// Restores the pitching camera so the next event does not start from the scoreboard view.
        /// </summary>
        public override void Exit()
        {
            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.Pitching);

            // すべてのインタフェースを隠す
            BaseballUISelector.Instance.HideAll();
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                isPause = false;
            }
        }
    }
}
