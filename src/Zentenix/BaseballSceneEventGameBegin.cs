/*
 * Runs the game-opening setup a single time. Enabled stays true until CoPlay reaches its end and
 * sets isStared, and Reset leaves that flag alone. CoPlay hides the UI, prepares persistent data
 * and the stadium scoreboard, lets one frame pass, then starts player asset setup and the
 * animation clip preload.
 */
using System.Collections;

namespace Zentenix
{
    /// <summary>
    /// 試合開始
    /// </summary>
    public class BaseballSceneEventGameBegin : BaseballSceneEvent
    {
        #region Enabled

        public override bool Enabled
        {
            get { return !isStared; }
        }

        #endregion

        #region 状態格納用

        bool isStared = false;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            // すべてのインタフェースを隠す
            BaseballUISelector.Instance.CullingMaskOn();
            BaseballUISelector.Instance.HideAll();

            // 試合開始時の永続データの準備
            BaseballPlaybackEngine.Instance.persistentData.SetupOnGameBegin();
            // 得点経過の生成
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballEventMessage(BaseballEventMessage.MessageType.SetupStadiumScoreboard));
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballStadiumScoreboardEventMessage(
                    BaseballStadiumScoreboardEventMessage.State.Open, data));

            // One frame passes between the scoreboard messages and the player resource setup, so
            // the setup calls below run in the next frame.
            yield return null;

            // ゲーム進行で使用するプレイヤアセットの生成
            BaseballPlaybackEngine.Instance.playerResources.BeginSetup();

            // AnimationClip自己参照事前生成
            BaseballPlaybackEngine.Instance.persistentData.PreloadAnimationClipFirst();

            // Set only as the last step, so if the coroutine stops before reaching it, Enabled
            // still reports true.
            isStared = true;
        }

        public override void Exit()
        {
        }
    }
}
