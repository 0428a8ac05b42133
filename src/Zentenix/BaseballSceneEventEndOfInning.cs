/*
 * Runs the change-of-half-inning scene between two at-bats. Enabled compares the current at-bat
 * with the next one. CoPlay then asks GetEventName for a cut-scene name and takes either the
 * cut-scene path or the normal path. Both paths show the change-inning UI and update stats, then
 * wait on a flag (isPlaying or isPause) that OnReceiveEventMessage clears when a NextSceneEvent
 * arrives. Both end with a fade-out, and Exit hides every interface afterwards.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballSceneEventEndOfInning : BaseballSceneEvent
    {
        #region Enabled

        /// <summary>
        /// Returns false in digest playback and on the first and last at-bat; the last at-bat
        /// returns before NextAtBatIndex is used. Otherwise it is true only when the next at-bat
        /// changes inning number or side. For example, current 3 bottom and next 4 top gives true,
        /// while current 3 top and next 3 top gives false.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // ダイジェストモードは無効
                if (data.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Digest)
                {
                    return false;
                }
                
                // 最初の打席は無効
                if (data.IsFirst)
                {
                    return false;
                }
                
                // 最後の打席は無効（のちに専用のイベントを挟む）
                if (data.IsLast)
                {
                    return false;
                }

                BaseballSceneAtBatData current = data.GetAtBatData(data.CurrentAtBatIndex);
                BaseballSceneAtBatData next = data.GetAtBatData(data.NextAtBatIndex);
                
                // 回または表裏が切り替わるタイミングを探す
                if (next.InningNo != current.InningNo || next.InningSide != current.InningSide)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion
        #region 状態格納用

        /// <summary>
        /// isPause gates WaitForNext on the normal path, and isPlaying gates the final wait on the
        /// cut-scene path; OnReceiveEventMessage clears both.
        /// </summary>
        bool isPause = false;
        bool isPlaying = false;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        /// <summary>
        /// A non-empty name from GetEventName selects the cut-scene path, and any other result
        /// selects the normal path. Each path is started and waited on, so this event lasts until
        /// that path finishes.
        /// </summary>
        protected override IEnumerator CoPlay()
        {
            string eventName = GetEventName();
            if (!string.IsNullOrEmpty(eventName))
            {
                yield return StartCoroutine(CoPlayEventChangeInning(eventName));
            }
            else
            {
                yield return StartCoroutine(CoPlayNormalChangeInning());
            }
        }

        public override void Exit()
        {
            // すべてのインタフェースを隠す（おもにPICKUP対策）
            BaseballUISelector.Instance.HideAll();
        }

        #region イベント名の生成，自動再生
        /// <summary>
        /// Builds the cut-scene name from the current at-bat. A strikeout with runners aboard,
        /// where GetInningScore for this inning and side is 0, takes the P01 pair. Anything else
        /// picks P02 when Random.value is above 0.5, otherwise P03. The _H or _V form follows
        /// whether TeamSide is Home, and a pitcher whose ThrowsType is not Right adds _L. Example:
        /// a Home at-bat with a non-Right pitcher, no strikeout and a random value of 0.7 yields
        /// EV_END_INNING_P02_H_L.
        /// </summary>
        string GetEventName()
        {
            BaseballSceneAtBatData atbatData = data.CurrentAtBatData;
            PlayerSpec pitcher = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);
            Zentenix.Define.Player.RightAndLeft pitcherThrowsType = pitcher.ThrowsType;

            if (atbatData.PitBatResult == ConstBaseballScene.PitBatType.StrikeOut
                && atbatData.HasRunner
                && BaseballPlaybackEngine.Instance.baseballSceneData.GetInningScore(atbatData.InningNo,
                    (int) atbatData.InningSide) == 0)
            {
                if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
                {
                    return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P01_H" : "EV_END_INNING_P01_H_L";
                }

                return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P01_V" : "EV_END_INNING_P01_V_L";
            }

            if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
            {
                if (UnityEngine.Random.value > 0.5f)
                {
                    return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P02_H" : "EV_END_INNING_P02_H_L";
                }

                return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P03_H" : "EV_END_INNING_P03_H_L";
            }
            else
            {
                if (UnityEngine.Random.value > 0.5f)
                {
                    return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P02_V" : "EV_END_INNING_P02_V_L";
                }

                return pitcherThrowsType == Zentenix.Define.Player.RightAndLeft.Right ? "EV_END_INNING_P03_V" : "EV_END_INNING_P03_V_L";
            }
        }

        /// <summary>
        /// 自動再生するイベントがあるチェンジを再生
        /// </summary>
        /// <returns></returns>
        IEnumerator CoPlayEventChangeInning(string eventName)
        {
            yield return StartCoroutine(FadeOutWitEvent());

            // 選手，野手の待機
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));

            // 得点経過の表示
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballStadiumScoreboardEventMessage(
                    BaseballStadiumScoreboardEventMessage.State.InningChange, data));

            // すべてのインタフェースを隠す
            BaseballUISelector.Instance.HideAll();

            // 再生中フラグを立てる
            isPlaying = true;

            // イベント再生
            bool isWaiting = true;
            // Adds a new cut-scene player component to this object for each play. Its completion
            // callback clears the local isWaiting, which the loop below polls once per frame.
            BaseballCutScenePlayer cutScenePlayer = gameObject.AddComponent<BaseballCutScenePlayer>();
            cutScenePlayer.Play(eventName, () => isWaiting = false);

            while (isWaiting)
            {
                yield return null;
            }

            // フェードイン
            yield return StartCoroutine(FadeInWithEvent());

            // チャンステーマ再生
            BaseballSeUtility.PlayVoice(2009, 1);

            // ブロック再生
            BaseballSceneAtBatData atbatData = data.CurrentAtBatData;
            // Sound 1033 plays only for TeamSide Home at-bats; the normal path applies the same
            // check.
            if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
            {
                BaseballSeUtility.PlayWithAisac(1033);
            }

            yield return new UnityEngine.WaitForSeconds(0.8f);

            // チェンジ情報の表示
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ChangeInning);
            
            // 戦績の更新
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));
            
            // isPlaying was raised before the cut scene started, so a NextSceneEvent received at
            // any point since then, even during the cut scene, lets the next wait end at once.
            // Otherwise the wait lasts until that message, at least 1 s after the change UI
            // appears.
            yield return new UnityEngine.WaitForSeconds(1f);

            // 再生終了まで待つ
            while (isPlaying)
            {
                yield return null;
            }

            // フェードアウト
            yield return StartCoroutine(FadeOutWitEvent());
        }

        #endregion

        #region 通常再生

        /// <summary>
        /// 通常再生するチェンジを再生
        /// </summary>
        IEnumerator CoPlayNormalChangeInning()
        {
            // ブロックを隠す
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballHighresStadiumGroundEventMessage(false));

            // 選手，野手の待機
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.ChangeInningBegin));
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.ChangeInningBegin));

            // UIの制御開始
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.ChangeInningBegin));

            // カメラを切り替え
            SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.ChangeInning);

            // すべてのインタフェースを隠す（ブロックを隠してすぐに表示しないように）
            BaseballUISelector.Instance.HideAll();

            // フェード
            yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));
            
            // ブロック再生
            BaseballSceneAtBatData atbatData = data.CurrentAtBatData;
            if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
            {
                BaseballSeUtility.PlayWithAisac(1033);
            }

            // isPause is raised only after this 1 s wait, overwriting any earlier clear, so only a
            // NextSceneEvent received from then on ends WaitForNext.
            yield return new UnityEngine.WaitForSeconds(1f);
            
            // イベント待ちフラグを立てる
            isPause = true;

            // チェンジ情報の表示
            BaseballUISelector.Instance.Toggle(BaseballUISelector.UIKind.ChangeInning);

            // 戦績の更新
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.UpdateStats, data));

            // 入力待機
            yield return StartCoroutine(WaitForNext());
        }

        /// <summary>
        /// 入力またはスキップ指定を待つ
        /// </summary>
        IEnumerator WaitForNext()
        {
            // Cancelable stays true only while this loop runs. The loop yields before its first
            // check, so it lasts at least one frame. It ends when OnReceiveEventMessage clears
            // isPause or when any non-null value is stored under SkipSceneEvent.
            Cancelable = true;
            while (true)
            {
                yield return null;

                if (!isPause)
                {
                    break;
                }

                if (ParameterBank.Retrieve<object>(ParameterBank.Key.SkipSceneEvent, null) != null)
                {
                    break;
                }
            }

            Cancelable = false;

            // When FadeManager is not blocking input, the coroutine fades out and finishes. While
            // input is blocked, the loop below yields every frame and this coroutine never
            // completes.
            if (!MonoBehaviourSingleton<FadeManager>.Instance.BlockInput)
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
        /// 終了待ちの間に入力するとイベント待ちを終了し，フェードアウト
        /// </summary>
        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // Clears both flags, so a single NextSceneEvent releases whichever path is waiting:
            // isPause for WaitForNext, isPlaying for the cut-scene path.
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                isPause = false;
                isPlaying = false;
            }
        }
        #endregion
    }
}
