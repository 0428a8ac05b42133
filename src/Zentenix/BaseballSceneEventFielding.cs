/*
 * Drives the fielding part of a play. CoPlay announces the start to field players, UI and players
 * and schedules a delayed home-run or hit notice. CoChangeCamera then works out a wait from
 * fieldingParameter.waitTimeData, stores it in persistentData, waits it and picks the camera
 * situation. After that the ground block and UI are switched, FieldingBeginOverview goes to three
 * layers and sound cues play. The event waits for NextSceneEvent, capped at MAX_WAIT_SECONDS, and
 * when NeedsScoringUI holds it sends Scoring and waits again with no cap. responseWaiting is
 * shared by these waits and OnReceiveEventMessage, and CoPlay raises it before each wait.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 野手に打球データを送るイベント
    /// </summary>
    public class BaseballSceneEventFielding : BaseballSceneEvent
    {
        #region Enabled

        /// <summary>
        /// Sends the batted ball or play to fielders, UI and players, switches the camera after a
        /// wait that depends on the play, then adds the scoring UI when runs score in the field.
        /// </summary>
        public override bool Enabled
        {
            // Which play types count rests wholly on BaseballSceneQuery.IsFieldingScene for the
            // current at-bat; this class adds no condition of its own.
            get
            {
                // 打結果がゲッツーのとき
                // バント（失敗含む），盗塁失敗
                return BaseballSceneQuery.IsFieldingScene(data.CurrentAtBatData);
            }
        }

        #endregion
        #region 状態格納用

        /// <summary>
        /// Cap for the first wait only. If no NextSceneEvent arrives within 20 seconds of Yto3Time,
        /// the event goes on to the scoring check anyway.
        /// </summary>
        const float MAX_WAIT_SECONDS = 20f;

        /// <summary>
        /// Raised by CoPlay just before each wait and cleared only by a NextSceneEvent, so one flag
        /// serves both waits in turn.
        /// </summary>
        bool responseWaiting;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            // 野手に打球データを送り，イベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBegin));

            // UIに打球データを送り，イベントを通知
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBegin));
            // Players get FieldingBallBegin, while field players and UI get FieldingBegin.
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBallBegin));

            // 本塁打または会心のあたりを通知
            if (BaseballSceneQuery.IsHR(data.CurrentAtBatData.BattedResultInfo))
            {
                // Both notices are delayed by 1.5 seconds, and a home run takes the HR notice in
                // place of the hit notice.
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium,
                    new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHR), 1.5f);
            }

            // verXXかの判定で差し込んだもの，通知を遅らせる
            else if (data.CurrentAtBatData.IsHit)
            {
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium,
                    new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHit), 1.5f);
            }

            // カメラを切り替え
            yield return StartCoroutine(CoChangeCamera());

            // ブロックを隠す
            BroadcastEventMessage(BaseballMessageManager.Layer.Stadium,
                new BaseballHighresStadiumGroundEventMessage(false));

            // ユーザインタフェースを切り替え
            BaseballUISelector.Instance.HideAll();
            // Shown only after CoChangeCamera has finished its wait and set the camera.
            BaseballUISelector.Instance.Show(BaseballUISelector.UIKind.InningController);
            BaseballUISelector.Instance.ShowNotAnimation(BaseballUISelector.UIKind.ScoreMini);

            // 野手のACF（呼吸）を切る通知
            BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBeginOverview, data.CurrentAtBatData));
            // All three layers receive the same FieldingBeginOverview message carrying the current
            // at-bat data.
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBeginOverview, data.CurrentAtBatData));
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.FieldingBeginOverview, data.CurrentAtBatData));

            // Cue choice: a home run plays only 1018. Any other play that IsPassBall does not
            // match plays 1024, plus 1026 for a double play or else 1021 for a bunt. A play
            // IsPassBall matches plays no cue here.
            if (BaseballSceneQuery.IsHR(data.CurrentAtBatData.BattedResultInfo))
            {
                BaseballSeUtility.PlayWithAisac(1018);
            }
            else if (!BaseballSceneQuery.IsPassBall(data.CurrentAtBatData))
            {
                BaseballSeUtility.PlayWithAisac(1024);
            
                if (BaseballSceneQuery.IsDoublePlay(data.CurrentAtBatData))
                {
                    BaseballSeUtility.PlayWithAisac(1026);
                }
                else if (BaseballSceneQuery.IsBunt(data.CurrentAtBatData))
                {
                    BaseballSeUtility.PlayWithAisac(1021);
                }
            }
            

            // 得点シーンを挟まず「得点できる条件」ならスコアUIのみ挟む
            responseWaiting = true;
            // Ends on NextSceneEvent or after MAX_WAIT_SECONDS, whichever comes first.
            yield return StartCoroutine(WaitForResponse(MAX_WAIT_SECONDS));
            
            // For example, a play scoring one run that is neither a home run nor a forced run gets
            // the Scoring message; a scoreless play skips it, and CoPlay ends here.
            if (NeedsScoringUI(data.CurrentAtBatData))
            {
                // The scoring UI wait has no time limit, so the UI must send NextSceneEvent.
                responseWaiting = true;
                // The flag is raised before the Scoring broadcast, so a NextSceneEvent sent back
                // while the broadcast is handled is not lost.
                BroadcastEventMessage(BaseballMessageManager.Layer.UI,
                    new BaseballEventMessage(BaseballEventMessage.MessageType.Scoring, data));
                yield return StartCoroutine(WaitForResponse());
            }
        }

        public override void Exit()
        {
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // Both waits poll the same flag, so whichever wait is running at the time ends on its
            // next frame.
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                responseWaiting = false;
            }
        }

        /// <summary>
        /// 得点シーンを挟まず「得点できる条件」ならスコアUIのみ挟むための判定
        /// </summary>
        /// <param name="atbatData"></param>
        /// <returns></returns>
        bool NeedsScoringUI(BaseballSceneAtBatData atbatData)
        {
            // 得点なし，本塁打，押し出しは対象外
            if (atbatData.Run <= 0)
            {
                // Zero or negative Run both give false.
                return false;
            }

            if (atbatData.IsHR)
            {
                return false;
            }

            // Forced runs are left out here; BaseballSceneEventForcedRun sends its own Scoring
            // message for them.
            if (BaseballSceneQuery.IsForcedRun(atbatData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定秒数を上回るかイベント終了を受信するまで待
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitForResponse(float autoExitSeconds)
        {
            // Time is counted after each frame, so the limit of 20 is reached at the first frame
            // after 20 seconds of Yto3Time.deltaTime.
            float elapsedSeconds = 0f;
            while (true)
            {
                yield return null;

                if (!responseWaiting)
                {
                    break;
                }

                if (elapsedSeconds >= autoExitSeconds)
                {
                    break;
                }

                // Time is added only after both checks. With frames of 1/30 second, about 600
                // frames pass before 20 seconds is reached.
                elapsedSeconds += Yto3Time.deltaTime;
            }
        }

        /// <summary>
        /// イベント終了を受信するまで待
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitForResponse()
        {
            // No time limit: this loop runs until OnReceiveEventMessage clears responseWaiting.
            while (true)
            {
                yield return null;

                if (!responseWaiting)
                {
                    break;
                }
            }
        }

        IEnumerator CoChangeCamera()
        {
            // A batted ball clears the steal base, so steal cameras are used only for plays
            // without contact.
            ConstBaseballCommon.BaseId baseId = BaseballSceneQuery.GetStealBaseId(data.CurrentAtBatData);

            if (data.CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.Batted)
            {
                baseId = ConstBaseballCommon.BaseId.Invalid;
            }
            
            // The interval is stored in the shared precompiled data before the wait, so other code
            // reads the same value for this play.
            BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.waitTimeToChangeFieldingScene =
                GetFieldingIntervalSeconds(data.CurrentAtBatData.PitBatResult, baseId);
            // The wait reads back the value just stored, so the time spent here equals what
            // GetFieldingIntervalSeconds returned.
            yield return
                new UnityEngine.WaitForSeconds(BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData
                    .waitTimeToChangeFieldingScene);

            // カメラ視点変更
            if (baseId == ConstBaseballCommon.BaseId.First)
            {
                // A steal from first uses StealingSecond and a steal from second uses
                // StealingThird. Any other base id falls through to the checks on the pitch result
                // or batted ball type.
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.StealingSecond);
            }
            else if (baseId == ConstBaseballCommon.BaseId.Second)
            {
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.StealingThird);
            }
            else if (data.CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.WildPitch || 
                     data.CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.PassedBall|| 
                     data.CurrentAtBatData.PitBatResult == ConstBaseballScene.PitBatType.UncaughtThirdStrike)
            {
                // These three pitch results use the general Fielding camera, unless a steal from
                // first or second was matched above.
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.Fielding);
            }
            else if (data.CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
            {
                // For a batted ball the camera follows BattedBallType, and Fly and Grounder have
                // their own situations.
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.FieldingFly);
            }
            else if (data.CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
            {
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.FieldingGrounder);
            }
            else
            {
                // Any other batted ball type or pitch result uses the general Fielding camera.
                SetCamera(data.CurrentAtBatData, BaseballCameraObserver.Situation.Fielding);
            }
        }

        /// <summary>
        /// バッターごとの事情に合わせた時間を返す
        /// </summary>
        /// <param name="pitbatType"></param>
        /// <param name="baseId"></param>
        /// <returns></returns>
        float GetFieldingIntervalSeconds(ConstBaseballScene.PitBatType pitbatType, ConstBaseballCommon.BaseId baseId)
        {
            // The time is built from up to three parts: one base time, an optional steal time, and
            // at most one pitch-result time.
            float seconds = 0f;

            // Catcher fly is checked first and squeeze before bunt, so a play matching several of
            // these gets only the first matching base time.
            if (BaseballSceneQuery.IsCatcherFly(data.CurrentAtBatData.BattedResultInfo))
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.catcherFlySecond;
            }
            else if (data.CurrentAtBatData.IsSqueezePlay)
            {
                // スクイズプレーはバント前の時間が超必要
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.squeezeSecond;
            }
            else if (data.CurrentAtBatData.IsBatterBunt())
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.buntSecond;
            }
            else
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.defaultSecond;
            }

            // Squeeze plays already use squeezeSecond, so the steal time is not added to them.
            if (baseId != ConstBaseballCommon.BaseId.Invalid && !data.CurrentAtBatData.IsSqueezePlay)
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.stealSecond;
            }

            // For example, with defaultSecond 1, stealSecond 0.5 and wildPitchSecond 0.8, a wild
            // pitch during a steal from first gives 1 + 0.5 + 0.8 = 2.3 seconds.
            if (pitbatType == ConstBaseballScene.PitBatType.WildPitch)
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.wildPitchSecond;
            }
            else if (pitbatType == ConstBaseballScene.PitBatType.PassedBall)
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.passBallSecond;
            }
            else if (pitbatType == ConstBaseballScene.PitBatType.UncaughtThirdStrike)
            {
                seconds += BaseballPlaybackEngine.Instance.fieldingParameter.waitTimeData.uncaughtThirdStrikeSecond;
            }
            
            return seconds;
        }
    }
}
