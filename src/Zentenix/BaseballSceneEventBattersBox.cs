/*
 * CoPlay announces the batter's box to both player layers and waits on the engine's wait manager.
 * It then preloads the next at-bat's animation, sends PitchReady, and polls each frame. The poll
 * ends when OnReceiveEventMessage sees NextSceneEvent and clears responseWaiting, or when the time
 * limit runs out. Cancel also stops the preload that CoPlay started.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// 打席（投球から打球まで）を再生する.
    /// Sets the players up for the pitch, starts it, and waits until the ball reports the end of
    /// the play (NextSceneEvent) or MAX_WAIT_SECONDS pass.
    /// </summary>
    public class BaseballSceneEventBattersBox : BaseballSceneEvent
    {
        /// <summary>
        /// Upper bound on the poll after PitchReady; at 60 fps this is about 1200 frames.
        /// </summary>
        const float MAX_WAIT_SECONDS = 20f;

        bool responseWaiting;

        public override bool Enabled
        {
            get { return this.data.CurrentAtBatData.IsPlayBattersBox; }
        }

        public override void Reset()
        {
            responseWaiting = false;
        }

        public override void Enter()
        {
            BaseballPlaybackEngine.Instance.persistentData.checkAndPlayBgm();
        }

        protected override IEnumerator CoPlay()
        {
            var atbatData = this.data.CurrentAtBatData;
            // Set before any message is sent, so a NextSceneEvent that arrives during the first
            // wait makes the later poll end at once.
            responseWaiting = true;

            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.BattersBoxBegin, atbatData));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.BattersBoxBegin, atbatData));
            yield return StartCoroutine(BaseballPlaybackEngine.Instance.waitManager.Wait());

            // 次の打席のアニメーションを読み込んでおく
            BaseballPlaybackEngine.Instance.persistentData.PreloadAnimationClip(this.data);

            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.PitchReady, atbatData));

            float seconds = 0f;
            // Time is counted only from PitchReady onward; the earlier wait-manager wait does not
            // use up the 20 seconds.
            while (responseWaiting && seconds < MAX_WAIT_SECONDS)
            {
                seconds += Time.deltaTime;
                yield return null;
            }
        }

        public override void Exit()
        {
        }

        public override void Cancel()
        {
            base.Cancel();
            // Runs after base.Cancel has stopped CoPlay, so the preload cannot be restarted by the
            // coroutine.
            BaseballPlaybackEngine.Instance.persistentData.TerminatePreloadAnimationClip();
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                responseWaiting = false;
            }
        }
    }
}
