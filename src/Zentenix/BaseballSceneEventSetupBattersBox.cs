/*
 * Prepares the regular pitching view for an at-bat flagged IsPlayBattersBox. CoPlay only
 * broadcasts reposition to players and field players and ends in the same frame. Exit then sets
 * the pitching camera, toggles the mini score, shows the inning controller and player-versus UI,
 * and sends updated stats.
 */
namespace Zentenix
{
    using System.Collections;

    public class BaseballSceneEventSetupBattersBox : BaseballSceneEvent
    {
        public BaseballSceneEventSetupBattersBox()
        {
        }

        public override bool Enabled
        {
            get
            {
                var atBat = this.data.CurrentAtBatData;
                return atBat.IsPlayBattersBox;
            }
        }


        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));
            yield break;
        }

        /// <summary>
        /// The UI and camera setup runs in Exit, after the reposition broadcasts from CoPlay.
        /// </summary>
        public override void Exit()
        {
            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.Pitching);
            // Toggle, not Show, so the mini score's visibility flips from whatever state it was in
            // before.
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ScoreMini);
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.PlayerVS);

            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, this.data));
        }
    }
}
