/*
 * Coroutines here stage pennant-season event scenes for the event player. Most of them follow the
 * same pattern: build an event panel through CoCreateSpecificEventPanel, get data from the server
 * and hand it to the panel with Action, open it, then create a secretary panel with dialogue from
 * ConvertEventSerif and wait in CoWaitForSecretaryPanel before closing both. The eventPanel and
 * secretaryPanel fields are shared by every scene and are reassigned through creation callbacks.
 * Some scenes close and null a leftover secretary panel first, and others create one only when the
 * field is null. Under SkipMode many scenes stop at once, while some still send and await their
 * server request without showing anything. Several scenes chain into others, such as the season
 * summary into the season MVP and item scenes, and the daily summary into the daily MVP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using static Zentenix.Define.Event;
using Zentenix.Event;
using static Zentenix.Define.CommonDefine;

namespace Zentenix
{
    /// <summary>
    /// イベント再生
    /// </summary>
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
    {
        /// <summary>
        /// シーズン終了演出
        /// </summary>
        private IEnumerator CoSeasonSummary(int type = 1)
        {
            // In skip mode the summary request is still sent with an empty callback and awaited,
            // so the server call happens even though no panel is shown.
            if (SkipMode)
            {
                var requestSkip = RequestGetSeasonSummryInfo(type, response =>
                {

                });
                yield return WaitTask(requestSkip);
            }
            else
            {
                // The secretary panel is created first and waits SecretaryOpenAnimeDelay before
                // opening; it receives the event's first dialogue set while the summary request is
                // still pending.
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));

                // The callback is empty, so the response is read from request.response after
                // WaitTask returns, and the later steps depend on it being filled.
                Zentenix.ProtocolService.GetSeasonSumResult request = RequestGetSeasonSummryInfo(type, response =>
                {

                });
                yield return WaitTask(request);

                // The first season result's league rank is used when seasonResults has entries;
                // otherwise the rank falls back to -1.
                int rank = !request.response.seasonResults.IsNullOrEmpty() ? request.response.seasonResults[0].region.leagueRank : -1;
                // The league-rank panel is built from that rank, which may be -1, and stays open
                // while the first dialogue plays; both panels close once CoWaitForSecretaryPanel
                // returns.
                yield return StartCoroutine(CoCreateLeagueRankEventPanel(rank, panel => eventPanel = panel));
                eventPanel.Open();

                yield return StartCoroutine(CoWaitForSecretaryPanel());
                eventPanel.Close();
                secretaryPanel.Close(true);

                //1.各リーグランキング
                if (request.response.seasonResults != null && request.response.seasonResults.Count == 2)
                {//2リーグ
                    // Exactly two season results select the two-league layout; any other count,
                    // including a null list, uses the single-league layout in the else branch.
                    yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantSeasonResultDouble, panel => eventPanel = panel));
                }
                else
                {
                    yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantSeasonResultNew, panel => eventPanel = panel));
                }

                // The whole summary response goes to Action, so the chosen panel reads the league
                // results from it before opening.
                eventPanel.Action(request.response);
                eventPanel.Open();

                // A second secretary panel is created for the second dialogue set, because the
                // first was closed above.
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2));
                secretaryPanel.SetSerifFinishCallBack();
                yield return StartCoroutine(CoWaitForSecretaryPanel());
                eventPanel.Close();
                secretaryPanel.Close(true);

                // The title announcement and season MVP play only for type 1 when the team's
                // pennantDay is 1. The announcement coroutine runs twice, first with true and then
                // with false, and the MVP scene receives the same rank used above.
                if(type == 1 && MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 1)
                {//アナウンス	アニメーション＋音
                    yield return StartCoroutine(CoSceneTitleAnounced(true));

                    yield return StartCoroutine(CoSceneTitleAnounced(false));

                    //2.シーズンMVP
                    yield return StartCoroutine(CoSceneSeasonMVP(rank));
                }

                // Item acquisition follows only when the summary reports a positive itemCount, so
                // zero skips it.
                if (request.response.itemCount > 0)
                {
                    yield return StartCoroutine(CoSeasonItemGet());
                }
            }
        }

        /// <summary>
        /// お宝持ち帰りイベント
        /// </summary>
        /// <returns></returns>
        private IEnumerator CoSeasonItemGet()
        {
            // Skip mode still fetches the item acquisition info and discards it, so the server
            // request is made without any panel.
            if (SkipMode)
            {
                var requestSkip = RequestGetItemAcquisitionInfo(response =>
                {

                });
                yield return WaitTask(requestSkip);
            }
            else
            {
                // The panel is created before the request so the callback can pass the response to
                // eventPanel.Action, and Open runs only after WaitTask finishes.
                yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantItemGet, panel => eventPanel = panel));
                var request1 = RequestGetItemAcquisitionInfo(response =>
                {
                    eventPanel.Action(response);
                });
                yield return WaitTask(request1);
                eventPanel.Open();

                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                secretaryPanel.SetMessage(GetText(TextId.Secretary_Item_Acquired));
                secretaryPanel.SetSerifFinishCallBack();
                SeHandler.Instance.Play(112);

                yield return StartCoroutine(CoWaitForSecretaryPanel());
                eventPanel.Close();
                secretaryPanel.Close(true);
            }
        }

        /// <summary>
        /// カムバックイベントシーン
        /// </summary>
        private IEnumerator CoSceneComebackResult()
        {
            // The scene runs only when teamInfo.comeBack is set; otherwise the coroutine ends
            // without a server request.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.comeBack)
            {
                if (!SkipMode)
                {
                    yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantResult
                        , panel => eventPanel = panel));

                    // The result panel is fed a fixed DailyReceiver with day 30 and scene 11
                    // instead of server data.
                    EventPanelResult.DailyReceiver receiver = new EventPanelResult.DailyReceiver();
                    receiver.day = 30;
                    receiver.scene = 11;
                    // One frame is yielded after the panel is created and before Action is called
                    // on it.
                    yield return null;
                    eventPanel.Action(receiver);
                    // The item acquisition request is awaited before the panel opens, so the model
                    // update in the callback is done before any dialogue starts.
                    yield return WaitTask(
                     MonoBehaviourSingleton<ServerConnector>.Instance.GetItemAcquisitionInfo(
                        response =>
                        {
                            // Null responses are ignored. Server data is applied only when
                            // comeback is present and times has entries. pennantCnt is read before
                            // ApplyServerData and written back after, so applying the comeback
                            // data leaves the season counter as it was.
                            if (response == null) return;
                            if (response.response == null) return;

                            if (response.response.comeback != null && response.response.times.Count > 0)
                            {
                                int season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
                                MonoBehaviourSingleton<ApplicationModel>.Instance.ApplyServerData(response.response);
                                MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt = season;
                            }
                        }));

                    eventPanel.Open();

                    yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                    secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                    secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));
                    secretaryPanel.SetSerifFinishCallBack();

                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                    eventPanel.Close();
                    secretaryPanel.Close(true);

                }
                else
                {
                    // Skip mode sends the same request and applies the same comeback data with
                    // pennantCnt preserved, but shows no panels.
                    yield return WaitTask(
                    MonoBehaviourSingleton<ServerConnector>.Instance.GetItemAcquisitionInfo(
                    response =>
                    {
                        if (response == null) return;
                        if (response.response == null) return;

                        if (response.response.comeback != null && response.response.times.Count > 0)
                        {
                            int season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
                            MonoBehaviourSingleton<ApplicationModel>.Instance.ApplyServerData(response.response);
                            MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt = season;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// デイリーMVP選手再生
        /// </summary>
        private IEnumerator CoSceneDailyMVP(bool stand = false)
        {
            // Besides skip mode, the scene is skipped when the shown day is 3 while the team's
            // pennantDay is already 4.
            if (SkipMode) yield break;

            //開幕戦と前夜祭を跨いだら飛ばす
            if ((PennantDay == 3)
                && (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 4)) yield break;

            // シーンシリアセリフ再生
            if (stand)
            {
                // With stand set, the first dialogue set plays on its own secretary panel, which
                // closes before the MVP panel is built.
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));
                secretaryPanel.SetSerifFinishCallBack();
                yield return StartCoroutine(CoWaitForSecretaryPanel());
                secretaryPanel.Close(true);
            }
            // 該当試合選手情報取得
            bool isFinish = false;
            // The MVP request is not wrapped in WaitTask; its callback sets isFinish, and the loop
            // below polls that flag once per frame.
            EventPanelMVP.Receiver mvp = new EventPanelMVP.Receiver();
            // The MVP panel is created before the request so the callback can call Action on it.
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantMvp, panel => eventPanel = panel));
            mvp.scene = 1;
            // Scene 1 is requested. Action runs only when both fielder and pitcher have card info,
            // and the same test after the wait ends the coroutine without opening the panel when
            // either is empty.
            RequestGetEventMVPPlayer(mvp.scene, response =>
            {
                mvp.fielder = response.fielder;
                mvp.pitcher = response.pitcher;
                if (!mvp.fielder.cardInfo.IsNullOrEmpty() && !mvp.pitcher.cardInfo.IsNullOrEmpty())
                {
                    eventPanel.Action(mvp);
                }
                isFinish = true;
            });
            while (!isFinish) yield return null;

            // 選手情報取得できてなければMVP表示をスキップ
            if (mvp.fielder.cardInfo.IsNullOrEmpty() || mvp.pitcher.cardInfo.IsNullOrEmpty()) yield break;
            eventPanel.Open();

            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);

            // Dialogue 1609 is chosen when either MVP belongs to the player's team, and 1610
            // otherwise.
            if (mvp.fielder.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId
               || mvp.pitcher.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(1609));
            }
            else
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(1610));
            }

            secretaryPanel.SetSerifFinishCallBack();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close(true);
        }

        /// <summary>
        /// インターリーグシリーズMVP選手再生
        /// </summary>
        private IEnumerator CoSceneInterleagueMVP()
        {
            if (SkipMode) yield break;

            // 該当試合選手情報取得
            bool isFinish = false;
            // Scene 2 is requested. Unlike the daily MVP, Action is called unconditionally, and
            // the panel opens whatever the card info holds.
            EventPanelMVP.Receiver interleagueMvpReceiver = new EventPanelMVP.Receiver();
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantMvp, panel => eventPanel = panel));
            interleagueMvpReceiver.scene = 2;
            RequestGetEventMVPPlayer(interleagueMvpReceiver.scene, response =>
            {
                interleagueMvpReceiver.fielder = response.fielder;
                interleagueMvpReceiver.pitcher = response.pitcher;

                eventPanel.Action(interleagueMvpReceiver);
                isFinish = true;
            });
            while (!isFinish) yield return null;

            // 選手情報取得できてなくてもMVP表示

            eventPanel.Open();

            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            if (interleagueMvpReceiver.fielder.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId
                || interleagueMvpReceiver.pitcher.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {// 自分のチームの選手は祝福セリフ	
                secretaryPanel.SetEventSerif(ConvertEventSerif(1609));
            }
            else
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(1610));
            }
            secretaryPanel.SetSerifFinishCallBack();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close(true);
        }

        /// <summary>
        /// シーズンMVP選手再生
        /// </summary>
        private IEnumerator CoSceneSeasonMVP(int leagueRank = -1)
        {
            if (SkipMode) yield break;

            // A secretary panel left by an earlier scene is closed and cleared, so a new one is
            // created for the MVP dialogue.
            if ((secretaryPanel != null))
            {
                secretaryPanel.Close(true);
                secretaryPanel = null;
            }

            bool isFinish = false;
            EventPanelMVP.Receiver seasonMvpReceiver = new EventPanelMVP.Receiver();
            seasonMvpReceiver.scene = 4;
            // Negative ranks become -1, so the -1 that the summary passes when it has no season
            // results stays -1. For example, rank 0 stays 0 and rank -5 becomes -1.
            seasonMvpReceiver.leagueRank = leagueRank >= 0 ? leagueRank : -1;
            // Scene 4 is requested. The callback only stores the players, and the panel is built
            // after the wait, unlike the daily and interleague MVP scenes.
            RequestGetEventMVPPlayer(seasonMvpReceiver.scene, response =>
            {
                seasonMvpReceiver.fielder = response.fielder;
                seasonMvpReceiver.pitcher = response.pitcher;
                isFinish = true;
            });
            while (!isFinish) yield return null;

            // The scene is skipped only when both players are null or have empty card info, so one
            // valid player is enough to show it.
            if ((seasonMvpReceiver.fielder == null || seasonMvpReceiver.fielder.cardInfo.IsNullOrEmpty()) && (seasonMvpReceiver.pitcher == null || seasonMvpReceiver.pitcher.cardInfo.IsNullOrEmpty())) yield break;

            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.SeasonMvp, panel => eventPanel = panel));
            eventPanel.Action(seasonMvpReceiver);
            eventPanel.Open();

            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            // The null checks let one player be missing when choosing between dialogues 1609 and
            // 1610.
            if ((seasonMvpReceiver.fielder != null && seasonMvpReceiver.fielder.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                || (seasonMvpReceiver.pitcher != null && seasonMvpReceiver.pitcher.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId))
            {// 自分のチームの選手は祝福セリフ	
                secretaryPanel.SetEventSerif(ConvertEventSerif(1609));
            }
            else
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(1610));
            }

            secretaryPanel.SetSerifFinishCallBack();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close(true);
        }

        /// <summary>
        /// 今週のセイの総評テキスト表示
        /// </summary>
        private IEnumerator CoSceneThisWeekSynopsis()
        {
            // 開幕戦は総評表示があるので除外する
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 1)
            {
                yield break;
            }
            if (SkipMode)
            {
                var requestSkip = RequestGetThisWeekSynopsis(res =>
                {

                }); // 処理飛ばしてでもサーバー通信する
                yield return WaitTask(requestSkip);
            }
            else
            {
                // The synopsis panel is created before the request so the callback can pass the
                // response to its Action before it opens.
                yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.WeekSynopsis, panel => eventPanel = panel));

                Zentenix.ProtocolService.GetThisWeekSynopsis request = RequestGetThisWeekSynopsis(res =>
                {
                    eventPanel.Action(res);
                });
                yield return WaitTask(request);

                // gameCount sums wins, losses and draws; for example, 4 wins, 2 losses and 1 draw
                // give 7. With no transition entries or zero games, the scene ends after Action
                // without opening the panel or showing dialogue.
                var gameCount = request.response.winCount + request.response.loseCount + request.response.drawCount;
                if (request.response.transition == null ||
                    request.response.transition.Count == 0 || gameCount == 0)
                {
                    yield break;
                }
                // ワイルドカード設定
                SetWildCard(TextWildCard.NUM_A, request.response.winCount.ToString());
                SetWildCard(TextWildCard.NUM_B, request.response.loseCount.ToString());
                SetWildCard(TextWildCard.NUM_C, request.response.drawCount.ToString());
                SetWildCard(TextWildCard.NUM_D, gameCount.ToString());
                // NUM_E is the last positive entry in transition; for [3, 0, 2, 0] it is 2.
                // FindLast gives 0 when no entry is positive.
                SetWildCard(TextWildCard.NUM_E, request.response.transition.FindLast(x => x > 0).ToString());
                // NUM_F is medal plus medalPlatinum.
                SetWildCard(TextWildCard.NUM_F, (request.response.medal + request.response.medalPlatinum).ToString());

                //シナリオ再生開始
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));

                // The panel opens only after the first dialogue is set. The second dialogue set
                // plays on the same secretary panel, and only when serifs2 is non-zero.
                eventPanel.Open();

                yield return StartCoroutine(CoWaitForSecretaryPanel());
                //この週の位置	矢印＋音
                if (currentEvent.serifs2 != 0)
                {
                    secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2));
                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                }


                // The same last positive transition value is passed as the rank for the location
                // scene, and eventPanel is closed after that scene returns.
                yield return StartCoroutine(CoScenePennantLocation(request.response.transition.FindLast(x => x > 0)));

                eventPanel.Close();
            }
        }

        /// <summary>
        /// ペナントロケーション演出再生
        /// </summary>
        private IEnumerator CoScenePennantLocation(int rank)
        {
            if (SkipMode) yield break;

            // A location comment exists only for pennantDays that are keys of
            // secretaryCommentDictionary, and other days show nothing. The inner key is the result
            // of GameScoreUtility.CheckRankUpDown for the team's leagueRankType and the given
            // rank.
            if (secretaryCommentDictionary.ContainsKey(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay))
            {
                int serifId = secretaryCommentDictionary[MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay][GameScoreUtility.CheckRankUpDown((League)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType, rank)];
                // 秘書Windowがなければ出す
                if (secretaryPanel == null)
                {
                    // An existing secretary panel is reused as it is, without another OpenDelay.
                    yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                    secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
                }

                secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
                
                yield return StartCoroutine(CoWaitForSecretaryPanel());

               eventPanel.Close();
            }
        }

        /// <summary>
        /// デイリーサマリー、戦績summary画面表示
        /// </summary>
        private IEnumerator CoSceneDailySummary()
        {
            // スキップモードでは飛ばす
            if (SkipMode) yield break;

            // The defaults describe the shared summary: summaryType 2, scene 9, the event's first
            // dialogue or 1621 when that is 0, and summary set so the daily MVP may follow.
            int summaryType = 2;
            int scene = 9;
            int serifId = currentEvent.serifs1;
            if (serifId == 0) serifId = 1621;
            bool summary = true;
            Zentenix.ProtocolService.GetDailySummaryResult.Response response = null;
            if (currentEvent.specificOperation == (int)Zentenix.Define.Event.SpecificOperation.PennantRecord ||
                this.CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.PennantRecord))
            {// 自分達のイベント
                // For the team's own record, the values switch to summaryType 1, scene 15 and
                // dialogue 1623, and the cached DailySumResult is used instead of a new request.
                // The scene is shown only when the displayed day equals the team's current
                // pennantDay.
                summaryType = 1;
                scene = 15;
                // サーバから返ってきたものを直接使わず、サマリーと内容を同期するために一度作ったものを加工に回す
                serifId = 1623;
                response = DailySumResult;
                summary = false;
                if (this.PennantDay != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
                {//自分達の戦績が最新の日以外は飛ばす
                    yield break;
                }
            }
            else if ((PennantDay == 3)
                && (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 4))
            {//開幕ゲームの戦績と前夜祭はスルー
                yield break;
            }

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason)
            {//初挑戦の年は現在のリーグ名をセット
                SetWildCard(TextWildCard.STRING_04, MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((League)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType));
            }
            else if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason())
            {//出戻り初挑戦でリーグ昇格していたら

                //今回のリーグを持ってきて、キャラクタークラスワードをセットする
                SetWildCard(TextWildCard.STRING_04
                    , MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(
                    (League)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.comeBackLeagueInfo.Find(x => x.season == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt).leagueRank));

                SetWildCard(TextWildCard.STRING_04, GetText(TextId.COMM_COMEBACK_CLASS_BEELINE_WC));

            }

            // WinRate starts at 0.0, and a negative result from GetWinRate is clamped to 0 in both
            // branches below.
            var WinRate = 0.0; // 勝率

            var receiver = new EventPanelResult.DailyReceiver();

            receiver.day = this.PennantDay;

            // Without a cached response, RequestDailySummary is sent for PennantDay and its
            // response is kept for the panel. The cached path computes the rate directly from its
            // win and lose.
            if (response == null)
            {
                var request = RequestDailySummary(0, PennantDay, summaryType, res =>
                {
                    WinRate = GameScoreUtility.GetWinRate(res.win, res.lose);
                    if (WinRate < 0)
                    {
                        WinRate = 0;
                    }
                });
                yield return WaitTask(request);
                response = request.response;
            }
            else
            {
                WinRate = GameScoreUtility.GetWinRate(response.win, response.lose);
                if (WinRate < 0)
                {
                    WinRate = 0;
                }
            }
            // The rate is scaled to a percentage before ranking; for example, a rate of 0.6 is
            // ranked as 60. The resulting WinRateCommentValue picks the text set as STRING_100 for
            // the dialogue.
            WinRateCommentValue wrvalue = this.winRateRanker.Rank(WinRate * 100);
            SetWildCard(TextWildCard.STRING_100, GetText(this.WinRateSecretaryDictionary[wrvalue]));

            receiver.response = response;
            receiver.scene = scene;

            // The result panel receives the receiver holding day, response and scene, and opens
            // before the secretary dialogue starts.
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.PennantResult, panel => eventPanel = panel));
            eventPanel.Action(receiver);
            eventPanel.Open();

            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
            secretaryPanel.SetSerifFinishCallBack();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close(true);

            // Only the shared summary continues to the daily MVP, and only when the current event
            // group has no PennantRecordDetailsSlide event.
            if (summary)
            {
                if (CurrentEventGroup.eventInfoList.Find(x => x.specificOperation == (int)SpecificOperation.PennantRecordDetailsSlide) == null)
                {// 成績詳細スライドは、デイリーサマリのMVPもどきを表示させない
                    // It is called with stand false, so no extra secretary dialogue comes before
                    // the MVP panel.
                    yield return StartCoroutine(CoSceneDailyMVP());
                }
            }
        }

        /// <summary>
        /// 次の日に移動
        /// </summary>
        private IEnumerator CoSceneShiftNextDay()
        {
            // This prompt has no skip-mode check. When the displayed day is behind the team's
            // current pennantDay, dialogue 1625 with the day number in NUM_06 replaces the event's
            // own. Otherwise a zero serifs1 falls back to 1624.
            int serifId = currentEvent.serifs1;
            if (this.PennantDay != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
            {//「まずは", 日目の成績をきかせてほしいセイ。」
                SetWildCard(TextWildCard.NUM_06, this.PennantDay.ToString());
                serifId = 1625;
            }
            else if (serifId == 0)
            {//「", 日目の試合が終わったセイ。" 頑張──！って思ったらここを押すセイ。」
                serifId = 1624;
            }
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
            secretaryPanel.SetSerifFinishCallBack();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            secretaryPanel.Close(true);
        }
        #region 球団本部アルファセリフ
        /// <summary>
        /// 球団本部アルファレベルアップイベント
        /// </summary>
        private IEnumerator CoSceneHometownBallClubLevelUp()
        {
            if (SkipMode) yield break;

            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.HometownBallClubLevelUp, panel => eventPanel = panel));
            // The event's sourceId is passed to the panel as the town item id and also keys the
            // facility lookup below.
            int townItemId = currentEvent.sourceId;
            eventPanel.Action(townItemId);
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
            secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            // A zero serifs1 is overwritten with 20019 on currentEvent itself, so the change stays
            // on the event after this scene.
            if (currentEvent.serifs1 == 0)
            {
                currentEvent.serifs1 = 20019;   //応急処置	m1_event_dataの20019_1がサーバー側に漏れていたようだ…
            }

            // townItemId must already be a key in ballClubFacilityInfoDictonary, because the
            // indexer is used directly. Its facilityId selects the building spec whose Name fills
            // STRING_10 in the dialogue.
            Zentenix.ProtocolService.Param.FacilityInfo info = MonoBehaviourSingleton<ApplicationModel>.Instance.ballClubFacilityInfoDictonary[townItemId];
            global::BaseballBuildingSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(info.facilityId);
            SetWildCard(TextWildCard.STRING_10, spec.Name);

            // The dialogue is set after STRING_10 so the conversion can use the facility name.
            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));
            eventPanel.Open();
            SeHandler.Instance.Play(110);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close(true);

            yield break;
        }
        #endregion
        /// <summary>
        /// 前夜祭の最近の出来事
        /// </summary>
        private IEnumerator CoSceneRecentlyEvent()
        {
            if (SkipMode) yield break;

            if (secretaryPanel != null)
            {
                secretaryPanel.Close(true);
                secretaryPanel = null;
            }

            // After any leftover secretary panel is cleared, the EventLog scene is added, and the
            // loop then waits one frame at a time until its EventLogSceneWorker is gone.
            yield return SceneManager.AddScene(ScenePattern.EventLog);

            while (SceneManager.FindWorker<EventLogSceneWorker>() != null)
            {
                yield return null;
            }
        }

        /// <summary>
        /// リーグ紹介イベント
        /// </summary>
        private IEnumerator CoSceneIntroductionLeague()
        {
            // Skip mode plays only the quest end and start slides, in that order, which the full
            // path also plays at its end.
            if (SkipMode)
            {
                yield return StartCoroutine(CoPannentQuestEndSlide());
                yield return StartCoroutine(CoPannentQuestStartSlide());
                yield break;
            }

            // ペナント報酬取得
            var request = RequestGetPennantReward(res => { }, 0);
            // The pennant reward request with 0 is awaited before the panel is built. Its response
            // is used only after the league dialogue, to decide whether the reward scene plays.
            yield return WaitTask(request);

            // リーグ紹介イベント
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.IntroductionLeague, e => eventPanel = e));

            // リーグパーセントセット
            eventPanel.Action(null);

            // 秘書生成
            if (secretaryPanel == null)
            {
                // A secretary panel is created only when none remains from an earlier scene; an
                // existing one keeps its state and gets no new OpenDelay.
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            }

            // A zero serifs1 defaults to 1628, written into currentEvent.
            if (currentEvent.serifs1 == 0)
            {
                currentEvent.serifs1 = 1628;
            }

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));

            // イベント開始
            eventPanel.Open();

            // 秘書が閉じるまで待つ
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            // The reward scene plays only when the response holds pennant entries, and the quest
            // slides follow either way.
            if (!request.response.pennant.IsNullOrEmpty())
            {
                // ペナント報酬
                yield return StartCoroutine(CoSceneIntroductionPennantReward(request.response));
            }
            yield return StartCoroutine(CoPannentQuestEndSlide());
            yield return StartCoroutine(CoPannentQuestStartSlide());
        }

        /// <summary>
        /// ペナント報酬
        /// </summary>
        private IEnumerator CoSceneIntroductionPennantReward(Zentenix.ProtocolService.GetPennantReward.Response response, int serifId = 1629)
        {
            if (SkipMode) yield break;

            // Leftover event and secretary panels are closed and cleared, so the reward scene
            // starts with a new panel of each kind.
            if (eventPanel != null)
            {
                eventPanel.Close();
                eventPanel = null;
            }

            if (secretaryPanel != null)
            {
                secretaryPanel.Close(true);
                secretaryPanel = null;
            }

            // パネル出す
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.IntroductionPennantReward, e => eventPanel = e));
            // ペナント報酬
            eventPanel.SetTitle(GetText(TextId.EVENT_SEASON_PENNANT_PRESENT_CAPTION));
            // The reward response goes to Action after the caption is set and before the panel
            // opens.
            eventPanel.Action(response);
            // イベント開始
            eventPanel.Open();

            // 秘書生成
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            }

            // If ConvertEventSerif returns null for the dialogue id, the secretary panel closes
            // and the coroutine ends at once.
            var newSerifs = ConvertEventSerif(serifId);
            if (newSerifs == null)
            {
                secretaryPanel.Close(true);
                yield break;
            }

            secretaryPanel.SetEventSerif(newSerifs);
            secretaryPanel.SetSerifFinishCallBack();

            // 秘書が閉じるまで待つ
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            secretaryPanel.Close(true);
            eventPanel.Close();

        }

        /// <summary>
        /// クライマックスシリーズトーナメント表
        /// </summary>
        /// <returns></returns>
        private IEnumerator CoIntroductionClimax()
        {
            if (SkipMode)
            {
                yield break;
            }
            yield return StartCoroutine(CoCreateSpecificEventPanel(Zentenix.Event.SpecificType.IntroductionClimax, e => eventPanel = e));

            // Climax teams are requested with 2, and the callback passes them to the panel, which
            // opens after WaitTask returns.
            var request = RequestGetClimaxTeams(2, res =>
            {
                eventPanel.Action(res);
            });

            yield return WaitTask(request);

            eventPanel.Open();

            // シナリオ（セイ）	「クライマックスシリーズはトーナメント方式だセイ。ファーストステージは勝ち負けじゃなくて、勝率が高い方が次のステージに行けるセイ！」
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => secretaryPanel = panel));
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            }

            // Dialogue 1631 is used here. A null conversion closes the secretary panel and ends
            // the scene before the wait.
            var newSerifs = ConvertEventSerif(1631);
            if (newSerifs == null)
            {
                secretaryPanel.Close(true);
                yield break;
            }

            secretaryPanel.SetEventSerif(newSerifs);
            secretaryPanel.SetSerifFinishCallBack();

            // 秘書が閉じるまで待つ
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            eventPanel.Close();
        }
    }
}
