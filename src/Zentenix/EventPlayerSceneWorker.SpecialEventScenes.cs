/*
 * Plays the special event scenes: title announcements, comeback totals, fighting, dream scout and
 * guild results, banner slides, trophies and the passport flow. Most scenes follow one path:
 * request data from the server and wait with WaitTask, fill text wildcards, create an event panel
 * whose creation coroutine hands it back through a callback into eventPanel, call Action and Open,
 * create the secretary panel, feed it serif lines, wait for them to end, then close the event
 * panel. The scenes share eventPanel, secretaryPanel, currentEvent and SkipMode. Two responses are
 * cached in fields (titleplayers and allstarsEventResultResponse) so a later call can reuse them.
 * Some scenes only set wildcards and show no panel, and two helpers send requests that report back
 * through response handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;

using HTTP = Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// イベントシーン処理
    /// </summary>
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
    {
        /// <summary>
        /// 称号発表シーン
        /// </summary>
        /// <param name="batter">バッター側ならtrue</param>
        IEnumerator CoSceneTitleAnounced(bool batter)
        {
            // In SkipMode the announcement returns before any panel is created or any request is
            // sent.
            if (SkipMode) yield break;

            // 秘書シーン簡易化のため、ここでは秘書削除のみ
            if (secretaryPanel != null)
            {
                // The old secretary is closed at once and the field is cleared, so the null check
                // further down creates a new secretary after the announcement panel is built.
                secretaryPanel.Close(true);
                secretaryPanel = null;
            }

            // Both branches below overwrite this 0, so the serif id always depends on the batter
            // flag.
            int serifId = 0;    // バッター発表、ピッチャー発表でセリフ変更したい時はこっち

            // 発表用UIパネル表示
            if (batter)
            {
                serifId = 1641;

                // The creation coroutine passes the built panel to the callback. eventPanel is set
                // by the time this yield returns, and the lines after it rely on that.
                yield return StartCoroutine(CoCreateSpecificEventPanel(Event.SpecificType.TitleAnounceBatter, (EventPanel e) =>
                {
                    this.eventPanel = e;
                }));
            }
            else
            {
                serifId = 1642;

                yield return StartCoroutine(CoCreateSpecificEventPanel(Event.SpecificType.TitleAnouncePitcher, (EventPanel e) =>
                {
                    this.eventPanel = e;
                }));
            }

            // 称号取得
            var request = new HTTP.GetTitleAnnounced();
            // titleplayers caches the response between calls. Whichever call finds it null fetches
            // it, and a later call for the other side reuses it without a request.
            if (titleplayers == null)
            {
                // This replaces the empty request created above. The callback stores the
                // response's league rank in currentLeagueRank.
                request = RequestGetTitleAnnounced((HTTP.GetTitleAnnounced.Response res) =>
                {
                    currentLeagueRank = res.leagueRank;
                });
                yield return WaitTask(request);

                // タイトルリスト0番目を正とする
                if (request.response.titleLists.IsNullOrEmpty())
                {
                    // With no titles, the panel just created is closed and no secretary is shown.
                    // titleplayers stays null, so the next call fetches again.
                    eventPanel.Close();
                    yield break;
                }

                // レアリティが存在する称号がある場合は内容取得
                if (!request.response.titleLists.FindAll(x => x.playerInfo.originalPlayerId != 0).IsNullOrEmpty())
                {
                    // The flag is set only inside the callback, and the loop below yields one
                    // frame at a time, so this coroutine stays here until GetOriginalPlayerInfo
                    // reports back.
                    bool isFinish = false;
                    // ids and teams use the same filter in the same order, so entries at one index
                    // belong together. For example, titles with originalPlayerId 0, 12, 0 and 34
                    // give ids [12, 34] and the teamIds of the second and fourth titles.
                    List<long> ids = request.response.titleLists.FindAll(x => x.playerInfo.originalPlayerId != 0).Select(y => y.playerInfo.originalPlayerId).ToList();
                    List<long> teams = request.response.titleLists.FindAll(x => x.playerInfo.originalPlayerId != 0).Select(y => y.playerInfo.teamId).ToList();
                    ProtocolCommon.GetOriginalPlayerInfo(ids, teams, (HTTP.GetOriginalPlayerInfo.Response res) =>
                    {
                        isFinish = true;
                    });
                    while (!isFinish)
                    {
                        yield return null;
                    }
                }

                // The cache is filled only after a fetch that returned at least one title.
                titleplayers = request.response;
            }
            else
            {
                // On the cached path, the empty request object only carries the cached response,
                // so the code below reads request.response the same way on both paths.
                request.response = titleplayers;
            }

            // 称号発表パネル設定
            eventPanel.Action(request.response);
            // Action runs first, so the panel has its content before it opens.
            eventPanel.Open();

            // 秘書表示
            if(secretaryPanel == null)
            {
                // The secretary is normally null here because it was cleared at the top. It opens
                // after SecretaryOpenAnimeDelay.
                yield return StartCoroutine(CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }

            // セリフ設定
            var newSerifs = this.ConvertEventSerif(serifId);
            // If the serif id cannot be converted, both panels close and the scene ends without
            // waiting.
            if (newSerifs == null)
            {
                this.secretaryPanel.Close(true);
                this.eventPanel.Close();
                yield break;
            }
            // After the lines are set, the finish callback is cleared and CoWaitForSecretaryPanel
            // waits until the lines are done. Only then is the event panel closed.
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);

            // セリフ終了待ち
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            // 閉じる
            eventPanel.Close();
        }

        /// <summary>
        /// カムバック勝敗結果
        /// </summary>
        IEnumerator CoSceneComebackSumResult()
        {
            // Any open secretary is closed first. The request below goes out even in SkipMode,
            // because SkipMode is checked only after the response arrives.
            if (this.secretaryPanel != null)
            {
                this.secretaryPanel.Close(true);
                this.secretaryPanel = null;
            }

            // 通信
            HTTP.GetComeBackCommendationSumResult request = new HTTP.GetComeBackCommendationSumResult();
            // The callback is empty. The result is read from request.response once WaitTask
            // returns.
            request = RequestGetComeBackCommendationSumResult((HTTP.GetComeBackCommendationSumResult.Response res) => { });
            yield return WaitTask(request);

            // スキップ中なら演出は実行しない        
            if (SkipMode) yield break;

            // 勝敗数が無いなら表示しない
            if (request.response.resultList.IsNullOrEmpty())
            {        
                // An empty result list ends the scene before any panel or secretary is created.
                yield break;
            }

            // 演出表示
            // 以下はカムバック勝敗結果
            // ペナントの場合は通常の演出
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason)
            {
                // Dリーグスタート結果
                string dLeagueName = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(CommonDefine.League.D);
                // When pennantCnt equals beginnerSeason, the D league class name goes into
                // CommonPennant and the DLeagueSumResult panel is used.
                this.SetWildCard(TextWildCard.CommonPennant, dLeagueName);

                yield return StartCoroutine(this.CoCreateSpecificEventPanel(Event.SpecificType.DLeagueSumResult,
                    (EventPanel e) =>
                    {
                        this.eventPanel = e;
                    }
                ));
            }
            // ビギナー期はビギナーの結果
            else if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt))
            {
                // For the other beginner seasons, the comeBackLeagueInfo entry whose season equals
                // the current pennantCnt gives a leagueRank. It is cast to League, and its class
                // name fills LeagueC.
                this.SetWildCard(TextWildCard.LeagueC , MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((CommonDefine.League)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.comeBackLeagueInfo.Find(x => x.season == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt).leagueRank));
                // CommonPennant gets a fixed text here instead of a league name.
                string cc = GetText(TextId.COMM_COMEBACK_CLASS_BEELINE_WC);
                this.SetWildCard(TextWildCard.CommonPennant, cc);

                yield return StartCoroutine(this.CoCreateSpecificEventPanel(Event.SpecificType.ComebackSumResult,
                    (EventPanel e) =>
                    {
                        this.eventPanel = e;
                    }
                ));
            }
            // そうで無い場合Dリーグ
            else
            {
                // Every other season gets the D league name and the same DLeagueSumResult panel as
                // the first branch.
                this.SetWildCard(TextWildCard.CommonPennant, MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(CommonDefine.League.D));
                // イベント画面を開く
                yield return StartCoroutine(this.CoCreateSpecificEventPanel(Event.SpecificType.DLeagueSumResult,
                    (EventPanel e) =>
                    {
                        this.eventPanel = e;
                    }
                ));
            }

            // 優勝賞金
            this.SetWildCard(TextWildCard.YenNum, string.Format("{0:#,0}", request.response.income));

            // 内容設定
            eventPanel.Action(request.response);
            // The YenNum wildcard set before Action formats income with the pattern {0:#,0}, so
            // 1234567 becomes "1,234,567" and 0 stays "0".
            eventPanel.Open();

            // 秘書表示
            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            // The secretary is created on every path that gets this far, since it was closed at
            // the top.
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // This scene uses the fixed serif id 1643 rather than a value from currentEvent.
            var newSerifs = this.ConvertEventSerif(1643);

            // 演出終了
            if (newSerifs == null)
            {
                this.eventPanel.Close();
                yield break;
            }

            // 秘書表示
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // The event panel closes only after the secretary's lines have finished.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());


            // 閉じる
            this.eventPanel.Close();
        }

        /// <summary>
        /// 配分金
        /// </summary>
        IEnumerator CoSceneAlotment()
        {
            //最後のシーズンの終わりが配分入りなので、終了シーズンを取得
            int season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 7 ? MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt : MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt - 1;

            // The season is pennantCnt when pennantDay is 7, otherwise pennantCnt - 1. For
            // example, with pennantCnt 5, day 7 gives season 5 and day 3 gives 4. The callback
            // puts yp into YenNum without digit grouping.
            var request = RequestGetFriendReward(season,
                (HTTP.GetFriendReward.Response res) =>
                {
                    this.SetWildCard(TextWildCard.YenNum, res.yp.ToString());
                }
            );

            // This scene only waits for the reward request to fill the wildcard; it creates no
            // panel.
            yield return WaitTask(request);
        }

        /// <summary>
        /// ついくだまパスポート
        /// </summary>
        IEnumerator CoSceneTsukudamaPassport()
        {
            // The skip helper is hidden for the whole passport flow. It is shown again at the end
            // on both the shown and the skipped path.
            MonoBehaviourSingleton<EventSkipHelper>.Instance.Hide();

            HTTP.GetTsukudamaPassportData.Response res = null;
            // The response arrives through the callback. res stays null if the callback never
            // passes a value, and then the passport scene is skipped.
            yield return StartCoroutine(RequestTsukudamaPassport(r => {
                res = r;
            }));

            // パスポートFL開始
            AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            // Without a UI system or without data, the passport scene is not created, but the skip
            // helper is still restored below.
            if(uiSystem != null && res != null)
            {
                bool isTsukudamaPassport = true;
                // The scene manager is created and added before the handlers are attached. Its
                // onInitialized handler looks the scene up again through GetUIScene and starts it
                // with the fetched response.
                var sceneManager = TsukudamaPassportSceneManager.CreateSceneManager(null);
                uiSystem.AddUIScene(sceneManager);
                sceneManager.onInitialized += (s, a) => {
                    var cSceneManager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<TsukudamaPassportSceneManager>();
                    cSceneManager.Start(res);
                };

                // Closing the passport scene clears the flag that the loop below polls.
                sceneManager.onClosed += (s, a) => {
                    isTsukudamaPassport = false;
                };

                // This waits one frame at a time until the passport scene reports that it has
                // closed.
                while (isTsukudamaPassport)
                {
                    yield return null;
                }
            }

            MonoBehaviourSingleton<EventSkipHelper>.Instance.Show();
        }


        /// <summary>
        /// ガキ闘開始
        /// </summary>
        IEnumerator CoStartFightingEvent()
        {
            // SkipMode is checked here and again inside CoBannerSlide.
            if (SkipMode) yield break;

            // This runs the shared banner slide with the GekitoJapan banner scene.
            yield return StartCoroutine(this.CoBannerSlide(BannerManager.Scene.GekitoJapan));
        }

        /// <summary>
        /// ガキ闘終了
        /// </summary>
        IEnumerator CoSceneFinishFighting()
        {
            // 通信
            var request = this.RequestGetEventLog();
            // The event log request is sent even in SkipMode. The skip check comes only after the
            // matching log is found.
            yield return WaitTask(request);

            // 成功ではない場合終了
            if (!request.isSuccess) yield break;

            // ログが無い場合は終了
            if (request.response.eventLogs.IsNullOrEmpty()) yield break;

            // ガキ闘のログ探索
            var log = request.response.eventLogs.Find(x => x.eventId == currentEvent.eventId);

            // なかったら終了
            if (log == null) yield break;

            // After the skip check, rank is the first textValues value cast to int, or 0 when the
            // list is empty; for example, a value of 3.0 gives 3. It is turned into standing text
            // for the GekitoResult wildcard.
            if (SkipMode) yield break;

            // 勝敗数取得
            int rank = log.textValues.IsNullOrEmpty() ? 0 : (int)log.textValues[0].value;

            // ワイルドカード設定
            this.SetWildCard(TextWildCard.GekitoResult, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rank, TextManager.LangType.None));

            // 秘書セリフ
            // ガキ闘イベント画像サンプル実装も兼ねて
            var newSerifs = this.ConvertEventSerif(currentEvent.serifs1);
            // A serif id that cannot be converted ends the scene before any panel is created.
            if (newSerifs == null)
            {
                yield break;
            }

            // イベント表示
            yield return this.CoCreateEventPanel(currentEvent.imageId, (EventPanel e) => { this.eventPanel = e; });
            // The panel gets the whole log entry found for currentEvent.eventId.
            eventPanel.Action(log);
            eventPanel.Open();

            // Here the secretary is created without first closing one that may already exist.
            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // セリフ設定
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // The event panel closes only after the lines have finished.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());


            // 閉じる
            this.eventPanel.Close();
        }

        /// <summary>
        /// バナースライドイベント
        /// </summary>
        IEnumerator CoBannerSlide(BannerManager.Scene scene)
        {
            // Every banner event passes through here, so this skip check covers callers that do
            // not check SkipMode themselves.
            if (SkipMode) yield break;

            // X of Happrinessはこれでシーンチェンジ
            if (currentEvent.optionUrl.Length == 0)
            {
                // An empty optionUrl ends the scene before anything is shown.
                yield break;
            }

            // 秘書セリフ
            // X of Happrinessイベント画像サンプル実装も兼ねて
            var newSerifs = this.ConvertEventSerif(currentEvent.serifs1);
            // Serif conversion is checked before the panel is created, so a failure leaves nothing
            // open.
            if (newSerifs == null)
            {
                yield break;
            }

            yield return this.CoCreateEventPanel(currentEvent.imageId,
                (EventPanel e) =>
                {
                    this.eventPanel = e;
                }
            );
            
            // The banner scene chosen by the caller is stored after the panel exists and before
            // Action receives the URL.
            EventBannerScene = scene;

            // 内容設定
            eventPanel.Action(currentEvent.optionUrl);
            // Action gets the optionUrl string itself rather than a response object.
            eventPanel.Open();

            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // セリフ設定
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // Wait for the secretary lines, then close the event panel.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());

            // 閉じる
            eventPanel.Close();
        }

        /// <summary>
        /// プラチナ速報
        /// </summary>
        IEnumerator CoScenePlatinumEndPreview()
        {
            // Nothing is done in SkipMode.
            if (SkipMode) yield break;
            // A null or empty platinumEndAt ends the scene without setting the Day wildcard.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.platinumEndAt == null || MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.platinumEndAt.Length <= 0) yield break;

            // とりあえず今日からの日数を文中に含みます。
            var request = ProtocolCommon.RequestGetGameDateTime();
            // The game date-time request is awaited before RealServerTime is read on the next
            // line.
            yield return WaitTask(request);
            DateTime now = RealServerTime.GetCurrentRealTime();
            // DateTime.Parse reads the string with the current culture and throws a
            // FormatException if it cannot parse it.
            DateTime end = DateTime.Parse(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.platinumEndAt);

            // 日数計算
            // UIのShowのTimeSpanより取得すると、ものによっては2時間などズレる可能性があるため。
            TimeSpan ts = end.Subtract(now);

            // 1日増やす
            int day = ts.Days + 1;

            // ter_termは日付が変わると数値が2になる。
            if (ts.Days <= 0)
            {
                // day is ts.Days + 1, but at least 1. For example, 3 days 5 hours left gives Days
                // 3 and day 4, while 10 hours left gives Days 0 and day 1. Because Days truncates
                // toward zero, an end time half a day in the past also gives 0, and any Days of 0
                // or less becomes 1.
                day = 1;
            }

            // 書き換え
            SetWildCard(TextWildCard.Day, day.ToString());
        }

        /// <summary>
        /// Requests the league rank reward with the argument 1. It fills LeagueRankC with the
        /// reward texts joined by commas and LeagueCSerif with a line chosen by leagueRankType, and
        /// shows no panel itself.
        /// </summary>
        IEnumerator CoSceneLeagueRankChangeFirst()
        {
            // 通信
            var request = this.RequestGetLeagueRankReward(1);
            yield return WaitTask(request);

            // 報酬内容説明書き換え
            string rewardItems = string.Empty;
            // A comma goes in front of each new item once the string is not empty, so rewards "A"
            // and "B" give "A,B".
            foreach (var info in request.response.rewardList)
            {
                if (rewardItems != null && rewardItems.Length > 0)
                {
                    rewardItems += ",";
                }

                string reward = CreateRewardText(info);
                if (reward != null && reward.Length > 0)
                {
                    rewardItems += reward;
                }
            }
            this.SetWildCard(TextWildCard.LeagueRankC, rewardItems);

            // 秘書セリフ書き換え
            string secretaryText = string.Empty;
            // leagueRankType values 2 to 5 choose the C, B, A and S texts. Type 6 and any other
            // value leave the serif wildcard empty.
            switch (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType)
            {
                case 2:
                    secretaryText = this.GetText(TextId.EVENT_LEAGUE_RANK_DETERMINED_C);
                    break;
                case 3:
                    secretaryText = this.GetText(TextId.EVENT_LEAGUE_RANK_DETERMINED_B);
                    break;
                case 4:
                    secretaryText = this.GetText(TextId.EVENT_LEAGUE_RANK_DETERMINED_A);
                    break;
                case 5:
                    secretaryText = this.GetText(TextId.EVENT_LEAGUE_RANK_DETERMINED_S);
                    break;
                case 6:
                    secretaryText = string.Empty;
                    break;
            }
            // The wildcard is set even when the chosen text is empty.
            this.SetWildCard(TextWildCard.LeagueCSerif, secretaryText);
        }

        /// <summary>
        /// ドリームスカウト開始
        /// </summary>
        IEnumerator CoStartDreamScout()
        {
            // SkipMode is checked here and again inside CoBannerSlide.
            if (SkipMode) yield break;

            // This runs the shared banner slide with the DreamScout banner scene.
            yield return StartCoroutine(this.CoBannerSlide(BannerManager.Scene.DreamScout));
        }

        /// <summary>
        /// ドリームスカウト終了
        /// </summary>
        IEnumerator CoSceneFinishDreamScout()
        {
            // 通信
            var request = this.RequestGetEventLog();
            // Same flow as the fighting finish: fetch the log, find the entry for
            // currentEvent.eventId, then show it.
            yield return WaitTask(request);

            // 成功ではない場合終了
            if (!request.isSuccess) yield break;

            // ログが無い場合は終了
            if (request.response.eventLogs.IsNullOrEmpty()) yield break;

            // ドリームスカウトのログ探索
            var log = request.response.eventLogs.Find(x => x.eventId == currentEvent.eventId);

            // なかったら終了
            if (log == null) yield break;

            // The skip check comes after the log lookup, so the request is still made in SkipMode.
            if (SkipMode) yield break;

            // 勝敗数取得
            int rank = log.textValues.IsNullOrEmpty() ? 0 : (int)log.textValues[0].value;

            // ワイルドカード設定
            this.SetWildCard(TextWildCard.GekitoResult, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rank, TextManager.LangType.None));

            // 秘書セリフ
            // ガキ闘イベント画像サンプル実装も兼ねて
            var newSerifs = this.ConvertEventSerif(currentEvent.serifs1);
            // This scene also writes its standing text into GekitoResult. A serif id that cannot
            // be converted ends it before any panel.
            if (newSerifs == null)
            {
                yield break;
            }

            // イベント表示
            yield return this.CoCreateEventPanel(currentEvent.imageId, (EventPanel e) => { this.eventPanel = e; });
            // The matching log entry is the panel's content.
            eventPanel.Action(log);
            eventPanel.Open();

            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // セリフ設定
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // The event panel closes only after the lines have finished.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());


            // 閉じる
            this.eventPanel.Close();
        }

        /// <summary>
        /// 自由度の高い秘書パネル
        /// </summary>
        private IEnumerator CoFlexibleSecretary()
        {
            // 通信
            HTTP.GetFlexibleSecretaryInfo service = RequestGetFlexibleSecretaryInfo(currentEvent.optionEventId);
            // The info request uses currentEvent.optionEventId and is awaited even in SkipMode. A
            // failed request ends the scene.
            yield return WaitTask(service);
            // 成功ではない場合終了
            if (!service.isSuccess) yield break;

            // After the fetch, SkipMode stops the scene before any panel is built.
            if (SkipMode) yield break;

            // 取得した情報
            HTTP.GetFlexibleSecretaryInfo.Response res = service.response;

            // イベント表示
            yield return this.CoCreateSpecificOperationEventPanel((Zentenix.Define.Event.SpecificOperation)currentEvent.specificOperation, (EventPanel e) => { this.eventPanel = e; });

            // The banner scene is set to FlexibleSecretary before the panel gets its image URL.
            EventBannerScene = BannerManager.Scene.FlexibleSecretary;

            // 内容設定
            eventPanel.Action(service.response.imageUrl);
            // The panel's content is the image URL from the response.
            eventPanel.Open();
            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            // The lines come from the response's serifs in their order. Each keeps its imageId,
            // and its text goes through ConvertHtmlTag; ConvertEventSerif and its null check are
            // not used here.
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // 返された情報から、表示するセリフ制御用の情報を作成。
            var serifs = service.response.serifs.Select
            (
                s => new SecretaryPanel.Serif()
                {
                    ImageId = s.imageId,
                    Message = TextManager.ConvertHtmlTag(s.serif),
                }
            ).ToArray();

            // イベントセリフ表示
            this.secretaryPanel.SetEventSerif(serifs);
            // セリフ終了コールバック設定
            secretaryPanel.SetSerifFinishCallBack(null);
            // セリフ終了を待つ
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());

            // 閉じる
            eventPanel.Close();
        }

        /// <summary>
        /// 玄人イベント
        /// </summary>
        /// <param name="type">ゲームタイプ</param>
        /// <param name="league">リーグ</param>
        IEnumerator CoSceneTorophy(CommonDefine.GameType type, CommonDefine.League league)
        {
            // Open panels are closed first, but their fields are not cleared here.
            if (secretaryPanel != null)
            {
                secretaryPanel.Close(true);
            }
            if (eventPanel != null)
            {
                eventPanel.Close();
            }

            // Action receives type then league, in that order, as one object array.
            var infoList = new object[] { type, league };

            // 玄人演出
            if ((int)league > 2)
            {
                // The trophy panel is shown only when the league's int value is above 2; otherwise
                // the scene ends after closing the panels.
                yield return StartCoroutine(CoCreateSpecificEventPanel(Event.SpecificType.Torophy, (EventPanel p) => { eventPanel = p; }));

                // Each game type listed sets both the TorophyGameName wildcard and the panel
                // title.
                switch (type)
                {
                    case CommonDefine.GameType.Pennant:
                        SetWildCard(TextWildCard.TorophyGameName, GetText(Zentenix.TextId.COMM_PENNANT));
                        eventPanel.SetTitle(GetText(TextId.EVENT_TITLE_TOROPHY_PENNANT));
                        break;
                    case CommonDefine.GameType.InterLeague:
                        SetWildCard(TextWildCard.TorophyGameName, GetText(Zentenix.TextId.COMM_INTERLEAGUE));
                        eventPanel.SetTitle(GetText(TextId.EVENT_TITLE_TOROPHY_INTERLEAGUE));
                        break;
                    case CommonDefine.GameType.Climax:
                        SetWildCard(TextWildCard.TorophyGameName, GetText(Zentenix.TextId.COMM_CLIMAX_TOURNAMENT));
                        eventPanel.SetTitle(GetText(TextId.EVENT_TITLE_TOROPHY_CLIMAX));
                        break;
                    case CommonDefine.GameType.KnockOut:            // チャンピオンシリーズ
                        SetWildCard(TextWildCard.TorophyGameName, GetText(Zentenix.TextId.COMM_CHAMPION_SERIES));
                        eventPanel.SetTitle(GetText(TextId.EVENT_TITLE_TOROPHY_CHAMPION));
                        break;
                    default:
                        // Any other game type ends the scene with the created panel not opened.
                        yield break;
                }

                // Content is set before Open, as in the other scenes.
                eventPanel.Action(infoList);
                eventPanel.Open();

                // The secretary lines come from the torophySerifId field.
                yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

                // セリフ設定
                this.secretaryPanel.SetEventSerif(this.ConvertEventSerif(torophySerifId));

                // セリフ設定
                this.secretaryPanel.SetSerifFinishCallBack(null);
                // This scene ends once the lines have finished.
                yield return StartCoroutine(this.CoWaitForSecretaryPanel());
            }

        }

        /// <summary>
        /// ギルド戦開始
        /// </summary>
        IEnumerator CoStartOwnerGuildEvent()
        {
            // SkipMode is checked here and again inside CoBannerSlide.
            if (SkipMode) yield break;

            // This runs the shared banner slide with the GuildGvG banner scene.
            yield return StartCoroutine(this.CoBannerSlide(BannerManager.Scene.GuildGvG));
        }

        /// <summary>
        /// ギルド戦終了
        /// </summary>
        IEnumerator CoSceneFinishOwnerGuildEvent(bool personal)
        {
            // 通信
            HTTP.GetEventAllStarsResult request = allstarsEventResultResponse == null ? RequestAllStarResult() : new HTTP.GetEventAllStarsResult();

            // Only on a cache miss is the request sent and awaited; its callback stores the
            // response in allstarsEventResultResponse. On a hit, a new request object is filled
            // with the cached response and marked successful.
            if (allstarsEventResultResponse == null)
            {
                yield return WaitTask(request);
            }
            else
            {
                request.response = allstarsEventResultResponse;
                // The cached path skips the network entirely.
                request.isSuccess = true;
            }

            // 成功ではない場合終了
            if (!request.isSuccess) yield break;

            // リザルトが無い場合終了
            if (request.response == null) yield break;

            // 結果取得
            int rank = personal ? request.response.eventRank : request.response.guildEventRank;

            // ワイルドカード設定
            this.SetWildCard(TextWildCard.GekitoResult, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rank, TextManager.LangType.None));

            // 秘書セリフ
            var newSerifs = this.ConvertEventSerif(currentEvent.serifs1);
            // Above, personal chooses eventRank and otherwise guildEventRank; that rank becomes
            // the GekitoResult standing text. A serif id that cannot be converted ends the scene
            // before the panel.
            if (newSerifs == null)
            {
                yield break;
            }

            // イベント表示
            yield return this.CoCreateEventPanel(currentEvent.imageId, (EventPanel e) => { this.eventPanel = e; });
            // Action receives the response and the personal flag, in that order.
            var infoList = new object[] { request.response, personal };
            eventPanel.Action(infoList);
            eventPanel.Open();

            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // セリフ設定
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // The event panel closes only after the lines have finished.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());


            // 閉じる
            this.eventPanel.Close();
        }

        /// <summary>
        /// オールスター結果取得
        /// </summary>
        private HTTP.GetEventAllStarsResult RequestAllStarResult(System.Action<HTTP.GetEventAllStarsResult.Response> onAction = null)
        {
            // On a cache miss, this sends the request and returns it at once; the callback then
            // stores the response and passes it to onAction. On a hit, it returns a request
            // already filled and marked successful, and onAction is not called.
            var request = new HTTP.GetEventAllStarsResult();

            if (allstarsEventResultResponse == null)
            {
                ProtocolManager.RequestUsual<HTTP.GetEventAllStarsResult>
                (
                    request,
                    s =>
                    {
                        var response = s.response;
                        allstarsEventResultResponse = response;

                        if (onAction != null)
                        {
                            onAction(response);
                        }
                    }
                );
            }
            else
            {
                request.response = allstarsEventResultResponse;
                request.isSuccess = true;
            }

            // The caller waits on the returned request with WaitTask only when the cache was
            // empty.
            return request;
        }

        /// <summary>
        /// ギルド報酬ボックス演出
        /// </summary>
        IEnumerator CoSceneGuildOpenTreasure()
        {
            // 秘書セリフ
            // ガキ闘イベント画像サンプル実装も兼ねて
            var newSerifs = this.ConvertEventSerif(currentEvent.serifs1);
            // Serif conversion is checked first, so a failure leaves no panel open.
            if (newSerifs == null)
            {
                yield break;
            }

            // イベント表示
            yield return StartCoroutine(this.CoCreateSpecificOperationEventPanel((Zentenix.Define.Event.SpecificOperation)currentEvent.specificOperation, (EventPanel panel) => { this.eventPanel = panel; }));
            
            // パネルできてない
            if (eventPanel == null)
            {
                // If no panel is available, the scene ends before the title change and Open.
                yield break;
            }

            // テキストを広告に変更
            if (eventPanel.TitleLabel != null)
            {
                // The title label, when present, is replaced with the treasure box text.
                eventPanel.TitleLabel.text = GetText(TextId.GUILD_TREASURE_BOX_OPEN_INFORMATION);
            }

            // This panel opens without an Action call.
            eventPanel.Open();
            yield return StartCoroutine(this.CoCreateSecretaryPanel(panel => { this.secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // セリフ設定
            this.secretaryPanel.SetEventSerif(newSerifs);

            // セリフ設定
            this.secretaryPanel.SetSerifFinishCallBack(null);
            // The event panel closes only after the lines have finished.
            yield return StartCoroutine(this.CoWaitForSecretaryPanel());


            // 閉じる
            this.eventPanel.Close();
        }

        /// <summary>
        /// ペナントのシーズン結果一覧を取得
        /// </summary>
        private void RequestGetResultsList(Action onAction)
        {
            // Sends the season results request. The response handler below fills the wildcards and
            // then calls onAction.
            var request = new HTTP.GetResultsList();
            ProtocolManager.Request(request);
            request.onReceiveResponse += (s) =>
            {
                // Status 0 fills the win, loss, draw and point wildcards. Any other status shows a
                // server error dialog.
                var response = s.responseObject as HTTP.GetResultsList.Response;
                if (response.status == 0)
                {
                    SetWildCard(TextWildCard.CommonWin, response.win.ToString());
                    SetWildCard(TextWildCard.CommonLose, response.lose.ToString());
                    SetWildCard(TextWildCard.CommonDraw, response.draw.ToString());
                    SetWildCard(TextWildCard.YenNum, response.point.ToString());
                    // The game count is the sum of the three; for example, 10 wins, 7 losses and 1
                    // draw set SeasonNum to "18".
                    int game = response.win + response.lose + response.draw;
                    SetWildCard(TextWildCard.SeasonNum, game.ToString());
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }

                // onAction runs after the response on both the success and the error path.
                if (onAction != null)
                {
                    onAction();
                }
            };
        }

        /// <summary>
        /// イベント確認済みリクエスト
        /// </summary>
        private void RequestEventConfirmed(long eventId)
        {
            // The request carries a one-entry list holding only the given eventId.
            var list = new Param.UserEventList();
            list.eventId = eventId;

            var request = new HTTP.EventConfirmed();
            request.request.userEvent = new List<Param.UserEventList>();
            request.request.userEvent.Add(list);

            // The caller gets no callback; the result is only checked in the handler below.
            ProtocolManager.Request(request);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as HTTP.EventConfirmed.Response;
                // Status 0 needs no further action. Any other status shows a server error dialog.
                if (response.status == 0)
                {
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }
            };
        }

    }
}
