/*
 * Plays the cut-in for a runner substitution. It works out which base the switch concerns, turns
 * that into a runner role for the camera and warm-up messages, fades in, shows the inning UI,
 * stats and a switched label, and then holds until a NextSceneEvent clears isPause. Enabled gates
 * it on the at-bat's scene and switch types. After a same-inning, same-side Switch, the batter
 * profile is also reshown.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    public class BaseballSceneEventIntroducingRunner : BaseballSceneEvent
    {
        /// <summary>
        /// Set true only after the UI is shown; from then on CoPlay polls it every frame, and
        /// OnReceiveEventMessage clears it.
        /// </summary>
        private bool isPause;


        public BaseballSceneEventIntroducingRunner()
        {
        }


        /// <summary>
        /// True only for a Switch at-bat whose switch type is Runner.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                var now = data.CurrentAtBatData;
                if (now.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                    now.SwitchType == Baseball.ConstBaseballScene.SwitchType.Runner)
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
            // A previous Switch in the same inning and for the same team side marks a consecutive
            // substitution. The UI is hidden now, and the batter profile is brought back after the
            // fade-in.
            if (previousAtbatData.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                previousAtbatData.InningNo == currentAtbatData.InningNo &&
                previousAtbatData.SwitchPlayer.TeamSide == currentAtbatData.SwitchPlayer.TeamSide)
            {
                isShowProfileUI = true;
                BaseballUISelector.Instance.HideAll();
            }

            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.RunnerSwitch);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));
            // Maps the switched base to a runner role: First gives Runner1st, Second gives
            // Runner2nd and Third gives Runner3rd. Any other base id leaves Role.Invalid, which is
            // then passed unchanged to the camera and warm-up messages. Example: a substitution on
            // second yields Runner2nd.
            var baseId = data.CurrentAtBatData.SwitchBaseId();
            var role = Baseball.ConstBaseballScene.Role.Invalid;
            if (baseId == ConstBaseballCommon.BaseId.First) role = Baseball.ConstBaseballScene.Role.Runner1st;
            if (baseId == ConstBaseballCommon.BaseId.Second) role = Baseball.ConstBaseballScene.Role.Runner2nd;
            if (baseId == ConstBaseballCommon.BaseId.Third) role = Baseball.ConstBaseballScene.Role.Runner3rd;
            // The camera receives the runner role in the same frame as the reposition; the warm-up
            // and scoreboard messages follow one frame later.
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventCameraEventMessage(role, Baseball.ConstBaseballScene.SwitchType.Runner));
            yield return null;
            
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballWarmupEventMessage(role));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.Switch, this.data));
            yield return StartCoroutine(this.FadeInWithEvent());
             
            BaseballSeUtility.PlayWithAisac(1021);

            if (isShowProfileUI)
            {
                BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.ProfileBatter);
                this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Introduce, this.data));
            }
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, this.data));
            
            this.isPause = true;

            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowSwitchedLabel, this.data));
            // The label wait always completes before the pause loop starts, whatever messages
            // arrived meanwhile.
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

        /// <summary>
        /// Only NextSceneEvent is handled; it releases the CoPlay wait loop, and every other
        /// message type is ignored.
        /// </summary>
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                this.isPause = false;
            }
        }
    }
}
