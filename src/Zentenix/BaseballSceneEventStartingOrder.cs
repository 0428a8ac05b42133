/*
 * Shows the starting lineup once per run. After a 0.8-second pause it toggles the StartingMember
 * UI, plays a sound, waits five cancelable seconds and then the engine's waitManager, and fades
 * out. Exit hides the UI, stops the sound if needed and sets eventPlayed.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    public class BaseballSceneEventStartingOrder : BaseballSceneEvent
    {
        private bool eventPlayed;


        public BaseballSceneEventStartingOrder()
        {
        }

        /// <summary>
        /// Never shown in Inning mode; in other modes it shows only until Exit sets eventPlayed,
        /// which Reset clears.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // 逐次再生の時はカメラからの演出が入らないので再生しない
                if (data.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Inning)
                {
                    return false;
                }
                return !this.eventPlayed;
            }
        }


        public override void Reset()
        {
            this.eventPlayed = false;
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            BaseballUISelector.Instance.HideAll();
            yield return new WaitForSeconds(0.8f);
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.StartingMember);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.StartingMember, this.data));

            SeHandler.Instance.Play(1030);

            yield return base.StartCoroutine(this.CancelableWaitForSeconds(5f));

            // Even when the cancelable wait ends early, the fade-out still waits for waitManager
            // to finish.
            yield return base.StartCoroutine(BaseballPlaybackEngine.Instance.waitManager.Wait());

            // 試合情報表示シーン終了時の遷移演出   
            yield return this.StartCoroutine(FadeOutWitEvent());

        }


        public override void Exit()
        {
            BaseballUISelector.Instance.HideAll();
            if (SeHandler.IsPlaying(1030))
            {
                SeHandler.Instance.Stop(1030);
            }
            eventPlayed = true;
        }
    }
}
