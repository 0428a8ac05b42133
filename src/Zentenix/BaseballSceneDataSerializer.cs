/*
 * Parses a scene recording, held as a list of 32-bit words, into a BaseballSceneRawData. The
 * stream is a run of chunks. Each chunk has a type word packed from four characters and a size
 * word in bytes, followed by size/4 body words. Deserialize first checks the leading MBIN or MBZP
 * chunk and its version, then walks the remaining chunks in order. Team, ability and potential
 * chunks fill per-side arrays or lists. Pitching and switch chunks open a new at-bat, which later
 * batting, item and training chunks attach to, and MEND stops the walk. On failure it returns null
 * and leaves the cause in m_errorType for getErrorType.
 */
using System.Collections.Generic;

namespace Zentenix
{
    public class BaseballSceneDataSerializer
    {
        /// <summary>
        /// Static initializers run in textual order and call GetChunkTypeFromString, so each
        /// constant equals the value of its four ASCII bytes read as one little-endian word.
        /// </summary>
        public static uint CHUNK_TYPE_MBIN = GetChunkTypeFromString("MBIN");
        public static uint CHUNK_TYPE_MBZP = GetChunkTypeFromString("MBZP");
        public static uint CHUNK_TYPE_MTMD = GetChunkTypeFromString("MTMD");
        public static uint CHUNK_TYPE_MSCN = GetChunkTypeFromString("MSCN");
        public static uint CHUNK_TYPE_MSPB = GetChunkTypeFromString("MSPB");           //<! 投球シーンチャンクのヘッダ
        public static uint CHUNK_TYPE_MSBT = GetChunkTypeFromString("MSBT");           //<! 打撃シーンチャンクのヘッダ
        public static uint CHUNK_TYPE_MSSW = GetChunkTypeFromString("MSSW");           //<! スイッチシーンチャンクのヘッダ
        public static uint CHUNK_TYPE_MITM = GetChunkTypeFromString("MITM");           //!< 獲得アイテム情報
        public static uint CHUNK_TYPE_MTRA = GetChunkTypeFromString("MTRA");           //!< チーム特練情報
        public static uint CHUNK_TYPE_MABL = GetChunkTypeFromString("MABL");           //!< 試合能力情報
        public static uint CHUNK_TYPE_MPTA = GetChunkTypeFromString("MPTA");           //!< ポテンシャル情報
        public static uint CHUNK_TYPE_MEND = GetChunkTypeFromString("MEND");            //<! シーンデータの終端

        public static int MATCH_SCENE_BIN_HEADER_SIZE = 16; // 16[bytes]

        /**
         * Ability.xmlにあるIDからテーブルのオフセットへの変換テーブル
         * 突き合わせなどが変わったら修正が必要
         */
        private static Dictionary<BaseballScenePlayerAbilityData.AbilityId, int> m_abilityIdToBinOffsetTbl = new Dictionary<BaseballScenePlayerAbilityData.AbilityId, int>() {
            { BaseballScenePlayerAbilityData.AbilityId.Mental, 1 },
            { BaseballScenePlayerAbilityData.AbilityId.BallSpeed, 2 },
            { BaseballScenePlayerAbilityData.AbilityId.BallPower, 3 },
            { BaseballScenePlayerAbilityData.AbilityId.BallControl, 4 },
            { BaseballScenePlayerAbilityData.AbilityId.TechR, 5 },
            { BaseballScenePlayerAbilityData.AbilityId.TechL, 6 },
            { BaseballScenePlayerAbilityData.AbilityId.Power, 7 },
            { BaseballScenePlayerAbilityData.AbilityId.Run, 8 },
            { BaseballScenePlayerAbilityData.AbilityId.Shoulder, 9 },
            { BaseballScenePlayerAbilityData.AbilityId.Bunt, 10 },
            { BaseballScenePlayerAbilityData.AbilityId.Dash, 11 },
            { BaseballScenePlayerAbilityData.AbilityId.CatcherLead, 12 },
            { BaseballScenePlayerAbilityData.AbilityId.Eye, 13 },
            { BaseballScenePlayerAbilityData.AbilityId.Catching, 14 },
            { BaseballScenePlayerAbilityData.AbilityId.Throwing, 15 },
        };

        /// <summary>
        /// Values are word offsets inside one 23-word ability record and follow the ability offsets
        /// 1 to 15. Left is at offset 22, the last word of the record.
        /// </summary>
        private static Dictionary<ConstBaseballCommon.PosId, int> m_posIdToBinOffsetTblOfFieldingReaction = new Dictionary<ConstBaseballCommon.PosId, int>() {
            { ConstBaseballCommon.PosId.Pitcher, 16 },
            { ConstBaseballCommon.PosId.Catcher, 17 },
            { ConstBaseballCommon.PosId.First, 18 },
            { ConstBaseballCommon.PosId.Second, 19 },
            { ConstBaseballCommon.PosId.Third, 20 },
            { ConstBaseballCommon.PosId.Shortstop, 21 },
            { ConstBaseballCommon.PosId.Left, 22 },
        };

        /// <summary>
        /// Deserialize reports through Success, IllegalVersion, IllegalChunk and IllegalBinSize;
        /// None is the value before the first call returns.
        /// </summary>
        public enum ErrorType
        {
            None = 0,
            Success = 1,
            IllegalVersion = 2,
            IllegalChunk = 3,
            IllegalBinSize = 4,
            InitializeFailed = 5,
            UnCompressFailed = 6,
        }

        /// <summary>
        /// Every return of the public Deserialize overwrites this, so it reflects only the latest
        /// call.
        /// </summary>
        private ErrorType m_errorType;

        public ErrorType getErrorType()
        {
            return m_errorType;
        }

        /**
         * シーンデータを構築する
         */
        public BaseballSceneRawData Deserialize(List<uint> srcData)
        {
            // Number of header words in every chunk (type word, size word), and so the offset from
            // a chunk's start to its body; it is used for all chunks, not only the leading one.
            uint versionChankSize = 2;

            BaseballSceneRawData data = new BaseballSceneRawData();

            // At least three words are needed: the leading chunk's type, its size and the version
            // word at index 2.
            if (srcData.Count <= (int)versionChankSize)
            {
                m_errorType = ErrorType.IllegalBinSize;
                return null;
            }

            int curIndex = 0;
            uint chunkType = srcData[curIndex];
            uint chunkSize = srcData[curIndex + 1];

            // MBZP is accepted and read exactly like MBIN here; any other leading chunk type fails
            // with IllegalChunk.
            if (chunkType == CHUNK_TYPE_MBIN || chunkType == CHUNK_TYPE_MBZP)
            {
                // The version is the first body word of the leading chunk. Only 1200 is accepted,
                // and it is checked before the size, so a wrong version is reported even on a
                // short stream.
                data.version = (int)srcData[curIndex + (int)versionChankSize];

                if (data.version != 1200)
                {
                    m_errorType = ErrorType.IllegalVersion;
                    return null;
                }
                // Sizes are in bytes and become words by dividing by 4, dropping any remainder
                // (size 10 gives 2 words). The sum is done in long so a huge size word cannot wrap
                // past the check. Example: an MBIN chunk with size 4 has a one-word body (the
                // version), so the next chunk starts at index 3.
                if ((long)curIndex + versionChankSize + chunkSize / 4 > srcData.Count)
                {
                    m_errorType = ErrorType.IllegalBinSize;
                    return null;
                }
                curIndex = curIndex + (int)versionChankSize + (int)chunkSize / 4;
            }
            else
            {
                m_errorType = ErrorType.IllegalChunk;
                return null;
            }
            // testDataSize is every word after the leading chunk. testBinPos tallies the words
            // that each chunk handler accounts for, and the two must match at the end.
            int readEnd = srcData.Count;
            int atBatNo = 0;
            int testDataSize = srcData.Count - curIndex;    // bin-curIndex
            int testBinPos = 0;
            BaseballSceneAtBatRawData atBatRawData = null;

            // Each pass reads one chunk header, dispatches on its type, then jumps past the header
            // plus size/4 words. The loop can also end without MEND if the words run out exactly
            // at a chunk boundary.
            while (curIndex < readEnd)
            {
                // A header needs two words; fewer left means a truncated stream.
                if (curIndex + (int)versionChankSize > readEnd)
                {
                    m_errorType = ErrorType.IllegalBinSize;
                    return null;
                }
                chunkType = srcData[curIndex];
                chunkSize = srcData[curIndex + 1];

                // MEND is exempt from the body check because the loop breaks on it before
                // advancing.
                if (chunkType != CHUNK_TYPE_MEND && (long)curIndex + versionChankSize + chunkSize / 4 > readEnd)
                {
                    m_errorType = ErrorType.IllegalBinSize;
                    return null;
                }

                // Counts the two header words of this chunk, MEND's included.
                testBinPos += 2;

                // Team chunk body: word 0 is the team side, word 1 the record count, then 27-word
                // player records. The same body is read twice, once for stats by roster slot and
                // once for batting order by record position.
                if (chunkType == CHUNK_TYPE_MTMD)
                {
                    // チーム情報
                    if (curIndex + (int)versionChankSize >= readEnd)
                    {
                        m_errorType = ErrorType.IllegalBinSize;
                        return null;
                    }
                    ConstBaseballCommon.TeamSide teamSide = (ConstBaseballCommon.TeamSide)srcData[curIndex + (int)versionChankSize];
                    BaseballScenePlayerData[] playerDataSet = Deserialize(teamSide, srcData, curIndex + (int)versionChankSize);
                    int[] battingOrderSet = getBattingOrderListFromBinary(srcData, curIndex + (int)versionChankSize);

                    // A side other than Visitor or Home is parsed and counted toward testBinPos
                    // but stored nowhere; a second chunk for the same side replaces the first.
                    if (teamSide == ConstBaseballCommon.TeamSide.Visitor)
                    {
                        data.visitorPlayerData = playerDataSet;
                        data.visitorBattingOrderList = battingOrderSet;
                    }
                    else if (teamSide == ConstBaseballCommon.TeamSide.Home)
                    {
                        data.homePlayerData = playerDataSet;
                        data.homeBattingOrderList = battingOrderSet;
                    }

                    // Team, ability and potential chunks are credited with their declared size,
                    // whatever their parsers actually read.
                    testBinPos += (int)chunkSize / 4;
                }
                else if (chunkType == CHUNK_TYPE_MSPB)
                {
                    // A pitching chunk opens a new at-bat numbered in arrival order. The following
                    // MSBT, MITM and MTRA chunks attach to it until the next MSPB or MSSW.
                    atBatRawData = new BaseballSceneAtBatRawData(atBatNo);
                    data.atBatData.Add(atBatRawData);

                    int size = atBatRawData.Deserialize(srcData, curIndex + (int)versionChankSize, Baseball.ConstBaseballScene.SceneType.Pitbat);
                    // At-bat chunks are credited with the value the at-bat parser returns rather
                    // than the declared size, so a mismatch between the two fails the final size
                    // check.
                    testBinPos += size;

                    atBatNo++;
                }
                else if (chunkType == CHUNK_TYPE_MSBT)
                {
                    // Without an open at-bat, the chunk is still skipped by curIndex but its body
                    // is not added to testBinPos, so the final check fails unless its size is
                    // zero. The same holds for MITM and MTRA.
                    if (atBatRawData != null)
                    {
                        // 打撃シーンチャンク
                        int size = atBatRawData.Deserialize(srcData, curIndex + (int)versionChankSize, Baseball.ConstBaseballScene.SceneType.Batted);
                        testBinPos += size;
                    }
                }
                else if (chunkType == CHUNK_TYPE_MSSW)
                {
                    // A switch chunk also opens a new at-bat and advances atBatNo, sharing one
                    // numbering with pitching chunks.
                    atBatRawData = new BaseballSceneAtBatRawData(atBatNo);
                    data.atBatData.Add(atBatRawData);

                    int size = atBatRawData.Deserialize(srcData, curIndex + (int)versionChankSize, Baseball.ConstBaseballScene.SceneType.Switch);
                    testBinPos += size;

                    atBatNo++;
                }
                else if (chunkType == CHUNK_TYPE_MITM)
                {
                    // 獲得アイテム情報
                    if (atBatRawData != null)
                    {
                        int size = atBatRawData.deserializeEarnedItemData(srcData, curIndex + (int)versionChankSize);
                        testBinPos += size;
                    }
                }
                else if (chunkType == CHUNK_TYPE_MTRA)
                {
                    // チーム特練情報
                    if (atBatRawData != null)
                    {
                        int size = atBatRawData.deserializeTeamTrainingExecDataList(srcData, curIndex + (int)versionChankSize);
                        testBinPos += size;
                    }
                }
                else if (chunkType == CHUNK_TYPE_MABL)
                {
                    // 能力情報
                    if (curIndex + (int)versionChankSize >= readEnd)
                    {
                        m_errorType = ErrorType.IllegalBinSize;
                        return null;
                    }
                    // Ability chunk body: word 0 is the team side, word 1 the record count, then
                    // 23-word records stored by roster slot; a side other than Visitor or Home is
                    // dropped.
                    ConstBaseballCommon.TeamSide teamSide = (ConstBaseballCommon.TeamSide)srcData[curIndex + (int)versionChankSize];
                    BaseballScenePlayerAbilityData[] abilityDataSet = getTeamPlayerAbilityDataListFromBinary(srcData, curIndex + (int)versionChankSize);

                    if (teamSide == ConstBaseballCommon.TeamSide.Visitor)
                    {
                        data.visitorPlayerAbilityData = abilityDataSet;
                    }
                    else if (teamSide == ConstBaseballCommon.TeamSide.Home)
                    {
                        data.homePlayerAbilityData = abilityDataSet;
                    }

                    testBinPos += (int)chunkSize / 4;
                }
                else if (chunkType == CHUNK_TYPE_MPTA)
                {
                    // ポテンシャルシーンチャンク
                    data.potentialActuatedData = getPotentialActuatedData(srcData, curIndex);

                    // A later MPTA chunk replaces the list set by an earlier one.
                    testBinPos += (int)chunkSize / 4;
                }
                else if (chunkType == CHUNK_TYPE_MEND)
                {
                    // シーンレコードの終端チャンク
                    break;
                }
                else
                {
                    // 不正なチャンク発見
                    m_errorType = ErrorType.IllegalChunk;
                    return null;
                }
                // Advances past the header and the declared body, so the next chunk starts right
                // after it even when a handler read fewer words.
                curIndex = curIndex + (int)versionChankSize + (int)chunkSize / 4;
            }

            // 不正なバイナリサイズ発見
            if (testBinPos != testDataSize)
            {
                // Reached when the handlers accounted for a different word count than the stream
                // holds, including any words after the MEND header. Example: after the leading
                // chunk, an MTMD of size 8 (2 header + 2 body) plus an MEND header (2) gives
                // testBinPos 6, so exactly 6 words must remain.
                m_errorType = ErrorType.IllegalBinSize;
                return null;
            }

            m_errorType = ErrorType.Success;
            return data;
        }

        // チャンク名をuint表現にする
        private static uint GetChunkTypeFromString(string s)
        {
            // Each character's low byte enters at the top while earlier ones shift down, so after
            // four characters the first sits lowest: for "MBIN", 'M' ends in bits 0 to 7 and 'N'
            // in bits 24 to 31. Only the first four characters count, and a shorter string leaves
            // its bytes at the upper end with zeros below.
            uint chunkName = 0;
            int len = s.Length;
            if (len > 4)
            {
                len = 4;
            }
            for (int loop = 0; loop < len; ++loop)
            {
                uint charCode = (uint)s[loop];
                chunkName = (chunkName >> 8) | ((charCode & 0xff) << 24);
            }
            return chunkName;
        }

        /// <summary>
        /// Reads a team chunk's player records into a 20-slot array indexed by roster type.
        /// curIndex is the body start, whose word 0 (team side) the caller has already read. Slots
        /// with no record stay null, and a later record with the same roster type replaces an
        /// earlier one.
        /// </summary>
        private BaseballScenePlayerData[] Deserialize(ConstBaseballCommon.TeamSide teamSide, List<uint> srcData, int curIndex)
        {
            BaseballScenePlayerData[] baseballScenePlayerData = new BaseballScenePlayerData[20];

            if (curIndex + 1 >= srcData.Count)
            {
                return baseballScenePlayerData;
            }
            int count = (int)srcData[curIndex + 1];
            int chankBodyStartPos = curIndex + 2; 
            // The record count is capped by the words left in the whole list, not by the chunk's
            // size, which keeps every read of a 27-word record inside the list.
            int maxCount = (srcData.Count - chankBodyStartPos) / 27;
            if (count > maxCount)
            {
                count = maxCount;
            }

            for (int loop = 0; loop < count; ++loop)
            {
                ConstBaseballCommon.RosterType rosterType = (ConstBaseballCommon.RosterType)srcData[chankBodyStartPos];
                // A roster word that is negative as an int, or 20 and up, skips the record but
                // still advances by one full record.
                if ((int)rosterType < 0 || (int)rosterType >= baseballScenePlayerData.Length)
                {
                    chankBodyStartPos += 27;
                    continue;
                }
                // Record layout: word 1 is the batting order (read by
                // getBattingOrderListFromBinary), word 2 the player id, 3 to 15 the pitching
                // figures and 16 to 26 the batting figures.
                int playerId = (int)srcData[chankBodyStartPos + 2];

                // プレイヤーデータ
                BaseballScenePlayerData playerData = new BaseballScenePlayerData(playerId, teamSide);

                // 投手成績
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME, (int)srcData[chankBodyStartPos + 3]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN, (int)srcData[chankBodyStartPos + 4]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE, (int)srcData[chankBodyStartPos + 5]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SAVE, (int)srcData[chankBodyStartPos + 6]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT, (int)srcData[chankBodyStartPos + 7]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER, (int)srcData[chankBodyStartPos + 8]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO, (int)srcData[chankBodyStartPos + 9]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT, (int)srcData[chankBodyStartPos + 10]);
                int pitchingWalk = (int)srcData[chankBodyStartPos + 11];
                int pitchingIB = (int)srcData[chankBodyStartPos + 12];
                // The words at offsets 11 and 12 are summed into the single pitching walk stat,
                // e.g. 3 and 1 give 4; the batting walk below does the same with offsets 22 and
                // 23.
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK, pitchingWalk + pitchingIB);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_RUN, (int)srcData[chankBodyStartPos + 13]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP, (int)srcData[chankBodyStartPos + 14]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_BF, (int)srcData[chankBodyStartPos + 15]);

                // 打撃成績
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA, (int)srcData[chankBodyStartPos + 16]);
                int battingAB = (int)srcData[chankBodyStartPos + 17];
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB, battingAB);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT, (int)srcData[chankBodyStartPos + 18]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR, (int)srcData[chankBodyStartPos + 19]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI, (int)srcData[chankBodyStartPos + 20]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SO, (int)srcData[chankBodyStartPos + 21]);
                int battingWalk = (int)srcData[chankBodyStartPos + 22];
                int battingIb = (int)srcData[chankBodyStartPos + 23];
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK, battingWalk + battingIb);
                int battingHB = (int)srcData[chankBodyStartPos + 24];
                // OBPD is derived rather than read: the words at offsets 17, 22, 23 and 24 are
                // added, e.g. 30 + 4 + 1 + 2 = 37.
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_OBPD, battingAB + battingWalk + battingIb + battingHB); //<! OBPD
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_TB, (int)srcData[chankBodyStartPos + 25]);
                playerData.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB, (int)srcData[chankBodyStartPos + 26]);

                baseballScenePlayerData[(int)rosterType] = playerData;

                chankBodyStartPos += 27;
            }

            return baseballScenePlayerData;
        }

        /// <summary>
        /// Collects word 1 of each 27-word team record into a 20-entry array in record order, not
        /// by roster type. So entry i belongs to the i-th record, even when the stats parser
        /// skipped that record for a bad roster type; entries beyond the count stay 0.
        /// </summary>
        private int[] getBattingOrderListFromBinary(List<uint> srcData, int curIndex)
        {
            int[] battingOrderSet = new int[20];
            if (curIndex + 1 >= srcData.Count)
            {
                return battingOrderSet;
            }
            int count = (int)srcData[curIndex + 1];
            int chankBodyStartPos = curIndex + 2;
            int maxCount = (srcData.Count - chankBodyStartPos) / 27;
            if (count > maxCount)
            {
                count = maxCount;
            }
            // Also capped at 20, so more records than slots cannot index past the array.
            if (count > battingOrderSet.Length)
            {
                count = battingOrderSet.Length;
            }

            for (int loop = 0; loop < count; ++loop)
            {
                int battingOrder = (int)srcData[chankBodyStartPos + 1];
                battingOrderSet[loop] = battingOrder;
                chankBodyStartPos += 27;
            }

            return battingOrderSet;
        }

        /// <summary>
        /// Ability records are 23 words: roster type at offset 0, abilities at 1 to 15, fielding
        /// reactions at 16 to 22.
        /// </summary>
        private BaseballScenePlayerAbilityData[] getTeamPlayerAbilityDataListFromBinary(List<uint> srcData, int curIndex)
        {
            // Slots are roster types, as in the team chunk parser; slots without a record stay
            // null.
            BaseballScenePlayerAbilityData[] abilityDataSet = new BaseballScenePlayerAbilityData[20];

            if (curIndex + 1 >= srcData.Count)
            {
                return abilityDataSet;
            }
            int count = (int)srcData[curIndex + 1];
            int chankBodyStartPos = curIndex + 2;
            // The count is capped by the whole 23-word records left in the list.
            int maxCount = (srcData.Count - chankBodyStartPos) / 23;
            if (count > maxCount)
            {
                count = maxCount;
            }

            for (int loop = 0; loop < count; ++loop)
            {
                ConstBaseballCommon.RosterType rosterType = (ConstBaseballCommon.RosterType)srcData[chankBodyStartPos];
                if ((int)rosterType < 0 || (int)rosterType >= abilityDataSet.Length)
                {
                    chankBodyStartPos += 23;
                    continue;
                }
                BaseballScenePlayerAbilityData abilityData = new BaseballScenePlayerAbilityData();
                // Every entry of both offset tables is read for each record; the stride stays 23,
                // so an offset above 22 would read into the next record.
                foreach (KeyValuePair<BaseballScenePlayerAbilityData.AbilityId, int> pair in m_abilityIdToBinOffsetTbl)
                {
                    abilityData.SetAbility(pair.Key, (int)srcData[chankBodyStartPos + pair.Value]);
                }
                foreach (KeyValuePair<ConstBaseballCommon.PosId, int> pair in m_posIdToBinOffsetTblOfFieldingReaction)
                {
                    abilityData.SetFiedlingReaction(pair.Key, (int)srcData[chankBodyStartPos + pair.Value]);
                }

                abilityDataSet[(int)rosterType] = abilityData;
                chankBodyStartPos += 23;
            }

            return abilityDataSet;
        }


        /// <summary>
        /// Reads the potential list of an MPTA chunk. Body word 0 is the entry count, then come
        /// 8-word entries in the order potential id, level, inning, inning side, inning scene
        /// number, team side, roster type and effect flag.
        /// </summary>
        private BaseballScenePotentialActuatedData[] getPotentialActuatedData(List<uint> srcData, int curIndex)
        {
            // The caller passes the chunk start, not the body start, so the two header words are
            // skipped here; null is returned when no body word exists.
            int chankBodyStartPos = curIndex + 2;
            if (chankBodyStartPos >= srcData.Count)
            {
                return null;
            }
            int setupDataNum = (int)srcData[chankBodyStartPos];
            ++chankBodyStartPos;
            // The count is capped by the whole 8-word entries left in the list. A count of zero,
            // or one that is negative as an int, yields null rather than an empty array.
            int maxDataNum = (srcData.Count - chankBodyStartPos) / 8;
            if (setupDataNum > maxDataNum)
            {
                setupDataNum = maxDataNum;
            }

            BaseballScenePotentialActuatedData[] potentialActuatedDataList = null;
            if(setupDataNum > 0)
            {
                potentialActuatedDataList = new BaseballScenePotentialActuatedData[setupDataNum];
                for (int i = 0; i < setupDataNum; ++i)
                {
                    potentialActuatedDataList[i] = new BaseballScenePotentialActuatedData();
                    potentialActuatedDataList[i].potentialId = (int)srcData[chankBodyStartPos];
                    potentialActuatedDataList[i].potentialLv = (int)srcData[chankBodyStartPos + 1];
                    potentialActuatedDataList[i].inning = (ConstBaseballCommon.Inning)srcData[chankBodyStartPos + 2];
                    potentialActuatedDataList[i].inningSide = (ConstBaseballCommon.InningSide)srcData[chankBodyStartPos + 3];
                    potentialActuatedDataList[i].inningSceneNo = (int)srcData[chankBodyStartPos + 4];
                    potentialActuatedDataList[i].teamSide = (ConstBaseballCommon.TeamSide)srcData[chankBodyStartPos + 5];
                    potentialActuatedDataList[i].rosterType = (ConstBaseballCommon.RosterType)srcData[chankBodyStartPos + 6];
                    potentialActuatedDataList[i].effectFlag = (int)srcData[chankBodyStartPos + 7];
                    chankBodyStartPos += 8;
                }
            }

            return potentialActuatedDataList;
        }
    }
}
