/*
 * Plays the walk-off home run finale. Enter plays two sounds and sends a NotifyHR message to the
 * UI. CoPlay starts the home-run play, waits for a NextSceneEvent, fades out, runs the EV_END_B_HR
 * cut scene, fades back in, shows scoring and waits for a second NextSceneEvent. Both waits share
 * the responseWaiting flag with OnReceiveEventMessage.
 */
using System.Collections;

namespace Zentenix
{
    using Baseball;
    
    /// <summary>   
    /// 決めのホームランシーン   
    /// </summary>
    
    public class BaseballSceneEventSayonaraHomerun : BaseballSceneEvent
    {
        /// <summary>
        /// CoPlay sets this true before each wait, and a NextSceneEvent clears it.
        /// </summary>
        private bool responseWaiting;


        public BaseballSceneEventSayonaraHomerun()
        {
        }


        /// <summary>
        /// Requires both the at-bat's isSayonara flag and a batted result that IsHR reports as a
        /// home run. A sayonara at-bat that is not a home run gives false.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (this.data.CurrentAtBatData.isSayonara)
                {
                    return BaseballSceneQuery.IsHR(this.data.CurrentAtBatData.BattedResultInfo);
                }
                return false;
            }
        }


        public override void Reset()
        {

        }

        public override void Enter()
        {
            BaseballSeUtility.PlayWithAisac(1013);

            SeHandler.Instance.Play(2006);

            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHR, this.data.CurrentAtBatData));
        }

        protected override IEnumerator CoPlay()
        {
            this.responseWaiting = true;
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.HomerunBegin));
            yield return this.StartCoroutine(this.WaitForResponse());

            // The flag is re-armed before the fade-out and cut scene, so a NextSceneEvent received
            // during them already satisfies the final wait.
            this.responseWaiting = true;

            yield return this.StartCoroutine(FadeOutWitEvent());
            BaseballUISelector.Instance.HideAll();
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));

            var isWaiting = true;
            // A new BaseballCutScenePlayer component is added on each run, and the loop yields
            // every frame until its completion callback clears isWaiting.
            var cutScenePlayer = this.gameObject.AddComponent<BaseballCutScenePlayer>();
            cutScenePlayer.Play("EV_END_B_HR", () =>
            {
                isWaiting = false;
            });

            while (isWaiting)
            {
                yield return null;
            }
            
            yield return StartCoroutine(FadeInWithEvent());

            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Scoring, this.data));

            yield return StartCoroutine(this.WaitForResponse());
        }

        public override void Exit()
        {

        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                this.responseWaiting = false;
            }
        }

        private IEnumerator WaitForResponse()
        {
            while (this.responseWaiting)
            {
                yield return null;
            }
        }
    }
}
