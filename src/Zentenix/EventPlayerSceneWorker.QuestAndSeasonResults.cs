/*
 * Plays the post-event notice scenes for quest clears and season results. Each coroutine shows a
 * secretary panel that speaks serifs and an event panel, then sends a server request. It waits for
 * the reply, either by polling a local flag set in the callback or through WaitTask. It then
 * passes the reply to the panel with Action and opens it. The coroutines share the secretaryPanel
 * and eventPanel fields, so each one reassigns them as it creates panels, and later steps such as
 * CoIncomingSeasonReward use whatever panels the caller left in those fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Event;
using ItemInfo = Zentenix.ProtocolService.Param.ItemInfo;
using SpecificOperation = Zentenix.Define.Event.SpecificOperation;

namespace Zentenix
{
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
    {
        /// <summary>
        /// Shows the achievement-quest clear notice. When exactly one quest is cleared it gets a
        /// single-quest panel, and when several are cleared it gets a multi-quest panel. It then
        /// claims all rewards with one bulk present request.
        /// </summary>
        IEnumerator CoSceneAchieveQuestClearEvent()
        {
            // The request callback sets this flag, and the loops below poll it once per frame
            // until the reply has arrived.
            var isFinish = false;
            // SkipMode == true
            if (SkipMode)
            {
                // In skip mode the quest info is still requested and awaited, but no panel is
                // built or shown.
                RequestGetQuestInfo(QuestEventType.AchievementsQuest, response =>
                {
                    isFinish = true;
                });

                while (!isFinish)
                {
                    yield return null;
                }
                yield break;
            }

            // 秘書を作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => {secretaryPanel = panel;}));
            // questType is fixed to the achievement quest type in this method, so the info and
            // bulk present requests below both use it.
            var questType = QuestEventType.AchievementsQuest;
            var eventType = SpecificType.AchievementsQuestClear;
            questType = QuestEventType.AchievementsQuest;

            // 新規達成報酬受取画面
            yield return StartCoroutine(CoCreateSpecificEventPanel(eventType, panel => { eventPanel = panel; }));
            // 受け取るものがあるか調べる
            int counter = 0;
            // counter counts the entries whose clear field is 1. For example, a reply of three
            // entries with clear values 1, 0, 1 gives counter 2, which takes the multi branch.
            RequestGetQuestInfo(questType, response =>
            {
                counter = response.Where(e => e.clear == 1).Count();
                // With one cleared entry, that entry is wrapped in a QuestClearReceiver. Action is
                // called before clear is changed, so the panel reads the entry with clear still 1.
                if (counter == 1)
                {
                    var info = response.Where(e => e.clear == 1).First();
                    var receiver = new EventPanelQuestClear.QuestClearReceiver();
                    receiver.questType = questType;
                    receiver.info = info;
                    eventPanel.Action(receiver);
                    // Changes the entry's clear field to 2 after the panel has received it.
                    receiver.info.clear = 2;
                }
                else if (counter > 1)
                {
                    // The multi receiver is given the whole reply list, including entries that are
                    // not cleared.
                    var requestInfo = new EventPanelQuestClear.AchieveClearMultiReceiver();
                    requestInfo.infoList = response;
                    eventPanel.Action(requestInfo);
                }
                isFinish = true;
            });

            // リクエストが終わるまでは処理保留
            while (!isFinish)
            {
                yield return null;
            }

            // No cleared entry means there is nothing to show. The panels were already created at
            // this point but are never opened.
            if (counter == 0)
            {
                yield break;
            }

            // ここでAPIに払う対応する報酬
            var bulkPresentRequest = RequestGetQuestBulkPresent(questType);
            yield return WaitTask(bulkPresentRequest);

            // The secretary panel opens after SecretaryOpenAnimeDelay. The sound plays and the
            // coroutine then waits until the secretary's serifs are done.
            eventPanel.Open();
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            SeHandler.Instance.Play(150);
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            eventPanel.Close();

        }

        /// <summary>
        /// Shows one rookie or daily quest clear per pass, then starts itself again for the next
        /// one. Every specificType other than RookieQuesClear and DailyQuesClear keeps the rookie
        /// quest type and the Dummy panel type.
        /// </summary>
        IEnumerator CoSceneQuestClearEvent(SpecificOperation specificType)
        {
            var isFinish = false;
            // The receiver is created outside the request callback because the present request
            // below reads its questId and questLv.
            var receiver = new EventPanelQuestClear.QuestClearReceiver();
            var questType = QuestEventType.RookieQuest;
            var eventType = SpecificType.Dummy;

            // RookieQuesClear keeps the rookie quest type and selects the rookie panel.
            // DailyQuesClear switches both the panel type and the quest type to daily.
            if (specificType == SpecificOperation.RookieQuesClear)
            {
                eventType = SpecificType.RookieQuestClear;
            }
            else if (specificType == SpecificOperation.DailyQuesClear)
            {
                eventType = SpecificType.DailyQuestClear;
                questType = QuestEventType.DailyQuest;
            }


            // SkipMode == true
            if (SkipMode)
            {
                // The skip path requests and awaits the quest info but shows nothing, and it does
                // not start the repeat pass at the end.
                RequestGetQuestInfo(questType, response =>
                {
                    isFinish = true;
                });

                while (!isFinish)
                {
                    yield return null;
                }

                yield break;
            }


            // 秘書を作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));

            // 新規達成報酬受取画面
            if (eventType != SpecificType.Dummy)
            {
                // For Dummy no specific panel is created here, so eventPanel keeps whatever panel
                // it held before.
                yield return StartCoroutine(CoCreateSpecificEventPanel(eventType, panel => { eventPanel = panel; }));
            }

            // 受け取るものがあるか調べる
            int counter = 0;
            // Only the first entry with clear equal to 1 is handled, even when counter is above 1.
            // The rest are left for the repeat pass at the end.
            RequestGetQuestInfo(questType, response =>
            {
                counter = response.Where(e => e.clear == 1).Count();
                if (counter > 0)
                {
                    var info = response.Where(e => e.clear == 1).First();
                    receiver.questType = questType;
                    receiver.info = info;
                    eventPanel.Action(receiver);
                    // The clear field is changed to 2 only on the entry held locally. The next
                    // pass gets a fresh reply from the server.
                    receiver.info.clear = 2;
                }
                isFinish = true;
            });

            // リクエストが終わるまでは処理保留
            while (!isFinish)
            {
                yield return null;
            }

            // A pass that finds no cleared entry ends the chain of repeat passes here.
            if (counter == 0)
            {
                yield break;
            }
            
            // ここでAPIに払う対応する報酬
            if (specificType != SpecificOperation.DailyQuesClear)
            {
                // Rookie clears send a present request for this quest's id and level. Daily clears
                // skip the present request altogether.
                var presentRequest = RequestGetQuestPresent(questType, receiver.info.questId, receiver.info.questLv);
                yield return WaitTask(presentRequest);
            }

            // The open, serif and wait steps match the achievement flow, but here the secretary
            // panel is also closed afterwards.
            eventPanel.Open();
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            SeHandler.Instance.Play(150);
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            eventPanel.Close();
            secretaryPanel.Close();

            // The coroutine waits for itself again with the same specificType, so cleared quests
            // are shown one after another. The chain stops only once a reply holds no entry with
            // clear equal to 1.
            yield return StartCoroutine(CoSceneQuestClearEvent(specificType));
        }

        /// <summary>
        /// Shows the all-quests-cleared reward. Only DailyQuesClear switches it to the daily quest
        /// type, the daily panel type and the Day receiver type, and every other value stays on the
        /// rookie defaults.
        /// </summary>
        IEnumerator CoSceneAllQuestClear(SpecificOperation specificOperation = SpecificOperation.RookieQuestAllClear)
        {
            // SkipMode == true
            if (SkipMode)
            {
                // In skip mode it exits at once, with no request at all.
                yield break;
            }


            // 秘書を作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));

            var questType = QuestEventType.RookieQuest;
            var receiver = new EventPanelQuestClear.AllClearReceiver();
            var specificType = SpecificType.RookieQuestAllClear;

            if (specificOperation == SpecificOperation.DailyQuesClear)
            {
                questType = QuestEventType.DailyQuest;
                specificType = SpecificType.DailyQuestClear;
                //日課クエスト
                receiver.type = CommonDefine.QuestType.Day;
            }

            // 全クエストクリア
            yield return StartCoroutine(CoCreateSpecificEventPanel(specificType, panel => { eventPanel = panel; }));

            var questClear = true;
            // The all-clear info request keeps only the first entry of the reply. An empty reply
            // sets questClear to false.
            var request = RequestGetQuestAllClearInfo(questType, response =>
            {
                if (response.Count > 0)
                {
                    receiver.presentInfo = response[0];
                }
                else
                {
                    questClear = false;
                }
            });
            yield return WaitTask(request);
            // If nothing is cleared, the coroutine stops after the panels are created but before
            // Action is called or any panel is opened.
            if (!questClear)
            {
                yield break;
            }

            // The panel receives the receiver before the present request, so its content is set
            // before the claim is sent.
            eventPanel.Action(receiver);

            // ここでAPIに払う対応する報酬
            var presentRequest = RequestGetQuestPresent(questType, 0, 0, 1);
            // The present request for the whole set is awaited before the panel is opened.
            yield return WaitTask(presentRequest);

            eventPanel.Open();
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            SeHandler.Instance.Play(150);
            yield return StartCoroutine(CoWaitForSecretaryPanel());

            eventPanel.Close();
            secretaryPanel.Close();
        }

        /// <summary>
        /// ペナント成績通知
        /// </summary>
        IEnumerator CoScenePennantResult()
        {
            // SkipMode == true
            if (SkipMode)
            {
                // In skip mode no pennant result is requested or shown.
                yield break;
            }

            // Scene value 1 is stored on the receiver, and the same value is passed to
            // RequestGetEventTeamResult, so the panel and the request agree on it.
            var isFinish = false;
            var receiver = new EventPanelResult.ResultReceiver();
            receiver.scene = 1;

            //  ペナント終戦時の順位・所属・成績を取得
            RequestGetEventTeamResult(receiver.scene, (response) =>
            {
                // Region and resultList are copied from the reply. Later steps read the season and
                // leagueRank from region and the rank from resultList.
                receiver.region = response.region;
                receiver.result = response.resultList;
                isFinish = true;

            });
            while (!isFinish)
            {
                yield return null;
            }
            
            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // The season wildcard is set before the serifs that follow in this scene, which draw
            // on this reply.
            SetWildCard(TextWildCard.Season, receiver.region.season.ToString());
            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);
            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));
            eventPanel.Open();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close();

            // Second stage. A specific PennantResult panel replaces the image panel in eventPanel
            // and receives the team result.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantResult, panel => { eventPanel = panel; }));
            // Waits one frame between creating the result panel and passing it the receiver.
            yield return null;
            eventPanel.Action(receiver);
            eventPanel.Open();

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            

            eventPanel.Close();


            // The title announcements run twice, first with true and then with false, before the
            // season reward step.
            yield return StartCoroutine(CoSceneTitleAnounced(true));
            yield return StartCoroutine(CoSceneTitleAnounced(false));

            // The secretary panel created for the second serif is still open here, and
            // CoIncomingSeasonReward speaks through it.
            yield return StartCoroutine(CoIncomingSeasonReward(CommonDefine.RewardType.Season,
                receiver.region.season));

            // 優勝の場合トロフィーセリフ
            // ランク外である場合は何もない
            if (receiver.result.IsNullOrEmpty() == false && receiver.result[0].rank == 1)
            {
                // Only a first entry with rank 1 shows the trophy scene, using the region's
                // leagueRank cast to League. For example, a first entry with rank 2 skips it, and
                // a null or empty list skips it as well.
                yield return StartCoroutine(CoSceneTorophy(CommonDefine.GameType.Pennant, (CommonDefine.League)receiver.region.leagueRank));
            }

        }

        /// <summary>
        /// Claims and shows incoming rewards for a reward type and season. It needs secretaryPanel
        /// to be set already, because it never creates one itself.
        /// </summary>
        private IEnumerator CoIncomingSeasonReward(CommonDefine.RewardType rewardType, int season)
        {
            // プレシーズン途中参加組
            var service = RequestGetIncomingSeasonReward(rewardType, season);
            // A failed request and a reply with no rewards both end the coroutine quietly, with no
            // panel shown.
            yield return WaitTask(service);
            if (!service.isSuccess)
            {
                yield break;
            }

            if (service.response.rewards.IsNullOrEmpty())
            {
                yield break;
            }

            // The reward list goes straight to an item-get panel, which is opened before the serif
            // plays.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantItemGet, e => eventPanel = e));
            eventPanel.Action(service.response.rewards);
            eventPanel.Open();

            // The serif is chosen by reward type. Season gets one fixed serif, and every other
            // type gets the league-win serif.
            int serif;

            // プレシーズン
            if (rewardType == CommonDefine.RewardType.Season)
            {
                serif = 1644;
            }
            // リーグ戦優勝
            else
            {
                serif = 1661;
                string textId;
                // The championship name wildcard is filled only when the current event's
                // specificOperation has an entry in the name dictionary. Otherwise the wildcard
                // keeps its earlier value.
                if (conpetitionNameDictionary.TryGetValue(currentEvent.specificOperation, out textId))
                {
                    SetWildCard(TextWildCard.Championship, GetText(textId));
                }
            }

            // The panel is closed after the secretary's serif finishes, but the secretary panel is
            // left open.
            secretaryPanel.SetEventSerif(ConvertEventSerif(serif), null); // リーグ戦秘書
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
        }

        /// <summary>
        /// クライマックスシリーズ終戦結果
        /// 勝ち
        /// </summary>
        IEnumerator CoSceneClimaxResult()
        {
            // SkipMode == true
            if (SkipMode)
            {
                // In skip mode the climax result is neither requested nor shown.
                yield break;
            }

            var isFinish = false;

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null); 

            // The receiver is created early, but it is filled only later by the type-3 team result
            // request.
            var winningReceiver = new EventPanelResult.PostReceiver();

            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));
            eventPanel.Open();
            // Scene value 11 is stored on the receiver, and the climax-lose path uses the same
            // value.
            winningReceiver.scene = 11;

            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close();


            // The PennantResult panel is created first, so Action in the callback below goes to
            // this panel and not to the image panel.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantResult, panel => { eventPanel = panel; }));
            // Type 3 is sent in the request and also stored on the receiver. The whole reply is
            // kept as well, because the trophy check reads its resultList.
            RequestGetEventTeamResult(3, (response) => { 
                winningReceiver.type = 3;
                winningReceiver.region = response.region;
                winningReceiver.response = response;
                eventPanel.Action(winningReceiver);
                isFinish = true;
            });
            while (!isFinish)
            {
                yield return null;
            }
            // The season wildcard is set after the reply arrives, since the season comes from the
            // reply's region.
            eventPanel.Open();
            SetWildCard(TextWildCard.Season, winningReceiver.region.season.ToString());

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            // EventPanelResult.winning is a static flag read after the panel has received the
            // result. It picks the serif for a win or for third place or lower.
            if (EventPanelResult.winning)
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(802), null); // 優勝
            }
            else
            {
                secretaryPanel.SetEventSerif(ConvertEventSerif(801), null); // ３位以下
            }

            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();

            // The climax reward is claimed as the Pennant reward type, for the season taken from
            // the reply's region.
            yield return StartCoroutine(CoIncomingSeasonReward(CommonDefine.RewardType.Pennant,
                winningReceiver.region.season));

            // 優勝の場合トロフィーセリフ
            // ランク外の場合は何もない
            if (winningReceiver.response.resultList.IsNullOrEmpty() == false &&
                winningReceiver.response.resultList.Count > 1 &&
                winningReceiver.response.resultList[winningReceiver.response.resultList.Count - 1].win +
                winningReceiver.response.resultList[winningReceiver.response.resultList.Count - 1].lose +
                winningReceiver.response.resultList[winningReceiver.response.resultList.Count - 1].draw > 1 &&
                winningReceiver.response.resultList[winningReceiver.response.resultList.Count - 1].rank == 1)
            {
                // The trophy needs more than one result entry. The last entry's win, lose and draw
                // must sum above 1, and its rank must be 1. For example, 3 wins, 1 loss and 0
                // draws give 4, which passes when the rank is 1.
                yield return StartCoroutine(CoSceneTorophy(CommonDefine.GameType.Climax,
                    (CommonDefine.League) winningReceiver.region.leagueRank));
            }
        }

        /// <summary>
        /// クライマックスシリーズ終戦結果
        /// 負け
        /// </summary>
        IEnumerator CoSceneClimaxLose()
        {
            // SkipMode == true
            if (SkipMode)
            {
                // The lose path runs the same sequence as the win path, but it has no win check,
                // uses serifs2 for the second serif, and shows no trophy.
                yield break;
            }

            var isFinish = false;

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
     
            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null); 
            // This receiver is filled from the same type-3 team result request that the win path
            // uses.
            var loseReceiver = new EventPanelResult.PostReceiver();

            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));
            eventPanel.Open();
            loseReceiver.scene = 11;

            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close();

            // The PennantResult panel is created before the request, because the callback passes
            // the result to eventPanel.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantResult, panel => { eventPanel = panel; }));
            RequestGetEventTeamResult(3, (response) =>
            {
                loseReceiver.type = 3;
                loseReceiver.region = response.region;
                loseReceiver.response = response;
                eventPanel.Action(loseReceiver);
                isFinish = true;
            });
            while (!isFinish)
            {
                yield return null;
            }
            eventPanel.Open();

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();

            // The season for the reward comes from the reply region stored on loseReceiver.
            yield return StartCoroutine(CoIncomingSeasonReward(CommonDefine.RewardType.Pennant,
                loseReceiver.region.season));
        }

        /// <summary>
        /// 補強成績通知
        /// </summary>
        IEnumerator CoSceneStrengtheningResult()
        {
            // SkipMode == true
            if (SkipMode)
            {
                // In skip mode no strengthening result is requested or shown.
                yield break;
            }

            var isFinish = false;
            // Unlike the climax paths, this path opens the image panel before the secretary panel
            // is created.
            var strengthReceiver = new EventPanelResult.PostReceiver();

            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));
            eventPanel.Open();

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);
            secretaryPanel.SetSerifFinishCallBack(null);
            // Scene value 12 is stored on the receiver. The request below then sets type to 4.
            strengthReceiver.scene = 12;
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close();

            // This uses the same PennantResult panel as the climax paths, filled from a type-4
            // team result request.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantResult, panel => { eventPanel = panel; }));
            RequestGetEventTeamResult(4, (response) => {
                strengthReceiver.type = 4;
                strengthReceiver.region = response.region;
                strengthReceiver.response = response;
                eventPanel.Action(strengthReceiver);
                isFinish = true;
            });
            while (!isFinish)
            {
                yield return null;
            }
            eventPanel.Open();
            // The season wildcard is set from the reply before the second secretary speaks
            // serifs2.
            SetWildCard(TextWildCard.Season, strengthReceiver.region.season.ToString());
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
           
            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2), null); 
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
        }

        /// <summary>
        /// Shows the championship result. It picks one of four serifs from whether the user's team
        /// played and whether the user's league won. The trophy is shown only when the user's own
        /// team is in the winning league.
        /// </summary>
        IEnumerator CoSceneChampionResult()
        {
            // SkipMode == true
            if (SkipMode)
            {
                yield break;
            }
            bool isFinish = false;

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1), null);

            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));
            eventPanel.Open();
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
            secretaryPanel.Close();

            bool userGame = false;
            int userLeagueNameId = default(int);
            int winLeagueId = default(int);
            int leagueRank = default(int);
            bool isSuccess = true;
            List<ItemInfo> Items = new List<ItemInfo>();
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantChampionResult, panel => { eventPanel = panel; }));
            RequestGetChampionResult((res) =>
            {
                // Each of the three lists must hold exactly two entries. Otherwise isSuccess is
                // cleared, and the coroutine stops after the wait, without opening the panel.
                if (res.winCountList.Count != 2 || res.teamLists.Count != 2 || res.leagueList.Count != 2)
                {
                    isSuccess = false;
                    isFinish = true;
                    return;
                }
                // userGame is true when the user's teamId appears in teamLists.
                userGame = (res.teamLists.Find(x => x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) != null);
                // winLeague indexes leagueList. Since both lists hold two entries, index 0 or 1
                // picks the winning league's name id.
                winLeagueId = res.leagueList[res.winLeague].leagueNameId;
                leagueRank = res.leagueRank;
                eventPanel.Action(res);
                if (userGame)
                {
                    // When the user played, the position of the user's team in teamLists is used
                    // as the index into leagueList, so each team's index lines up with its
                    // league's index.
                    userLeagueNameId = res.leagueList[res.teamLists.FindIndex(x => x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)].leagueNameId;
                }
                else if (res.itemLists.IsNullOrEmpty())
                {
                    // When the user did not play and there are no items, the other league is
                    // taken. For example, winLeague 0 gives index 1 - 0 = 1.
                    userLeagueNameId = res.leagueList[1 - res.winLeague].leagueNameId;
                }
                else
                {
                    // When the user did not play but items exist, the user is counted as the
                    // winning league, so the winning serif below is picked.
                    userLeagueNameId = winLeagueId;
                }
                // The item list is copied into a new list, or an empty list is used when it is
                // null.
                Items = res.itemLists == null ? new List<ItemInfo>() : new List<ItemInfo>(res.itemLists);
                isFinish = true;
            });
            while (!isFinish)
            {
                yield return null;
            }
            // This early exit is the only path on which the result panel is never opened.
            if (!isSuccess)
            {
                yield break;
            }
            eventPanel.Open();

            // The season is pennantCnt on pennant day 7, and pennantCnt minus 1 on any other day.
            // For example, pennantCnt 5 on day 3 gives season 4.
            var season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 7 ? MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt : MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt - 1;
            SetWildCard(TextWildCard.Season, season.ToString());

            // 秘書作成
            yield return StartCoroutine(CoCreateSecretaryPanel(panel => { secretaryPanel = panel; }));
            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            // The four serifs cover two cases each: whether the user played, and whether the
            // user's league id equals the winning league id.
            if (userGame)
            {
                if (userLeagueNameId == winLeagueId)
                {
                    secretaryPanel.SetEventSerif(ConvertEventSerif(1001), null);
                }
                else
                {
                    secretaryPanel.SetEventSerif(ConvertEventSerif(1101), null);
                }
            }
            else
            {
                if (userLeagueNameId == winLeagueId)
                {
                    secretaryPanel.SetEventSerif(ConvertEventSerif(1632), null);
                }
                else
                {
                    secretaryPanel.SetEventSerif(ConvertEventSerif(1633), null);
                }
            }

            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();

            yield return StartCoroutine(CoIncomingSeasonReward(CommonDefine.RewardType.Champion, season));
            // The trophy shows only when the user played and the user's league won. It uses the
            // leagueRank from the reply, cast to League.
            if (userGame && userLeagueNameId == winLeagueId)
            {
                yield return StartCoroutine(CoSceneTorophy(CommonDefine.GameType.ChampionShip,
                (CommonDefine.League)leagueRank));
            }
        }
    }
}
