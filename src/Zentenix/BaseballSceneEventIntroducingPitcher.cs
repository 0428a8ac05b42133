/*
 * Plays the substitution cut-in for a pitcher change, then holds until a NextSceneEvent arrives
 * and fades out. Unlike the fielder and runner variants, it yields a frame after the reposition
 * before placing the camera, and it shows the inning UI and stats before the fade-in. It always
 * warms up the Pitcher role, plays its sound only for team side A, and sends no switched-label
 * message.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    public class BaseballSceneEventIntroducingPitcher : BaseballSceneEvent
    {
        /// <summary>
        /// Raised just before the label wait and released only by a NextSceneEvent in
        /// OnReceiveEventMessage; a message that arrives before it is raised has no lasting effect.
        /// </summary>
        private bool isPause;

        public BaseballSceneEventIntroducingPitcher()
        {
        }

        /// <summary>
        /// True only for a Switch at-bat whose switch type is Pitcher.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                var now = this.data.CurrentAtBatData;
                if (now.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                    now.SwitchType == Baseball.ConstBaseballScene.SwitchType.Pitcher)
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
            bool isShowProfileUI = false;
            
            var currentAtbatData = this.data.CurrentAtBatData;
            var previousAtbatData = this.data.GetAtBatData(this.data.PreviousAtBatIndex);
            // A previous Switch at-bat in the same inning and for the same team side makes this a
            // consecutive substitution. The UI is cleared here, and the batter profile is shown
            // after the fade-in.
            if (previousAtbatData.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                previousAtbatData.InningNo == currentAtbatData.InningNo &&
                previousAtbatData.SwitchPlayer.TeamSide == currentAtbatData.SwitchPlayer.TeamSide)
            {
                isShowProfileUI = true;
                BaseballUISelector.Instance.HideAll();
            }

            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));
            // The camera is placed for PitcherSwitch only after one frame has passed since the
            // reposition broadcast.
            yield return null;
            this.SetCamera(currentAtbatData, BaseballCameraObserver.Situation.PitcherSwitch);
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, this.data));


            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballWarmupEventMessage(Baseball.ConstBaseballScene.Role.Pitcher));


            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.Switch, this.data));

            // For any side other than A, the fade-in starts without this sound.
            if (currentAtbatData.TeamSide == ConstBaseballCommon.TeamSide.A)
            {
                BaseballSeUtility.PlayWithAisac(1032);
            }

            yield return StartCoroutine(this.FadeInWithEvent());
         
            if (isShowProfileUI)
            {
                BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.ProfileBatter);
                this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Introduce, this.data));
            }
            
            this.isPause = true;

            // No switched-label message is sent in this variant, yet the same label wait time runs
            // before isPause is polled.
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
