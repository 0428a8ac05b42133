namespace Zentenix
{
    using System.Collections;

    /// <summary>
    /// 選手交代で監督が登場する.
    /// On a substitution scene the managers walk out and the manager of the changing side makes
    /// the call.
    /// </summary>
    public class BaseballSceneEventAppearManager : BaseballSceneEvent
    {
        public override bool Enabled
        {
            get { return this.data.CurrentAtBatData.SceneType == Baseball.ConstBaseballScene.SceneType.Switch; }
        }

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.ManagerWalk, this.data));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.InstructionBegin, this.data));
            yield return StartCoroutine(BaseballPlaybackEngine.Instance.waitManager.Wait());
        }

        public override void Exit()
        {
        }
    }
}
