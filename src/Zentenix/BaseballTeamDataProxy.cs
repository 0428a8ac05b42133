/*
 * Builds the team data for one side of a match. When overrideTeamData is set, the teamData field
 * is read either as CSV text or as a BaseballTeamDataScriptableObject; otherwise sample data is
 * used. BaseballTeamDataScriptableObject holds a visitor roster and a home roster and converts
 * between scene team data, its own fields and a 42-line CSV form. ToCSVString writes the same
 * layout that LoadFromCSVString reads. The private Create turns one stored roster into
 * BaseballSceneTeamData and gives each player fixed batting stats.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballTeamDataProxy
    {
        public static BaseballSceneTeamData Create(ConstBaseballCommon.TeamSide teamSide)
        {
            var settings = BaseballSettingsProxy.Settings;
            if (settings.overrideTeamData)
            {
                var textAsset = settings.teamData as TextAsset;
                // A TextAsset is parsed as CSV; any other object is tried below as a roster asset.
                if (textAsset != null)
                {
                    var data = ScriptableObject.CreateInstance<BaseballTeamDataScriptableObject>();
                    data.LoadFromCSVString(textAsset.text);
                    var sideData = (teamSide == ConstBaseballCommon.TeamSide.Visitor) ? data.visitor : data.home;
                    // If the CSV side came back null, for example from a malformed member line,
                    // the sample team is used instead.
                    if (sideData != null)
                    {
                        return Create(teamSide, sideData);
                    }
                }
                else
                {
                    var data = BaseballSettingsProxy.Settings.teamData as BaseballTeamDataScriptableObject;
                    if (data != null)
                    {
                        return Create(teamSide, (teamSide == ConstBaseballCommon.TeamSide.Visitor) ? data.visitor : data.home);
                    }
                }
            }
            // Reached when the override is off, when teamData is neither supported type, or when
            // the parsed CSV side was null.
            return SampleTeamData.createSampleTeamData(teamSide);
        }


        private static BaseballSceneTeamData Create(ConstBaseballCommon.TeamSide teamSide, BaseballTeamDataScriptableObject.Data scriptableTeamData)
        {
            BaseballSceneTeamData teamData = new BaseballSceneTeamData();
            teamData.setTeamName(scriptableTeamData.teamName);

            foreach (var member in scriptableTeamData.members)
            {
                // A card id of zero or less is replaced by the id of the first entry in the player
                // spec list.
                int cardId = (member.cardId > 0) ? member.cardId : MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpecList()[0].CardId;

                BaseballScenePlayerData player = new BaseballScenePlayerData(cardId, teamSide);
                // Every player gets the same batting line: 10 plate appearances, 8 at-bats and 3
                // hits.
                player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA, 10);
                player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB, 8);
                player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT, 3);

                teamData.setRosterPlayer(member.rosterType, member.battingOrder, player);
            }
            return teamData;
        }
    }

    public class BaseballTeamDataScriptableObject : ScriptableObject
    {
        [System.Serializable]
        public class Member
        {
            public ConstBaseballCommon.RosterType rosterType;
            public ConstBaseballCommon.BattingOrder battingOrder;
            public int cardId;
        }

        [System.Serializable]
        public class Data
        {
            public string teamName;
            public List<Member> members;
        }

        public Data visitor;
        public Data home;

        public void LoadFromSceneData(BaseballSceneData data)
        {
            visitor = CreateData(data.GetTeamData(ConstBaseballCommon.TeamSide.Visitor));
            home = CreateData(data.GetTeamData(ConstBaseballCommon.TeamSide.Home));
        }

        public void LoadFromCSVString(string csv_string)
        {
            csv_string = csv_string.Trim();
            var list = new List<string>(csv_string.Split('\n'));
            // After the trim removes leading and trailing whitespace, including newlines, the text
            // must have exactly 42 lines: 21 per team, made of a name line and 20 member lines.
            // Otherwise the error is logged and visitor and home keep their previous values.
            if (list.Count != 42)
            {
                Debug.LogError("invalid csv format.");
                return;
            }
            visitor = CreateData(list.GetRange(0, 21));
            home = CreateData(list.GetRange(21, 21));
        }

        public string ToCSVString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(visitor.teamName);
            foreach (var member in visitor.members)
            {
                var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(member.cardId);
                // The fourth CSV column is only a readable name, with a fixed fallback when the
                // card has no spec. CreateData from CSV ignores this column.
                string name = (spec != null) ? spec.FullName : "つくろう選手";
                sb.AppendFormat("\n{0},{1},{2},{3}",
                                member.rosterType.ToString(),
                                member.battingOrder.ToString(),
                                member.cardId,
                                name);
            }
            // A single newline separates the two teams, so with 20 members on each side the output
            // is the 42 lines that LoadFromCSVString expects.
            sb.Append("\n");
            sb.Append(home.teamName);
            foreach (var member in home.members)
            {
                var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(member.cardId);
                string name = (spec != null) ? spec.FullName :"つくろう選手";
                sb.AppendFormat("\n{0},{1},{2},{3}",
                                member.rosterType.ToString(),
                                member.battingOrder.ToString(),
                                member.cardId,
                                name);
            }
            return sb.ToString();
        }

        private Data CreateData(BaseballSceneTeamData teamData)
        {
            Data data = new Data();
            data.teamName = teamData.TeamName;
            data.members = new List<Member>();
            var battingOrderList = teamData.getBattingOrder();
            for (int i = 0; i < teamData.PlayerData.Length; i++)
            {
                var member = new Member();
                // The roster type is the player's index in PlayerData, so battingOrderList must
                // hold at least as many entries as PlayerData.
                member.rosterType = (ConstBaseballCommon.RosterType)i;
                member.battingOrder = (ConstBaseballCommon.BattingOrder)battingOrderList[i];
                member.cardId = teamData.PlayerData[i].CardId;
                data.members.Add(member);
            }
            return data;
        }

        private Data CreateData(List<string> csv)
        {
            var data = new Data();
            data.teamName = csv[0];
            data.members = new List<Member>();
            for (int i = 1; i < csv.Count; ++i)
            {
                var member = new Member();
                string[] sp = csv[i].Split(',');
                // Each line needs exactly four comma-separated fields, so a name containing a
                // comma fails. One bad line discards the whole team by returning null.
                if (sp.Length != 4)
                {
                    Debug.LogError("invalid csv format.");
                    return null;
                }
                // Enum.Parse accepts member names or numeric strings and throws on anything else;
                // int.Parse likewise throws on non-numeric text.
                member.rosterType = (ConstBaseballCommon.RosterType)System.Enum.Parse(typeof(ConstBaseballCommon.RosterType), sp[0]);
                member.battingOrder = (ConstBaseballCommon.BattingOrder)System.Enum.Parse(typeof(ConstBaseballCommon.BattingOrder), sp[1]);
                member.cardId = int.Parse(sp[2]);
                data.members.Add(member);
            }
            return data;
        }
    }
}
