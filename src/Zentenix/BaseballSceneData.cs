/*
 * Turns a match recording into per-at-bat and per-half-inning data, and keeps a playback position
 * over the at-bats. Either Deserialize overload ends in Setup, which fills in the team rosters,
 * builds the at-bat list, splits it into half-innings, derives scores, stats and flags in game
 * order, attaches potential data, totals the game, and finally resets playback to the first
 * at-bat. The team array, at-bat list and inning list are filled once by Setup and then only read
 * by the query members. Playback works in three steps: SetupSceneIdList picks the digest scenes,
 * SetPlaybackMode chooses the mode, and SetAtBatIndex rebuilds the play-order list from that mode;
 * Next and the position properties then walk that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 試合再生データ.
	/// Turns a match recording into at-bats and half-innings (BaseballSceneAtBatData /
	/// BaseballSceneInningData) and keeps the playback position over them.
	/// The recording is a list of little-endian 32-bit words read by BaseballSceneDataSerializer.
	/// "MBIN" holds the words as they are; "MBZP" keeps the 16-byte header (tag, header size,
	/// version, body size) uncompressed and stores the rest as one zlib stream.
	/// </summary>
	public class BaseballSceneData
	{
		/// <summary>
		/// In SetAtBatIndex, All and Inning both queue every at-bat in order; only Digest queues
		/// the selected digest scenes.
		/// </summary>
		public enum PlaybackMode
		{
			All,
			Digest,
			Inning,
		}

		/// <summary>
		/// 打撃結果の履歴 (打者ごと)
		/// </summary>
		public class DetailedResultData
		{
			/// <summary>
			/// The SceneId of the at-bat that finished this batter's plate appearance.
			/// </summary>
			public int sceneId;
			public BaseballSceneBattedResultInfo result;

			public DetailedResultData(int sceneId, BaseballSceneBattedResultInfo result)
			{
				this.sceneId = sceneId;
				this.result = result;
			}
		}

		/// <summary>
		/// Replaced by Setup with the decoded record, whose gameId is then overwritten with the
		/// caller's game id.
		/// </summary>
		public BaseballSceneRawData rawData { get; private set; }
		public List<BaseballSceneAtBatData> atbatData { get; private set; }
		public List<BaseballSceneInningData> inningData { get; private set; }
		public int stadiumType { get; private set; }

		public List<BaseballSceneTeamUniformDirtInfo>[] TeamUniformDirtInfoStack;
		/// <summary>
		/// Rebuilt by SetupSummary; it holds at most one fielding record per team, and only for a
		/// finished game in which that team shut out the other.
		/// </summary>
		public List<BaseballSceneMatchPointData> MatchRecordInfoList = new List<BaseballSceneMatchPointData>();
		/// <summary>
		/// Keyed by the batter's PlayerId; each list holds one entry per finished plate appearance,
		/// in game order, and the dictionary is picked by which side was batting.
		/// </summary>
		public Dictionary<long, List<DetailedResultData>> DetailedResultHistoryVisitor = new Dictionary<long, List<DetailedResultData>>();
		public Dictionary<long, List<DetailedResultData>> DetailedResultHistoryHome = new Dictionary<long, List<DetailedResultData>>();

		// 試合終了時のチームヒット本数／エラー数
		public int[] m_teamHitCountList = new int[2];
		/// <summary>
		/// Errors are charged to the fielding side, so index 1 counts errors made by the home team
		/// while it fielded.
		/// </summary>
		public int[] m_teamErrorCountList = new int[2];

		// 獲得ポイント
		public int[] PointSum = new int[2];
		/// <summary>
		/// Match points summed by inning phase: batting points go into OffensePointSum and fielding
		/// points into DefensePointSum.
		/// </summary>
		public int OffensePointSum { get; private set; }
		public int DefensePointSum { get; private set; }

		/// <summary>
		/// Sums of the per-at-bat Run, RunBattedIn, RunsArrowed and EarnedRun values over the whole
		/// game.
		/// </summary>
		public int RunSum { get; private set; }
		public int RunBattedInSum { get; private set; }
		public int RunsArrowedSum { get; private set; }
		public int EarnedRunSum { get; private set; }

		/// <summary>
		/// True when the sliding types were set up while decoding the recording; false for data
		/// that came in as raw data (play sheet), where the runners decide it while running.
		/// </summary>
		public bool IsSlidingInfoOfBinaryData { get; private set; }

		/// <summary>
		/// Setting this does not change the queued scenes; SetAtBatIndex has to run for the new
		/// mode to take effect.
		/// </summary>
		public PlaybackMode CurrentPlaybackMode { get; set; }
		public bool PlaybackSkipped { get; set; }

		/// <summary>
		/// Indexed by (int)TeamSide, so only Visitor and Home are valid slots.
		/// </summary>
		private BaseballSceneTeamData[] teamData = new BaseballSceneTeamData[2];
		/// <summary>
		/// Sorted, with no duplicates, and holding only valid at-bat indices; filled by
		/// SetupSceneIdList.
		/// </summary>
		private List<int> digestSceneIdList = new List<int>();
		/// <summary>
		/// At-bat indices in play order for the current mode; sceneIdListPosition indexes into this
		/// list and equals its Count once playback has run past the end.
		/// </summary>
		private List<int> sceneIdList = new List<int>();
		private int sceneIdListPosition;

		public BaseballSceneData()
		{
			rawData = new BaseballSceneRawData();
			atbatData = new List<BaseballSceneAtBatData>();
			inningData = new List<BaseballSceneInningData>();
			CurrentPlaybackMode = PlaybackMode.All;
		}

		#region Deserialize

		/// <summary>
		/// バイナリからシーンデータを構築する
		/// </summary>
		public BaseballSceneDataSerializer.ErrorType Deserialize(byte[] data, long gameId, int stadiumType, BaseballSceneTeamData visitorTeamData, BaseballSceneTeamData homeTeamData)
		{
			// Even a compressed recording keeps its full uncompressed header, so anything shorter
			// than the header cannot be decoded.
			int headerSize = BaseballSceneDataSerializer.MATCH_SCENE_BIN_HEADER_SIZE;
			if (data == null || data.Length < headerSize)
			{
				return BaseballSceneDataSerializer.ErrorType.IllegalBinSize;
			}

			byte[] bin = data;
			// The first little-endian word is the chunk tag; any tag other than MBZP is passed on
			// as uncompressed words.
			if (ReadWord(data, 0) == BaseballSceneDataSerializer.CHUNK_TYPE_MBZP)
			{
				byte[] body;
				try
				{
					// Only the bytes after the header form the zlib stream.
					byte[] compressed = new byte[data.Length - headerSize];
					Buffer.BlockCopy(data, headerSize, compressed, 0, compressed.Length);
					body = Ionic.Zlib.ZlibStream.UncompressBuffer(compressed);
				}
				catch (Exception e)
				{
					// Any exception from the zlib reader, such as a corrupt stream, is logged and
					// reported as UnCompressFailed.
					Debug.LogError(e.Message);
					return BaseballSceneDataSerializer.ErrorType.UnCompressFailed;
				}
				// Joins the original header to the inflated body, so the serializer receives the
				// same word layout as in an MBIN recording.
				bin = new byte[headerSize + body.Length];
				Buffer.BlockCopy(data, 0, bin, 0, headerSize);
				Buffer.BlockCopy(body, 0, bin, headerSize, body.Length);
			}

			// The body must split into whole 32-bit words; for example, 18 bytes would leave 2
			// bytes over and is rejected.
			if (bin.Length % 4 != 0)
			{
				return BaseballSceneDataSerializer.ErrorType.IllegalBinSize;
			}
			List<uint> words = new List<uint>(bin.Length / 4);
			for (int i = 0; i < bin.Length; i += 4)
			{
				words.Add(ReadWord(bin, i));
			}

			BaseballSceneDataSerializer serializer = new BaseballSceneDataSerializer();
			// The serializer signals failure by returning null, and getErrorType then gives the
			// reason.
			BaseballSceneRawData raw = serializer.Deserialize(words);
			if (raw == null)
			{
				return serializer.getErrorType();
			}
			// true marks the data as binary, so SetupGameProgress also builds the sliding info.
			return Setup(raw, gameId, stadiumType, visitorTeamData, homeTeamData, true);
		}

		/// <summary>
		/// 構築済みの生データからシーンデータを構築する
		/// </summary>
		public BaseballSceneDataSerializer.ErrorType Deserialize(BaseballSceneRawData raw, long gameId, int stadiumType, BaseballSceneTeamData visitorTeamData, BaseballSceneTeamData homeTeamData)
		{
			// A prebuilt record must exist and carry the current scene-data version before Setup
			// will accept it.
			if (raw == null)
			{
				return BaseballSceneDataSerializer.ErrorType.InitializeFailed;
			}
			if (raw.version != ConstBaseballScene.ScenedataCurrentVersion)
			{
				return BaseballSceneDataSerializer.ErrorType.IllegalVersion;
			}
			return Setup(raw, gameId, stadiumType, visitorTeamData, homeTeamData, false);
		}

		/// <summary>
		/// Reads a little-endian word; for example, the bytes 01 02 03 04 read as 0x04030201.
		/// </summary>
		private static uint ReadWord(byte[] bytes, int offset)
		{
			return (uint)bytes[offset] | ((uint)bytes[offset + 1] << 8) | ((uint)bytes[offset + 2] << 16) | ((uint)bytes[offset + 3] << 24);
		}

		private BaseballSceneDataSerializer.ErrorType Setup(BaseballSceneRawData raw, long gameId, int stadiumType, BaseballSceneTeamData visitorTeamData, BaseballSceneTeamData homeTeamData, bool fromBinary)
		{
			// Both teams are checked before any field is assigned, so a failure here leaves the
			// previous data in place.
			if (visitorTeamData == null || homeTeamData == null)
			{
				return BaseballSceneDataSerializer.ErrorType.InitializeFailed;
			}
			rawData = raw;
			// gameId feeds the per-at-bat RandomSeed in SetupGameProgress, so it must be set
			// before that step runs.
			rawData.gameId = gameId;
			this.stadiumType = stadiumType;
			teamData[(int)ConstBaseballCommon.TeamSide.Visitor] = visitorTeamData;
			teamData[(int)ConstBaseballCommon.TeamSide.Home] = homeTeamData;
			IsSlidingInfoOfBinaryData = fromBinary;

			// Rosters are completed before the at-bats are processed, because SetupGameProgress
			// looks players up by roster index.
			ApplyRawTeamData(visitorTeamData, raw.visitorPlayerData, raw.visitorPlayerAbilityData);
			ApplyRawTeamData(homeTeamData, raw.homePlayerData, raw.homePlayerAbilityData);

			atbatData = new List<BaseballSceneAtBatData>();
			for (int i = 0; i < raw.atBatData.Count; i++)
			{
				atbatData.Add(new BaseballSceneAtBatData(raw.atBatData[i], this));
			}

			// The steps run in a fixed order: half-innings come first because
			// SetupPotentialActuatedData looks at-bats up through them, and SetupSummary reads the
			// scores, hit counts and game-end flag that SetupGameProgress fills in.
			SetupInningData();
			SetupGameProgress(fromBinary);
			BaseballSceneUniformDirtInfo.SetupSceneUniformDirtInfo(this);
			SetupPotentialActuatedData();
			SetupSummary();

			// New data always starts in All mode at the first at-bat, with the skip flag cleared.
			CurrentPlaybackMode = PlaybackMode.All;
			PlaybackSkipped = false;
			SetAtBatIndex(0);
			return BaseballSceneDataSerializer.ErrorType.Success;
		}

		/// <summary>
		/// 記録の選手能力をチームに反映する（チームに居ない選手は記録の選手で補う）
		/// </summary>
		private void ApplyRawTeamData(BaseballSceneTeamData team, BaseballScenePlayerData[] players, BaseballScenePlayerAbilityData[] abilities)
		{
			// A roster slot is filled from the record only when the team has no player in it, but
			// the record's ability data overwrites the ability of every player present, including
			// the team's own; slots past the end of the record arrays are left unchanged.
			for (int i = 0; i < team.PlayerData.Length; i++)
			{
				if (team.PlayerData[i] == null && players != null && i < players.Length && players[i] != null)
				{
					team.PlayerData[i] = players[i];
				}
				if (team.PlayerData[i] != null && abilities != null && i < abilities.Length && abilities[i] != null)
				{
					team.PlayerData[i].m_abilityData = abilities[i];
				}
			}
		}

		/// <summary>
		/// 打席データをイニングに分ける（３アウトで攻守交替）
		/// </summary>
		private void SetupInningData()
		{
			// Each pass builds one half-inning starting at index; initializeFromAtBatData returns
			// how many at-bats it took, and the index moves past them.
			inningData = new List<BaseballSceneInningData>();
			// The next batting-order slot for each team, carried from that team's last half-inning
			// into its next one.
			int[] nextBattingOrder = new int[2];
			int inningNo = (int)ConstBaseballCommon.Inning.No1;
			ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top;
			int index = 0;
			while (index < atbatData.Count)
			{
				int teamSide = (int)TeamSideOf(inningSide);
				BaseballSceneInningData inning = new BaseballSceneInningData((ConstBaseballCommon.Inning)inningNo, inningSide);
				// For example, if the top of the 1st takes at-bats 0 to 3, the bottom of the 1st
				// starts at index 4 and begins from the home team's saved slot.
				int inningAtBatCount = inning.initializeFromAtBatData(atbatData, index, nextBattingOrder[teamSide]);
				inningData.Add(inning);
				index += inningAtBatCount;
				BaseballSceneAtBatData last = inning.getLastMatchSceneAtBatData();
				if (last != null)
				{
					nextBattingOrder[teamSide] = last.getNextBattingOrder();
				}
				// Top switches to Bottom in the same inning; Bottom switches to Top and moves on
				// to the next inning.
				if (inningSide == ConstBaseballCommon.InningSide.Top)
				{
					inningSide = ConstBaseballCommon.InningSide.Bottom;
				}
				else
				{
					inningSide = ConstBaseballCommon.InningSide.Top;
					inningNo++;
				}
			}
		}

		/// <summary>
		/// 打席ごとの打順・守備位置・得点・ヒット／エラー数・成績を試合の流れに沿って作る
		/// </summary>
		private void SetupGameProgress(bool fromBinary)
		{
			// Running totals per team side, copied into each at-bat before and after its result is
			// applied.
			int[] score = new int[2];
			int[] hitCount = new int[2];
			int[] errorCount = new int[2];
			DetailedResultHistoryVisitor = new Dictionary<long, List<DetailedResultData>>();
			DetailedResultHistoryHome = new Dictionary<long, List<DetailedResultData>>();
			// Stats within this game, keyed by player object and added to one at-bat at a time.
			Dictionary<BaseballScenePlayerData, BaseballSceneStatsData> todayStats = new Dictionary<BaseballScenePlayerData, BaseballSceneStatsData>();

			for (int i = 0; i < atbatData.Count; i++)
			{
				BaseballSceneAtBatData atbat = atbatData[i];
				int offense = (int)atbat.OffenseTeamSide;
				int defense = (int)atbat.DefenseTeamSide;
				BaseballSceneTeamData offenseTeam = teamData[offense];
				BaseballSceneTeamData defenseTeam = teamData[defense];

				// 打順と守備位置（交代シーンは交代前のもの）
				for (int side = 0; side < 2; side++)
				{
					// The cloned arrays are separate from the team's current order, so later
					// changes to that order do not alter this at-bat's snapshot.
					atbat.m_teamBattingOrderList[side] = (int[])teamData[side].getCurrentBattingOrder().Clone();
					atbat.m_teamFieldingOrderList[side] = (int[])teamData[side].getCurrentFieldingOrder().Clone();
				}
				atbat.offenseBattingOrder = atbat.m_teamBattingOrderList[offense];
				atbat.defenseFieldingOrder = atbat.m_teamFieldingOrderList[defense];
				// The batting-order slot maps to a roster index, and the fielding order's pitcher
				// position gives the pitcher's roster index.
				atbat.batterIndex = atbat.offenseBattingOrder[atbat.BattingOrderNo];
				atbat.pitcherIndex = atbat.defenseFieldingOrder[(int)ConstBaseballCommon.PosId.Pitcher];
				// A per-scene seed that depends only on the game id and scene id, so replays
				// repeat it; the mask keeps it non-negative. For example, gameId 1 and SceneId 2
				// give 7919 + 209458 = 217377.
				atbat.RandomSeed = (int)((rawData.gameId * 7919L + atbat.SceneId * 104729L) & 0x7fffffff);
				// The seed times 2654435761 wraps modulo 2^32 in C#'s default unchecked context,
				// and the shift by 1 keeps the result within the positive int range.
				atbat.SceneHash = (int)(((uint)atbat.RandomSeed * 2654435761u) >> 1);

				// 得点とヒット／エラー数（打席前）
				score.CopyTo(atbat.preScoreData, 0);
				hitCount.CopyTo(atbat.m_teamHitCountList, 0);
				errorCount.CopyTo(atbat.m_teamErrorCountList, 0);

				BaseballScenePlayerData batter = offenseTeam.getPlayerDataFromRosterIndex(atbat.batterIndex);
				BaseballScenePlayerData pitcher = defenseTeam.getPlayerDataFromRosterIndex(atbat.pitcherIndex);
				// The in-game stats here still exclude this at-bat, and they are copied so that
				// later updates do not change them; the total adds the player's stats from before
				// the game.
				atbat.batterTodayStatsData = CopyStats(GetTodayStats(todayStats, batter));
				atbat.batterTotalStatsData = AddStats(batter, atbat.batterTodayStatsData);
				atbat.pitcherTodayStatsData = CopyStats(GetTodayStats(todayStats, pitcher));
				atbat.pitcherTotalStatsData = AddStats(pitcher, atbat.pitcherTodayStatsData);

				if (atbat.SceneType == ConstBaseballScene.SceneType.Switch)
				{
					// A switch scene changes the lineup but adds no runs, hits, errors or stats.
					ApplySwitch(atbat, offenseTeam, defenseTeam);
					BaseballScenePlayerData switchPlayer = atbat.SwitchPlayer;
					atbat.switchPlayerTotalStatsData = AddStats(switchPlayer, GetTodayStats(todayStats, switchPlayer));
				}
				else
				{
					// 走者の選手
					if (atbat.runnerActionInfoList.Count == 4)
					{
						// When the recording left a runner's roster type unset and base j was
						// occupied, the base holds a batting-order slot, which is mapped to the
						// roster index through the offense order; this only runs when there are
						// exactly 4 runner entries.
						for (int j = 0; j < 4; j++)
						{
							BaseballSceneRunnerActionInfoRawData info = atbat.runnerActionInfoList[j];
							if (info.m_rosterType == ConstBaseballCommon.RosterType.None && atbat.preBaseSituationData[j] >= 0)
							{
								info.m_rosterType = (ConstBaseballCommon.RosterType)atbat.offenseBattingOrder[atbat.preBaseSituationData[j]];
							}
						}
					}
					score[offense] += atbat.Run;
					if (atbat.isHit())
					{
						hitCount[offense]++;
					}
					if (atbat.isError())
					{
						errorCount[defense]++;
					}
					UpdateTodayStats(atbat, GetTodayStats(todayStats, batter), GetTodayStats(todayStats, pitcher));

					// Only scenes that finish the plate appearance with a known batter go into the
					// history.
					if (atbat.isFinishBattedScene() && batter != null)
					{
						Dictionary<long, List<DetailedResultData>> history = (atbat.OffenseTeamSide == ConstBaseballCommon.TeamSide.Visitor) ? DetailedResultHistoryVisitor : DetailedResultHistoryHome;
						if (!history.ContainsKey(batter.PlayerId))
						{
							history[batter.PlayerId] = new List<DetailedResultData>();
						}
						history[batter.PlayerId].Add(new DetailedResultData(atbat.SceneId, atbat.BattedResultInfo));
					}
				}
				score.CopyTo(atbat.postScoreData, 0);

				// 逆転
				atbat.isReversal = atbat.preScoreData[offense] < atbat.preScoreData[defense] && atbat.postScoreData[offense] > atbat.postScoreData[defense];
			}

			// 試合終了とサヨナラ
			if (atbatData.Count > 0)
			{
				// The last at-bat in the list ends the game; it is a walk-off when it is a bottom
				// half late enough in the game and turns a home score that was not ahead into one
				// that is.
				BaseballSceneAtBatData last = atbatData[atbatData.Count - 1];
				last.isGameSet = true;
				last.isSayonara = last.InningSide == ConstBaseballCommon.InningSide.Bottom
					&& last.InningNo + 1 >= (int)ConstBaseballCommon.Inning.NoNormalLast
					&& last.preScoreData[(int)ConstBaseballCommon.TeamSide.Home] <= last.preScoreData[(int)ConstBaseballCommon.TeamSide.Visitor]
					&& last.postScoreData[(int)ConstBaseballCommon.TeamSide.Home] > last.postScoreData[(int)ConstBaseballCommon.TeamSide.Visitor];
			}
			hitCount.CopyTo(m_teamHitCountList, 0);
			errorCount.CopyTo(m_teamErrorCountList, 0);

			// A second pass over the at-bats; the runner lookup above had to read
			// preBaseSituationData before ModifyPrePostBaseSituationData changes it.
			for (int i = 0; i < atbatData.Count; i++)
			{
				BaseballSceneAtBatData atbat = atbatData[i];
				atbat.ModifyPrePostBaseSituationData();
				atbat.setupInfiedFlyFlag();
				if (fromBinary)
				{
					// Sliding info is only built here for binary recordings; for raw data, the
					// runners decide it at play time.
					BaseballSceneSlidingInfo.SetupAtBatSlidingInfo(atbat, atbat.RandomSeed);
				}
			}
		}

		/// <summary>
		/// 選手交代を打順／守備位置に反映する
		/// </summary>
		private void ApplySwitch(BaseballSceneAtBatData atbat, BaseballSceneTeamData offenseTeam, BaseballSceneTeamData defenseTeam)
		{
			// SwitchBattingOrder is a batting-order slot, and SwitchPlayerIndex is the roster
			// index of the player coming in.
			int battingOrder = atbat.SwitchBattingOrder;
			int toIndex = atbat.SwitchPlayerIndex;
			switch (atbat.SwitchType)
			{
			case ConstBaseballScene.SwitchType.Batter:
			case ConstBaseballScene.SwitchType.Runner:
				{
					// A batter or runner switch replaces the offense's slot, and the player going
					// out is recorded only when the slot is in range.
					int[] order = offenseTeam.pushBattingOrderList();
					if (battingOrder >= 0 && battingOrder < order.Length)
					{
						atbat.switchFromPlayerIndex = order[battingOrder];
						order[battingOrder] = toIndex;
					}
					atbat.switchToPlayerIndex = toIndex;
				}
				break;
			case ConstBaseballScene.SwitchType.Pitcher:
			case ConstBaseballScene.SwitchType.Fielder:
				{
					// A pitcher switch always uses the pitcher position; a fielder switch uses the
					// position given in the recording.
					ConstBaseballCommon.PosId posId = (atbat.SwitchType == ConstBaseballScene.SwitchType.Pitcher) ? ConstBaseballCommon.PosId.Pitcher : atbat.SwitchPlayerPosId;
					int[] fielding = defenseTeam.pushFieldingOrderList();
					if ((int)posId >= 0 && (int)posId < fielding.Length)
					{
						atbat.switchFromPlayerIndex = fielding[(int)posId];
						fielding[(int)posId] = toIndex;
					}
					// When the incoming fielder also takes a batting slot (0 to 8), the defense's
					// batting order is updated too.
					if (battingOrder >= 0 && battingOrder < 9)
					{
						int[] order = defenseTeam.pushBattingOrderList();
						order[battingOrder] = toIndex;
					}
					// switchToPlayerIndex is set even when the slot or position was out of range;
					// switch types not listed here change nothing.
					atbat.switchToPlayerIndex = toIndex;
				}
				break;
			}
		}

		private static BaseballSceneStatsData GetTodayStats(Dictionary<BaseballScenePlayerData, BaseballSceneStatsData> todayStats, BaseballScenePlayerData player)
		{
			// With no player, the method returns a new object that is not stored, so any updates
			// made to it are discarded.
			if (player == null)
			{
				return new BaseballSceneStatsData();
			}
			BaseballSceneStatsData stats;
			if (!todayStats.TryGetValue(player, out stats))
			{
				stats = new BaseballSceneStatsData();
				todayStats[player] = stats;
			}
			return stats;
		}

		private static BaseballSceneStatsData CopyStats(BaseballSceneStatsData src)
		{
			BaseballSceneStatsData dst = new BaseballSceneStatsData();
			BaseballSceneStatsData.copy(dst, src);
			return dst;
		}

		/// <summary>
		/// 通算成績 = 試合前の成績 + 今日の成績
		/// </summary>
		private static BaseballSceneStatsData AddStats(BaseballScenePlayerData player, BaseballSceneStatsData today)
		{
			// Each stat is this game's value plus the player's own stat; a null player adds 0.
			BaseballSceneStatsData total = new BaseballSceneStatsData();
			for (int i = 0; i < (int)BaseballSceneStatsData.StatsId.STATS_ID_NUM; i++)
			{
				BaseballSceneStatsData.StatsId id = (BaseballSceneStatsData.StatsId)i;
				total.setStats(id, today.getStats(id) + ((player != null) ? player.getStats(id) : 0));
			}
			return total;
		}

		/// <summary>
		/// 打席の結果を今日の成績に加える
		/// </summary>
		private static void UpdateTodayStats(BaseballSceneAtBatData atbat, BaseballSceneStatsData batter, BaseballSceneStatsData pitcher)
		{
			// Pitch count, outs, runs, earned runs and RBI are counted on every non-switch scene,
			// including scenes that do not end the plate appearance.
			pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP);
			pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT, atbat.Outs);
			pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_RUN, atbat.Run);
			pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER, atbat.EarnedRun);
			batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI, atbat.RunBattedIn);
			if (!atbat.isFinishBattedScene())
			{
				return;
			}

			// The counts below apply only to a finished plate appearance.
			batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA);
			pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_BF);
			bool atBat = true;
			switch (atbat.PitBatResult)
			{
			case ConstBaseballScene.PitBatType.StrikeOut:
			case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
				batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SO);
				pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO);
				break;
			case ConstBaseballScene.PitBatType.Walk:
			case ConstBaseballScene.PitBatType.Intentional:
			case ConstBaseballScene.PitBatType.HitByPitch:
				batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK);
				pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK);
				// Walks, intentional walks and hit-by-pitch count as plate appearances but not as
				// official at-bats; sacrifices are also excluded below.
				atBat = false;
				break;
			}
			if (atbat.SacrifyType != ConstBaseballScene.SacrificeType.None)
			{
				atBat = false;
			}
			if (atBat)
			{
				batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);
			}
			// Incremented on every finished plate appearance, whatever the result.
			batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_OBPD);
			if (atbat.isHit())
			{
				// Total bases default to 1 when there is no batted-result info. For example, a
				// double adds 1 to HIT, 2 to TB and 1 to HIT_DOUBLE; 4 bases has no case here, and
				// a home run is counted through isHomerun instead.
				int totalBases = (atbat.BattedResultInfo != null) ? atbat.BattedResultInfo.m_battedTotalBases : 1;
				batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
				pitcher.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT);
				batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_TB, totalBases);
				switch (totalBases)
				{
				case 1: batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT_SINGLE); break;
				case 2: batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT_DOUBLE); break;
				case 3: batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT_TRIPLE); break;
				}
				if (atbat.isHomerun())
				{
					batter.incrementStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
				}
			}
		}

		/// <summary>
		/// ポテンシャル発動情報を発動した打席に付ける（イニング・表裏・イニング内のシーン番号で探す）
		/// </summary>
		private void SetupPotentialActuatedData()
		{
			if (rawData.potentialActuatedData == null)
			{
				return;
			}
			foreach (BaseballScenePotentialActuatedData potential in rawData.potentialActuatedData)
			{
				// Each entry is matched by inning, side and scene number within that half-inning;
				// entries with no matching at-bat are dropped.
				BaseballSceneInningData inning = GetMatchSceneInningData(potential.inning, potential.inningSide);
				if (inning == null)
				{
					continue;
				}
				BaseballSceneAtBatData atbat = inning.getMatchSceneAtBatDataFromSceneNo(potential.inningSceneNo);
				if (atbat != null)
				{
					atbat.PotentialActuatedDataList.Add(potential);
				}
			}
		}

		/// <summary>
		/// 試合全体の合計と試合記録（完封・ノーヒットノーラン・完全試合）
		/// </summary>
		private void SetupSummary()
		{
			// All totals are reset first so that calling Setup again does not add up values from
			// the earlier data.
			RunSum = 0;
			RunBattedInSum = 0;
			RunsArrowedSum = 0;
			EarnedRunSum = 0;
			OffensePointSum = 0;
			DefensePointSum = 0;
			PointSum = new int[2];
			bool[] reachedBase = new bool[2];
			foreach (BaseballSceneAtBatData atbat in atbatData)
			{
				RunSum += atbat.Run;
				RunBattedInSum += atbat.RunBattedIn;
				RunsArrowedSum += atbat.RunsArrowed;
				EarnedRunSum += atbat.EarnedRun;
				foreach (BaseballSceneMatchPointData point in atbat.MatchPointDataList)
				{
					if (point.InningPhase == ConstBaseballCommon.InningPhase.Batting)
					{
						OffensePointSum += point.Point;
					}
					else if (point.InningPhase == ConstBaseballCommon.InningPhase.Fielding)
					{
						DefensePointSum += point.Point;
					}
					// Points whose team side is neither Visitor nor Home count toward the phase
					// sums only.
					if (point.TeamSide == ConstBaseballCommon.TeamSide.Visitor || point.TeamSide == ConstBaseballCommon.TeamSide.Home)
					{
						PointSum[(int)point.TeamSide] += point.Point;
					}
				}
				// A batter counts as having reached base unless the first runner result is Fout or
				// Tout or the result is a strikeout; this separates a perfect game from a
				// no-hitter.
				if (atbat.SceneType != ConstBaseballScene.SceneType.Switch && atbat.isFinishBattedScene())
				{
					switch (atbat.RunnerResultList[0])
					{
					case ConstBaseballScene.RunnerResultType.Fout:
					case ConstBaseballScene.RunnerResultType.Tout:
						break;
					default:
						if (atbat.PitBatResult != ConstBaseballScene.PitBatType.StrikeOut)
						{
							reachedBase[(int)atbat.OffenseTeamSide] = true;
						}
						break;
					}
				}
			}

			MatchRecordInfoList = new List<BaseballSceneMatchPointData>();
			// Game records are only given for a game whose last at-bat ended it.
			if (atbatData.Count == 0 || !atbatData[atbatData.Count - 1].IsGameSet)
			{
				return;
			}
			// side is the fielding team and 1 - side is the batting team; a record needs the
			// batting team held to 0 runs while the fielding team scored.
			for (int side = 0; side < 2; side++)
			{
				ConstBaseballCommon.TeamSide fielding = (ConstBaseballCommon.TeamSide)side;
				ConstBaseballCommon.TeamSide batting = (ConstBaseballCommon.TeamSide)(1 - side);
				if (GetTotalScore(batting) != 0 || GetTotalScore(fielding) <= 0)
				{
					continue;
				}
				ConstBaseballCommon.MatchPointType type = ConstBaseballCommon.MatchPointType.Shutout;
				// For example, Home held to 0 runs and 0 hits with one walk while Visitor scored 3
				// gives NoHitNoRun to Visitor; with no batter reaching base it would be
				// PerfectGame.
				if (m_teamHitCountList[(int)batting] == 0)
				{
					type = reachedBase[(int)batting] ? ConstBaseballCommon.MatchPointType.NoHitNoRun : ConstBaseballCommon.MatchPointType.PerfectGame;
				}
				BaseballSceneAtBatData last = atbatData[atbatData.Count - 1];
				// The record is credited to whoever is pitching for the fielding team in the last
				// at-bat.
				ConstBaseballCommon.RosterType pitcher = (ConstBaseballCommon.RosterType)last.m_teamFieldingOrderList[side][(int)ConstBaseballCommon.PosId.Pitcher];
				MatchRecordInfoList.Add(new BaseballSceneMatchPointData(ConstBaseballCommon.InningPhase.Fielding, type, 1, 0, fielding, pitcher));
			}
		}

		/// <summary>
		/// チームデータを生データへ書き戻す（保存用）
		/// </summary>
		public void SerializeTeamData()
		{
			// Writes the player arrays and batting orders back into rawData; a missing team leaves
			// its fields in rawData unchanged.
			BaseballSceneTeamData visitor = teamData[(int)ConstBaseballCommon.TeamSide.Visitor];
			BaseballSceneTeamData home = teamData[(int)ConstBaseballCommon.TeamSide.Home];
			if (visitor != null)
			{
				rawData.visitorPlayerData = visitor.PlayerData;
				rawData.visitorBattingOrderList = visitor.getBattingOrder();
			}
			if (home != null)
			{
				rawData.homePlayerData = home.PlayerData;
				rawData.homeBattingOrderList = home.getBattingOrder();
			}
		}

		#endregion

		#region Team

		/// <summary>
		/// The visiting team bats in the top half and the home team in the bottom half.
		/// </summary>
		private static ConstBaseballCommon.TeamSide TeamSideOf(ConstBaseballCommon.InningSide inningSide)
		{
			return (inningSide == ConstBaseballCommon.InningSide.Top) ? ConstBaseballCommon.TeamSide.Visitor : ConstBaseballCommon.TeamSide.Home;
		}

		public BaseballSceneTeamData GetTeamData(ConstBaseballCommon.TeamSide teamSide)
		{
			// Any side other than Visitor or Home returns null instead of indexing the array.
			if (teamSide != ConstBaseballCommon.TeamSide.Visitor && teamSide != ConstBaseballCommon.TeamSide.Home)
			{
				return null;
			}
			return teamData[(int)teamSide];
		}

		/// <summary>
		/// 表裏と攻撃／守備からチームを返す
		/// </summary>
		public BaseballSceneTeamData GetTeamData(ConstBaseballCommon.InningSide inningSide, ConstBaseballCommon.InningPhase inningPhase)
		{
			ConstBaseballCommon.TeamSide offense = TeamSideOf(inningSide);
			return (inningPhase == ConstBaseballCommon.InningPhase.Batting) ? GetTeamData(offense) : GetOppositeTeamData(offense);
		}

		public BaseballSceneTeamData GetOppositeTeamData(ConstBaseballCommon.TeamSide teamSide)
		{
			return GetTeamData((teamSide == ConstBaseballCommon.TeamSide.Visitor) ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Visitor);
		}

		public string GetTeamPlayerName(BaseballScenePlayerData playerData)
		{
			return (playerData != null) ? playerData.getName() : string.Empty;
		}

		/// <summary>
		/// Read from the current UI scene info each time, and null when any part of that info is
		/// missing.
		/// </summary>
		public List<int> visitorTeamColor
		{
			get
			{
				var info = UIBaseballHelper.sceneInfo;
				return (info != null && info.param != null && info.param.data != null) ? info.param.data.visitorTeamColor : null;
			}
		}

		public List<int> homeTeamColor
		{
			get
			{
				var info = UIBaseballHelper.sceneInfo;
				return (info != null && info.param != null && info.param.data != null) ? info.param.data.homeTeamColor : null;
			}
		}

		public int GetTeamHitCount(ConstBaseballCommon.TeamSide teamSide)
		{
			return m_teamHitCountList[(int)teamSide];
		}

		public int GetTeamErrorCount(ConstBaseballCommon.TeamSide teamSide)
		{
			return m_teamErrorCountList[(int)teamSide];
		}

		/// <summary>
		/// ポテンシャルを発動した選手の数
		/// </summary>
		public int getPotentialActuatedPlayerNum(ConstBaseballCommon.TeamSide teamSide)
		{
			// Counts distinct roster types, so a player who triggered several potentials counts
			// once.
			List<ConstBaseballCommon.RosterType> players = new List<ConstBaseballCommon.RosterType>();
			if (rawData.potentialActuatedData != null)
			{
				foreach (BaseballScenePotentialActuatedData potential in rawData.potentialActuatedData)
				{
					if (potential.teamSide == teamSide && !players.Contains(potential.rosterType))
					{
						players.Add(potential.rosterType);
					}
				}
			}
			return players.Count;
		}

		public static ConstBaseballCommon.PositionAreaType GetPositionAreaTypeFromPosId(ConstBaseballCommon.PosId posId)
		{
			return BaseballSceneQuery.GetPositionAreaType(posId);
		}

		#endregion

		#region Inning and score

		public int InningDataNum { get { return inningData.Count; } }

		public BaseballSceneInningData GetInningData(int index)
		{
			return (index >= 0 && index < inningData.Count) ? inningData[index] : null;
		}

		public BaseballSceneInningData GetMatchSceneInningData(ConstBaseballCommon.Inning inning, ConstBaseballCommon.InningSide inningSide)
		{
			foreach (BaseballSceneInningData data in inningData)
			{
				if (data.Inning == inning && data.InningSide == inningSide)
				{
					return data;
				}
			}
			return null;
		}

		/// <summary>
		/// イニングの得点（行われていない表裏は -1）
		/// </summary>
		public int GetInningScore(ConstBaseballCommon.Inning inning, ConstBaseballCommon.InningSide inningSide)
		{
			// Returns -1 for a half-inning that has no data, such as a bottom half that was not
			// played.
			BaseballSceneInningData data = GetMatchSceneInningData(inning, inningSide);
			return (data != null) ? data.Score : -1;
		}

		/// <summary>
		/// イニングの得点（0 始まりのイニング番号、0:表 1:裏。行われていない表裏は 0）
		/// </summary>
		public int GetInningScore(int inningNo, int inningSide)
		{
			// Takes 0-based inputs, adds 1 to the inning number, and clamps a missing half-inning
			// to 0.
			return Mathf.Max(GetInningScore((ConstBaseballCommon.Inning)(inningNo + 1), (ConstBaseballCommon.InningSide)inningSide), 0);
		}

		/// <summary>
		/// 指定の表裏より前に終わったイニングの得点を先攻／後攻のリストに入れる
		/// </summary>
		public void GetInningScore(List<int> visitorInningScore, List<int> homeInningScore, ConstBaseballCommon.Inning inning, ConstBaseballCommon.InningSide inningSide)
		{
			visitorInningScore.Clear();
			homeInningScore.Clear();
			foreach (BaseballSceneInningData data in inningData)
			{
				// Relies on inningData being in play order; for example, a request for the bottom
				// of the 3rd collects 1T, 1B, 2T, 2B and 3T, then stops.
				if (data.Inning > inning || (data.Inning == inning && data.InningSide >= inningSide))
				{
					break;
				}
				if (data.InningSide == ConstBaseballCommon.InningSide.Top)
				{
					visitorInningScore.Add(data.Score);
				}
				else
				{
					homeInningScore.Add(data.Score);
				}
			}
		}

		public int GetInningStatsSum(BaseballSceneInningData.StatsId statsId, ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.Inning from, ConstBaseballCommon.Inning to)
		{
			int sum = 0;
			foreach (BaseballSceneInningData data in inningData)
			{
				// Only half-innings in which teamSide batted and the inning falls in the range
				// from to to, inclusive, are summed.
				if (TeamSideOf(data.InningSide) == teamSide && data.Inning >= from && data.Inning <= to)
				{
					sum += data.getStats(statsId);
				}
			}
			return sum;
		}

		/// <summary>
		/// 0 始まりのイニング番号での合計
		/// </summary>
		public int GetInningStatsSum(BaseballSceneInningData.StatsId statsId, int teamSide, int from, int to)
		{
			return GetInningStatsSum(statsId, (ConstBaseballCommon.TeamSide)teamSide, (ConstBaseballCommon.Inning)(from + 1), (ConstBaseballCommon.Inning)(to + 1));
		}

		public ConstBaseballCommon.Inning GetLastInningNo()
		{
			// With no half-innings, the method reports the first inning and the top side.
			return (inningData.Count > 0) ? inningData[inningData.Count - 1].Inning : ConstBaseballCommon.Inning.No1;
		}

		/// <summary>
		/// 最終イニング（0 始まり）
		/// </summary>
		public int GetLastInning()
		{
			return (int)GetLastInningNo() - 1;
		}

		public ConstBaseballCommon.InningSide GetLastInningSide()
		{
			return (inningData.Count > 0) ? inningData[inningData.Count - 1].InningSide : ConstBaseballCommon.InningSide.Top;
		}

		public int GetTotalScore(ConstBaseballCommon.TeamSide teamSide)
		{
			// The final score is the after-score of the last at-bat, or 0 when there are no
			// at-bats.
			return (atbatData.Count > 0) ? atbatData[atbatData.Count - 1].GetPostScore(teamSide) : 0;
		}

		/// <summary>
		/// 最終得点（0:先攻 1:後攻）
		/// </summary>
		public int[] TotalScore
		{
			get { return new int[] { GetTotalScore(ConstBaseballCommon.TeamSide.Visitor), GetTotalScore(ConstBaseballCommon.TeamSide.Home) }; }
		}

		public bool IsSayonara
		{
			get { return atbatData.Count > 0 && atbatData[atbatData.Count - 1].isSayonara; }
		}

		#endregion

		#region Playback position

		/// <summary>
		/// ダイジェストで再生するシーンを選ぶ。全体・イニング再生は全打席を順に再生する
		/// </summary>
		public void SetupSceneIdList()
		{
			digestSceneIdList = new List<int>();
			if (atbatData.Count > 0)
			{
				// Indices outside the at-bat list and repeated indices are dropped, then the list
				// is sorted; sceneIdList is not rebuilt here, so SetAtBatIndex must follow for
				// digest playback.
				foreach (int sceneId in BaseballDigestQuery.SelectDigest(this))
				{
					if (sceneId >= 0 && sceneId < atbatData.Count && !digestSceneIdList.Contains(sceneId))
					{
						digestSceneIdList.Add(sceneId);
					}
				}
				digestSceneIdList.Sort();
			}
			PlaybackSkipped = false;
		}

		public void SetPlaybackMode(PlaybackMode mode)
		{
			CurrentPlaybackMode = mode;
			PlaybackSkipped = false;
		}

		/// <summary>
		/// 再生位置を打席番号で設定する
		/// </summary>
		public void SetAtBatIndex(int index)
		{
			sceneIdList = new List<int>();
			if (CurrentPlaybackMode == PlaybackMode.Digest)
			{
				sceneIdList.AddRange(digestSceneIdList);
			}
			else
			{
				for (int i = 0; i < atbatData.Count; i++)
				{
					sceneIdList.Add(i);
				}
			}
			// Playback starts at the first queued scene at or after index. For example, with
			// digest [3, 7, 12] and index 5 it starts at scene 7, and with index 13 the position
			// equals Count, so IsEmpty becomes true.
			sceneIdListPosition = sceneIdList.Count;
			for (int i = 0; i < sceneIdList.Count; i++)
			{
				if (sceneIdList[i] >= index)
				{
					sceneIdListPosition = i;
					break;
				}
			}
		}

		public void Next()
		{
			// Stops at Count, so moving past the end leaves the position there.
			if (sceneIdListPosition < sceneIdList.Count)
			{
				sceneIdListPosition++;
			}
		}

		public bool IsEmpty { get { return sceneIdListPosition >= sceneIdList.Count; } }
		public bool IsFirst { get { return sceneIdListPosition == 0; } }
		/// <summary>
		/// Also true once the position is past the end; false when the list is empty.
		/// </summary>
		public bool IsLast { get { return sceneIdList.Count > 0 && sceneIdListPosition >= sceneIdList.Count - 1; } }

		public int AtBatDataNum { get { return atbatData.Count; } }

		public BaseballSceneAtBatData GetAtBatData(int index)
		{
			return (index >= 0 && index < atbatData.Count) ? atbatData[index] : null;
		}

		public int CurrentAtBatIndex
		{
			get
			{
				if (sceneIdList.Count == 0)
				{
					return 0;
				}
				// Past the end, this keeps returning the last queued scene; an empty list gives 0.
				return sceneIdList[Mathf.Min(sceneIdListPosition, sceneIdList.Count - 1)];
			}
		}

		public BaseballSceneAtBatData CurrentAtBatData { get { return GetAtBatData(CurrentAtBatIndex); } }

		/// <summary>
		/// 再生順で一つ前の打席（先頭ではその打席）
		/// </summary>
		public int PreviousAtBatIndex
		{
			get
			{
				if (sceneIdList.Count == 0)
				{
					return 0;
				}
				int position = Mathf.Min(sceneIdListPosition, sceneIdList.Count - 1);
				return sceneIdList[Mathf.Max(position - 1, 0)];
			}
		}

		/// <summary>
		/// 再生順で一つ後の打席（最後ではその打席）
		/// </summary>
		public int NextAtBatIndex
		{
			get
			{
				if (sceneIdList.Count == 0)
				{
					return 0;
				}
				return sceneIdList[Mathf.Min(sceneIdListPosition + 1, sceneIdList.Count - 1)];
			}
		}

		/// <summary>
		/// null at the first position; NextAtBatData is null at or past the last one.
		/// </summary>
		public BaseballSceneAtBatData PrevAtBatData { get { return (sceneIdListPosition > 0) ? GetAtBatData(PreviousAtBatIndex) : null; } }
		public BaseballSceneAtBatData NextAtBatData { get { return IsLast ? null : GetAtBatData(NextAtBatIndex); } }

		public int LastAtBatIndex { get { return Mathf.Max(atbatData.Count - 1, 0); } }

		public int FirstDigestAtBatIndex { get { return (digestSceneIdList.Count > 0) ? digestSceneIdList[0] : 0; } }

		/// <summary>
		/// 打席番号と同じ表裏の、最初と最後の打席
		/// </summary>
		private int GetInningIndex(int atBatIndex)
		{
			// Walks the cumulative scene counts of the half-innings; for example, with counts [4,
			// 3, 5], at-bat 6 lies in 4 to 6 and gives 1. Past the end it gives the last
			// half-inning, and with no half-innings it gives -1.
			int first = 0;
			for (int i = 0; i < inningData.Count; i++)
			{
				int sceneCount = inningData[i].getSceneNum();
				if (atBatIndex < first + sceneCount)
				{
					return i;
				}
				first += sceneCount;
			}
			return inningData.Count - 1;
		}

		private int GetInningFirstAtBatIndex(int inningIndex)
		{
			int first = 0;
			// Sums the scene counts of the half-innings before inningIndex; with [4, 3, 5] and
			// index 2 the result is 7.
			for (int i = 0; i < inningIndex && i < inningData.Count; i++)
			{
				first += inningData[i].getSceneNum();
			}
			return first;
		}

		public int GetAtBatIndex(ConstBaseballCommon.Inning inning, ConstBaseballCommon.TeamSide teamSide)
		{
			ConstBaseballCommon.InningSide inningSide = (teamSide == ConstBaseballCommon.TeamSide.Home) ? ConstBaseballCommon.InningSide.Bottom : ConstBaseballCommon.InningSide.Top;
			for (int i = 0; i < inningData.Count; i++)
			{
				if (inningData[i].Inning == inning && inningData[i].InningSide == inningSide)
				{
					return GetInningFirstAtBatIndex(i);
				}
			}
			// When that half-inning does not exist, the method falls back to at-bat 0.
			return 0;
		}

		public int LastInningAtBatIndex
		{
			get
			{
				int inningIndex = GetInningIndex(CurrentAtBatIndex);
				// The first at-bat of the next half-inning minus one; with [4, 3, 5] and current
				// at-bat 6 it is 6, and for the last half-inning the sum covers all scenes, giving
				// the final at-bat.
				return Mathf.Max(GetInningFirstAtBatIndex(inningIndex + 1) - 1, 0);
			}
		}

		/// <summary>
		/// 次の表裏の最初の打席（無ければ -1）
		/// </summary>
		public int NextInningAtBatIndex
		{
			get
			{
				int inningIndex = GetInningIndex(CurrentAtBatIndex);
				// Returns -1 when the current half-inning is the last one.
				if (inningIndex + 1 >= inningData.Count)
				{
					return -1;
				}
				return GetInningFirstAtBatIndex(inningIndex + 1);
			}
		}

		/// <summary>
		/// 前の表裏の最初の打席（無ければ -1）
		/// </summary>
		public int PreviousInningAtBatIndex
		{
			get
			{
				int inningIndex = GetInningIndex(CurrentAtBatIndex);
				// Returns -1 in the first half-inning.
				if (inningIndex <= 0)
				{
					return -1;
				}
				return GetInningFirstAtBatIndex(inningIndex - 1);
			}
		}

		#endregion
	}
}
