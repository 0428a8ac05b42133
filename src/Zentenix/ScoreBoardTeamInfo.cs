/*
 * Builds a display model for one side of a game's scoreboard from a GetScoreboardInfo response.
 * The constructor stores the season, day, game number and id, and creates empty lists. SetHomeData
 * or SetVisitorData then copies that side's columns of the response, appends per-inning figures,
 * home runs and pitcher relays, and derives the result message. Both finish with SetCommonData,
 * which formats the game-wide pitcher and stadium figures as strings. Shared ApplicationModel
 * state decides whether medals and stadium details are filled in, and FixGetSkillList attaches
 * skills separately.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;

namespace Zentenix
{
    public class ScoreBoardTeamInfo
    {
        #region DataField
        public Zentenix.Result.ResultStudiumType type;

        public long gameId;

        public int win;
        public int lose;
        public int draw;
        public int successive;

        public int logo;

        public long teamId;

        public string ownerName;
        public string teamName;

        /// <summary>
        /// Runs per inning for this side only: num2 of each response score pair for home, num1 for
        /// visitor.
        /// </summary>
        public List<int> scores;

        public Zentenix.Result.GameResultMessageType message;

        public int runsScore;

        public int runsAgainst;

        public int allHits;

        public BattingType battingType;

        public List<HomerunPlayer> homerunPlayers;

        public List<PitcherRelay> pitcherRelays;

        public CommonData commonData;

        public List<InningInfo> inningHits;
        public List<InningInfo> inningErrors;

        public string totalWin;
        public string totalLose;
        public string totalDraw;
        /// <summary>
        /// Stays 0 unless this side's team id matches the player's own team.
        /// </summary>
        public int pennantMedalNum;
        public int platinumMedalNum;

        public List<Skill> getSkillList;

        public class CommonData
        {
            public string winPitcherName;
            public string winPitcherWin;
            public string winPitcherLose;
            public string winPitcherSave;

            public string losePitcherName;
            public string losePitcherWin;
            public string losePitcherLose;
            public string losePitcherSave;

            public string savePitcherName;
            public string savePitcherWin;
            public string savePitcherLose;
            public string savePitcherSave;

            public string spectator;
            public string point;

            public string season;
            public string gameNum;
            public string pennantDay;

            public string stadiumLevel;
            public string fanclubMember;
            public string population;
            public string audiencePoint;
            public string winningPoint;
            public string totalPoint;
            public string capacity;
            public string rank;

            public ResultMatchType matchType;
        }

        public class HomerunPlayer
        {
            public HomerunPlayer(
                string name, 
                int inningNo,
                long val,
                int total)
            {
                this.name = name;
                this.inningNo = inningNo;
                this.val = val;
                this.total = total;
            }

            public string name;
            public int inningNo;
            public long val;
            public int total;
        }

        public class PitcherRelay
        {
            public PitcherRelay(string name, long val)
            {
                this.name = name;
                this.val = val;
            }

            public string name;
            public long val;
        }
        #endregion

        /// <summary>
        /// Maps response.gameRank values 1 through 6 to text ids; SetCommonData stores an empty
        /// rank for any other value.
        /// </summary>
        protected readonly Dictionary<int, string> leagueRankNameTable = 
            new Dictionary<int, string> {
                {1, TextId.PENNANT_CLASS_D},
                {2, TextId.PENNANT_CLASS_C},
                {3, TextId.PENNANT_CLASS_B},
                {4, TextId.PENNANT_CLASS_A},
                {5, TextId.PENNANT_CLASS_S},
                {6, TextId.PENNANT_CLASS_SS},
            };

        /// <summary>
        /// Creates commonData and every list up front, because the Set methods only append to them
        /// and never allocate. Each instance is meant to be filled once: a second SetHomeData or
        /// SetVisitorData call would append a second copy of every list entry.
        /// </summary>
        public ScoreBoardTeamInfo(
                string season, 
                string pennantDay, 
                string gameNum, 
                long gameId)
        {
            commonData = new CommonData();
			commonData.pennantDay = pennantDay;
			commonData.season = season;
			commonData.gameNum = gameNum;
            this.gameId = gameId;

            homerunPlayers = new List<HomerunPlayer>();
            pitcherRelays = new List<PitcherRelay>();
            scores = new List<int>();

            inningHits = new List<InningInfo>();
            inningErrors = new List<InningInfo>();
        }

        /// <summary>
        /// Fills the fields from the home columns of the response and marks this side as batting
        /// second, then calls SetCommonData last so commonData is complete once this returns.
        /// </summary>
        public void SetHomeData(GetScoreboardInfo.Response response)
        {
            type = ResultStudiumType.Home;

            win = response.homeWin;
            lose = response.homeLose;
            draw = response.homeDraw;
            successive = response.homeSuccessive;

            logo = response.homeLogo;

            ownerName = response.homeOwnerName;
            teamName = response.homeTeamName;

            totalWin = response.homeTotalWin.ToString();
            totalLose = response.homeTotalLose.ToString();
            totalDraw = response.homeTotalDraw.ToString();

            teamId = response.homeTeamId;
            // Medal counts come from response-wide fields, so they are copied only onto the side
            // that is the player's own team.
            if (teamId == ApplicationModel.Instance.teamInfo.teamId) {
            pennantMedalNum = response.medal;
                platinumMedalNum = response.medalPlatinum;
            }
            // Holds the opponent's run total from result entry 1, which is compared with runsScore
            // once the results loop ends.
            int runsScoreOpposite = 0;

            battingType = BattingType.Second;
            foreach (Scores scorePair in response.scores) {
                scores.Add(scorePair.num2);
            }

            foreach (InningInfo info in response.homeHits) {
                inningHits.Add(info);
            }

            // Errors are taken from the visitor's entries, the side opposite to the one that
            // supplies the hits above.
            foreach (InningInfo info in response.visitorErrors) {
                inningErrors.Add(info);
            }

            // Result entry numbers select the figure: 1 is runs, 2 is hits and 3 is runs against.
            // Home reads num2 and the opponent's num1. Any other number is skipped. If no entry 1
            // arrives, both totals stay 0 and the message becomes Draw.
            foreach (ResultInfo result in response.results) {
                switch (result.no) {
                    case 1:
                        runsScore = result.num2;
                        runsScoreOpposite = result.num1;
                        break;
                    case 3:
                        runsAgainst = result.num2;
                        break;
                    case 2:
                        allHits = result.num2;
                        break;
                    default:
                        continue;
                }
            }

            // Example: runsScore 5 and runsScoreOpposite 3 gives Win, and 2 against 2 gives Draw.
            message = GetResultMessage(runsScore, runsScoreOpposite);

            foreach (PlayerNames name in response.homeHomerunPlayers) {
                homerunPlayers.Add(
                    new HomerunPlayer(
                        name.name, 
                        name.inningNo, 
                        name.val, 
                        name.total_val));
            }

            foreach (PlayerNames name in response.homePitcherRelay) {
                pitcherRelays.Add(new PitcherRelay(name.name, name.val));
            }

            SetCommonData(response);
        }

        /// <summary>
        /// Mirrors SetHomeData with the sides swapped: visitor columns, batting first, and num1 of
        /// each score pair and result entry read as this side's own value.
        /// </summary>
        public void SetVisitorData(GetScoreboardInfo.Response response)
        {
            type = ResultStudiumType.Visitor;

            win = response.visitorWin;
            lose = response.visitorLose;
            draw = response.visitorDraw;
            successive = response.visitorSuccessive;

            logo = response.visitorLogo;

            ownerName = response.visitorOwnerName;
            teamName = response.visitorTeamName;

            totalWin = response.visitorTotalWin.ToString();
            totalLose = response.visitorTotalLose.ToString();
            totalDraw = response.visitorTotalDraw.ToString();

            teamId = response.visitorTeamId;
            if (teamId == ApplicationModel.Instance.teamInfo.teamId) {
            pennantMedalNum = response.medal;
                platinumMedalNum = response.medalPlatinum;
            }
            // Receives num2 of result entry 1, the home team's runs, for the comparison in
            // GetResultMessage.
            int runsScoreOpposite = 0;

            battingType = BattingType.First;
            foreach (Scores scorePair in response.scores) {
                scores.Add(scorePair.num1);
            }

            foreach (InningInfo info in response.visitorHits) {
                inningHits.Add(info);
            }

            // Errors come from the home entries, opposite to the visitor hits used for inningHits.
            foreach (InningInfo info in response.homeErrors) {
                inningErrors.Add(info);
            }

            foreach (ResultInfo result in response.results) {
                switch (result.no) {
                    case 1:
                        runsScore = result.num1;
                        runsScoreOpposite = result.num2;
                        break;
                    case 3:
                        runsAgainst = result.num1;
                        break;
                    case 2:
                        allHits = result.num1;
                        break;
                    default:
                        continue;
                }
            }

            message = GetResultMessage(runsScore, runsScoreOpposite);

            foreach (PlayerNames name in response.visitorHomerunPlayers) {
                homerunPlayers.Add(
                    new HomerunPlayer(
                        name.name, 
                        name.inningNo, 
                        name.val, 
                        name.total_val));
            }

            foreach (PlayerNames name in response.visitorPitcherRelay) {
                pitcherRelays.Add(new PitcherRelay(name.name, name.val));
            }

            SetCommonData(response);
        }

        /// <summary>
        /// Converts every value to a display string. A negative count is shown as a placeholder
        /// text. Stadium details are shown only when the player owns the home team.
        /// </summary>
        public void SetCommonData(GetScoreboardInfo.Response response)
        {
            commonData.winPitcherName = response.winPitcherName.ToString();
            commonData.winPitcherWin = response.winPitcherWin.ToString();
            commonData.winPitcherLose = response.winPitcherLose.ToString();
            commonData.winPitcherSave = response.winPitcherSave.ToString();

            commonData.losePitcherName = response.losePitcherName.ToString();
            commonData.losePitcherWin = response.losePitcherWin.ToString();
            commonData.losePitcherLose = response.losePitcherLose.ToString();
            commonData.losePitcherSave = response.losePitcherSave.ToString();

            commonData.savePitcherName = response.savePitcherName.ToString();
            commonData.savePitcherWin = response.savePitcherWin.ToString();
            commonData.savePitcherLose = response.savePitcherLose.ToString();
            commonData.savePitcherSave = response.savePitcherSave.ToString();

            // A negative spectator count shows the hyphen text instead of the number.
            commonData.spectator = response.spectator >= 0
                ? response.spectator.ToString() 
                : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HYPHEN, false);
            commonData.point = response.point.ToString();

            var ownerId = ApplicationModel.Instance.userInfo.ownerId;

            // Starts as Another and switches to Home or Visitor when the player's owner id matches
            // that side. Home is checked first, so it wins if both ids match.
            commonData.matchType = ResultMatchType.Another;
            if (response.homeOwnerId == ownerId) {
                commonData.matchType = ResultMatchType.Home;
            } else if (response.visitorOwnerId == ownerId) {
                commonData.matchType = ResultMatchType.Visitor;
            }

            // Stadium level, fan club and population fall back to placeholder texts whenever the
            // player is not the home owner, even if the response holds real values.
            commonData.stadiumLevel = (commonData.matchType == ResultMatchType.Home && response.stadiumLevel >= 0) 
                ? response.stadiumLevel.ToString()
                : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HYPHEN, false);
            commonData.fanclubMember = (commonData.matchType == ResultMatchType.Home && response.fanclubMember >= 0)
                ? response.fanclubMember.ToString() 
                : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_NO_AUDIENCE, false);
            commonData.population = (commonData.matchType == ResultMatchType.Home && response.population >= 0)
                ? response.population.ToString() 
                : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_NO_AUDIENCE, false);
            commonData.audiencePoint = response.audiencePoint.ToString();
            commonData.winningPoint = response.winningPoint.ToString();
            // The two points are added before formatting. For example, audiencePoint 120 and
            // winningPoint 30 give "150".
            commonData.totalPoint = (response.audiencePoint + response.winningPoint).ToString();
            // Capacity defaults to the no-audience text. It is replaced only for the home owner
            // with a positive stadium level whose spec is found, so level 0 shows "0" while
            // capacity keeps the placeholder.
            commonData.capacity = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_NO_AUDIENCE, false);

            if (response.stadiumLevel > 0 && commonData.matchType == ResultMatchType.Home) {
                var spec = ApplicationModel.Instance.GetStadiumSpec(response.stadiumLevel);

                if (spec != null) {
                    commonData.capacity = spec.Capacity.ToString();
                }
            }

            if (leagueRankNameTable.ContainsKey(response.gameRank)) {
                commonData.rank = leagueRankNameTable[response.gameRank];
            } else {
                commonData.rank = string.Empty;
            }
        }

        /// <summary>
        /// Compares the two run totals from this side's point of view: higher own score is Win,
        /// higher enemy score is Lose, and equal scores are Draw.
        /// </summary>
        private GameResultMessageType GetResultMessage(int ownScore, int enemyScore)
        {
            if (ownScore > enemyScore) {
                return GameResultMessageType.Win;
            } else if (enemyScore > ownScore) {
                return GameResultMessageType.Lose;
            } else if (enemyScore == ownScore) {
                return GameResultMessageType.Draw;
            } else {
                return GameResultMessageType.Win;
            }
        }

        /// <summary>
        /// Stores a new list with the same elements, so later adds or removes on the caller's list
        /// do not change getSkillList. A null argument throws ArgumentNullException from the List
        /// constructor.
        /// </summary>
        public void FixGetSkillList(List<Skill> skillList)
        {
            getSkillList = new List<Skill>(skillList);
        }

        private void PutLog()
        {
            foreach (int score in scores) {
            }

            foreach (HomerunPlayer homerun in homerunPlayers) {
            }

            foreach (PitcherRelay relay in pitcherRelays) {
            }
        }
    }
}
