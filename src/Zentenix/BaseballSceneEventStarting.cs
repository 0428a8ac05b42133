/*
 * Plays the match-information opening once per run. CoPlay puts players on stand-by, opens the
 * stadium scoreboard, sets the start event camera from the engine's persistent data, fades in,
 * shows the Opening UI with a sound and waits up to four cancelable seconds. Exit hides the UI,
 * stops the sound if it is still playing and sets isStared, so Enabled stays false until Reset.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// 試合情報表示の演出
    /// </summary>
    public class BaseballSceneEventStarting : BaseballSceneEvent
    {
        // 再生を終えたら再生完了の状態にしておく   
        private bool isStared;


        public BaseballSceneEventStarting()
        {
        }

        /// <summary>
        /// Inning mode never shows the opening; other modes show it only while isStared is false.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // 逐次再生の時はカメラからの演出が入らないので、オープニング演出を再生するとおかしな絵になる   
                if (data.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Inning)
                {
                    return false;
                }
                return !isStared;
            }
        }

        public override void Reset()
        {
            this.isStared = false;
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.Open, this.data));

            BaseballCameraObserver.Instance.SetEventCamera(this.data.CurrentAtBatData, BaseballPlaybackEngine.Instance.persistentData.StartEventCameraStateName);
            BaseballUISelector.Instance.HideAll();
            yield return StartCoroutine(FadeManager.Instance.FadeIn(0.4f));
            // Half a second passes after the 0.4-second fade-in before the Opening UI and its
            // message appear.
            yield return new WaitForSeconds(0.5f);
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.Opening);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Opening, this.data));

            SeHandler.Instance.Play(1029);

            yield return base.StartCoroutine(this.CancelableWaitForSeconds(4f));
        }


        public override void Exit()
        {
            BaseballUISelector.Instance.HideAll();
            if (SeHandler.IsPlaying(1029))
            {
                SeHandler.Instance.Stop(1029);
            }
            isStared = true;
        }
    }
}
