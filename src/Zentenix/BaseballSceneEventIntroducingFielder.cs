/*
 * Plays the short cut-in for a fielder substitution. CoPlay repositions players, aims the camera
 * at the incoming fielder's role, sends warm-up and scoreboard messages, fades in, shows the
 * inning UI and a switched label, then holds until a NextSceneEvent clears isPause and fades out.
 * Enabled gates the event on the current at-bat's scene and switch types. OnReceiveEventMessage is
 * the only code that ends the hold.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    public class BaseballSceneEventIntroducingFielder : BaseballSceneEvent
    {
        /// <summary>
        /// Set true just before the switched label is shown, and CoPlay then spins each frame until
        /// it turns false. A NextSceneEvent that arrives earlier is overwritten by that assignment,
        /// so it does not end the event.
        /// </summary>
        private bool isPause;


        public BaseballSceneEventIntroducingFielder()
        {
        }

        /// <summary>
        /// True only for a Switch at-bat whose switch type is Fielder. A Switch at-bat of any other
        /// switch type gives false.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                var now = data.CurrentAtBatData;
                if (now.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                    now.SwitchType == Baseball.ConstBaseballScene.SwitchType.Fielder)
                {
                    return true;
                }
                return false;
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
            var isShowProfileUI = false;

            var currentAtbatData = this.data.CurrentAtBatData;
            var previousAtbatData = this.data.GetAtBatData(this.data.PreviousAtBatIndex);
            // A previous at-bat that was also a Switch, in the same inning and for the same team
            // side, makes this a back-to-back substitution. The UI is cleared now, and the batter
            // profile and Introduce message are shown after the fade-in.
            if (previousAtbatData.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                previousAtbatData.InningNo == currentAtbatData.InningNo &&
                previousAtbatData.SwitchPlayer.TeamSide == currentAtbatData.SwitchPlayer.TeamSide)
            {
                isShowProfileUI = true;
                BaseballUISelector.Instance.HideAll();
            }

            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.FielderSwitch);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));
            yield return null;

            var posId = data.CurrentAtBatData.SwitchPlayerPosId;
            // The warm-up message for the incoming fielder's role is sent here and again after the
            // next frame's yield, with the camera and scoreboard messages in between.
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballWarmupEventMessage(posId.ToRole()));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventCameraEventMessage(posId.ToRole(), Baseball.ConstBaseballScene.SwitchType.Fielder));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.Switch, this.data));
            yield return null;
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballWarmupEventMessage(posId.ToRole()));
            
            yield return StartCoroutine(FadeInWithEvent());

            BaseballSeUtility.PlayWithAisac(1021);

            if (isShowProfileUI)
            {
                BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.ProfileBatter);
                this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Introduce, this.data));
            }
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, this.data));

            isPause = true;

            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowSwitchedLabel, this.data));
            // The full label wait always runs before isPause is polled, so the hold lasts at least
            // BaseballUISwitchLabel.waitSeconds even if the next-event message has already come
            // in.
            yield return new WaitForSeconds(BaseballUISwitchLabel.waitSeconds);

            while (this.isPause)
            {
                yield return null;
            }

            yield return StartCoroutine(this.FadeOutSceneEvent());
        }

        public override void Exit()
        {

        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                this.isPause = false;
            }
        }
    }
}
