namespace Zentenix
{
    using System.Collections;

    /// <summary>
    /// 再生の最後の打席を閉じる.
    /// After the last scene of the play list the UI and props are put away, the viewer settings
    /// are saved and the screen fades out for the score board.
    /// </summary>
    public class BaseballSceneEventClosing : BaseballSceneEvent
    {
        public override bool Enabled
        {
            get { return this.data.IsLast; }
        }

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateUI));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateProps));
            BaseballPlaybackEngine.Instance.SaveSettingToPrefsManager();
            yield return StartCoroutine(this.FadeOutSceneEvent());
        }

        public override void Exit()
        {
        }
    }
}
