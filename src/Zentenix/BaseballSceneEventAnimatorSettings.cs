/*
 * A scene event that runs only when the current at-bat plays the batter's box. It first waits for
 * the persistent data's scene-begin coroutine, then broadcasts one animator-setting message with
 * the batter, catcher, pitcher, umpire and fielder flags set, and ends once the wait manager's
 * wait completes.
 */
namespace Zentenix
{
    using System.Collections;

    /// <summary>
    /// 打席のアニメーションを準備する.
    /// Precomputes the current at-bat (ball, throws, run times) and loads its animation clips,
    /// then tells every player to take the new clips.
    /// </summary>
    public class BaseballSceneEventAnimatorSettings : BaseballSceneEvent
    {
        public override bool Enabled
        {
            get { return this.data.CurrentAtBatData.IsPlayBattersBox; }
        }

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            // Yielding here means no message goes out until CoSceneBegin has finished with this
            // scene data.
            yield return StartCoroutine(BaseballPlaybackEngine.Instance.persistentData.CoSceneBegin(this.data));

            var message = new BaseballAnimatorSettingEventMessage(this.data);
            message.batterUpdated = true;
            message.catcherUpdated = true;
            message.pitcherUpdated = true;
            message.umpireUpdated = true;
            message.fielderUpdated = true;
            // One message instance reaches both the Player and FieldPlayer layers.
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, message);
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, message);

            yield return StartCoroutine(BaseballPlaybackEngine.Instance.waitManager.Wait());
        }

        public override void Exit()
        {
        }
    }
}
