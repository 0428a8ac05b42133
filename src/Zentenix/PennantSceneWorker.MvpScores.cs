/*
 * Requests three kinds of pennant player rankings (excellent players, daily MVPs and title
 * holders) from the server, stores them on dataList and passes them to the excellentScore and
 * mvpScore views. Each method sends a request with a pennant season and league. Every response
 * handler follows the same path. On status 0 it copies the lists and collects distinct positive
 * original player IDs with their team IDs. If any IDs exist, it fetches original player info
 * before invoking the caller's callback and refreshing the view; otherwise it does both at once.
 * Status 1603 goes to OnReceivedUnknownGame, and any other status shows a server error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix;
using Zentenix.Pennant;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>
	{
        /// <summary>
        /// Serializable pair of UnknownGamePennantRank values, one for the pennant rank and one for
        /// the inter-league rank.
        /// </summary>
        [Serializable]
        public class UnknownGameCollection
        {
            public UnknownGamePennantRank PennantRank;
            public UnknownGamePennantRank InterLeagueRank;
        }
        /// <summary>
        /// The type value is forwarded to the request. Only when it is -1 does the handler store
        /// the fielder and pitcher lists on dataList and refresh excellentScore; for other values
        /// the response reaches the caller only through onAction.
        /// </summary>
        private void GetExcellentScore(int type, Action<GetExcellentPlayer.Response> onAction = null)
        {
            // The league ID stays 0 when the selected club has no entry in pennantTeamList, and
            // that 0 is what the request then carries.
            long leagueId = 0;
            var pennantInfo = pennantTeamList.Find(a => a.teamId == selectedClubId);
            if (pennantInfo != null)
            {
                leagueId = pennantInfo.leagueId;
            }
            RequestGetExcellentPlayer(delegate (GetExcellentPlayer.Response response)
            {
                if (response.status == (long)((ulong)0))
                {
                    if (type == -1)
                    {
                        this.dataList.ExcellentScoreDataList.fielderList = response.fielderList;
                        this.dataList.ExcellentScoreDataList.pitcherList = response.pitcherList;
                    }

                    // Fielder and pitcher groups are merged so a single pass can gather player IDs
                    // from both.
                    List<ExcellentPlayerList> excellerntPlayerList = new List<ExcellentPlayerList>();
                    excellerntPlayerList.AddRange(response.fielderList);
                    excellerntPlayerList.AddRange(response.pitcherList);
                    List<long> originalIdList = new List<long>();
                    List<long> teamIdList = new List<long>();

                    var playList = new List<ExcellentPlayerInfo>();

                    foreach (var excellent in excellerntPlayerList)
                    {
                        // Players whose originalPlayerId is zero or negative are dropped here and
                        // never take part in the info lookup.
                        playList.AddRange(excellent.playerList.Where(i => i.originalPlayerId > 0).ToList());
                    }

                    // The ID and team lists stay index-aligned, and the first occurrence of an ID
                    // decides its team. For example, players (5, team 1), (5, team 2) and (7, team
                    // 1) give IDs [5, 7] and teams [1, 1].
                    foreach (var player in playList)
                    {
                        if (!originalIdList.Contains(player.originalPlayerId))
                        {
                            originalIdList.Add(player.originalPlayerId);
                            teamIdList.Add(player.teamId);
                        }
                    }

                    // With no original players, the extra round trip is skipped and the callback
                    // and view refresh run immediately.
                    if(!originalIdList.IsNullOrEmpty())
                    {
                        ProtocolCommon.GetOriginalPlayerInfo(originalIdList, teamIdList, res =>
                        {
                            // The lookup result res is not read here. Waiting for this callback
                            // only delays onAction and the view refresh until the original player
                            // info request has finished. onAction runs before SetData.
                            onAction.Call(response);
                            // The view is handed the list that matches its current infoType. If
                            // infoType is neither Fielder nor Pitcher, nothing is refreshed even
                            // when type is -1.
                            if (excellentScore.infoType == PlayerScoreType.Fielder && type == -1)
                            {
                                excellentScore.SetData(response.fielderList, PlayerScoreType.Fielder, teamLogoList, excellentScore.selectedNumber, selectedSeason);
                            }
                            else if (excellentScore.infoType == PlayerScoreType.Pitcher && type == -1)
                            {

                                excellentScore.SetData(response.pitcherList, PlayerScoreType.Pitcher, teamLogoList, excellentScore.selectedNumber, selectedSeason);
                            }
                        });
                    }
                    else
                    {
                        onAction.Call(response);
                        if (excellentScore.infoType == PlayerScoreType.Fielder && type == -1)
                        {
                            excellentScore.SetData(response.fielderList, PlayerScoreType.Fielder, teamLogoList, excellentScore.selectedNumber, selectedSeason);
                        }
                        else if (excellentScore.infoType == PlayerScoreType.Pitcher && type == -1)
                        {

                            excellentScore.SetData(response.pitcherList, PlayerScoreType.Pitcher, teamLogoList, excellentScore.selectedNumber, selectedSeason);
                        }
                    }
                }
                else if (response.status == (long)(1603))
                {
                    // Status 1603 is not treated as a server error; it hands control to
                    // OnReceivedUnknownGame instead of storing any data.
                    this.OnReceivedUnknownGame();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                    // error
                }
            }
            , this.selectedPennant, leagueId, type: type);
        }
        /// <summary>
        /// Fetches the daily MVP list for the selected pennant and league. It rebuilds
        /// dataList.dailyMvpData and shows the first day's entry on mvpScore.
        /// </summary>
        private void GetDailyMvpScore(Action<GetDailyMvpPlayer.Response> onAction = null)
        {
            RequestGetDailyMvpPlayer(delegate (GetDailyMvpPlayer.Response response)
            {
                if (response.status == (long)((ulong)0))
                {
                    var day = 0;
                    // The receiver list is cleared and reused when it exists, so entries from an
                    // earlier response never remain after a new one.
                    if (dataList.dailyMvpData.dailyReceiverList != null)
                    {
                        dataList.dailyMvpData.dailyReceiverList.Clear();
                    }
                    else
                    {
                        dataList.dailyMvpData.dailyReceiverList = new List<MvpScore.DailyReceiver>();
                    }
                    // Each response entry gets a receiver whose day is its position in the
                    // response. Three entries yield days 0, 1 and 2.
                    foreach (var dm in response.dailyMvpList)
                    {
                        dataList.dailyMvpData.dailyReceiverList.Add(new MvpScore.DailyReceiver());
                        dataList.dailyMvpData.dailyReceiverList[day].dailyMvp = dm;
                        dataList.dailyMvpData.dailyReceiverList[day].day = day;
                        day++;
                    }


                    List<long> originalIdList = new List<long>();
                    List<long> teamIdList = new List<long>();
                    // Each day contributes up to two IDs, the fielder's and the pitcher's, under
                    // the same positive and distinct rules used for excellent players.
                    foreach (var player in response.dailyMvpList)
                    {
                        if (player.fielder.originalPlayerId > 0 && !originalIdList.Contains(player.fielder.originalPlayerId))
                        {
                            originalIdList.Add(player.fielder.originalPlayerId);
                            teamIdList.Add(player.fielder.teamId);
                        }
                        if (player.pitcher.originalPlayerId > 0 && !originalIdList.Contains(player.pitcher.originalPlayerId))
                        {
                            originalIdList.Add(player.pitcher.originalPlayerId);
                            teamIdList.Add(player.pitcher.teamId);
                        }
                    }

                    if (!originalIdList.IsNullOrEmpty())
                    {
                        ProtocolCommon.GetOriginalPlayerInfo(originalIdList, teamIdList, res =>
                        {
                            onAction.Call(response);
                            if (response.dailyMvpList != null && response.dailyMvpList.Count != 0)
                            {
                                // Only the first entry, day 0, is displayed. The count check
                                // guards the index when the response has no days.
                                mvpScore.SetDailyMvp(this.dataList.dailyMvpData.dailyReceiverList[0]);
                            }
                        });
                    }
                    else
                    {
                        onAction.Call(response);
                        if (response.dailyMvpList != null && response.dailyMvpList.Count != 0)
                        {
                            mvpScore.SetDailyMvp(this.dataList.dailyMvpData.dailyReceiverList[0]);
                        }
                    }

                    
                }
                else if (response.status == (long)(1603))
                {
                    this.OnReceivedUnknownGame();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                    // error
                }
            }
            , selectedPennant, selectedLeagueId);
        }
        /// <summary>
        /// Fetches title holders for the given season and league, and it shares the
        /// excellent-player response shape. A new TitleReceiver replaces the previous one on every
        /// successful response, so results from earlier calls do not accumulate.
        /// </summary>
        public void GetTitleMvpScore(int pennantSeason, long leagueId, System.Action<GetExcellentPlayer.Response> onAction = null)
        {
            RequestGetTitlePlayer(delegate (GetExcellentPlayer.Response response)
            {
                if (response.status == (long)((ulong)0))
                {
                    dataList.titleMvpData.titleReceiver = new MvpScore.TitleReceiver();
                    dataList.titleMvpData.titleReceiver.selectedPennant = pennantSeason;
                    // The league name is taken from the first team in pennantTeamList whose
                    // leagueId matches the requested one.
                    dataList.titleMvpData.titleReceiver.leagueName = pennantTeamList.Find(a => a.leagueId == leagueId).leagueName;
                    foreach (var fielder in response.fielderList)
                    {
                        dataList.titleMvpData.titleReceiver.fielderList.Add(fielder);
                    }
                    foreach (var pitcher in response.pitcherList)
                    {
                        dataList.titleMvpData.titleReceiver.pitcherList.Add(pitcher);
                    }

                    List<ExcellentPlayerList> excellerntPlayerList = new List<ExcellentPlayerList>();
                    excellerntPlayerList.AddRange(response.fielderList);
                    excellerntPlayerList.AddRange(response.pitcherList);
                    List<long> originalIdList = new List<long>();
                    List<long> teamIdList = new List<long>();

                    var playList = new List<ExcellentPlayerInfo>();

                    foreach (var excellent in excellerntPlayerList)
                    {
                        playList.AddRange(excellent.playerList.Where(i => i.originalPlayerId > 0).ToList());
                    }

                    foreach (var player in playList)
                    {
                        // The positive check repeats the filter applied when playList was built.
                        // The Contains check removes IDs that appear in both fielder and pitcher
                        // groups.
                        if (player.originalPlayerId > 0 && !originalIdList.Contains(player.originalPlayerId))
                        {
                            originalIdList.Add(player.originalPlayerId);
                            teamIdList.Add(player.teamId);
                        }
                    }

                    if (!originalIdList.IsNullOrEmpty())
                    {
                        ProtocolCommon.GetOriginalPlayerInfo(originalIdList, teamIdList, res =>
                        {
                            onAction.Call(response);
                            // The title view is drawn with whatever TitleType mvpScore currently
                            // holds, and onAction has already run with the raw response.
                            mvpScore.SetTitleMvp(dataList.titleMvpData.titleReceiver, mvpScore.TitleType);
                        });
                    }
                    else
                    {
                        onAction.Call(response);
                        mvpScore.SetTitleMvp(dataList.titleMvpData.titleReceiver, mvpScore.TitleType);
                    }


                }
                else if (response.status == (long)(1603))
                {
                    this.OnReceivedUnknownGame();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                    // error
                }
            }
            , pennantSeason, leagueId);
        }
    }

    /// <summary>
    /// Flat copy of a PennantTeam's team, owner and league fields. The handlers above search these
    /// entries by teamId and leagueId.
    /// </summary>
    public class PennantTeamList
    {
        public long teamId;
        public string teamName;
        public int teamIcon;
        public long ownerId;
        public string ownerName;
        public long leagueId;
        public string leagueName;
        public int LeagueNameId;

        /// <summary>
        /// Copies every field one to one from the protocol object; leagueNameId is stored under the
        /// name LeagueNameId.
        /// </summary>
        public PennantTeamList(PennantTeam pt)
        {
            teamId = pt.teamId;
            teamName = pt.teamName;
            teamIcon = pt.teamIcon;
            ownerId = pt.ownerId;
            ownerName = pt.ownerName;

            leagueId = pt.leagueId;
            leagueName = pt.leagueName;
            LeagueNameId = pt.leagueNameId;
        }
    }
}
