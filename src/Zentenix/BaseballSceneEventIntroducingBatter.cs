/*
 * Introduces a new batter after a batter switch. CoPlay decides whether to show the batter profile
 * and moves the camera to BatterSwitch. Over two one-frame waits it sends the reposition, camera
 * and warm-up messages, then shows the switch scoreboard and fades in. It then shows the profile
 * if chosen, the inning controller and updated stats, holds for BaseballUISwitchLabel.waitSeconds,
 * and waits for NextSceneEvent before fading out through FadeOutSceneEvent.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// ベースボールイベントをバッターを紹介するイベントの再生
    /// </summary>
    public class BaseballSceneEventIntroducingBatter : BaseballSceneEvent
    {
        #region Enabled

        /// <summary>
        /// 打者のスイッチ
        /// </summary>
        public override bool Enabled
        {
            get
            {
                BaseballSceneAtBatData atbatData = data.CurrentAtBatData;

                // Both checks are needed, since a switch scene with any other SwitchType does not
                // run this event.
                if (atbatData.SceneType == ConstBaseballScene.SceneType.Switch &&
                    atbatData.SwitchType == ConstBaseballScene.SwitchType.Batter)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion    
        #region 状態格納用

        /// <summary>
        /// Raised just before the timed hold, so a NextSceneEvent that arrives during that hold
        /// already clears it.
        /// </summary>
        bool isPause = false;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            bool isShowProfileUI = false;

            BaseballSceneAtBatData currentAtbatData = data.CurrentAtBatData;
            // Reads the previous at-bat, so this expects a valid PreviousAtBatIndex at the first
            // switch.
            BaseballSceneAtBatData previousAtbatData = data.GetAtBatData(data.PreviousAtBatIndex);
            
            // 前の打席がスイチかつ前の打席と同じ回
            if (previousAtbatData.SceneType == ConstBaseballScene.SceneType.Switch &&
                previousAtbatData.InningNo == currentAtbatData.InningNo &&
                previousAtbatData.SwitchPlayer.TeamSide == currentAtbatData.SwitchPlayer.TeamSide)
            {
                // For example, if the previous at-bat was any switch in the same inning for the
                // same team side, the profile is shown and all UI is hidden at once. Otherwise the
                // profile stays hidden and the UI already showing is not cleared here.
                isShowProfileUI = true;
                BaseballUISelector.Instance.HideAll();
            }

            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.BatterSwitch);

            // Waits a frame after the camera change, before players are repositioned and the
            // camera and warm-up notices are sent.
            yield return null;

            // 選手の再配置を発行
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.Reposition, data));

            // カメラにイベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Camera,
                new BaseballEventCameraEventMessage(ConstBaseballScene.Role.Batter,
                    ConstBaseballScene.SwitchType.Batter));

            // Second one-frame wait, between the camera notice and the warm-up notice to players.
            yield return null;

            // 選手にイベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballWarmupEventMessage(ConstBaseballScene.Role.Batter));

            // 得点経過の表示
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballStadiumScoreboardEventMessage(
                    BaseballStadiumScoreboardEventMessage.State.Switch, data));

            if (currentAtbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
            {
                BaseballSeUtility.PlayWithAisac(1032);
            }

            // フェードイン
            yield return StartCoroutine(FadeInWithEvent());
            
            // The profile is shown only after the fade-in has finished.
            if (isShowProfileUI)
            {
                // プロファイルの表示
                BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.ProfileBatter);
                BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                    new BaseballEventMessage(BaseballEventMessage.MessageType.Introduce, data));
            }
            
            // Shown in both cases, with or without the profile.
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);

            // 打者交代時 戦績情報の更新
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));
            
            // イベント待ちフラグを立てる
            isPause = true;
            // 一定時間入力を待つ
            yield return new UnityEngine.WaitForSeconds(BaseballUISwitchLabel.waitSeconds);

            // 終了の入力待ち
            while (isPause)
            {
                // The hold sets the minimum time. If NextSceneEvent came during the hold, this
                // loop exits on its first check; otherwise it waits with no limit.
                yield return null;
            }

            // フェードアウト
            yield return StartCoroutine(FadeOutSceneEvent());
        }

        public override void Exit()
        {
        }
        
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                isPause = false;
            }
        }
    }
}
