/*
 * A serializable set of a baseball team's records. It holds the league rank and counts of
 * pennants, awards and milestone feats, then per-game and per-season team bests as
 * BaseBallTeamTeamRecord (each a season and a value), then team player bests as
 * BaseBallTeamPlayerRecord, which also name the card and player.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamGameRecord
    {
        public Int32 leagueRank;
        public Int32 pennantWinNum;
        public Int32 awardNum;
        public Int32 tripleThreeNum;
        public Int32 cycleHitNum;
        public Int32 tripleCrownNum;
        public Int32 noHitterNum;
        public Int32 perfectGameNum;
        /// <summary>
        /// Each BaseBallTeamTeamRecord pairs the season it was set in with a Double value, so
        /// counts such as hits and rates such as earned run average share one type. For example, a
        /// hit count of 18 is stored as 18.0.
        /// </summary>
        public BaseBallTeamTeamRecord gameMaxScore;
        public BaseBallTeamTeamRecord gameMostHit;
        public BaseBallTeamTeamRecord gameMaxHR;
        public BaseBallTeamTeamRecord gameMaxStolen;
        public BaseBallTeamTeamRecord gameMaxSacrifice;
        public BaseBallTeamTeamRecord gameMaxStrikeOut;
        public BaseBallTeamTeamRecord gameMinPitch;
        public BaseBallTeamTeamRecord seasonPitcherMaxWin;
        public BaseBallTeamTeamRecord seasonPitcherMaxCompleteGame;
        public BaseBallTeamTeamRecord seasonPitcherMaxCompleteBlockade;
        public BaseBallTeamTeamRecord seasonPitcherBestEarnedRunAverage;
        public BaseBallTeamTeamRecord seasonPitcherMaxStrikeout;
        public BaseBallTeamTeamRecord seasonPitcherMaxHold;
        public BaseBallTeamTeamRecord seasonPitcherMaxSave;
        public BaseBallTeamTeamRecord seasonBatterBestBattingAverage;
        public BaseBallTeamTeamRecord seasonBatterMaxHit;
        public BaseBallTeamTeamRecord seasonBatterMaxRbi;
        public BaseBallTeamTeamRecord seasonBatterMaxHR;
        public BaseBallTeamTeamRecord seasonBatterMaxStolen;
        public BaseBallTeamTeamRecord seasonBatterMaxScore;
        /// <summary>
        /// From here on the records are BaseBallTeamPlayerRecord, which add the card id, player id,
        /// name and rarity to the season and Double value.
        /// </summary>
        public BaseBallTeamPlayerRecord teamBestBattingAverage;
        public BaseBallTeamPlayerRecord teamMaxHR;
        public BaseBallTeamPlayerRecord teamMaxRbi;
        public BaseBallTeamPlayerRecord teamMaxHit;
        public BaseBallTeamPlayerRecord teamMaxStolen;
        public BaseBallTeamPlayerRecord teamMaxHighbaseAverage;
        public BaseBallTeamPlayerRecord teamBestEarnedRunAverage;
        public BaseBallTeamPlayerRecord teamMaxStrikeout;
        public BaseBallTeamPlayerRecord teamMaxWin;
        public BaseBallTeamPlayerRecord teamMaxSave;
        public BaseBallTeamPlayerRecord teamMaxHold;
        public BaseBallTeamPlayerRecord teamBestWinAverage;
    }
}
