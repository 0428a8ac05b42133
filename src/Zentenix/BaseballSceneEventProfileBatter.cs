/*
 * Introduces the batter with a profile card at the start of an at-bat. Enabled decides whether to
 * show it, Enter starts the at-bat's BGM, and CoPlay repositions everyone, fades in, may play an
 * announcement voice, shows the profile UI and then waits in WaitForNext. Exit stores the batter's
 * id, which Enabled compares against outside Digest mode, and Reset clears it. isPause and
 * Cancelable tie the wait in WaitForNext to OnReceiveEventMessage.
 */
namespace Zentenix
{
    using System.Collections;

    public class BaseballSceneEventProfileBatter : BaseballSceneEvent
    {
        private bool isPause;

        /// <summary>
        /// Player id of the batter whose profile last finished, written in Exit. It is 0 after
        /// Reset, so the first check compares the current batter id against 0.
        /// </summary>
        private long currentBatterId;


        public BaseballSceneEventProfileBatter()
        {
        }

        /// <summary>
        /// Returns false for any Switch at-bat and for the at-bat right after a Batter switch.
        /// Otherwise Digest mode always shows the profile, and other modes show it only when the
        /// batter differs from currentBatterId. Example: outside Digest, a batter who appears in
        /// two consecutive at-bats is introduced only the first time.
        /// </summary>
        public override bool Enabled
        {
            get
            {

                var now = this.data.CurrentAtBatData;

                // 守備交代の直後はプロフィールを移行時の効果演出ごと見せない
                if (now.SceneType == Baseball.ConstBaseballScene.SceneType.Switch)
                {
                    return false;
                }
                var prev = this.data.GetAtBatData(this.data.PreviousAtBatIndex);
                // 守備交代後のシーンの時もプロフィールを移行時の効果演出ごと見せない
                if (prev.SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
                    prev.SwitchType == Baseball.ConstBaseballScene.SwitchType.Batter)
                {
                    return false;
                }
                if (data.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Digest)
                {
                    return true;
                }
                var batter = this.data.CurrentAtBatData.Batter;
                if (this.currentBatterId != batter.PlayerId)
                {
                    return true;
                }
                return false;
            }
        }

        public override void Reset()
        {
            this.currentBatterId = 0;
        }

        public override void Enter()
        {
            BaseballPlaybackEngine.Instance.bgmController.Play(data.CurrentAtBatData);
        }

        protected override IEnumerator CoPlay()
        {
            BaseballUISelector.Instance.HideAll();
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, this.data));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, this.data));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballHighresStadiumGroundEventMessage(true));
            // Two frames pass after the reposition and high-res ground broadcasts before props are
            // set, the scoreboard is switched to Introduce and the camera is placed.
            yield return null;
            yield return null;
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.PropsSetting));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.Introduce, this.data));
            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.IntroBatter);
            
            yield return StartCoroutine(this.FadeInWithEvent());

            // 1回表打者だったら音声再生
            if (this.data.CurrentAtBatIndex == 0)
            {
                BaseballSeUtility.PlayVoice(2000, 1);
            }
            else if (BaseballSceneQuery.IsFirstPitchToInning(this.data) ||
                     BaseballSceneQuery.IsSwitchPlayerToPrevScene(this.data))
            {
                BaseballSeUtility.PlayVoice(2010, 1);
            }
            
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.ProfileBatterBegin));
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            yield return null;
 
            // Cancelable is kept false while the profile UI comes up, so a NextSceneEvent arriving
            // now is ignored. WaitForNext turns it on once polling starts.
            Cancelable = false;
            this.isPause = true;

            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.ProfileBatter);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.Introduce, this.data));
            yield return StartCoroutine(WaitForNext());
        }

        public override void Exit()
        {
            this.currentBatterId = data.CurrentAtBatData.Batter.PlayerId;
        }

        /// <summary>
        /// Polls once per frame until isPause is cleared or the SkipSceneEvent parameter is
        /// non-null, then disables cancelling. If FadeManager is not blocking input it fades out;
        /// if it is, this coroutine yields every frame and never finishes.
        /// </summary>
        private IEnumerator WaitForNext()
        {
            Cancelable = true;
            while (true)
            {
                yield return null;
                if (!this.isPause)
                {
                    break;
                }
                if (ParameterBank.Retrieve<object>(ParameterBank.Key.SkipSceneEvent, null) != null)
                {
                    break;                
                }
            }
            Cancelable = false;
            if (!FadeManager.Instance.BlockInput)
            {
                yield return StartCoroutine(FadeOutWitEvent());
            }
            else
            { 
                while (true)
                {
                    yield return null;
                }          
            }
        }

        /// <summary>
        /// Honoured only while Cancelable is true, which is during the polling loop of WaitForNext.
        /// </summary>
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent && Cancelable)
            {
                this.isPause = false;
            }
        }
    }
}
