namespace Zentenix
{
    using System.Collections;

    /// <summary>
    /// 打席の最初に前の打席の残りを片付ける.
    /// Clears the skip and base-cover signals left by the previous at-bat and turns a pending
    /// replay request into the replay banner on the next fade-in.
    /// </summary>
    public class BaseballSceneEventCleanup : BaseballSceneEvent
    {
        public override bool Enabled
        {
            get { return true; }
        }

        public override void Reset()
        {
            ParameterBank.ResetSignal(ParameterBank.Key.Replay);
            ParameterBank.ResetSignal(ParameterBank.Key.SkipSceneEvent);
            ParameterBank.ResetSignal(ParameterBank.Key.BaseCovering);
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            if (ParameterBank.IsSignal(ParameterBank.Key.Replay))
            {
                ParameterBank.ResetSignal(ParameterBank.Key.Replay);
                BaseballPlaybackEngine.Instance.replayFadeInRequested = true;
            }
            ParameterBank.ResetSignal(ParameterBank.Key.SkipSceneEvent);
            ParameterBank.ResetSignal(ParameterBank.Key.BaseCovering);
            Cancelable = false;
            yield break;
        }

        public override void Exit()
        {
        }
    }
}
