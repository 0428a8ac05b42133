/*
 * Keeps client-side training state for two game types: Pennant and all other game types, which are
 * stored under the Ex fields. Each type has its own manager info, team organization and field
 * player list. Room info, effect info and the two encouragement histories are shared and are
 * replaced whole by the Set methods when server responses arrive. GetTypeTeamInfo,
 * GettBattingLinkage and GetPitcherEffectInfos read the stored effectInfo or roomInfo, so those
 * must be set before these methods are called.
 */
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class TrainingInfo
    {
        public GetFirstTeamList.Response PlayerList;
        public GetPreparationTeamfacility.Response PreparationInfo;

        public ManagerInfo ManagerPe;
        public ManagerInfo ManagerEx;

        /// <summary>
        /// The team objects are created up front, so SetManagerInfo and SetFirstTeamList can update
        /// them from the start.
        /// </summary>
        private TeamOrganizationInfo teamPe = new TeamOrganizationInfo();
        private TeamOrganizationInfo teamEx = new TeamOrganizationInfo();

        private List<EncouragementPlayerHisotry> encourageHisotry = new List<EncouragementPlayerHisotry>();

        private List<SpecialEncouragementPlayerHisotry> specialEncourageHisotry = new List<SpecialEncouragementPlayerHisotry>();


        public GetTeamTrainingRoomInfo.Response roomInfo { get; private set; }

        public GetTeamTrainingEffectInfo.Response effectInfo { get; private set; }

        public List<PlayerInfo> fieldPlayersPennant { get; private set; }
        public List<PlayerInfo> fieldPlayersExcite { get; private set; }

        /// <summary>
        /// Both lists stay null until SetFirstTeamList is called again for each game type.
        /// </summary>
        public void ResetFirstPlayerInfo()
        {
            fieldPlayersPennant = null;
            fieldPlayersExcite = null;
        }

        /// <summary>
        /// Any gameType other than Pennant takes the Ex branch; each call replaces the manager
        /// object and passes it to the matching team.
        /// </summary>
        public void SetManagerInfo(GetManagerInfo.Response response, Training.GameType gameType)
        {
            if (gameType == Training.GameType.Pennant)
            {
                ManagerPe = new ManagerInfo();
                ManagerPe.SetManagerData(response);
                teamPe.SetManagerInfo(ManagerPe);
            }
            else
            {
                ManagerEx = new ManagerInfo();
                ManagerEx.SetManagerData(response);
                teamEx.SetManagerInfo(ManagerEx);
            }
        }

        /// <summary>
        /// Each call first reapplies the current effectInfo and then returns the stored team object
        /// itself, so changes made by the caller persist.
        /// </summary>
        public TeamOrganizationInfo GetTypeTeamInfo(Training.GameType gameType)
        {
            if (gameType == Training.GameType.Pennant)
            {
                teamPe.UpdateTrainingAdjust(effectInfo);
                return teamPe;
            }
            else
            {
                teamEx.UpdateTrainingAdjust(effectInfo);
                return teamEx;
            }
        }

        /// <summary>
        /// Subtraction in GettBattingLinkage is skipped rather than clamped when the result would
        /// reach this bound or go below it.
        /// </summary>
        public const int BatteryFitPointMin = -50;

        /// <summary>
        /// The base list comes from the team; it must have at least as many entries as
        /// fielderEffectInfos, since both are indexed by i.
        /// </summary>
        public List<int> GettBattingLinkage(Training.GameType gameType, bool second = false )
        {
            List<int> baseBatterngLinkage = new List<int>();
            if (gameType == Training.GameType.Pennant)
            {
                baseBatterngLinkage = teamPe.CalculateBattingLinkage();
            }
            else
            {
                baseBatterngLinkage = teamEx.CalculateBattingLinkage();
            }
            if (second)
            {
                // Base 10 with battingLinkage 20 gives -10, which is above -50, so it becomes -10.
                // Base -40 with 15 gives -55, so it stays at -40. A result of exactly -50 is also
                // skipped because the comparison is strict.
                for (int i=0;i<effectInfo.fielderEffectInfos.Count;i++)
                {
                    if (baseBatterngLinkage[i] - effectInfo.fielderEffectInfos[i].battingLinkage > BatteryFitPointMin)
                    {
                        baseBatterngLinkage[i] -= effectInfo.fielderEffectInfos[i].battingLinkage;
                    }
                }
            }
            return baseBatterngLinkage;
        }

        /// <summary>
        /// Returns pitcher i's batteryFit if special pitcher training has been run at least once,
        /// or otherwise if the bullpen has a positive use count; with execNum 0 and useNum 0 it
        /// returns -1.
        /// </summary>
        public int GetPitcherEffectInfos(int i)
        {
            if (roomInfo.specialTrainingPitcher.execNum > 0)
            {
                return effectInfo.pitcherEffectInfos[i].batteryFit;
            }
            else
            {
                if (roomInfo.bullpen.useNum <= 0)
                {
                    return -1;
                }
                return effectInfo.pitcherEffectInfos[i].batteryFit;
            }
        }

        public void SetTeamTrainingRoomInfo(GetTeamTrainingRoomInfo.Response response)
        {
            roomInfo = null;
            roomInfo = response;
        }

        /// <summary>
        /// Clear empties the old list object, and then the field holds the caller's list itself.
        /// </summary>
        public void SetEncourageHisotry(List<EncouragementPlayerHisotry> response)
        {
            encourageHisotry.Clear();
            encourageHisotry = response;
        }


        public void SetSpecialEncourageHisotry(List<SpecialEncouragementPlayerHisotry> res)
        {
            specialEncourageHisotry = res;
        }

        /// <summary>
        /// frameNum counts from 1: frame 1 reads index 0, and a frame above the count returns null.
        /// </summary>
        public EncouragementPlayerHisotry GetEncourageHisotry(int frameNum)
        {
            if (encourageHisotry.Count >= frameNum)
            {
                return encourageHisotry[frameNum - 1];
            }
            return null;
        }

        public bool CheckEncourageHisotry(long checkId)
        {
            if (encourageHisotry.Count == 0)
            {
                return false;
            }
            // Returns true as soon as any entry has the same playerId.
            var eh = encourageHisotry.Where((e) => { return (e.playerId == checkId); });
            if (eh.Count() > 0)
            {
                return true;
            }
            return false;
        }

        public bool CheckSpecialEncourageHisotry(long checkId)
        {
            // An id of 0 never matches.
            if (checkId == 0)
            {
                return false;
            }

            if (specialEncourageHisotry.Count == 0)
            {
                return false;
            }

            var eh = specialEncourageHisotry.Where((e) => { return (e.baseHistory.playerId == checkId); });
            if (eh.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike GetEncourageHisotry, idx counts from 0; an idx at or above the count returns
        /// null.
        /// </summary>
        public SpecialEncouragementPlayerHisotry GetSpecialEncourageHisotry(int idx)
        {
            if (specialEncourageHisotry.Count <= idx)
            {
                return null;
            }
            return specialEncourageHisotry[idx];
        }

        public int GetSpecialEncourageHisotryCount()
        {
            return specialEncourageHisotry.Count;
        }


        public void SetTeamTrainingEffectInfo(GetTeamTrainingEffectInfo.Response response)
        {
            // 一旦すべてクリアしてからセット
            effectInfo = null;
            effectInfo = response;
        }

        public void SetFirstTeamList(GetMiniFirstTeamList.Response response, int gameType)
        {
            // 各試合ごとに、データをそれぞれ保有しておく
            if (gameType == (int)Training.GameType.Pennant)
            {
                fieldPlayersPennant = MiniCardInfo.ToPlayerInfos(response.fieldPlayers);
                teamPe.CurrentTeam = gameType;
                teamPe.UpdateFirstTeam(response);
            }
            else
            {
                fieldPlayersExcite = MiniCardInfo.ToPlayerInfos(response.fieldPlayers);
                teamEx.CurrentTeam = gameType;
                teamEx.UpdateFirstTeam(response);
            }
        }



    }
}
