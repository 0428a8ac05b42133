/*
 * Holds one opponent's match record for display: batting, pitching and fielding rows with a totals
 * row for each, plus the opponent's first-team rosters, colours and manager data. Assigning
 * blowResults, pitcherResults or defenseResults stores the list and at once rebuilds the matching
 * totals object through SetAverageAndSum. That method picks its branch by the list's runtime type.
 * Totals are recomputed only on assignment, so adding to or editing a list afterwards leaves its
 * total stale until the list is assigned again. The TeamColorInfoSet overloads copy roster, colour
 * and manager fields from one of four response types, and IsOtherTeam compares TeamId with the
 * team id held in ApplicationModel's teamInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;

namespace Zentenix
{
    /// <summary>
    /// 結果データ
    /// </summary>
    public class RecordInfo
    {
        /// <summary>
        /// 結果種類
        /// </summary>
        public RecordType      recordType;

        /// <summary>全打席</summary>
        public int             TotalChances;

        /// <summary>結果内容(打線リスト)</summary>
        private List<RecordInfoBattingPlayer>    blowResultsReal      = null;
        /// <summary>
        /// Assigning null stores null but leaves blowResultsTotal holding the totals of the
        /// previous list, because a null argument matches none of the type tests in
        /// SetAverageAndSum.
        /// </summary>
        public List<RecordInfoBattingPlayer> blowResults {
            get { return blowResultsReal; }
            set { blowResultsReal = value; SetAverageAndSum(value); }
        }

        /// <summary>
        /// Totals row for the batting list. It is reset and refilled in place on every assignment
        /// rather than replaced, so references taken to it stay valid.
        /// </summary>
        public RecordInfoBattingPlayer blowResultsTotal = new RecordInfoBattingPlayer();

        /// <summary>結果内容(投手リスト)</summary>
        private List<RecordInfoPitchingPlayer>    pitcherResultsReal   = null;
        /// <summary>
        /// Same rule as blowResults: the setter rebuilds pitcherResultsTotal, and during that pass
        /// it also clamps the per-player defense values inside the assigned list.
        /// </summary>
        public List<RecordInfoPitchingPlayer> pitcherResults {
            get { return pitcherResultsReal; }
            set { pitcherResultsReal = value; SetAverageAndSum(value); }
        }

        /// <summary>
        /// Totals row for pitchers. Its pitchingtime stays in innings-and-thirds notation, and its
        /// defense is derived from the summed earned runs and innings.
        /// </summary>
        public RecordInfoPitchingPlayer pitcherResultsTotal = new RecordInfoPitchingPlayer();

        /// <summary>結果内容(守備リスト)</summary>
        private List<RecordInfoDefensePlayer>    defenseResultsReal   = null;
        /// <summary>
        /// Assigning this list also zeroes stealhome and prevention on every entry whose position
        /// is not 1 or 4, so the caller's objects are changed, not just read.
        /// </summary>
        public List<RecordInfoDefensePlayer> defenseResults {
            get { return defenseResultsReal; }
            set { defenseResultsReal = value; SetAverageAndSum(value); }
        }

        /// <summary>
        /// Totals row for fielders. Its no field holds the largest inning count among the rows
        /// rather than a sum.
        /// </summary>
        public RecordInfoDefensePlayer defenseResultsTotal = new RecordInfoDefensePlayer();

        /// <summary>相手チームID</summary>
        public long         TeamId;

        /// <summary>相手チームのチームマーク</summary>
        public int  teamLogo;

        /// <summary>オフシーズンのドリームNPBチーム</summary>
        public bool isDreamMatchNpb = false;

        ///<summary>相手チームの名前</summary>
        public string teamName;

        /// <summary>攻撃方向</summary>
        public BattingType battinType;

        /// <summary>対戦相手の一軍選手(打者)</summary>
        public List<FirstTeamPlayerInfo> firstTeamBatterList { get; private set; }
        /// <summary>対戦相手の一軍選手(投手)</summary>
        public List<FirstTeamPlayerInfo> firstTeamPitcherList { get; private set; }

        /// <summary>使用色</summary>
        public List<TeamColorInfo> teamColorInfo { get; private set; }
        /// <summary>監督データ</summary>
        public ManagerCard manager = new ManagerCard();

        /// <summary>影響データ</summary>
        public List<ManagerEffectInfo> managerEffectInfo { get; private set; }

        /// <summary>カード演出発動フラグ</summary>
        public bool EventFlag;

        /// <summary>他人チームかどうか</summary>
        public bool IsOtherTeam {
            // True only when team info is loaded, TeamId is positive and it differs from that
            // team's id. For example, a TeamId of 0 gives false whatever the own id is, and so
            // does a missing teamInfo.
            get {
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo != null) {
                    return 0 < TeamId && TeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                }
                return false;
            }
        }

        /// <summary>
        /// 登録している色情報を設定
        /// </summary>
        public void TeamColorInfoSet(ProtocolService.GetFirstLastResults.Response res)
        {
            // If any of the three lists is missing, the method returns before changing anything,
            // so every roster, colour and manager field keeps its previous value (null on a fresh
            // instance).
            if (null == res.firstTeamBatter || null == res.firstTeamPitcher || null == res.teamColorInfoList) return;

            // Batters with battingOrder 0 are set aside and appended after the ordered ones, in
            // the order the response gave them. For example, orders 3, 0, 1, 2 come out as 1, 2, 3
            // followed by the 0 entry.
            var recordList = res.firstTeamBatter.Where(s => s.battingOrder == 0).ToList();
            firstTeamBatterList = res.firstTeamBatter.Where(s => s.battingOrder != 0).ToList();
            firstTeamBatterList.Sort((a, b) => a.battingOrder - b.battingOrder);
            firstTeamBatterList.AddRange(recordList);

            // The response's own pitcher list is kept and sorted in place by position, so the
            // response object sees the new order too. The batter list, by contrast, is a new list.
            firstTeamPitcherList = res.firstTeamPitcher;
            firstTeamPitcherList.Sort((a, b) => a.position - b.position);

            teamColorInfo = res.teamColorInfoList;

            // manager is an existing object that is updated field by field rather than replaced.
            // Its spec is looked up by the card's planLineId.
            manager.info = res.managerCard;
            manager.spec = MonoBehaviourSingleton<ApplicationModel>
                            .Instance
                            .GetManagerSpec(res.managerCard.planLineId);

            managerEffectInfo = res.managerEffectInfoList;
        }

        /// <summary>
        /// 登録している色情報を設定(エキシビジョン)
        /// </summary>
        public void TeamColorInfoSet(ProtocolService.GetExciteMatchRecord.Response res)
        {
            // Same steps as the first overload, applied to the GetExciteMatchRecord response.
            if (null == res.firstTeamBatter || null == res.firstTeamPitcher || null == res.teamColorInfoList) return;

            var recordList = res.firstTeamBatter.Where(s => s.battingOrder == 0).ToList();
            firstTeamBatterList = res.firstTeamBatter.Where(s => s.battingOrder != 0).ToList();
            firstTeamBatterList.Sort((a, b) => a.battingOrder - b.battingOrder);
            firstTeamBatterList.AddRange(recordList);

            firstTeamPitcherList = res.firstTeamPitcher;
            firstTeamPitcherList.Sort((a, b) => a.position - b.position);

            teamColorInfo = res.teamColorInfoList;

            manager.info = res.managerCard;
            manager.spec = MonoBehaviourSingleton<ApplicationModel>
                            .Instance
                            .GetManagerSpec(res.managerCard.planLineId);

            managerEffectInfo = res.managerEffectInfoList;
        }

        /// <summary>
        /// 登録している色情報を設定(トーナメント)
        /// </summary>
        public void TeamColorInfoSet(ProtocolService.GetTournamentRecord.Response res)
        {
            // Same steps as the first overload, applied to the GetTournamentRecord response.
            if (null == res.firstTeamBatter || null == res.firstTeamPitcher || null == res.teamColorInfoList) return;

            var recordList = res.firstTeamBatter.Where(s => s.battingOrder == 0).ToList();
            firstTeamBatterList = res.firstTeamBatter.Where(s => s.battingOrder != 0).ToList();
            firstTeamBatterList.Sort((a, b) => a.battingOrder - b.battingOrder);
            firstTeamBatterList.AddRange(recordList);

            firstTeamPitcherList = res.firstTeamPitcher;
            firstTeamPitcherList.Sort((a, b) => a.position - b.position);

            teamColorInfo = res.teamColorInfoList;

            manager.info = res.managerCard;
            manager.spec = MonoBehaviourSingleton<ApplicationModel>
                            .Instance
                            .GetManagerSpec(res.managerCard.planLineId);

            managerEffectInfo = res.managerEffectInfoList;
        }

        /// <summary>
        /// 登録している色情報を設定(チーム対戦)
        /// </summary>
        public void TeamColorInfoSet(ProtocolService.GetGvgGameRecord.Response res)
        {
            // Same steps as the first overload, applied to the GetGvgGameRecord response.
            if (null == res.firstTeamBatter || null == res.firstTeamPitcher || null == res.teamColorInfoList) return;

            var recordList = res.firstTeamBatter.Where(s => s.battingOrder == 0).ToList();
            firstTeamBatterList = res.firstTeamBatter.Where(s => s.battingOrder != 0).ToList();
            firstTeamBatterList.Sort((a, b) => a.battingOrder - b.battingOrder);
            firstTeamBatterList.AddRange(recordList);

            firstTeamPitcherList = res.firstTeamPitcher;
            firstTeamPitcherList.Sort((a, b) => a.position - b.position);

            teamColorInfo = res.teamColorInfoList;

            manager.info = res.managerCard;
            manager.spec = MonoBehaviourSingleton<ApplicationModel>
                            .Instance
                            .GetManagerSpec(res.managerCard.planLineId);

            managerEffectInfo = res.managerEffectInfoList;
        }

        /// <summary>
        /// 計算
        /// </summary>
        private void SetAverageAndSum(object obj)
        {
            // Each branch first zeroes every field of its totals object, so repeated assignments
            // never pile onto an earlier total.
            if (obj is List<RecordInfoBattingPlayer>) {
                var results = obj as List<RecordInfoBattingPlayer>;

                blowResultsTotal.bats = 0;
                blowResultsTotal.score = 0;
                blowResultsTotal.hit = 0;
                blowResultsTotal.rbi = 0;
                blowResultsTotal.walk = 0;
                blowResultsTotal.strikeout = 0;
                blowResultsTotal.batting = 0.0;
                blowResultsTotal.homerun = 0;
                blowResultsTotal.stealhome = 0;
                blowResultsTotal.sacrifice = 0;
                blowResultsTotal.atBats = 0;

                // An empty list leaves every count at zero, and the average below is then computed
                // from zero hits over zero at-bats.
                foreach (var result in results) {
                    blowResultsTotal.bats += result.bats;
                    blowResultsTotal.score += result.score;
                    blowResultsTotal.hit += result.hit;
                    blowResultsTotal.rbi += result.rbi;
                    blowResultsTotal.walk += result.walk;
                    blowResultsTotal.strikeout += result.strikeout;
                    blowResultsTotal.homerun += result.homerun;
                    blowResultsTotal.stealhome += result.stealhome;
                    blowResultsTotal.sacrifice += result.sacrifice;
                    blowResultsTotal.atBats += result.atBats;
                }

                // The average comes from the summed hits and at-bats, not from the players' own
                // averages, and is then rounded to 4 places. For example, 7 hits in 25 at-bats
                // gives GetDivision of 7 and 25, then ToHalfAdjust.
                blowResultsTotal.batting = GameScoreUtility.GetDivision(blowResultsTotal.hit, blowResultsTotal.atBats);
                blowResultsTotal.batting = GameScoreUtility.ToHalfAdjust(blowResultsTotal.batting, 4);
            }
            else if(obj is List<RecordInfoPitchingPlayer>) {
                var results = obj as List<RecordInfoPitchingPlayer>;

                pitcherResultsTotal.pitchingtime = 0.0;
                pitcherResultsTotal.hitsAllowed = 0;
                pitcherResultsTotal.lost = 0;
                pitcherResultsTotal.earned = 0;
                pitcherResultsTotal.fourballs = 0;
                pitcherResultsTotal.homerunsAllowed = 0;
                pitcherResultsTotal.defense = 0.0;
                pitcherResultsTotal.pitchesnum = 0;
                pitcherResultsTotal.bats = 0;
                pitcherResultsTotal.strikeout = 0;

                foreach (var result in results) {
                    // Innings are summed in the x.1/x.2 thirds notation, so 5.2 + 3.2 gives 8.4,
                    // and RoundInningCount brings it back into that notation after each addition.
                    pitcherResultsTotal.pitchingtime = RoundInningCount(pitcherResultsTotal.pitchingtime + result.pitchingtime);
                    pitcherResultsTotal.hitsAllowed += result.hitsAllowed;
                    pitcherResultsTotal.lost += result.lost;
                    pitcherResultsTotal.earned += result.earned;
                    pitcherResultsTotal.fourballs += result.fourballs;
                    pitcherResultsTotal.homerunsAllowed += result.homerunsAllowed;
                    // Each player's own defense value is capped here, inside the caller's object:
                    // infinity or anything from 99.99 up becomes 99.99, and NaN becomes 0.0. These
                    // values do not feed the total, which is recomputed below.
                    if (Double.IsInfinity(result.defense) || 99.99 <= result.defense) {
                        result.defense = 99.99;
                    } else if (Double.IsNaN(result.defense)) {
                        result.defense = 0.0;
                    }
                    pitcherResultsTotal.pitchesnum += result.pitchesnum;
                    pitcherResultsTotal.bats += result.bats;
                    pitcherResultsTotal.strikeout += result.strikeout;
                }
                // A second pass over an already normalised value leaves it unchanged (9.1 stays
                // 9.1), and an empty list gives 0.0.
                pitcherResultsTotal.pitchingtime = RoundInningCount(pitcherResultsTotal.pitchingtime);

                // The total rate comes from total earned runs and total innings, and is then
                // rounded to 3 places.
                pitcherResultsTotal.defense = GameScoreUtility.GetDefenseRate(pitcherResultsTotal.earned, pitcherResultsTotal.pitchingtime);
                pitcherResultsTotal.defense = GameScoreUtility.ToHalfAdjust(pitcherResultsTotal.defense, 3);
            }
            else if(obj is List<RecordInfoDefensePlayer>) {
                var results = obj as List<RecordInfoDefensePlayer>;

                defenseResultsTotal.no = 0.0;
                defenseResultsTotal.chances = 0;
                defenseResultsTotal.stabbing = 0;
                defenseResultsTotal.assist = 0;
                defenseResultsTotal.blunder = 0;
                defenseResultsTotal.doublePlay = 0;
                defenseResultsTotal.stealhome = 0;
                defenseResultsTotal.prevention = 0;
                defenseResultsTotal.defense = 0.0;
                // Fielding innings for the total are the maximum over the rows rather than a sum,
                // so rows of 9.0 and 4.2 give a total of 9.
                double maxInning = 0.0;

                foreach (var result in results) {
                    if (maxInning < result.no) {
                        maxInning = result.no;
                    }

                    defenseResultsTotal.chances += result.chances;
                    defenseResultsTotal.stabbing += result.stabbing;
                    defenseResultsTotal.assist += result.assist;
                    defenseResultsTotal.blunder += result.blunder;
                    defenseResultsTotal.doublePlay += result.doublePlay;
                    // Stolen-base figures are kept only for position codes 1 and 4. For every
                    // other position the row's own values are overwritten with 0, so both the row
                    // and the total leave them out.
                    if (result.position == 1 || result.position == 4) {
                        defenseResultsTotal.stealhome += result.stealhome;
                    } else {
                        result.stealhome = 0;
                    }
                    if (result.position == 1 || result.position == 4) {
                        defenseResultsTotal.prevention += result.prevention;
                    } else {
                        result.prevention = 0;
                    }
                    // Negative per-row values are left out of this sum. The sum is then replaced
                    // by the rate computed from the summed putouts, assists and errors.
                    if (result.defense >= 0.0) {
                        defenseResultsTotal.defense += result.defense;
                    }
                }
                defenseResultsTotal.no = RoundInningCount(maxInning);

                // Rounded to 4 places, like the batting average.
                defenseResultsTotal.defense = GameScoreUtility.GetGuardRate(defenseResultsTotal.stabbing, defenseResultsTotal.assist, defenseResultsTotal.blunder);
                defenseResultsTotal.defense = GameScoreUtility.ToHalfAdjust(defenseResultsTotal.defense, 4);
            }
        }

        /// <summary>
        /// Normalises a value in innings-and-thirds notation, where the first decimal digit counts
        /// outs. The whole part is kept, the fraction is rounded to tenths, every 3 outs become one
        /// more inning, and the rest goes back as tenths. Trace for 8.4: res is 8 and afterPoint is
        /// 4; 4/3 adds 1 to give 9 and leaves afterPoint 1; then 0.1 is added and 9.1 is returned.
        /// A value of 6.3 becomes 7 with no fraction.
        /// </summary>
        private double RoundInningCount(double val)
        {
            double res = Math.Truncate(val);
            // The + 0.5 rounds to the nearest tenth and absorbs floating-point error in the
            // remainder, so a fraction stored just under 0.4 still gives 4.
            int afterPoint = (int)((val % 1) * 10 + 0.5);
            while (0 < afterPoint) {
                if (0 < (afterPoint / 3)) {
                    res += afterPoint / 3;
                    afterPoint %= 3;
                }
                else {
                    // Fewer than 3 outs remain here, so they are added back as one or two tenths
                    // and the method returns.
                    res += (afterPoint/10.0);
                    return res;
                }
            }
            return res;
        }
    }
}
