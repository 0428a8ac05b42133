/*
 * Plays the slides of an event as Unity coroutines. Each slide shows a picture or effect panel,
 * gives narration lines to a secretary panel, then waits in CoWaitForSecretaryPanel before it
 * closes the panel. The slides share the worker fields eventPanel and secretaryPanel: each slide
 * creates them when they are null, and some slides close them and set them back to null.
 * speakCount decides which line a speaking slide uses, serifs1 on its first increment and serifs2
 * after that. Server data such as quest lists, league rewards and choice results arrives through
 * callbacks that set a flag, and the coroutine polls that flag once per frame. The picture,
 * result, reward and facility slides return at once in SkipMode, while the two quest slides check
 * SkipMode only after their request has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Event;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using EventDefine = Zentenix.Define.EventChoice;
using EventChoice = Zentenix.ProtocolService.Param.EventChoice;

namespace Zentenix
{
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<EventPlayerCue>
    {
        /// <summary>
        /// Shows the event's picture panel with the narration line for this speaking turn, and can
        /// play a sound for a single-slide event.
        /// </summary>
        private IEnumerator CoPictureSlide()
        {
            if(SkipMode)
            {
                yield break;
            }
            // The counter goes up before it is read, so the first call sees 1 and takes serifs1,
            // and every later call takes serifs2. CoFacilityEventtSlide raises the same counter,
            // so the two slides share one turn count.
            speakCount++;
            int serifId;
            if (speakCount == 1)
            {
                serifId = currentEvent.serifs1;
            }
            else
            {
                serifId = currentEvent.serifs2;
            }
            // A serif id of 0 ends the slide before any panel is created or any wildcard is set.
            if (serifId == 0)
            {
                yield break;
            }
            SecretarySerifSet[] newSerifs = ConvertEventSerif(serifId);
            if (newSerifs == null)
            {
                yield break;
            }
            // For event 10001 the picture id comes from the team's league rank. For example, rank
            // type 3 gives 10001 * 100 + 3 = 1000103. The league name and the reward list are
            // loaded into wildcards before the narration reads them.
            if (currentEvent.eventId == 10001)
            {
                currentEvent.imageId = currentEvent.eventId * 100 + ApplicationModel.Instance.teamInfo.leagueRankType;
                SetWildCard(TextWildCard.PENNANT_LEAGUE_NAME, TextManager.Instance.GetPennantClassName((CommonDefine.League)ApplicationModel.Instance.teamInfo.leagueRankType));
                var request = RequestGetLeagueRankReward(0);
                // The loop below reads request.response, so the request must be complete before it
                // runs.
                yield return WaitTask(request);
                var rewardItems = string.Empty;
                foreach (var info in request.response.rewardList)
                {
                    // A comma goes in only once text has built up, so rewards "a" and "b" give
                    // "a,b" with no leading comma.
                    if (rewardItems != null && rewardItems.Length > 0)
                    {
                        rewardItems += ",";
                    }
                    var reward = CreateRewardText(info);
                    if (reward != null && reward.Length > 0)
                    {
                        rewardItems += reward;
                    }
                }
                SetWildCard(TextWildCard.SECRETARY_TEXT2, rewardItems);
            }
            // The new panel arrives through the callback, and eventPanel is only valid once this
            // coroutine has finished.
            yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, (EventPanel panel) =>
            {
                eventPanel = panel;
            }));
            eventPanel.Open();
            // For these events the panel gets the league rank type, and the league name wildcard
            // is set again after the panel exists.
            if (currentEvent.eventId == 10100 || currentEvent.eventId == 10101 || currentEvent.specificOperation == (int)CommonDefine.EventSpecificOperation.HawksHirePlayer || currentEvent.specificOperation == (int)CommonDefine.EventSpecificOperation.TigersHirePlayer)
            {
                eventPanel.Action(ApplicationModel.Instance.teamInfo.leagueRankType);
                SetWildCard(TextWildCard.PENNANT_LEAGUE_NAME, TextManager.Instance.GetPennantClassName((CommonDefine.League)ApplicationModel.Instance.teamInfo.leagueRankType));
            }

            // An open secretary panel from an earlier slide is reused, and only a newly created
            // one plays its delayed open animation.
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                {
                    secretaryPanel = panel;
                }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }
            secretaryPanel.SetEventSerif(newSerifs);
            // Passing null replaces any finish callback that an earlier slide left on the shared
            // panel.
            secretaryPanel.SetSerifFinishCallBack(null);
            // The sound plays only when this is the only slide. Ids in badEventIdList play one
            // sound, ids in voidEventIdList play none, and all other ids play the good sound.
            if(slideList.Count == 1)
            {
                if(badEventIdList.Contains(currentEvent.eventId))
                {
                    SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_FRINE);
                }
                else if(!voidEventIdList.Contains(currentEvent.eventId))
                {
                    SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_GOOD);
                }
            }
            // Only the picture panel closes here. The secretary panel stays open for the next
            // slide.
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
        }

        /// <summary>
        /// Shows the pennant quests whose status is clear but not yet rewarded, with a result line
        /// that depends on how many quests were cleared.
        /// </summary>
        private IEnumerator CoPannentQuestEndSlide()
        {
            // The panels left by the previous slide close first. secretaryPanel is set to null so
            // that it is created again below.
            if (eventPanel != null)
            {
                eventPanel.Close();
            }
            if (secretaryPanel != null)
            {
                secretaryPanel.Close();
                secretaryPanel = null;
            }

            var questReceiver = new EventPanelQuestClear.PennantReceiver();

            var questType = QuestEventType.PennantQuest;

            var isFinish = false;
            List<QuestInfo> infoList = new List<QuestInfo>();
            // The callback stores the list and raises isFinish, and the loop below gives up one
            // frame at a time until that happens.
            RequestGetQuestInfo(questType, (List<QuestInfo> response) =>
            {
                infoList = response;
                isFinish = true;
            },(int)CommonDefine.QuestStatus.ClearNoRewarded);
            while (!isFinish)
            {
                yield return null;
            }
            if(SkipMode)
            {
                yield break;
            }
            // A null or empty quest list ends the slide without opening any panel.
            if(infoList.IsNullOrEmpty())
            {
                yield break;
            }

            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantQuest, (EventPanel panel) =>
            {
                eventPanel = panel;
            }));
            // The receiver carries the clear flag and the quest list to the panel through Action.
            questReceiver.clear = true;
            questReceiver.infoList = infoList;
            eventPanel.Action(questReceiver);

            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                {
                    secretaryPanel = panel;
                }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }
            eventPanel.Open();
            eventPanel.SetAdvertisings(null);

            // CraftsmenFinished events use the warp line set, and all other events use the pennant
            // line set. counter is the number of quests with clear > 0. For example, clear values
            // 0, 2, 0 give counter 1, which picks the result line and plays the fanfare. A counter
            // of 0 switches to the no-clear line and skips the fanfare.
            var SerifId = (currentEvent.specificOperation == (int)CommonDefine.EventSpecificOperation.CraftsmenFinished) ? (int)SomewhatGameSerifId.WarpClear : (int)SecretarySerif.PennantQuestResult;
            var counter = infoList.Where(e => e.clear > 0).Count();

            if (counter == 0)
            {
                SerifId = (currentEvent.specificOperation == (int)CommonDefine.EventSpecificOperation.CraftsmenFinished) ? (int)SomewhatGameSerifId.WarpNg : (int)SecretarySerif.PennantQuestNoClear;
            }

            secretaryPanel.SetEventSerif(ConvertEventSerif(SerifId));
            secretaryPanel.SetSerifFinishCallBack(() => { });
            if (counter != 0)
            {
                SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_WIN_FANFARE);
            }

            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
        }

        /// <summary>
        /// Shows the active or cleared pennant quests when a quest starts, then closes both panels.
        /// </summary>
        private IEnumerator CoPannentQuestStartSlide()
        {
            // Any leftover secretary panel closes first, so a fresh one opens after the quest
            // panel.
            if (secretaryPanel != null)
            {
                secretaryPanel.Close();
                secretaryPanel = null;
            }
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantQuest, (EventPanel panel) =>
            {
                eventPanel = panel;
            }));

            var questReceiver = new EventPanelQuestClear.PennantReceiver();
            Zentenix.Event.QuestEventType questType = (currentEvent.specificOperation == (int)CommonDefine.EventSpecificOperation.CraftsmenActivated) ? QuestEventType.PennantQuest : QuestEventType.PennantQuest;
            var isFinish = false;
            List<QuestInfo> infoList = new List<QuestInfo>();
            // The request filters by the ActiveOrClear status. The callback sets infoList and
            // isFinish, and the loop polls once per frame.
            RequestGetQuestInfo(questType, (List<QuestInfo> response) =>
            {
                infoList = response;
                isFinish = true;
            }, (int)CommonDefine.QuestStatus.ActiveOrClear);
            while (!isFinish)
            {
                yield return null;
            }
            if(SkipMode)
            {
                yield break;
            }
            if (infoList.Count == 0)
                yield break;

            // A false clear flag makes the same quest panel show the start view rather than the
            // result view used by the end slide.
            questReceiver.clear = false;

            questReceiver.infoList = infoList;
            yield return null;
            eventPanel.Action(questReceiver);

            eventPanel.Open();
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                {
                    secretaryPanel = panel;
                }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }

            var SerifId = (int)SecretarySerif.PennantQuestStart;
            secretaryPanel.SetEventSerif(ConvertEventSerif(SerifId));
            secretaryPanel.SetSerifFinishCallBack(null);

            yield return StartCoroutine(CoWaitForSecretaryPanel());
            // Both panels close and secretaryPanel goes back to null, so the next slide builds its
            // own secretary panel.
            eventPanel.Close();
            secretaryPanel.Close();
            secretaryPanel = null;
        }

        /// <summary>
        /// Shows the event's reward. Effect types 1, 20 and 22 get one narration line per reward
        /// entry; every other type gets a single summary screen. An effect set without details is
        /// the comeback league result (CoComebackResultSlide), which turns the items it receives
        /// into details and comes back here to show them.
        /// </summary>
        private IEnumerator CoResultSlide()
        {
            if(SkipMode)
            {
                yield break;
            }
            if (currentEvent.effectSet.detail.IsNullOrEmpty())
            {
                yield return StartCoroutine(CoComebackResultSlide());
                yield break;
            }
            var jsonText = JsonUtility.ToJson(currentEvent);
            if (eventPanel != null)
            {
                eventPanel.Close();
            }
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                {
                    secretaryPanel = panel;
                }));
                secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }
            // Effect types 1, 20 and 22 loop over the details, and every other type falls to the
            // single summary screen in the else branch.
            var effectSet = currentEvent.effectSet;

            if (effectSet.type == 1 || effectSet.type == 20 || effectSet.type == 22)
            {
                // imageOld holds the image last shown, so the panel is rebuilt only when the image
                // changes. For example, details Item, Item, YP build a GetItem panel, keep it for
                // the second Item, then rebuild it as GetYP.
                var imageOld = EffectImage.Dummy;
                // first copies the competition flag, so the competition reward line plays once,
                // before the first detail that is shown.
                var first = Conpetiton;
                foreach (var detail in effectSet.detail)
                {
                    var image = EffectImage.Dummy;
                    // The image comes from the effect type. SetItem picks by detail type,
                    // RandomSkill and RequotePractice use fixed images, and any other type keeps
                    // Dummy.
                    switch ((CommonDefine.EffectType)effectSet.type)
                    {
                        case CommonDefine.EffectType.SetItem:
                            switch((EffectDetailType)detail.type)
                            {
                                case EffectDetailType.Item:
                                case EffectDetailType.PennantMedal:
                                    image = EffectImage.GetItem;
                                    break;
                                case EffectDetailType.YP:
                                    image = EffectImage.GetYP;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case CommonDefine.EffectType.RandomSkill:
                            image = EffectImage.RandomSkill;
                            break;
                        case CommonDefine.EffectType.RequotePractice:
                            image = EffectImage.RandomTrainingWord;
                            break;
                        default:
                            break;
                    }
                    int serifId;
                    // Only Item details, and YP details with a positive amount, get a line.
                    // Everything else leaves through continue, so it opens no panel and does not
                    // clear first.
                    switch ((EffectDetailType)detail.type)
                    {
                        case EffectDetailType.Item:
                            serifId = (int)SecretarySerif.GetItem;
                            SetWildCard(TextWildCard.SECRETARY_TEXT2, GetItemName((int)detail.id));
                            // value[0] holds the item count shown in the line, so each detail
                            // needs at least one value.
                            SetWildCard(TextWildCard.SECRETARY_TEXT3, detail.value[0].ToString());
                            break;
                        case EffectDetailType.YP:
                            // A YP detail also forces the GetYP image, whatever the effect type
                            // chose.
                            if (detail.value[0] <= 0)
                                continue;
                            image = EffectImage.GetYP;
                            serifId = (int)SecretarySerif.GetYP;
                            SetWildCard(TextWildCard.SECRETARY_TEXT1, StringConversion.CommaStyle(detail.value[0]));
                            break;
                        default:
                            continue;
                    }
                    if (image != imageOld)
                    {
                        if (eventPanel != null)
                        {
                            eventPanel.Close();
                        }
                        yield return StartCoroutine(CoCreateEventEffectPanel(image, (EventPanel panel) =>
                        {
                            eventPanel = panel;
                        }));
                        eventPanel.Open();
                        eventPanel.SetAdvertisings(null);
                        imageOld = image;
                    }

                    // The competition reward line plays after the first panel exists and before
                    // the first detail line.
                    if(first)
                    {
                        yield return StartCoroutine(CoSceneConpetitionReward());
                        first = false;
                    }

                    secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
                    secretaryPanel.SetSerifFinishCallBack(() => { });
                    // Conpetiton is only cleared after the loop, so in a competition run no detail
                    // plays a sound. There, type 1 plays the bonus sound and types 20 and 22 play
                    // the good sound.
                    if(!Conpetiton)
                    {
                        if (effectSet.type == 1)
                        {
                            SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_BONUS_REWARD);
                        }
                        else
                        {
                            SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_GOOD);
                        }
                    }
                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                }
                // The panel of the last image shown stays open until the loop ends.
                if (eventPanel != null)
                {
                    eventPanel.Close();
                }
            }
            else
            {
                // Every other effect type gets one panel from SelectEffectImage. AddEffectSerif
                // puts the lines for the whole set on the secretary panel, and the finish callback
                // closes the event panel.
                var image = SelectEffectImage(effectSet);
                yield return StartCoroutine(CoCreateEventEffectPanel(image, (EventPanel panel) =>
                {
                    eventPanel = panel;
                }));

                eventPanel.Open();
                eventPanel.SetAdvertisings(null);
                eventPanel.SetTitle(string.Empty);

                AddEffectSerif(this.secretaryPanel, effectSet);

                RequestPointInfo(null);
                secretaryPanel.SetSerifFinishCallBack(() =>
                {
                    eventPanel.Close();
                });

                yield return StartCoroutine(CoWaitForSecretaryPanel());
            }
            // Clearing the flag here means later result slides play their normal sounds and skip
            // the competition line.
            if (Conpetiton)
            {
                Conpetiton = false;
            }
        }

        /// <summary>
        /// Plays the competition reward line once, using the competition name looked up by the
        /// event's specific operation.
        /// </summary>
        private IEnumerator CoSceneConpetitionReward()
        {
            if (SkipMode)
            {
                yield break;
            }
            // The name wildcard is set even when Conpetiton is false. An operation that is missing
            // from the dictionary ends the coroutine with no line.
            if (conpetitionNameDictionary.ContainsKey(currentEvent.specificOperation))
            {
                SetWildCard(TextWildCard.EVET_PARAM_1, GetText(conpetitionNameDictionary[currentEvent.specificOperation]));
            }
            else
            {
                yield break;
            }
            if (!Conpetiton)
            {
                yield break;
            }
            secretaryPanel.SetEventSerif(ConvertEventSerif((int)SecretarySerif.ConpetitionReward));
            secretaryPanel.SetSerifFinishCallBack(() => { });
            SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_BONUS_REWARD);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
        }

        /// <summary>
        /// Narrates a facility event: the building's company supplies the advertising image and the
        /// title, then any effect rewards or player choice follow.
        /// </summary>
        private IEnumerator CoFacilityEventtSlide()
        {
            if (SkipMode)
            {
                yield break;
            }
            // This shares speakCount with CoPictureSlide to pick serifs1 or serifs2 below.
            speakCount++;
            if (followUserName.Length > 0)
            {
                SetWildCard(TextWildCard.FOLLOW_USER_NAME, followUserName);
            }

            var facilityId = currentEvent.sourceId;
            var jsonText = JsonUtility.ToJson(currentEvent);

            var advertisingsName = string.Empty;
            var companyName = string.Empty;

            // Without a building spec, the advertising name and the company title stay empty
            // strings on every panel this slide opens.
            var spec = ApplicationModel.Instance.GetCapitalizedBuildingSpec(facilityId);
            if (spec != null)
            {
                var companySpec = ApplicationModel.Instance.GetCapitalizedCompanySpec(spec.CompanyId);
                advertisingsName = companySpec.Image;
                companyName = spec.CompanyName;
            }

            // A choice that targets a player or an original player puts that player's full name in
            // the FOLLOW_PLAYER wildcard before any line is converted.
            if (currentEvent.choice != null)
            {
                if (currentEvent.choice.targetType == (int)CommonDefine.EventChoiceType.TargetPlayer)
                {
                    var player = ApplicationModel.Instance.GetPlayerSpec((int)currentEvent.choice.targetId);
                    SetWildCard(TextWildCard.FOLLOW_PLAYER, player.FullName);
                }
                else if (currentEvent.choice.targetType == (int)CommonDefine.EventChoiceType.TargetOriginalPlayer)
                {
                    var player = ApplicationModel.Instance.GetOriginalPlayerSpec(currentEvent.choice.targetId);
                    SetWildCard(TextWildCard.FOLLOW_PLAYER, player.FullName);
                }
            }

            var effectSet = currentEvent.effectSet;
            // Original player information for the effect set is gathered before the narration
            // lines are built from it.
            yield return StartCoroutine(CoCollectOriginalPlayerPlayerInfo(effectSet));

            int serifId;
            if (speakCount == 1)
            {
                serifId = currentEvent.serifs1;
            }
            else
            {
                serifId = currentEvent.serifs2;
            }

            // If the id does not convert to lines, the slide ends before any panel opens.
            SecretarySerifSet[] newSerifs = ConvertEventSerif(serifId);
            if (newSerifs == null)
            {
                yield break;
            }

            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                {
                    secretaryPanel = panel;
                }));
                secretaryPanel.Open();
            }

            // There are three paths. Effect type 1 shows the opening lines, then one line per
            // reward detail. Other positive types get one summary screen. With no effect but a
            // choice id above 0, the slide shows a plain panel, then the choice.
            if (effectSet != null && effectSet.type > 0)
            {
                if (effectSet.type == 1)
                {
                    var image = SelectEffectImage(effectSet);
                    yield return StartCoroutine(CoCreateEventEffectPanel(image, (EventPanel panel) =>
                    {
                        eventPanel = panel;
                    }));

                    eventPanel.Open();
                    eventPanel.SetAdvertisings(advertisingsName);
                    eventPanel.SetTitle(companyName);

                    secretaryPanel.SetEventSerif(newSerifs);
                    yield return StartCoroutine(CoWaitForSecretaryPanel());

                    // As in CoResultSlide, a panel is rebuilt only when the image changes, and
                    // each rebuilt panel keeps the company advertising and title. Item and YP
                    // details each get a line with the bonus sound, and other detail types are
                    // skipped.
                    var imageOld = EffectImage.Dummy;
                    foreach (var detail in effectSet.detail)
                    {
                        image = EffectImage.Dummy;
                        switch ((EffectDetailType)detail.type)
                        {
                            case EffectDetailType.Item:
                                image = EffectImage.GetItem;
                                serifId = (int)SecretarySerif.GetItem;
                                SetWildCard(TextWildCard.SECRETARY_TEXT2, GetItemName((int)detail.id));
                                SetWildCard(TextWildCard.SECRETARY_TEXT3, detail.value[0].ToString());
                                break;
                            case EffectDetailType.YP:
                                image = EffectImage.GetYP;
                                serifId = (int)SecretarySerif.GetYP;
                                SetWildCard(TextWildCard.SECRETARY_TEXT1, StringConversion.CommaStyle(detail.value[0]));
                                break;
                            default:
                                continue;
                        }
                        if (image != imageOld)
                        {
                            if (eventPanel != null)
                            {
                                eventPanel.Close();
                            }
                            yield return StartCoroutine(CoCreateEventEffectPanel(image, (EventPanel panel) =>
                            {
                                eventPanel = panel;
                            }));

                            eventPanel.Open();
                            eventPanel.SetAdvertisings(advertisingsName);
                            eventPanel.SetTitle(companyName);

                            imageOld = image;
                        }

                        secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
                        secretaryPanel.SetSerifFinishCallBack(() => { });
                        SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_BONUS_REWARD);
                        yield return StartCoroutine(CoWaitForSecretaryPanel());
                    }
                }
                else
                {
                    var image = SelectEffectImage(effectSet);
                    yield return StartCoroutine(CoCreateEventEffectPanel(image, (EventPanel panel) =>
                    {
                        eventPanel = panel;
                    }));
                    eventPanel.Open();
                    eventPanel.SetAdvertisings(advertisingsName);
                    eventPanel.SetTitle(companyName);

                    secretaryPanel.SetEventSerif(newSerifs);
                    AddEffectSerif(secretaryPanel, effectSet);

                    RequestPointInfo(null);
                    secretaryPanel.SetSerifFinishCallBack(() => { });
                    SeHandler.Instance.Play(CommonDefine.SE.SYSTEM_GOOD);
                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                }
            }
            else if (currentEvent.choice != null && currentEvent.choice.id > 0)
            {
                // This panel is kept in a local and never assigned to eventPanel. It is destroyed
                // only when the secretary panel reports PlayFinished after the wait.
                EventPanel panel = null;
                yield return StartCoroutine(CoCreateEventPanel((int)EventScreenId.Dummy, (EventPanel p) =>
                {
                    panel = p;
                }));
                panel.Open();
                panel.SetAdvertisings(advertisingsName);
                panel.SetTitle(companyName);
                secretaryPanel.SetEventSerif(newSerifs);
                AddEffectSerif(secretaryPanel, effectSet);
                RequestPointInfo(null);
                yield return StartCoroutine(CoWaitForSecretaryPanel());
                if (secretaryPanel.State == SecretaryPanel.PanelState.PlayFinished)
                {
                    Object.Destroy(panel.gameObject);
                }

                // CoChoiceEvent plays the lines up to the question again, then closes the
                // secretary panel and sets it to null.
                yield return StartCoroutine(CoChoiceEvent(currentEvent.choice, newSerifs));
            }
            // The choice branch closes the narration panel and clears it, so this line makes a new
            // one when none is open.
            if (followUserName.Length > 0)
            {
                // The extra line plays only for a follow visit where possesion is false. A null
                // conversion ends the slide without closing eventPanel.
                if(!possesion)
                {
                    var serifs = ConvertEventSerif((int)SecretarySerif.FollowTownUnPossession);
                    if (serifs == null)
                    {
                        yield break;
                    }
                    if (secretaryPanel == null)
                    {
                        yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) =>
                        {
                            secretaryPanel = panel;
                        }));
                        secretaryPanel.Open();
                    }
                    secretaryPanel.SetEventSerif(serifs);
                    secretaryPanel.SetSerifFinishCallBack(() => { });
                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                }
            }

            if(eventPanel != null)
            {
                eventPanel.Close();
            }
        }

        /// <summary>
        /// Waits for the question lines to reach their last page, shows the options, sends the pick
        /// to the server, plays the picked option's result line, then closes both panels.
        /// </summary>
        private IEnumerator CoChoiceEvent(EventChoice choiceInfo, SecretarySerifSet[] newSerifs)
        {
            EventChoiceSpec choiceSpec = ApplicationModel.Instance.GetEventChoiceSpec(choiceInfo.id);

            if (choiceSpec == null)
            {
                yield break;
            }
            var isLastPage = false;
            // The update callback raises the flag when the page index reaches the total, for
            // example page 3 of 3. It must be set before the lines start, or the first update
            // would be missed.
            secretaryPanel.SetSerifUpdateCallBack((current, total) =>
            {
                if (current >= total)
                {
                    isLastPage = true;
                }
            });

            secretaryPanel.SetEventSerif(newSerifs);
            while (!isLastPage)
            {
                yield return null;
            }

            List<string> textList;
            List<bool> activeList;

            // The two lists run in parallel, one entry per shown option: its label and whether it
            // can be picked.
            CreateChoiceText(choiceInfo, choiceSpec, out textList, out activeList);

            EventChoicePanel choicePanel = null;
            yield return StartCoroutine(CoCreateEventChoicePanel((panel) =>
            {
                choicePanel = panel;
            }));


            // choiced stays None until the panel reports a pick. The code treats the pick as
            // 1-based and reads item[choiced - 1], so a pick of 2 reads item[1].
            int choiced = (int)ChoiceResult.None;
            if (choiceInfo.type == (int)EventDefine.Type.SelectPlayer)
            {
                // For SelectPlayer the labels become each item's value as a string, while the
                // active flags from CreateChoiceText are kept. The second callback loads each
                // card's player data when it is drawn.
                textList = choiceInfo.item.Select(c => {
                    return c.value.ToString();
                }).ToList();
                choicePanel.ShowChoice(textList, activeList, (i) =>
                {
                    choiced = i;
                }, (draw, id) =>
                {
                    StartCoroutine(PlayerInfoSet(draw, id));
                });
            }
            else
            {
                choicePanel.ShowChoice(textList, activeList, (i) =>
                 {
                     choiced = i;
                 });
            }

            choicePanel.Open();
            while (choiced == (int)ChoiceResult.None)
            {
                yield return null;
            }

            // A NormalOrder item option animates the YP bar down by its cost before the server
            // answers. For example, a cost of 500 passes -500.
            if (choiceInfo.type == (int)EventDefine.Type.NormalOrder)
            {
                if (choiceInfo.item[choiced - 1].type == (int)EventDefine.Choice.Item)
                {
                    var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                    topBar.ChangeYPAnimation((int)-choiceInfo.item[choiced - 1].value);
                }
            }

            var isFinish = false;
            SelectEventChoice.Response response = null;
            RequestSelectEventChoice(choiceInfo.id, choiced,(res)=>
            {
                response = res;
                isFinish = true;
            });

            while (!isFinish)
            {
                yield return null;
            }

            // Only status 0 plays the picked option's result line. The update callback is cleared
            // first, so it no longer touches isLastPage.
            if (response.status == 0)
            {
                var serifId = choiceSpec.Choices[choiced - 1].SerifId;
                newSerifs = ConvertEventSerif(serifId);
                secretaryPanel.SetSerifUpdateCallBack(null);
                if (newSerifs != null)
                {
                    secretaryPanel.SetEventSerif(newSerifs);
                    yield return StartCoroutine(CoWaitForSecretaryPanel());
                }
            }
            choicePanel.Close();
            secretaryPanel.Close();
            secretaryPanel = null;
        }

        /// <summary>
        /// Requests one player by id and applies each returned record to the card. The setting flag
        /// ends the frame-by-frame wait once the callback has run.
        /// </summary>
        private IEnumerator PlayerInfoSet(MiniCardDrawer cardObj, long playerId)
        {
            List<long> playerIds = new List<long>();
            playerIds.Add(playerId);
            var setting = false;
            ProtocolCommon.GetPlayersList(playerIds, (GetPlayersList.Response response) =>
            {
                setting = true;
                foreach(var info in response.players)
                {
                    cardObj.SetPlayerInfo(info);
                }
            });
            while (!setting)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Builds the option labels and the active flags for each choice type. Items that match no
        /// case, or that name an unknown player, add nothing to either list. Text options read
        /// choiceSpec.Choices at the same index as the item.
        /// </summary>
        private void CreateChoiceText(EventChoice choiceInfo, EventChoiceSpec choiceSpec, out List<string> outTextList, out List<bool> outActiveList)
        {
            outTextList = new List<string>();
            outActiveList = new List<bool>();
            switch ((EventDefine.Type)choiceInfo.type)
            {
                case EventDefine.Type.NormalOrder:
                    for (int index = 0; index < choiceInfo.item.Count; index++)
                    {
                        var item = choiceInfo.item[index];
                        switch ((EventDefine.Choice)item.type)
                        {
                            case EventDefine.Choice.Item:
                                outTextList.Add(item.value.ToString() + " " + GetText(TextId.COMM_PARAMETER_YP));
                                // A YP option can be picked only if its cost fits the current
                                // points. For example, a cost of 300 with ap 250 shows the option
                                // but disables it.
                                outActiveList.Add(item.value <= ApplicationModel.Instance.pointInfo.ap);
                                break;
                            case EventDefine.Choice.Text:
                                outTextList.Add(choiceSpec.Choices[index].Text);
                                outActiveList.Add(true);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case EventDefine.Type.SelectPlayer:
                    for (int index = 0; index < choiceInfo.item.Count; index++)
                    {
                        var item = choiceInfo.item[index];
                        switch (item.type)
                        {
                            case (int)EventDefine.EventSelectType.PlayerId:
                                var player = ApplicationModel.Instance.GetPlayerSpec((int)item.value);
                                if (player == null)
                                {
                                    break;
                                }
                                outTextList.Add(player.FullName);
                                outActiveList.Add(true);
                                break;
                            case (int)EventDefine.EventSelectType.OriginalPlayerId:
                                var originalPlayer = ApplicationModel.Instance.GetOriginalPlayerSpec(item.value, true);
                                if (originalPlayer == null)
                                {
                                    break;
                                }
                                outTextList.Add(originalPlayer.FullName);
                                outActiveList.Add(true);
                                break;
                            case (int)EventDefine.EventSelectType.Text:
                                outTextList.Add(choiceSpec.Choices[index].Text);
                                outActiveList.Add(true);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // For ItemIncentive choices only Text items become options, and each one is always
                // active.
                case EventDefine.Type.ItemIncentive:
                    for (int index = 0; index < choiceInfo.item.Count; index++)
                    {
                        var item = choiceInfo.item[index];
                        switch ((EventDefine.Choice)item.type)
                        {
                            case EventDefine.Choice.Text:
                                outTextList.Add(choiceSpec.Choices[index].Text);
                                outActiveList.Add(true);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
            }
        }
    }
}
