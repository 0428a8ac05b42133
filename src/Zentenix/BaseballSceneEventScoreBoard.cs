/*
 * Ends a playback run by switching to the scoreboard. Enter hides the skip button, stops the BGM
 * and looks up the stadium light objects. CoPlay puts players on stand-by, turns off the high-res
 * ground and lights, frames the scoreboard camera, fades in, opens the board and then idles. The
 * user's choice arrives as a request message, which OnReceiveEventMessage turns into an engine
 * call plus closing or leaving the board. Exit restores the pitching camera, the skip button and
 * the lights.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// スコアボード表示への遷移演出
    /// </summary>
    public class BaseballSceneEventScoreBoard : BaseballSceneEvent
    {
        private int inningNumber = 0;
        private int inningSide;
        // シーンスキップ用コライダー
        private GameObject skipButtonObject;
        // スタジアムのライトエフェクト
        private GameObject stadiumLightEffect;
        private GameObject stadiumLightEffectNight;
        

        public BaseballSceneEventScoreBoard()
        {
        }


        /// <summary>
        /// A pending PlaybackSkipped flag is consumed here and forces true, so reading Enabled
        /// changes state and a second read gives the mode-based answer. In Inning mode the result
        /// is true at the last at-bat or when the next at-bat changes inning number or side, such
        /// as top 3rd followed by bottom 3rd. All and Digest modes are true only at the last
        /// at-bat, and any other mode gives false.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // シーンのスキップでくる場合があるので、一旦は不施行の状態で切り替える
                if (data.PlaybackSkipped)
                {
                    data.PlaybackSkipped = false;
                    return true;
                }
                
                switch (this.data.CurrentPlaybackMode)
                {
                    case BaseballSceneData.PlaybackMode.Inning:
                        if (data.IsLast)
                        {
                            return true;
                        }
                        // 次のシーンが攻守交替なら終了する   
                        var now = this.data.GetAtBatData(this.data.CurrentAtBatIndex);
                        var next = this.data.GetAtBatData(this.data.NextAtBatIndex);
                        if (now.InningNo != next.InningNo || now.InningSide != next.InningSide)
                        {
                            return true;
                        }
                        break;

                    case BaseballSceneData.PlaybackMode.All:
                    case BaseballSceneData.PlaybackMode.Digest:
                        if (data.IsLast)
                        {
                            return true;
                        }
                        break;
                }
                return false;
            }
        }

        public override void Reset()
        {
        }

        /// <summary>
        /// The skip button is found by name once and cached, while the light objects are found
        /// again on each Enter and cleared in Exit. GameObject.Find returns only active objects, so
        /// a button that is inactive at the first lookup stays null and hiding it is skipped.
        /// </summary>
        public override void Enter()
        {
            //スキップボタンは演出前から切っておいてスコアボード演出中は出ないようにする   
            if (skipButtonObject == null)
            {
                skipButtonObject = GameObject.Find("Button_SceneSkip");
            }
            this.HideSceneSkipCollider(true);

            // 演出前にシーンのBGMを止める
            BaseballPlaybackEngine.Instance.bgmController.StopAll();
            // スタジアムライトエフェクトを探す
            this.stadiumLightEffect = GameObject.Find("StadiumLightSetting");
            this.stadiumLightEffectNight = GameObject.Find("StadiumLightSetting_night");
        }

        protected override IEnumerator CoPlay()
        {
            this.BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballStadiumScoreboardEventMessage(BaseballStadiumScoreboardEventMessage.State.GameSet, this.data));

            this.BroadcastEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballHighresStadiumGroundEventMessage(false));
            this.SetStadiumLigthEffect(false);
            
            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.ScoreBoard);

            BaseballUISelector.Instance.HideAll();

            // Fades in over 0.4 seconds through FadeManager directly, without the FadeInWithEvent
            // path the other events use.
            yield return StartCoroutine(FadeManager.Instance.FadeIn(0.4f));
            
            this.OpenScoreBoard();
            
            // This coroutine never finishes on its own; while it idles, the request messages
            // handled below act on the scoreboard.
            while (true)
            {
                yield return null;   
            }
        }

        /// <summary>
        /// Undoes what Enter and CoPlay changed: the camera returns to Pitching, the skip button is
        /// reactivated and both light objects are switched back on before their references are
        /// dropped.
        /// </summary>
        public override void Exit()
        {
            this.SetCamera(this.data.CurrentAtBatData, BaseballCameraObserver.Situation.Pitching);
            this.HideSceneSkipCollider(false);
            this.SetStadiumLigthEffect(true);
            this.stadiumLightEffect = null;
            this.stadiumLightEffectNight = null;
        }

        /// <summary>
        /// RequestPlayInning acts only when message.data is a UIBaseballHelper.Inning, and anything
        /// else is ignored without a log. Any message type not listed, NextSceneEvent included, is
        /// logged as an error.
        /// </summary>
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.RequestExit)
            {
                BaseballPlaybackEngine.Instance.Exit();
                this.ExitScoreBoard();
            }
            else if (message.message == BaseballEventMessage.MessageType.RequestPlayAll)
            {
                BaseballPlaybackEngine.Instance.PlayAll();
                this.CloseScoreBoard();
            }
            else if (message.message == BaseballEventMessage.MessageType.RequestPlayDigest)
            {
                BaseballPlaybackEngine.Instance.PlayDigest();
                this.CloseScoreBoard();
            }
            else if (message.message == BaseballEventMessage.MessageType.RequestPlayInning)
            {
                var inning = message.data as UIBaseballHelper.Inning;
                if (inning != null)
                {
                    BaseballUISelector.Instance.HideAll();
                    BaseballPlaybackEngine.Instance.PlayInning(inning.inning, inning.teamSide);
                    this.CloseScoreBoard();
                }
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("receive unknown event message[ {0} ].", message.message));
            }
        }

        /// <summary>
        /// シーンスキップ用のコライダーを非表示にする
        /// </summary>
        private void HideSceneSkipCollider(bool hide)
        {
            // Passing true deactivates the button and false reactivates it; when no button was
            // found, nothing happens.
            if (this.skipButtonObject != null)
            {
                this.skipButtonObject.SetActive(!hide);
            }
        }

        /// <summary>
        /// Puts the engine into scoreboard state, then opens the board through UIBaseballHelper
        /// when sceneInfo is set. Otherwise it toggles the local ScoreBoard UI and pushes fresh
        /// stats to it.
        /// </summary>
        private void OpenScoreBoard()
        {
            BaseballPlaybackEngine.Instance.ToScoreboard();

            if (UIBaseballHelper.sceneInfo != null)
            {
                UIBaseballHelper.OpenScoreBoard();
            }
            else
            {
                BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ScoreBoard);
                this.BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, this.data));
            }
        }

        /// <summary>
        /// Only the UIBaseballHelper path has a board to close; without sceneInfo this does
        /// nothing.
        /// </summary>
        private void CloseScoreBoard()
        {
            if (UIBaseballHelper.sceneInfo != null)
            {
                UIBaseballHelper.CloseScoreBoard();
            }
        }

        /// <summary>
        /// With sceneInfo set, leaving goes through SceneManager to the BaseballExit pattern;
        /// otherwise the BaseballSceneSelector level is loaded by name.
        /// </summary>
        private void ExitScoreBoard()
        {
            if (UIBaseballHelper.sceneInfo != null)
            {
                SceneManager.ChangeScene(ScenePattern.BaseballExit, false);
            }
            else
            {
                Application.LoadLevel("BaseballSceneSelector");
            }
        }

        /// <summary>
        /// スタジアムライトエフェクトのオン/オフを切り替える
        /// </summary>
        private void SetStadiumLigthEffect(bool enable)
        {
            // The day and night light objects are toggled independently, and each is skipped when
            // it was not found.
            if (this.stadiumLightEffect != null)
            {
                this.stadiumLightEffect.SetActive(enable);
            }
            if (this.stadiumLightEffectNight != null)
            {
                this.stadiumLightEffectNight.SetActive(enable);
            }

        }
    }
}
