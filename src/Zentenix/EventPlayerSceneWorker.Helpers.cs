/*
 * Server requests, panel loading and event filtering used by the event player scene. The request
 * helpers build a protocol service, send it through ProtocolManager and hand the parsed response
 * to a callback. The panel helpers map an event key to a prefab name and all funnel into
 * CoLoadEventPanelAsset, which instantiates the prefab under MainPanel. The static pickup and
 * check helpers scan event lists, preferring grouped data over a flat list, with a caller-supplied
 * filter. Small text helpers turn ids into display strings and fall back to readable placeholders
 * when lookups fail.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using EventEffectDetail = Zentenix.ProtocolService.Param.EventEffectDetail;
using EventEffectSet = Zentenix.ProtocolService.Param.EventEffectSet;
using EventConfirmed = Zentenix.ProtocolService.EventConfirmed;
using Item = Zentenix.ProtocolService.Param.ItemInfo;

namespace Zentenix
{
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<EventPlayerCue>
    {
        /// <summary>
        /// イベントログ取得を行う.
        /// </summary>
        /// <param name="onAction">成功時に呼び出される.</param>
        private Zentenix.ProtocolService.GetEventLog RequestGetEventLog(Action<Zentenix.ProtocolService.GetEventLog.Response> onAction = null)
        {
            // Only the first call contacts the server; later calls reuse the stored
            // eventlogResponse, and in that case onAction is not invoked, so callers reading the
            // cache must use the returned service's response directly.
            Zentenix.ProtocolService.GetEventLog service = new Zentenix.ProtocolService.GetEventLog();
            if (eventlogResponse == null)
            {
                ProtocolManager.RequestUsual(service, (s) =>
                {
                    // The response is stored before the callback runs, so a callback that calls
                    // this method again gets the cached branch.
                    eventlogResponse = service.response;
                    onAction.Call(service.response);
                });
            }
            else
            {
                // The returned service is filled synchronously here, while in the request branch
                // its response is only set once the server answers.
                service.response = eventlogResponse;
            }
            return service;
        }

        /// <summary>
        /// プロトコル:GetLeagueRankReward(報酬獲得型チャレンジリーグ) 通信.<br />
        /// </summary>
        private Zentenix.ProtocolService.GetLeagueRankReward RequestGetLeagueRankReward(int type, Action<Zentenix.ProtocolService.GetLeagueRankReward.Response> onAction = null)
        {
            Zentenix.ProtocolService.GetLeagueRankReward service = new Zentenix.ProtocolService.GetLeagueRankReward();
            service.request.type = type;
            // The league rank is read from the current team info at request time, not passed in by
            // the caller.
            service.request.leagueRank = ApplicationModel.Instance.teamInfo.leagueRankType; // 現在のリーグ情報

            ProtocolManager.RequestUsual(service, (s) =>
            {
                // The as cast yields null when the response object is of another type, and that
                // null is still passed to onAction.
                var response = s.responseObject as Zentenix.ProtocolService.GetLeagueRankReward.Response;
                if (onAction != null)
                    onAction.Invoke(response);
            });
            return service;
        }

        /// <summary>
        /// プロトコル:GetIncomingSeasonReward(新シーズンのランキング報酬獲得) 通信.<br />
        /// </summary>
        private Zentenix.ProtocolService.GetIncomingSeasonReward RequestGetIncomingSeasonReward(Define.CommonDefine.RewardType rewardType, int season, Action<Zentenix.ProtocolService.GetIncomingSeasonReward.Response> onAction = null)
        {
            Zentenix.ProtocolService.GetIncomingSeasonReward service = new Zentenix.ProtocolService.GetIncomingSeasonReward();
            service.request.rewardType = (int)rewardType;
            service.request.season = season;

            ProtocolManager.RequestUsual(service, (s) =>
            {
                // The callback reads service.response from the captured service rather than from
                // the parameter s.
                onAction.Call(service.response);
            });
            return service;
        }

        /// <summary>
        /// ProtocolSercice.FlexibleSecretaryInfo。<br />
        /// ロッカールーム秘書情報取得API<br />
        /// </summary>
        private Zentenix.ProtocolService.GetFlexibleSecretaryInfo RequestGetFlexibleSecretaryInfo(int eventId, Action<Zentenix.ProtocolService.GetFlexibleSecretaryInfo.Response> onAction = null)
        {
            Zentenix.ProtocolService.GetFlexibleSecretaryInfo service = new Zentenix.ProtocolService.GetFlexibleSecretaryInfo();
            service.request.eventId = eventId;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                onAction.Call(service.response);
            });
            return service;
        }

        /// <summary>
        /// パスト通信リクエストtuktudama。<br />
        /// </summary>
        private IEnumerator RequestTsukudamaPassport(Action<Zentenix.ProtocolService.GetTsukudamaPassportData.Response> onAction = null)
        {
            // Both passport services go in one multi request, so they are sent together and the
            // method waits once for both.
            ProtocolServiceList serviceList = new ProtocolServiceList();
            var getData = new Zentenix.ProtocolService.GetTsukudamaPassportData();
            var present = new Zentenix.ProtocolService.PresentTsukudamaPassport();
            serviceList.Add(getData);
            serviceList.Add(present);
            var multiApi = ProtocolManager.RequestMulti(serviceList);
            yield return ApplicationCore.Instance.WaitTask(multiApi);
            // When the combined request fails, the coroutine ends without calling onAction, so
            // callers waiting on the callback are never notified.
            if (multiApi.isSuccess == false)
            {
                yield break;
            }
            var passData = serviceList.GetServiceResponse<Zentenix.ProtocolService.GetTsukudamaPassportData>() as Zentenix.ProtocolService.GetTsukudamaPassportData.Response;
            // A non-zero status shows the server error dialog but does not stop the coroutine; the
            // present response is still checked and onAction still receives passData, which may be
            // null or carry the error status.
            if (passData != null && passData.status != 0)
            {
                SystemDialogManager.Instance.ShowServerError(passData.status);
            }
            var presentData = serviceList.GetServiceResponse<Zentenix.ProtocolService.PresentTsukudamaPassport>() as Zentenix.ProtocolService.PresentTsukudamaPassport.Response;
            if (presentData != null && presentData.status != 0)
            {
                SystemDialogManager.Instance.ShowServerError(presentData.status);
            }
            onAction.Call(passData);
        }

        #region Util
        /// <summary>
        /// テキストから秘書会話を生成する
        /// </summary>
        private SecretarySerifSet[] ConvertEventSerif(int serifId)
        {
            // Delegates entirely to TextSecretaryTable; serifId is passed through unchanged.
            return TextSecretaryTable.GetSerifSet(serifId);
        }

        /// <summary>
        /// SecretaryPanelを生成する
        /// </summary>
        private IEnumerator CoCreateSecretaryPanel(Action<SecretaryPanel> action)
        {
            // The enumerator is returned, not started, so the caller must run it with
            // StartCoroutine or yield it for the panel to be created.
            return SecretaryPanel.CoCreate(MainPanel.gameObject, action);
        }

        /// <summary>
        /// エフェクト用イベントパネルを生成する
        /// </summary>
        private IEnumerator CoCreateEventEffectPanel(Event.EffectImage image,
                                            Action<EventPanel> action)
        {
            // Images without an entry in effectPrefabNameList load the EV_BUILDING_01 panel
            // instead of failing.
            string eventName = effectPrefabNameList.TryGetValue(image, out eventName) ?
                            eventName : "EV_BUILDING_01";
            yield return StartCoroutine(CoLoadEventPanelAsset(eventName, MainPanel.gameObject, action));
        }

        /// <summary>
        /// イベントパネルのアセットバンドルを生成する
        /// </summary>
        private IEnumerator CoLoadEventPanelAsset(string assetName, GameObject parent, Action<EventPanel> action)
        {
            {
                var loader = AssetLoader.Create();
                // The yield waits for the async load to finish before the prefab is read from the
                // loader.
                yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, assetName);
                var prefab = loader.GetAsset<GameObject>();
                // The instance is created before UnLoadAll, so the prefab is still available when
                // AddChild copies it.
                var go = NGUITools.AddChild(parent, prefab);
                loader.UnLoadAll();

                NGUITools.SetActive(go, true);
                // The child takes the parent's layer so it is rendered together with MainPanel.
                NGUITools.SetChildLayer(go.transform, parent.layer);
                // GetComponent returns null when the prefab has no EventPanel, and that null is
                // passed on to the action.
                action.Call(go.GetComponent<EventPanel>());
            }

        }

        /// <summary>
        /// イベントパネルを生成する
        /// </summary>
        private IEnumerator CoCreateEventPanel(int imageId,
                                                  Action<EventPanel> action)
        {
            // The fallback reads key 0 through the indexer, so eventPanelNameTable must contain
            // key 0 or unknown image ids throw KeyNotFoundException.
            string nameTable = eventPanelNameTable.TryGetValue(imageId, out nameTable) ?
                            nameTable : eventPanelNameTable[0];
            yield return StartCoroutine(CoLoadEventPanelAsset(nameTable, MainPanel.gameObject, action));
        }


        /// <summary>
        /// 特別引数用イベントパネルを生成する
        /// </summary>
        private IEnumerator CoCreateSpecificEventPanel(Event.SpecificType type,
                                                  Action<EventPanel> action)
        {
            // Types missing from specificPrefabNameList load EV_SEASON_INFO_MVP.
            string eventName = specificPrefabNameList.TryGetValue(type, out eventName) ?
                            eventName : "EV_SEASON_INFO_MVP";
            yield return StartCoroutine(CoLoadEventPanelAsset(eventName, MainPanel.gameObject, action));
        }

        /// <summary>
        /// 特別操作イベントパネルを生成する
        /// </summary>
        private IEnumerator CoCreateSpecificOperationEventPanel(Define.Event.SpecificOperation operation,
                                                  Action<EventPanel> action)
        {
            // ★未実装のイベントは(string.Empty)にすること        
            string eventName = specificOperationPrefabNameList.TryGetValue(operation, out eventName) ?
                            eventName : string.Empty;
            yield return StartCoroutine(CoLoadEventPanelAsset(eventName, MainPanel.gameObject, action));
        }

        /// <summary>
        /// 報酬獲得型チャレンジリーグのランキング報酬画面を生成する
        /// </summary>
        private IEnumerator CoCreateLeagueRankEventPanel(int leagueRank, Action<EventPanel> action)
        {
            // The fallback uses key 1 through the indexer, so LeagueRankEventNameList must contain
            // key 1 or an unknown rank throws.
            string eventName;
            // An unknown rank uses the first entry, the D-rank picture (the list has no key 0).
            eventName = LeagueRankEventNameList.TryGetValue(leagueRank, out eventName) ? eventName : LeagueRankEventNameList[1];
            yield return StartCoroutine(CoLoadEventPanelAsset(eventName, MainPanel.gameObject, action));
        }


        /// <summary>
        /// イベント選択パネルを生成する
        /// </summary>
        private IEnumerator CoCreateEventChoicePanel(Action<EventChoicePanel> action)
        {
            {
                var eventName = "EV_SELECT_PLAYING";
                // The wrapper casts the loaded EventPanel to EventChoicePanel, so the
                // EV_SELECT_PLAYING prefab's component must be an EventChoicePanel or the cast
                // throws.
                yield return StartCoroutine(CoLoadEventPanelAsset(eventName, MainPanel.gameObject,
                                            (EventPanel panel) => action.Call((EventChoicePanel)panel)));
            }
        }

        #region イベント一覧画面用
        /// <summary>
        /// イベント情報を優先度の高い順にならび変える
        /// </summary>
        private List<Zentenix.ProtocolService.Param.EventInfo> SortEventInfo(List<Zentenix.ProtocolService.Param.EventInfo> sourceList)
        {
            // Sorting a copy leaves sourceList untouched, which the comparison relies on when it
            // looks up original positions with IndexOf.
            var result = new List<Zentenix.ProtocolService.Param.EventInfo>(sourceList);
            result.Sort(
            (ev1, ev2) =>
            {
                int ev1Priority;
                // 優先順位表に掲載されていたら、その優先順位をつける, 
                // 掲載されていなかったら、完全に逆順にする
                if (!priorityList.TryGetValue((Define.Event.SpecificOperation)ev1.specificOperation, out ev1Priority))
                {
                    // Unlisted events get zero or a negative priority from their original
                    // position; for example indexes 0 and 3 give 0 and -3, so index 0 sorts first
                    // and both follow any listed event whose priority is positive.
                    ev1Priority = -sourceList.IndexOf(ev1);
                }
                int ev2Priority;
                if (!priorityList.TryGetValue((Define.Event.SpecificOperation)ev2.specificOperation, out ev2Priority))
                {
                    ev2Priority = -sourceList.IndexOf(ev2);
                }
                // Subtracting ev1 from ev2 sorts in descending priority; for priorities 5 and 2
                // the result is -3, so the priority 5 event comes first.
                return ev2Priority - ev1Priority;
            });
            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// 完了した育成のイベントを拾い上げを行う
        /// </summary>
        /// <param name="groupInfo">currentEventスキップ用</param>
        /// <param name="targetList">currentEventInfoList用</param>
        /// <returns></returns>
        public static List<Zentenix.ProtocolService.Param.EventInfo> PickupBuildCompleteEvent(List<Zentenix.ProtocolService.Param.EventGroup> groupInfo, List<Zentenix.ProtocolService.Param.EventInfo> targetList)
        {
            // The filter keeps events whose specificOperation is 300 or 301 or whose eventId is
            // 20009 or 20019; any one match is enough.
            return PickupEvent(groupInfo, targetList, (list) =>
            {
                return list.FindAll((info) =>
                {
                    //カードパック受取りイベント
                    if (info.specificOperation == 301 ||
                        info.specificOperation == 300 ||
                        info.eventId == 20019 ||
                        info.eventId == 20009)
                    {
                        return true;
                    }

                    return false;
                });
            });
        }
        /// <summary>
        /// 強制イベントを拾い上げを行う
        /// </summary>
        /// <param name="groupInfo">currentEventスキップ用</param>
        /// <param name="targetList">currentEventScene用</param>
        /// パラメータのイベント情報から状態を見て
        /// 状態が強制イベント状態になっているもののリストを返す
        public static List<Zentenix.ProtocolService.Param.EventInfo> PickupEvent(List<Zentenix.ProtocolService.Param.EventGroup> groupInfo, List<Zentenix.ProtocolService.Param.EventInfo> targetList, System.Func<List<Zentenix.ProtocolService.Param.EventInfo>, List<Zentenix.ProtocolService.Param.EventInfo>> func)
        {
            // When groupInfo is non-null it takes precedence and targetList is ignored entirely,
            // even if groupInfo is empty.
            if (groupInfo != null)
            {
                var list = new List<Zentenix.ProtocolService.Param.EventInfo>();
                foreach (Zentenix.ProtocolService.Param.EventGroup group in groupInfo)
                {
                    if (group == null)
                    {
                        continue;
                    }
                    // The filter is applied per group, and matches are appended in group order so
                    // the result follows the groups' sequence.
                    var info = func(@group.eventInfoList);
                    // Null or empty filter results are skipped so only real matches are added.
                    if (info.IsNullOrEmpty())
                    {
                        continue;
                    }
                    list.AddRange(info);
                }
                return list;
            }
            if (targetList != null)
            {
                // Without groups, the filter's result for the flat list is returned as is, which
                // may be null or empty.
                return func(targetList);
            }
            // Null is returned only when both inputs are null, so callers must handle null as well
            // as an empty list.
            return null;
        }
        /// <summary>
        /// 確認イベントを拾い上げを判定する
        /// </summary>
        /// <param name="groupInfo">currentEventスキップ用</param>
        /// <param name="targetList">currentEventInfoList用</param>
        public static bool CheckEvent(List<Zentenix.ProtocolService.Param.EventGroup> groupInfo, List<Zentenix.ProtocolService.Param.EventInfo> targetList, System.Func<List<Zentenix.ProtocolService.Param.EventInfo>, bool> func)
        {
            var result = false;
            if (groupInfo != null)
            {
                // Any stops at the first group whose list passes, and an empty groupInfo yields
                // false without looking at targetList.
                return groupInfo.Any(group => group != null && func(group.eventInfoList));
            }
            if (targetList != null)
            {
                return func(targetList);
            }
            return result;
        }

        public static bool CheckCostChangeEvent(List<Zentenix.ProtocolService.Param.EventGroup> groupInfo, List<Zentenix.ProtocolService.Param.EventInfo> targetList)
        {
            // True when any event in the checked lists has eventId 10099.
            return CheckEvent(groupInfo, targetList, (list) =>
            {
                var flag = list.Any((info) =>
                {
                    int eventId = info.eventId;
                    //選手の給与更新

                    if (eventId == 10099)
                    {
                        return true;
                    }
                    return false;
                });
                return flag;
            });

        }

        public static bool CheckDecideLeagueEvent(List<Zentenix.ProtocolService.Param.EventGroup> groupInfo, List<Zentenix.ProtocolService.Param.EventInfo> targetList)
        {
            // True when any event in the checked lists has eventId 10001.
            return CheckEvent(groupInfo, targetList, (list) =>
            {
                var flag = list.Any((info) =>
                {
                    int eventId = info.eventId;
                    if (eventId == 10001)
                    {
                        return true;
                    }
                    return false;
                });
                return flag;
            });
        }

        /// <summary>
        /// 大カードシーンへの遷移
        /// </summary>
        /// <param name="cardPlace">プレイヤーカードの置き場所</param>
        /// <param name="info">表示する選手の詳細情報</param>
        public void OnDoubleClickMiniCard(GameObject cardPlace, Zentenix.ProtocolService.Param.PlayerInfo info, List<int> param = null)
        {
            // The scene is added before the player fields are set, so the BigCard scene must not
            // read them during AddScene itself.
            SceneManager.AddScene(ScenePattern.BigCard);
            bigCardPlayerInfo = info;
            bigCardTeamId = ApplicationModel.Instance.teamInfo.teamId;
            // A null param leaves the previous deffParamList in place instead of clearing it.
            if (param != null)
                deffParamList = param;
        }
        public void OnDoubleClickMiniCard(Zentenix.ProtocolService.Param.ComGetPlayerInfo info)
        {
            // Ids of zero or below end the call without any request or scene change.
            if (info.playerId <= 0)
            {
                return;
            }
            var playerIds = new List<long>() { info.playerId };
            // The player is fetched from the server first, and the fields are set before AddScene
            // so the scene sees this player.
            ProtocolCommon.GetPlayersList(playerIds, info.teamId, (response) =>
            {
                // An empty or missing player list leaves the scene unchanged and opens nothing.
                if (response.players.IsNullOrEmpty())
                {
                    return;
                }
                bigCardPlayerInfo = response.players[0];
                bigCardTeamId = info.teamId;
                SceneManager.AddScene(ScenePattern.BigCard);
            });
        }

        /// <summary>
        /// アイテム名を取り出す
        /// </summary>
        public static string GetItemName(int id)
        {
            var item = ApplicationModel.Instance.GetItemSpec(id);
            // Unknown ids return a placeholder; for example id 5 gives アイテムID:5.
            return item != null ? item.Name : "アイテムID:" + id;
        }

        /// <summary>
        /// 変化球の名前をリストから取り出す
        /// </summary>
        /// <param name="spec">選手のデータ情報</param>
        /// <param name="n">変化球のリストからn行目を取り出す</param>
        private static string GetPitchesVarietName(PlayerSpec spec, int n)
        {
            var type = spec.GetPitchesVarietyType(n);
            var pitches = Define.Player.PlayerDefines.GetPitchesVariety(type);
            // A pitch type with no name gives a placeholder with the index, for example n = 2
            // gives 球種2(球種名該当なし); otherwise the name is used as a TextManager key.
            return string.IsNullOrEmpty(pitches) ? "球種" + n + "(球種名該当なし)"
                                                 : MonoBehaviourSingleton<TextManager>.Instance.GetText(pitches);
        }

        /// <summary>
        /// うそかも判定の表示テキストを取り出す
        /// </summary>
        /// <param name="value">うそかも判定の値</param>
        private static string GetCloudlyValue(Event.EffectCloudyValue value)
        {
            var key = "";
            // Values missing from cloudlyValueTextTable return null rather than text, so callers
            // must check for null.
            return cloudlyValueTextTable.TryGetValue(value, out key) ?
                   MonoBehaviourSingleton<TextManager>.Instance.GetText(key)
                 : null;
        }

        /// <summary>
        /// 選手のフルネームを返す
        /// カードIDが0でオリジナルIDだけ入っている場合はオリジナル選手となる
        /// </summary>
        /// <param name="cardId">カードID(オリジナル選手は0)</param>
        /// <param name="originalId">オリジナルID(カードID最大の次 基本は9100001)</param>
        private static string GetPlayerFullName(int cardId, long originalId, out PlayerSpec spec)
        {
            // The spec is also returned through the out parameter so callers can reuse the lookup.
            spec = PlayerInfoExtends.GetPlayerSpec(cardId, originalId);
            if (spec == null)
            {
                // Without a spec, card id 0 with a positive original id names an original player,
                // for example 0 and 9100001 give オリジナル選手9100001; otherwise the card id is used,
                // such as 選手12.
                return (cardId == 0 && originalId > 0 ? "オリジナル選手" + originalId : "選手" + cardId);
            }
            // A name part counts as missing when it is a single space or empty; FullName is used
            // only when both parts are present.
            if (spec.FirstName != " " && spec.LastName != " " && spec.FirstName != string.Empty && spec.LastName != string.Empty)
            {
                return spec.FullName;
            }
            else if (spec.FirstName == " " || spec.FirstName == string.Empty)
            {
                // When the first name is missing this returns the last name even if it is missing
                // too, so a blank result is possible.
                return spec.LastName;
            }
            else if (spec.LastName == " " || spec.LastName == string.Empty)
            {
                return spec.FirstName;
            }
            else
            {
                return " ";
            }
        }
        private string GetPlayerFullName(int cardId, long originalId)
        {
            PlayerSpec spec;
            // This overload discards the spec for callers that only need the name.
            return GetPlayerFullName(cardId, originalId, out spec);
        }

        /// <summary>
        /// SpecialParam1Gameを使用の試合データを確認
        /// </summary>
        /// <param name="specificOperation">使用の試合データ</param>
        private bool CheckUnknownGame(int specificOperation)
        {
            // 応答がなかった場合の考慮
            if (ResultSceneWorker.UnknownGameResponse == null || ResultSceneWorker.UnknownGameResponse.gameResults.IsNullOrEmpty())
            {
                // Without usable UnknownGameResponse results, the check fails only when
                // LatestGameList is empty too; otherwise it continues to the switch.
                if (ResultSceneWorker.LatestGameList.IsNullOrEmpty())
                {
                    return false;
                }
            }
            // Only operations 103 to 106 require a matching game result; any other value returns
            // true.
            switch (specificOperation)
            {
                // 第1戦
                case 103:
                    // Operations 103, 104 and 105 need a result in series 1 with round 1, 2 or 3.
                    if (ResultSceneWorker.UnknownGameResponse.gameResults.Find((x) => x.gameSeries == 1 && x.round == 1) == null)
                    {
                        return false;
                    }
                    break;
                // 第2戦
                case 104:
                    if (ResultSceneWorker.UnknownGameResponse.gameResults.Find((x) => x.gameSeries == 1 && x.round == 2) == null)
                    {
                        return false;
                    }
                    break;
                // 第3戦
                case 105:
                    if (ResultSceneWorker.UnknownGameResponse.gameResults.Find((x) => x.gameSeries == 1 && x.round == 3) == null)
                    {
                        return false;
                    }
                    break;
                // DS
                case 106:
                    // Operation 106 accepts any result in series 2, whatever its round.
                    if (ResultSceneWorker.UnknownGameResponse.gameResults.Find((x) => x.gameSeries == 2) == null)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 育成キャンプ開始告知を開始する
        /// </summary>
        private IEnumerator CoStartTrainingCamp()
        {
            // In skip mode the banner is not shown and the coroutine ends at once.
            if (SkipMode)
            {
                yield break;
            }

            // The coroutine waits until the training camp banner slide has finished.
            yield return StartCoroutine(CoBannerSlide(BannerManager.Scene.TrainingCamp));
        }
    }
}
