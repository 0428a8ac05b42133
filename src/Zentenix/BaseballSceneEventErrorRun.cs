/*
 * Plays the short scene that follows an error run on the current at-bat. CoPlay hides the high-res
 * ground and points the camera at the base runner. It leaves only the inning controller and the
 * mini score visible, then waits a tuned delay and fades out. OnReceiveEventMessage clears
 * responseWaiting when a NextSceneEvent arrives.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// エラーランの後処理のイベント
    /// </summary>
    public class BaseballSceneEventErrorRun : BaseballSceneEvent
    {
        #region Enabled

        public override bool Enabled
        {
            get { return BaseballSceneQuery.IsErrorRun(data.CurrentAtBatData); }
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
        }

        protected override IEnumerator CoPlay()
        {
            responseWaiting = true;

            // ブロックを隠し，イベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballHighresStadiumGroundEventMessage(false));

            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.StopOnBaseRunner);

            // ユーザインタフェースを切り替え
            BaseballUISelector.Instance.HideAll();
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            BaseballUISelector.Instance.ShowNotAnimation(BaseballUISelector.UIKind.ScoreMini);

            // The delay is errorRunWaitTime, in seconds, from the fielding camera data, so its
            // length is tuned there rather than in this class.
            yield return new UnityEngine.WaitForSeconds(
                BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.errorRunWaitTime);

            yield return StartCoroutine(FadeOutSceneEvent());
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

        /// <summary>
        /// Yields once per frame until OnReceiveEventMessage clears responseWaiting.
        /// </summary>
        IEnumerator WaitForResponse()
        {
            while (responseWaiting)
            {
                yield return null;
            }
        }
    }
}
