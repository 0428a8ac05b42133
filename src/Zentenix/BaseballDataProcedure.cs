/*
 * Builds readable debug text for a recorded baseball match, from the whole match down to single
 * at-bats, teams and player abilities. The public ToString(BaseballSceneData) is the top entry: it
 * writes header fields and the line score, then both teams, then each inning through
 * ToString(BaseballSceneInningData). That overload hands every at-bat to
 * ToString(BaseballSceneAtBatData), which picks ToBattleResultString or ToChangeSceneString by
 * scene type. Readonly lookup tables turn enum values into Japanese or English labels; some
 * lookups check ContainsKey and fall back to placeholder text, while others index directly.
 * ToTinyString also reads from the BaseballPlaybackEngine singleton, so that instance must exist
 * when it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Zentenix
{
	/// <summary>
	/// Each ToString overload formats one level of the match data and calls the overloads below it.
	/// The other helpers format one section each and are joined by the callers.
	/// </summary>
	public class BaseballDataProcedure : IBaseballDataProcedure
	{
		/// <summary>
		/// Indexed by (int)InningSide in the inning header, so only side values 0 and 1 have an
		/// entry.
		/// </summary>
		private readonly string[] m_topBottomTypeToStringTbl = new string[2]
		{
			"表",
			"裏"
		};
		/// <summary>
		/// Read by ToSwingTypeString, which checks for the key first and returns "????" for any
		/// swing type missing here.
		/// </summary>
		private readonly Dictionary<Baseball.ConstBaseballScene.SwingType, string> m_swingTypeToStringTbl = new Dictionary<Baseball.ConstBaseballScene.SwingType, string>()
		{
			{ Baseball.ConstBaseballScene.SwingType.None, "振ってない" },
			{ Baseball.ConstBaseballScene.SwingType.Bunt, "バント" },
			{ Baseball.ConstBaseballScene.SwingType.Swing, "振った" },
		};
		/// <summary>
		/// Covers ten result types and is indexed without a key check in ToBattleResultString's
		/// default branch; a new PitBatType must be added here before it reaches that branch.
		/// </summary>
		private readonly Dictionary<Baseball.ConstBaseballScene.PitBatType, string> m_pitBatTypeToStringTbl = new Dictionary<Baseball.ConstBaseballScene.PitBatType, string>()
		{
			{ Baseball.ConstBaseballScene.PitBatType.Strike, "ストライク" },
			{ Baseball.ConstBaseballScene.PitBatType.Ball, "ボール" },
			{ Baseball.ConstBaseballScene.PitBatType.StrikeOut, "三振" },
			{ Baseball.ConstBaseballScene.PitBatType.Walk, "四球" },
			{ Baseball.ConstBaseballScene.PitBatType.Intentional, "敬遠" },
			{ Baseball.ConstBaseballScene.PitBatType.HitByPitch, "デッドボール" },
			{ Baseball.ConstBaseballScene.PitBatType.WildPitch, "ワイルドピッチ" },
			{ Baseball.ConstBaseballScene.PitBatType.Batted, "打球シーンへ" },
			{ Baseball.ConstBaseballScene.PitBatType.PassedBall, "捕逸" },
			{ Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike, "振り逃げ-暴投" },
		};

		/// <summary>
		/// Short position labels used by the per-team order line through posIdToShortString;
		/// FielderNum is shown as "DH".
		/// </summary>
		private readonly Dictionary<ConstBaseballCommon.PosId, string> m_posIdToShortString = new Dictionary<ConstBaseballCommon.PosId, string>()
		{
			{ ConstBaseballCommon.PosId.None, "None" },
			{ ConstBaseballCommon.PosId.Pitcher, "P" },
			{ ConstBaseballCommon.PosId.Catcher, "C" },
			{ ConstBaseballCommon.PosId.First, "1B" },
			{ ConstBaseballCommon.PosId.Second, "2B" },
			{ ConstBaseballCommon.PosId.Third, "3B" },
			{ ConstBaseballCommon.PosId.Shortstop, "SS" },
			{ ConstBaseballCommon.PosId.Left, "LF" },
			{ ConstBaseballCommon.PosId.Center, "CF" },
			{ ConstBaseballCommon.PosId.Right, "RF" },
			{ ConstBaseballCommon.PosId.FielderNum, "DH" },
		};

		/// <summary>
		/// The index is the number of total bases, so 2 gives "Double" and 4 gives "Homerun"; read
		/// only through totalBasesToString.
		/// </summary>
		private readonly string[] m_totalBasesToStirngTbl = new string[5]
		{
			"none",
			"Single",
			"Double",
			"Triple",
			"Homerun",
		};

		/// <summary>
		/// Static so the public static posIdToString can use it without an instance; FielderNum is
		/// shown as "DH", as in the short table.
		/// </summary>
		private static readonly Dictionary<ConstBaseballCommon.PosId, string> m_posIdToString = new Dictionary<ConstBaseballCommon.PosId, string>()
		{
			{ ConstBaseballCommon.PosId.None, "None" },
			{ ConstBaseballCommon.PosId.Pitcher, "Pitcher" },
			{ ConstBaseballCommon.PosId.Catcher, "Catcher" },
			{ ConstBaseballCommon.PosId.First, "First" },
			{ ConstBaseballCommon.PosId.Second, "Second" },
			{ ConstBaseballCommon.PosId.Third, "Third" },
			{ ConstBaseballCommon.PosId.Shortstop, "Shortstop" },
			{ ConstBaseballCommon.PosId.Left, "Left" },
			{ ConstBaseballCommon.PosId.Center, "Center" },
			{ ConstBaseballCommon.PosId.Right, "Right" },
			{ ConstBaseballCommon.PosId.FielderNum, "DH" },
		};

		// プレイヤー能力値名
		private static Dictionary<BaseballScenePlayerAbilityData.AbilityId, string> m_abilityIdToNmaeTbl = new Dictionary<BaseballScenePlayerAbilityData.AbilityId, string>()
		{
			{ BaseballScenePlayerAbilityData.AbilityId.Mental, "精神力" },
			{ BaseballScenePlayerAbilityData.AbilityId.BallSpeed, "球速" },
			{ BaseballScenePlayerAbilityData.AbilityId.BallPower, "球威" },
			{ BaseballScenePlayerAbilityData.AbilityId.BallControl, "制球" },
			{ BaseballScenePlayerAbilityData.AbilityId.TechR, "右巧" },
			{ BaseballScenePlayerAbilityData.AbilityId.TechL, "左巧" },
			{ BaseballScenePlayerAbilityData.AbilityId.Power, "長打力" },
			{ BaseballScenePlayerAbilityData.AbilityId.Run, "走力" },
			{ BaseballScenePlayerAbilityData.AbilityId.Shoulder, "肩力" },
			{ BaseballScenePlayerAbilityData.AbilityId.Bunt, "バント" },
			{ BaseballScenePlayerAbilityData.AbilityId.Dash, "走技" },
			{ BaseballScenePlayerAbilityData.AbilityId.CatcherLead, "リード" },
			{ BaseballScenePlayerAbilityData.AbilityId.Eye, "選球眼" },
			{ BaseballScenePlayerAbilityData.AbilityId.Catching, "捕球力" },
			{ BaseballScenePlayerAbilityData.AbilityId.Throwing, "送球力" },
		};
		// プレイヤーポジション名
		private static Dictionary<ConstBaseballCommon.PosId, string> m_posIdToAbilityNameTbl = new Dictionary<ConstBaseballCommon.PosId, string>()
		{
			{ ConstBaseballCommon.PosId.Pitcher, "P" },
			{ ConstBaseballCommon.PosId.Catcher, "C" },
			{ ConstBaseballCommon.PosId.First, "1B" },
			{ ConstBaseballCommon.PosId.Second, "2B" },
			{ ConstBaseballCommon.PosId.Third, "3B" },
			{ ConstBaseballCommon.PosId.Shortstop, "SS" },
			{ ConstBaseballCommon.PosId.Left, "OF" },
		};

		/// <summary>
		/// Public and static, so code outside an instance can get a position's full English label;
		/// the throw, base-cover, batted-result and switch output all use it.
		/// </summary>
		public static string posIdToString(ConstBaseballCommon.PosId posId)
		{
			string ret = "null";
			// Unknown positions give "null" rather than throwing.
			if (m_posIdToString.ContainsKey(posId) == true) {
				ret = m_posIdToString[posId];
			}
			return ret;
		}

		/// <summary>
		/// Short-label counterpart of posIdToString, with "??" for a PosId that has no entry.
		/// </summary>
		private string posIdToShortString(ConstBaseballCommon.PosId posId)
		{
			string ret = "??";
			if (m_posIdToShortString.ContainsKey(posId) == true) {
				ret = m_posIdToShortString[posId];
			}
			return ret;
		}

		/// <summary>
		/// Used only when a batted result is a Hit, to print the hit kind; for example tb = 3
		/// returns "Triple" and tb = 5 returns "None".
		/// </summary>
		private string totalBasesToString(int tb)
		{
			string ret = "None";
			// Only 1 to 4 index the table; 0, negatives and anything above 4 fall back to "None",
			// so the "none" entry at index 0 is never read from here.
			if (tb > 0 && tb <= 4) {
				ret = m_totalBasesToStirngTbl[tb];
			}
			return ret;
		}

		/// <summary>
		/// Top-level dump of a whole match: header, line score, visitor team, home team, every
		/// inning with its at-bats, match records, then run and point totals.
		/// </summary>
		public string ToString(BaseballSceneData data)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[MatchSceneData]\n");
			sb.Append("Version: " + data.rawData.version + "\n");
			sb.Append("Cycle:" + data.rawData.cycleNo + " ");
			sb.Append("MatchType:" + data.rawData.matchType + " ");
			sb.Append("MatchTeamType:" + data.rawData.matchTeamType + " ");
			sb.Append("Season:" + data.rawData.seasonId + " ");
			sb.Append("GameNo:" + data.rawData.gameId + " ");
			sb.Append("\n\n");
			// The line score comes before the team blocks, so the summary reads first in the
			// output.
			sb.Append(ToInningScoreString(data) + "\n");
			// The visitor team is written before the home team, matching the row order of the line
			// score above.
			sb.Append(ToString(data.GetTeamData(ConstBaseballCommon.TeamSide.Visitor)) + "\n");
			sb.Append(ToString(data.GetTeamData(ConstBaseballCommon.TeamSide.Home)) + "\n");

			// Innings are written in stored index order, each through the inning overload, which
			// in turn writes every at-bat.
			int inningDataNum = data.InningDataNum;
			for (int i = 0; i < inningDataNum; ++i) {
				sb.Append(ToString(data.GetInningData(i)));
			}

			// The match record block is written only when records exist.
			if (data.MatchRecordInfoList.Count > 0) {
				sb.Append("[試合記録]\n" + ToMatchPointDataString(data.MatchRecordInfoList) + "\n");
			}

			// Match-wide totals for runs, runs batted in, runs allowed and earned runs, each on
			// its own line.
			sb.Append("得点合計:" + data.RunSum + "\n");
			sb.Append("打点合計:" + data.RunBattedInSum + "\n");
			sb.Append("失点合計:" + data.RunsArrowedSum + "\n");
			sb.Append("自責点合計:" + data.EarnedRunSum + "\n");

			sb.Append("--------\n");
			sb.Append("攻撃PT合計: " + data.OffensePointSum + "\n");
			sb.Append("打撃PT合計: " + data.DefensePointSum + "\n");
			sb.Append("\n");
			sb.Append("[獲得PT合計]\n");
			// PointSum is read with index 0 under the first-batting label and index 1 under the
			// second-batting label, so the array needs two entries.
			sb.Append("先攻:" + data.PointSum[0] + "\n");
			sb.Append("後攻:" + data.PointSum[1] + "\n");

			return sb.ToString();
		}

		/// <summary>
		/// Writes one half-inning: a header with the inning number and top or bottom, then each
		/// at-bat block.
		/// </summary>
		public string ToString(BaseballSceneInningData inningData)
		{
			StringBuilder sb = new StringBuilder();
			// InningNo is zero-based, so it is printed plus one; InningSide indexes the two-entry
			// top/bottom table.
			sb.Append("[ " + (inningData.InningNo + 1) + " 回" + m_topBottomTypeToStringTbl[(int)inningData.InningSide] + " ]\n");

			// Each at-bat block is followed by a newline, and the half-inning ends with one more
			// blank line to separate it from the next.
			int numInningSituations = inningData.AtBatData.Count;
			for (int i = 0; i < numInningSituations; ++i) {
				sb.Append(ToString(inningData.AtBatData[i]));
				sb.Append("\n");
			}
			sb.Append("\n");

			return sb.ToString();
		}

		/// <summary>
		/// Writes one at-bat scene: an id line, a body that depends on the scene type, then both
		/// teams' hit and error counts.
		/// </summary>
		public string ToString(BaseballSceneAtBatData atbatData)
		{
			StringBuilder sb = new StringBuilder();

			// SceneId comes first and SourceDataIndex follows in parentheses, so a line can be
			// matched back to its source entry.
			sb.AppendFormat("No: {0} ({1}), ", atbatData.SceneId, atbatData.SourceDataIndex);
			sb.AppendFormat("SceneType: {0}, ", atbatData.SceneType);
			sb.AppendFormat("RandomSeed: {0}, ", atbatData.RandomSeed);
			sb.AppendFormat("SceneHash: {0}, ", atbatData.SceneHash);
			sb.AppendFormat("Speed: {0} km", atbatData.BallSpeedKm);
			sb.Append("\n");

			// Pitch-at-bat and batted scenes share the detailed output; switch scenes print only
			// the substitution; other types print just the hit and error line.
			switch (atbatData.SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
				sb.Append(ToBattleResultString(atbatData) + "\n");
				sb.Append(ToEarnedItemString(atbatData.EarnedItemData) + "\n");
				if (atbatData.TeamTrainingExecDataList.Count > 0) {
					sb.Append(ToTeamTrainingExecDataListString(atbatData.TeamTrainingExecDataList) + "\n");
				}
				if (atbatData.StreakPlayerRecordInfoList.Count > 0) {
					sb.Append("[連続打者系]\n" + ToMatchPointDataString(atbatData.StreakPlayerRecordInfoList) + "\n");
				}
				if (atbatData.StreakAtBatRecordInfoList.Count > 0) {
					sb.Append("[連続打席系]\n" + ToMatchPointDataString(atbatData.StreakAtBatRecordInfoList) + "\n");
				}
				break;
			case Baseball.ConstBaseballScene.SceneType.Switch:
				sb.Append(ToChangeSceneString(atbatData) + "\n");
				break;
			}

			// The hit and error line is added for every scene type, even one with no body, with
			// the visitor's counts first.
			string score = "先攻:(H,E)=" + atbatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor) 
							+ "," + atbatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor)
							+ " 後攻:(H,E)=" + atbatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Home)
							+ "," + atbatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Home) + "\n";
			sb.Append(score);
			

			return sb.ToString();
		}

		/// <summary>
		/// Short form of an at-bat for quick logs: the scene id, then one summary per scene type,
		/// then a newline.
		/// </summary>
		public string ToTinyString(BaseballSceneAtBatData data)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("Scene[ {0} ] ", data.SceneId);

			switch (data.SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
				// The batted result info is read here for its position, ball type, result, total
				// bases and fielding result.
				BaseballSceneBattedResultInfo resultInfo = data.BattedResultInfo;
				// For example, BattedTotalBases = 2 gives "[ 2B ]", 4 or more gives "[ HR ]", and
				// 0 leaves an empty string.
				string totalBaseString = string.Empty;
				// Any total-bases value above 3 is shown as a home run; 0 or less leaves the
				// bracket empty.
				if (resultInfo.BattedTotalBases > 3) {
					totalBaseString = "[ HR ]";
				} else if (resultInfo.BattedTotalBases > 0) {
					totalBaseString = string.Format("[ {0}B ]", resultInfo.BattedTotalBases);
				}

				// One line: the batted position's name, ball type, result type, total-bases tag
				// and fielding result.
				sb.AppendFormat(
					"Batted : {0} {1} {2} {3} Fielding[ {4} ]\n",
					resultInfo.BattedBallPosId.ToPositionName(),
					resultInfo.BattedBallType,
					resultInfo.BattedResultType,
					totalBaseString,
					resultInfo.BattedFieldingResultType
				);
				// Every throw in the list is checked, and each valid one adds a line with thrower
				// and catcher positions and their results.
				foreach (var throwInfo in data.fielderThrowingInfoList) {
					// Throws with an Invalid target base are skipped in this short form.
					if (throwInfo.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid) {
						sb.AppendFormat(
							"Fielder : {0} [ {1} ] => {2} [ {3} ]\n",
							throwInfo.m_throwPlayerPosId,
							throwInfo.m_throwingResult,
							throwInfo.m_catchPlayerPosId,
							throwInfo.m_catchingResult
						);
					}
				}
				{
					// The level is clamped to 0..1000 before it is used for the blend ratio, and
					// the clamped value is what gets printed.
					int pitchLevel = Mathf.Clamp(data.PitchedBallLevel, 0, 1000);
					// Speed and blend ratios come from the engine's breaking-ball parameters for
					// this pitch type; the blend ratio uses the clamped level.
					float speedRatio = BaseballPlaybackEngine.Instance.breakingBallParameter.GetSpeedRatio(data.BreakingBallType);
					float blendRatio = BaseballPlaybackEngine.Instance.breakingBallParameter.GetBlendRatio(data.BreakingBallType, pitchLevel);
					// The modified course is read from the playback engine's persistent state, not
					// from this at-bat, so it reflects whatever the engine last stored.
					Vector2 modPitchCourse = BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse;
					// Pitch type and speed go first, then the course, then the level and the two
					// ratios, all on one line.
					sb.AppendFormat("Pitch  : {0} {1} km/h ", data.BreakingBallType, data.BallSpeedKm);
					// The recorded course is printed next to the engine's modified course, whose
					// components are truncated to int.
					sb.AppendFormat("Course[ {0}, {1} ] => [ {2}, {3} ] ", data.PitchedCourseX, data.PitchedCourseY, (int)modPitchCourse.x, (int)modPitchCourse.y);
					sb.AppendFormat("Lv[ {0} ] Ratio[ {1}, {2} ]", pitchLevel, speedRatio, blendRatio);
				}
				break;
			case Baseball.ConstBaseballScene.SceneType.Switch:
				// A switch scene prints only its switch type and the position involved.
				sb.AppendFormat("Switch : {0}[ {1} ]", data.SwitchType, data.SwitchPlayerPosId);
				break;
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
				
				// The pitch-at-bat result line is followed by the same pitch block as a batted
				// scene; any other scene type prints only the scene id.
				sb.AppendFormat("Pitbat : {0}\n", data.PitBatResult);
				{
					int pitchLevel = Mathf.Clamp(data.PitchedBallLevel, 0, 1000);
					float speedRatio = BaseballPlaybackEngine.Instance.breakingBallParameter.GetSpeedRatio(data.BreakingBallType);
					float blendRatio = BaseballPlaybackEngine.Instance.breakingBallParameter.GetBlendRatio(data.BreakingBallType, pitchLevel);
					Vector2 modPitchCourse = BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse;
					sb.AppendFormat("Pitch  : {0} {1} km/h ", data.BreakingBallType, data.BallSpeedKm);
					sb.AppendFormat("Course[ {0}, {1} ] => [ {2}, {3} ] ", data.PitchedCourseX, data.PitchedCourseY, (int)modPitchCourse.x, (int)modPitchCourse.y);
					sb.AppendFormat("Lv[ {0} ] Ratio[ {1}, {2} ]", pitchLevel, speedRatio, blendRatio);
				}
				break;
			}

			// One closing newline, whatever the scene type.
			sb.Append("\n");

			return sb.ToString();
		}

		/// <summary>
		/// Formats a player substitution: the switch type, both players' short names with roster
		/// indexes, and the new position for a fielder change.
		/// </summary>
		string ToChangeSceneString(BaseballSceneAtBatData atbatData)
		{
			// The switch type picks which team's roster the two roster indexes refer to.
			BaseballSceneTeamData teamData = null;
			switch (atbatData.SwitchType) {
			case Baseball.ConstBaseballScene.SwitchType.Pitcher:
			case Baseball.ConstBaseballScene.SwitchType.Fielder:
				// For a pitcher or fielder change the players belong to the fielding side, which
				// is opposite to the at-bat's team side; batter and runner changes use the at-bat
				// team itself.
				teamData = atbatData.sceneData.GetOppositeTeamData(atbatData.TeamSide);
				break;
			case Baseball.ConstBaseballScene.SwitchType.Batter:
			case Baseball.ConstBaseballScene.SwitchType.Runner:
				teamData = atbatData.sceneData.GetTeamData(atbatData.TeamSide);
				break;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("SWITCH " + atbatData.SwitchType.ToString() + ", ");

			// teamData stays null for any other switch type, so only the four cases above can
			// reach these lookups.
			string fromName = teamData.getPlayerDataFromRosterIndex(atbatData.switchFromPlayerIndex).getShortName();
			string toName = teamData.getPlayerDataFromRosterIndex(atbatData.switchToPlayerIndex).getShortName();

			// For example, "SWITCH Batter, "A" (3) => "B" (12)", with the names in quotes and the
			// roster indexes in parentheses.
			sb.AppendFormat("\"{0}\" ({1}) => \"{2}\" ({3})", fromName, atbatData.switchFromPlayerIndex, toName, atbatData.switchToPlayerIndex);

			// Only a fielder change adds the position, since that is the switch whose position is
			// the new information.
			if (atbatData.SwitchType == Baseball.ConstBaseballScene.SwitchType.Fielder) {
				sb.Append(" Position: " + posIdToString(atbatData.SwitchPlayerPosId));
			}

			return sb.ToString();
		}


		/// <summary>
		/// Builds the detailed block for a batted or pitch-at-bat scene as separate lines: batter,
		/// both orders, pitcher, result, counts and runners, throws, shift, base cover, tag-up and
		/// double-play notes, uniform dirt, team orders and score.
		/// </summary>
		string ToBattleResultString(BaseballSceneAtBatData atbatData)
		{
			string ret = string.Empty;
			string strBuf = string.Empty;
			List<string> strList = new List<string>();

			// Placeholders stay in the output when the roster lookup finds no player.
			string batterName = "????";
			string pitcherName = "????";
			int i, n;
			BaseballScenePlayerData playerData;
			// The batter comes from the at-bat's own team; the pitcher is looked up on the
			// opposite team.
			BaseballSceneTeamData teamData = atbatData.sceneData.GetTeamData(atbatData.TeamSide);
			BaseballSceneTeamData oppositeTeamData = atbatData.sceneData.GetOppositeTeamData(atbatData.TeamSide);

			// 打者
			playerData = teamData.getPlayerDataFromRosterIndex(atbatData.batterIndex);
			if (playerData != null) {
				batterName = playerData.PersonalInfo.getShortName();
			}
			// 投手
			playerData = oppositeTeamData.getPlayerDataFromRosterIndex(atbatData.pitcherIndex);
			if (playerData != null) {
				pitcherName = playerData.PersonalInfo.getShortName();
			}

			// BattingOrderNo is zero-based, so a stored 0 is shown as "Batter 1".
			strBuf = "Batter " + (atbatData.BattingOrderNo + 1) + ": \"" + batterName + "\" (" + atbatData.batterIndex + ")";
			strBuf = strBuf + " " + ToBatterStatsString(atbatData);
			strList.Add(strBuf);
			// strList holds a single entry here, so the join only adds the newline; the same
			// pattern is used for the pitcher line.
			ret += string.Join(", ", strList.ToArray()) + "\n";

			strBuf = "Defense Fielder Order : [ ";
			// All defense fielding entries are printed, comma-separated with none after the last.
			for (i = 0; i < atbatData.defenseFieldingOrder.Length; ++i) {
				strBuf += atbatData.defenseFieldingOrder[i];
				if (i < atbatData.defenseFieldingOrder.Length - 1) {
					strBuf += ", ";
				}
			}
			strBuf += " ]";
			ret += strBuf + "\n";
			
			strBuf = "Offense Batting Order : [ ";
			// The batting order is read as exactly nine entries, whatever the length of the array.
			for (i = 0; i < 9; ++i) {
				strBuf += atbatData.offenseBattingOrder[i];
				if (i < 8) {
					strBuf += ", ";
				}
			}
			strBuf += " ]";
			ret += strBuf + "\n";

			// 投手
			strList = new List<string>();
			strBuf = "Pitcher : \"" + pitcherName + "\" (" + atbatData.pitcherIndex + ")";
			strBuf = strBuf + " " + ToPitcherStatsString(atbatData);
			strList.Add(strBuf);
			ret += string.Join(", ", strList.ToArray()) + "\n";

			// 投球結果
			strList = new List<string>();
			// A batted result prints the batted-info summary; every other result prints its
			// Japanese label with the enum name in brackets.
			strBuf = "打席結果: ";
			switch (atbatData.PitBatResult) {
			case Baseball.ConstBaseballScene.PitBatType.Batted:
				if (atbatData.BattedResultInfo != null) {
					strBuf += ToBattedResultInfoStringCore(atbatData.BattedResultInfo);
				} else {
					strBuf += "None";
				}
				// A failed bunt note is added after the batted summary, and after "None" if no
				// info is stored.
				if (atbatData.isBuntFailed()) {
					strBuf += "３バント失敗";
				}
				break;
			default:
				// The table is indexed directly, so a result without an entry throws
				// KeyNotFoundException; Batted is handled by the case above.
				strBuf += string.Format("{0}[ {1} ]", m_pitBatTypeToStringTbl[atbatData.PitBatResult], atbatData.PitBatResult);
				break;
			}
			strList.Add(strBuf);
			// Pitcher stamina, pitch type, level, course, outs, runs, RBI, pitch count, runs
			// allowed, earned runs and swing state are joined into one comma-separated line.
			strList.Add("体力:" + atbatData.PitcherStrength);
			strList.Add("球種:" + atbatData.BreakingBallType.ToString());
			strList.Add("球種レベル:" + atbatData.PitchedBallLevel.ToString());
			// The course is printed as seen from the batter, followed by the raw X and Y values.
			strList.Add(string.Format("コース: {0} ({1}, {2})", BaseballSceneAtBatDataExtends.GetPitchingCourseFromBatter(atbatData), atbatData.PitchedCourseX, atbatData.PitchedCourseY));
			strList.Add("アウト:" + atbatData.Outs);
			strList.Add("得点:" + atbatData.Run);
			strList.Add("打点:" + atbatData.RunBattedIn);
			strList.Add("投球数:" + atbatData.PitchCount);
			strList.Add("失点:" + atbatData.RunsArrowed);
			strList.Add("自責点:" + atbatData.EarnedRun);
			strList.Add("バット状況:" + ToSwingTypeString(atbatData.SwingType));
			if (atbatData.IsHit) {
				strList.Add("HIT");
			}
			if (atbatData.IsInfieldFly) {
				strList.Add("INFIELD FLY");
			}
			// The sacrifice note is added only for a positive sacrifice type.
			if (atbatData.SacrifyType > 0) {
				strList.Add("犠打:" + atbatData.SacrifyType.ToString());
			}
			if (atbatData.isFinePlay()) {
				strList.Add("ファインプレー");
			}
			ret += string.Join(", ", strList.ToArray()) + "\n";

			// BSO
			strList = new List<string>();
			// The count is printed as balls, strikes, outs inside brackets.
			strList.Add("BSO:[" + atbatData.BallCount + " " + atbatData.StrikeCount + " " + atbatData.OutCount + "]");
			// BaseScituation
			int[] preBaseSituation = atbatData.PreBaseSituation;
			int[] postBaseSituation = atbatData.PostBaseSituation;
			strBuf = "RUNNER[BT 1B 2B 3B]: ";
			// Base slots are ordered batter, 1B, 2B, 3B; ToOrderString prints a batting order 0..8
			// as 1..9 and anything else as "-".
			strBuf += string.Format("[{0} {1} {2} {3}]", ToOrderString(preBaseSituation[0]), ToOrderString(preBaseSituation[1]), ToOrderString(preBaseSituation[2]), ToOrderString(preBaseSituation[3]));
			strBuf += " -> ";
			strBuf += string.Format("[{0} {1} {2} {3}]", ToOrderString(postBaseSituation[0]),  ToOrderString(postBaseSituation[1]), ToOrderString(postBaseSituation[2]), ToOrderString(postBaseSituation[3]));
			strList.Add(strBuf);

			// ランナーの移動状況
			strBuf = "ToGo: ";
			// RunnerResultList is indexed in step with RunnerToGoList, so it must be at least as
			// long.
			n = atbatData.RunnerToGoList.Length;
			for (i = 0; i < n; ++i) {
				// Slot 0 (the batter) is always listed; base slots appear only when a runner
				// occupied them before the play, where a negative pre-base value means empty.
				if ((i == 0) || preBaseSituation[i] >= 0) {
					strBuf += "(" + i + "=>" + atbatData.RunnerToGoList[i] + ":" + atbatData.RunnerResultList[i] + ") ";
				}
			}
			strList.Add(strBuf);

			// 盗塁
			strBuf = string.Empty;
			// Each steal slot that is neither Success nor Failure adds nothing.
			n = atbatData.StealResultList.Length;
			for (i = 0; i < n; ++i) {
				// Index i is the base being stolen from minus one, so slot 0 prints "1盗".
				switch (atbatData.StealResultList[i]) {
				case Baseball.ConstBaseballScene.StealResultType.Success:
					strBuf += (i + 1) + "盗成功, ";
					break;
				case Baseball.ConstBaseballScene.StealResultType.Failure:
					strBuf += (i + 1) + "盗失敗, ";
					break;
				default:
					break;
				}
			}
			// The steal section is added only when at least one steal succeeded or failed.
			if (strBuf != string.Empty) {
				strBuf = "盗塁:" + strBuf;
				strList.Add(strBuf);
			}

			// ここまで一行にまとめる
			ret += string.Join(", ", strList.ToArray()) + "\n";

			// ランナーアクション
			ret += ToRunnerActionInfoListString(atbatData.runnerActionInfoList);

			// 送球リスト
			if (atbatData.fielderThrowingInfoList.Count > 0) {
				// The throw list and any touch-play notes are written only when at least one throw
				// was recorded.
				strBuf = ToFielderThrowingInfoListString(atbatData.fielderThrowingInfoList);
				ret += strBuf;

				// TouchPlay かどうか
				strBuf = string.Empty;
				// n is reused as the throw index, and every throw the at-bat flags as a touch play
				// is listed on one line.
				for (n = 0; n < atbatData.fielderThrowingInfoList.Count; ++n) {
					if (atbatData.IsTouchPlayThrowingIndex(n) == true) {
						strBuf += "TouchPlay(throwingIndex=" + n + " , targetBaseId=" + atbatData.fielderThrowingInfoList[n].m_targetBaseId.ToString() + ")";
					}
				}
				if (strBuf != string.Empty) {
					ret += strBuf + "\n";
				}
			}

			// 野手シフト
			ret += ToFielderShiftString(atbatData.FielderShift);

			// 野手カバーポジション
			ret += ToBaseCoverFilelderPosListString(atbatData.baseCoverFielderPosList);

			// タッチアップ判定
			List<int> outBaseIdList = atbatData.getRunnerBaseIdListFromRunnerResult(Baseball.ConstBaseballScene.RunnerResultType.Tout);
			// Both lists are collected before the tag-up check and are used only inside it.
			List<int> safeBaseIdList = atbatData.getRunnerBaseIdListFromRunnerResult(Baseball.ConstBaseballScene.RunnerResultType.Safe);
			// For a tag-up, an out runner is reported before a safe one, and a third-base runner
			// who stays is reported only when neither list has an entry.
			if (atbatData.isToutchUpSituation() == true) {
				strBuf = "[TOUTCH UP] : ";
				if (outBaseIdList.Count > 0) {
					strBuf += "Runner " + outBaseIdList[0] + " is toutch out.";
				} else if (safeBaseIdList.Count > 0) {
					strBuf += "Runner " + safeBaseIdList[0] + " is safe.";
				} else if (atbatData.getRunnerResult(3) == Baseball.ConstBaseballScene.RunnerResultType.Stay) {
					strBuf += "3rd Runner is stay.";
				}
				ret += strBuf + "\n";
			}

			// ダブルプレイ判定
			if (atbatData.isForceOutDoublePlaySituation() == true) {
				strBuf = "[DOUBLE PLAY] : ";
				if (atbatData.isForceOutDoublePlayBreakSituation() == true) {
					strBuf += "ダブルプレイ失敗!!";
				} else {
					strBuf += "ダブルプレイ成立!";
				}
				ret += strBuf + "\n";
			}

			// TeamUniformDirtInfo
			if (atbatData.TeamUniformDirtInfoList[0] != null && atbatData.TeamUniformDirtInfoList[1] != null) {
				string strTeamUniform = string.Empty;
				strBuf = string.Empty;
				strTeamUniform = "UniformDirtInfo(Visitor):" + ToTeamUniformDirtInfoString(atbatData, ConstBaseballCommon.TeamSide.Visitor);
				strBuf = strBuf + strTeamUniform + "\n";
				strTeamUniform = "UniformDirtInfo(Home)   :" + ToTeamUniformDirtInfoString(atbatData, ConstBaseballCommon.TeamSide.Home);
				strBuf = strBuf + strTeamUniform + "\n";
				ret += strBuf;
			}

			// 打順
			strBuf = string.Empty;
			// Each team's nine batters and its pitcher are printed as role and last name.
			strBuf = strBuf + "Order(Visitor): " + ToTeamOrderListString(atbatData, ConstBaseballCommon.TeamSide.Visitor) + "\n";
			strBuf = strBuf + "Order(Home)   : " + ToTeamOrderListString(atbatData, ConstBaseballCommon.TeamSide.Home) + "\n";
			ret += strBuf;

			// スコア
			strBuf = "SCORE: ";
			// Score arrays are indexed visitor first, then home.
			strBuf += "[" + atbatData.preScoreData[0] + " - " + atbatData.preScoreData[1] + "]";
			strBuf += " -> ";
			strBuf += "[" + atbatData.postScoreData[0] + " - " + atbatData.postScoreData[1] + "]";
			// Lead-change and walk-off notes are added after the score change when their flags are
			// set.
			if (atbatData.IsReversal == true) {
				strBuf += " 逆転した!!";
			}
			if (atbatData.IsWalkOff == true) {
				strBuf += " サヨナラ!!";
			}
			ret += strBuf + "\n";

			return ret;
		}

		/// <summary>
		/// Turns a zero-based batting order into its 1 to 9 label; for example 0 gives "1", 8 gives
		/// "9", and -1 or 9 gives "-".
		/// </summary>
		string ToOrderString(int order)
		{
			string ret = "-";
			if (order >= 0 && order < 9) {
				ret = (order + 1).ToString();
			}
			return ret;
		}

		/// <summary>
		/// Returns the Japanese label followed by the enum name in brackets, for example "バント[ Bunt
		/// ]".
		/// </summary>
		string ToSwingTypeString(Baseball.ConstBaseballScene.SwingType swingType)
		{
			if (m_swingTypeToStringTbl.ContainsKey(swingType) == true) {
				return string.Format("{0}[ {1} ]", m_swingTypeToStringTbl[swingType], swingType);
			}
			return "????";
		}

		/// <summary>
		/// Builds the pitcher summary in two parts: today's batters faced, pitches, hits, runs,
		/// walks and strikeouts, then career W-L, ERA, SO, SV and WHIP.
		/// </summary>
		string ToPitcherStatsString(BaseballSceneAtBatData atbatData)
		{
			string stats = string.Empty;
			string todayStatsString = string.Empty;
			string totalStatsString = string.Empty;
			List<string> strList;

			// 対戦打者
			stats = "BF-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_BF);

			// Each figure is added to a list so the parts can be joined with single spaces.
			strList = new List<string>();
			strList.Add(stats);
			// 投球数
			stats = "NP-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP);
			strList.Add(stats);

			// H
			stats = "H-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT);
			strList.Add(stats);

			// R
			stats = "R-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_RUN);
			strList.Add(stats);

			// BB
			stats = "BB-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK);
			strList.Add(stats);

			// K
			stats = "K-" + atbatData.pitcherTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO);
			strList.Add(stats);

			// The today part is complete here; strList is replaced before the totals are
			// collected.
			todayStatsString = "Today: " + string.Join(" ", strList.ToArray());

			strList = new List<string>();
			// W-L
			stats = "W-L:" + atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN) 
					+ "-" + atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE);
			strList.Add(stats);

			// ERA
			float era = 0;
			// Earned runs and outs are both read from the pitcher's total stats, and the out count
			// also feeds the WHIP below.
			int teamEr = atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER);
			int teamOut = atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT);
			if (teamOut > 0) {
				// Earned runs scaled to nine innings of outs (27). Example: 3 earned runs over 54
				// outs gives 3*27/54 = 1.50.
				era = (teamEr * 27f) / teamOut;
				// Values of 100 or more print as "99.99" so the column keeps a fixed width; with
				// no recorded outs the field shows "-" rather than dividing by zero.
				if (era < 100) {
					stats = era.ToString("F2");
				} else {
					stats = "99.99";
				}
			} else {
				stats = "-";
			}
			stats = "ERA:" + stats;
			strList.Add(stats);


			// SO
			stats = "SO:" + atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO);
			strList.Add(stats);

			// SAVE
			stats = "SV:" + atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SAVE);
			strList.Add(stats);
			

			// WHIP
			int walk = atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK);
			int hit = atbatData.pitcherTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT);
			float whip = 0;
			if (teamOut > 0) {
				// Walks plus hits per inning, with outs turned into innings by the factor 3.
				// Example: 5 walks and 10 hits over 30 outs gives 15*3/30 = 1.50.
				whip = (walk + hit) * 3f / teamOut;
				// WHIP uses the same 99.99 cap and the same "-" for zero outs as ERA.
				if (whip < 100) {
					stats = whip.ToString("F2");
				} else {
					stats = "99.99";
				}
			} else {
				stats = "-";
			}
			stats = "WHIP:" + stats;
			
			strList.Add(stats);

			// The final form is "Today: ... Total: ...", appended after the pitcher name.
			totalStatsString = "Total: " + string.Join(" ", strList.ToArray());
			stats = todayStatsString + " " + totalStatsString;

			return stats;
		}

		/// <summary>
		/// Builds the batter summary: today's hits for at-bats, HR, BB and SO, then career AVG, HR,
		/// RBI, OBP and SLG.
		/// </summary>
		string ToBatterStatsString(BaseballSceneAtBatData atbatData)
		{
			string stats = string.Empty;
			string todayStatsString = string.Empty;
			string totalStatsString = string.Empty;
			List<string> strList;

			strList = new List<string>();
			// H / for
			stats = atbatData.batterTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT) + " for " + atbatData.batterTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);
			// For example, 2 hits in 4 at-bats prints as "2 for 4".
			strList.Add(stats);

			// HR
			stats = "HR-" + atbatData.batterTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
			strList.Add(stats);

			// BB
			stats = "BB-" + atbatData.batterTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK);
			strList.Add(stats);

			// SO
			stats = "SO-" + atbatData.batterTodayStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SO);
			strList.Add(stats);

			// The today part is closed here before the career rates are worked out from the total
			// stats.
			todayStatsString = "Today: " + string.Join(" ", strList.ToArray());

			// AVG
			float averageValue = 0;
			int totalHit = atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
			int totalAb = atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);
			// Batting average is hits over at-bats; for example 15 hits in 50 at-bats gives 0.300.
			if (totalAb > 0) {
				averageValue = (float)totalHit / totalAb;
			}

			// OBP
			float obpValue = 0;
			int totalWalk = atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK);
			int totalObpd = atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_OBPD);
			if (totalObpd > 0) {
				// On-base rate counts only hits and walks over the OBPD stat; each rate stays 0
				// when its divisor is zero, and prints as 0.000.
				obpValue = (float)(totalHit + totalWalk) / totalObpd;
			}

			// SLG
			float slgValue = 0;
			int totalTb = atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_TB);
			if (totalAb > 0) {
				// Slugging is total bases per at-bat. Example: 20 total bases in 50 at-bats gives
				// 0.400.
				slgValue = (float)totalTb / totalAb;
			}

			strList = new List<string>();
			// AVG
			stats = "AVG:" + averageValue.ToString("F3");
			strList.Add(stats);

			// HR
			stats = "HR:" + atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
			strList.Add(stats);

			// RBI
			stats = "RBI:" + atbatData.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI);
			strList.Add(stats);

			// OBP
			stats = "OBP:" + obpValue.ToString("F3");
			strList.Add(stats);

			// SLG
			stats = "SLG:" + slgValue.ToString("F3");
			strList.Add(stats);

			totalStatsString = "Total: " + string.Join(" ", strList.ToArray());

			// Today and total parts are joined with a space, as in the pitcher summary.
			stats = todayStatsString + " " + totalStatsString;

			return stats;
		}

		/// <summary>
		/// Writes one team: name, full roster dump, batting order with player ids, starter, then
		/// the ability table.
		/// </summary>
		string ToString(BaseballSceneTeamData teamData)
		{
			string ret = string.Empty;
			string strBuf;
			List<string> strList = new List<string>();
			strList.Add("Team : globalName = " + teamData.TeamName);

			// メンバー一覧
			strBuf = "Members:";
			strList.Add(strBuf);
			{
				BaseballPersonalInfo personalInfo;
				int i;
				// Every roster slot is dumped with its index through the player's own
				// dumpToString.
				for (i = 0; i < teamData.PlayerData.Length; ++i) {
					personalInfo = teamData.PlayerData[i].PersonalInfo;
					strBuf = "[" + i + "] : " + teamData.PlayerData[i].dumpToString();
					strList.Add(strBuf);
				}
			}
			// The "\n" entries become blank lines once the list is joined with "\n" below, which
			// separates the sections.
			strList.Add("\n");


			// 打順に並べた一覧
			strBuf = "Batting Order:";
			strList.Add(strBuf);
			{
				BaseballPersonalInfo personalInfo;
				int i;
				// Each batting slot maps to a roster index; a null player at that index prints
				// "????" instead of failing.
				for (i = 0; i < teamData.BattingOrderToRosterIndex.Length; ++i) {
					// The batting slot is printed one-based while the roster index is printed as
					// stored.
					int rosterIndex = teamData.BattingOrderToRosterIndex[i];
					BaseballScenePlayerData playerData = teamData.PlayerData[rosterIndex];
					if (playerData != null) {
						personalInfo = playerData.PersonalInfo;
						strBuf = "[" + (i + 1) + "] : " +
							rosterIndex.ToString() + " " +
							personalInfo.getPlayerId() + " " +
							personalInfo.getFullName();
					} else {
						strBuf = "[" + (i + 1) + "] : " + "????";
					}
					strList.Add(strBuf);
				}
			}
			strList.Add("\n");

			// 投手
			strBuf = "Starter:";
			strList.Add(strBuf);
			{
				// The starter is read from the roster slot whose index equals RosterType.Pitcher.
				BaseballScenePlayerData playerData = teamData.PlayerData[(int)ConstBaseballCommon.RosterType.Pitcher];
				if (playerData != null) {
					BaseballPersonalInfo personalInfo = playerData.PersonalInfo;
					strBuf = personalInfo.getPlayerId() + " " + personalInfo.getFullName();
					strList.Add(strBuf);
				}
			}

			// Sections are joined with newlines, then two more newlines come before the ability
			// table.
			ret = string.Join("\n", strList.ToArray());
			ret += "\n";
			ret += "\n";
			//データ表示したい時こんな感じ
			ret = ret + ToTeamPlayerAbilityString(teamData.PlayerData) + "\n";
			return ret;
		}
		
		/// <summary>
		/// Writes a tab-separated table with a header row of ability names and fielding-reaction
		/// positions, then one row per roster slot.
		/// </summary>
		string ToTeamPlayerAbilityString(BaseballScenePlayerData[] playerDataList)
		{
			string ret = "";
			string sep = "\t";
			ret += "[能力値]\n";
			// Two empty tab cells at the start keep the header over the value columns rather than
			// the name column.
			ret += " " + sep + sep;
			// The header follows the dictionaries' enumeration order, while the rows below follow
			// enum index order, so the columns line up only if both orders agree.
			foreach (var kv in m_abilityIdToNmaeTbl) {
				ret += kv.Value + sep;
			}
			foreach (var kv in m_posIdToAbilityNameTbl) {
				ret += "反応" + kv.Value + sep;
			}
			ret += "\n";
			// Rows cover exactly PlayerNum roster slots; each player entry must be non-null here,
			// unlike in the batting-order list.
			for (int i = 0; i < (int)ConstBaseballCommon.RosterType.PlayerNum; ++i) {
				var playerData = playerDataList[i];
				// The full name is left-aligned and padded to eight characters before the values.
				ret += string.Format("{0,-8}", playerData.PersonalInfo.getFullName()) + sep;
				ret += ToPlayerAbilityString(playerData.AbilityData) + "\n";
			}

			return ret;
		}

		/// <summary>
		/// Writes one player's row: every ability value in enum order, then the fielding reaction
		/// for each position, each right-aligned to width 4 and ending in a tab.
		/// </summary>
		string ToPlayerAbilityString(BaseballScenePlayerAbilityData abilityData)
		{
			string ret = "";
			string sep = "\t";
			// Abilities are read by casting each index from 0 up to TYPE_NUM, so the row follows
			// enum numbering.
			for (int i = 0; i < (int)BaseballScenePlayerAbilityData.AbilityId.TYPE_NUM; ++i) {
				int abilityValue = abilityData.GetAbiliy((BaseballScenePlayerAbilityData.AbilityId)i);
				ret += string.Format("{0,4}", abilityValue) + sep;
			}
			// Fielding reaction is printed for every PosId below PositionNum, while the header
			// lists only seven positions, so column counts can differ.
			for (int i = 0; i < (int)ConstBaseballCommon.PosId.PositionNum; ++i) {
				int abilityValue = abilityData.GetFieldingReaction((ConstBaseballCommon.PosId)i);
				ret += string.Format("{0,4}", abilityValue) + sep;
			}
			return ret;
		}

		/// <summary>
		/// Builds a two-row line score, one row per half, with a score per inning and then runs,
		/// hits and errors.
		/// </summary>
		string ToInningScoreString(BaseballSceneData data)
		{
			// Indexed by InningSide, so top halves fill row 0 and bottom halves fill row 1.
			List<string>[] scoreArray = new List<string>[2];
			ConstBaseballCommon.Inning lastInnningNo = data.GetLastInningNo();
			string score = string.Empty;
			for (ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top; inningSide < ConstBaseballCommon.InningSide.Num; inningSide++) {
				scoreArray[(int)inningSide] = new List<string>();
				// Innings run from No1 to the last inning played, inclusive.
				for (ConstBaseballCommon.Inning inning = ConstBaseballCommon.Inning.No1; inning <= lastInnningNo; inning++) {
					score = string.Empty;
					// For example, a bottom half that was not batted prints " X", a 3 prints " 3",
					// and a walk-off 2 in the last inning prints "2x".
					int sc = data.GetInningScore(inning, inningSide);
					// A negative inning score marks an inning that was not batted and prints as
					// "X"; a walk-off bottom half of the last inning gets a trailing "x".
					if (sc >= 0) {
						score = sc.ToString();
						if (inning == lastInnningNo && inningSide == ConstBaseballCommon.InningSide.Bottom && data.IsSayonara == true) {
							score += "x";
						}
					} else {
						score = "X";
					}

					// The score is left-padded to a width of two characters; longer values are
					// left as they are.
					for (int i = score.Length; i < 2; i++) {
						score = ' ' + score;
					}

					scoreArray[(int)inningSide].Add(score);
				}
			}

			score = string.Empty;
			int runs;
			int hit;
			int error;
			for (ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top; inningSide < ConstBaseballCommon.InningSide.Num; inningSide++) {
				// Top halves belong to the visitor and bottom halves to the home team.
				var teamSide = inningSide == ConstBaseballCommon.InningSide.Top ? ConstBaseballCommon.TeamSide.Visitor : ConstBaseballCommon.TeamSide.Home;
				var oppTeamSide = inningSide == ConstBaseballCommon.InningSide.Top ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Visitor;
				// Runs are summed from the inning stats over innings No1 to the last, and hits and
				// errors come from the match totals for that team.
				runs = data.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_RUNS, teamSide, ConstBaseballCommon.Inning.No1, lastInnningNo);
				hit = data.GetTeamHitCount(teamSide);
				error = data.GetTeamErrorCount(teamSide);
				// For example, a row can read "| 0  1  X | 1 | 5 | 0 | ", with inning scores
				// joined by single spaces.
				score += "|" + string.Join(" ", scoreArray[(int)inningSide].ToArray()) + " | " + runs + " | " + hit + " | " + error + " | " + "\n";
			}
			return score;
		}

		/// <summary>
		/// Writes the item count, then one line per earned item with its id, team side and player
		/// index.
		/// </summary>
		string ToEarnedItemString(BaseballSceneEarnedItemData earnedItemData)
		{
			string ret = string.Empty;
			ret += "獲得アイテム:" + earnedItemData.m_earnedNum + "個\n";
			// Only the first m_earnedNum items are printed, so the count must not exceed the list
			// length.
			for (int i = 0; i < earnedItemData.m_earnedNum; ++i) {
				BaseballSceneItemData item = earnedItemData.m_earnedItemList[i];
				ret += " {id:" + item.m_id + ", teamSide:" + item.m_teamSide + ", teamPlayerIndex:" + item.m_teamPlayerIndex + "}\n";
			}
			return ret;
		}

		/// <summary>
		/// Writes the number of team trainings triggered, then one line each with id and team side.
		/// </summary>
		string ToTeamTrainingExecDataListString(List<BaseballSceneTeamTrainingExecData> trainingDataList)
		{
			string ret = string.Empty;
			ret += "チーム練習発動:" + trainingDataList.Count + "個\n";
			for (int i = 0; i < trainingDataList.Count; ++i) {
				ret += " {id:" + trainingDataList[i].Id + ", teamSide:" + trainingDataList[i].TeamSide + "}\n";
			}
			return ret;
		}

		/// <summary>
		/// Lists which fielder covers each base, as base name and full position label, each
		/// followed by ", ".
		/// </summary>
		string ToBaseCoverFilelderPosListString(ConstBaseballCommon.PosId[] baseCoverFielderPosList)
		{
			string ret = "BaseCoverFielder{ ";
			// One entry per BaseId below Num; the array must hold at least that many entries.
			for (int i = 0; i < (int)ConstBaseballCommon.BaseId.Num; ++i) {
				ret += (ConstBaseballCommon.BaseId)i + "=" + posIdToString(baseCoverFielderPosList[i]) + ", ";
			}
			ret += "}\n";

			return ret;
		}

		/// <summary>
		/// Writes the runner actions of the batter and the three base runners, labelled by slot, on
		/// one line.
		/// </summary>
		string ToRunnerActionInfoListString(List<BaseballSceneRunnerActionInfoRawData> runnerActionInfoList)
		{
			// Labels follow slot order: batter, then first, second and third base.
			string[] strActionInfoName = {
				"Batter", "First", "Second", "Third",
			};

			string ret = "RunnerAction{ ";

			// Only the first four runner entries (batter and three bases) are read, and missing or
			// Invalid entries are skipped.
			int actionNum = 4;
			for (int i = 0; i < actionNum; ++i) {
				// The count check lets a list shorter than four entries be printed without
				// indexing past its end.
				if (i < runnerActionInfoList.Count && runnerActionInfoList[i].m_currentBaseId != ConstBaseballCommon.BaseId.Invalid) {
					ret += strActionInfoName[i] + " : ";
					// A runner with no target base is shown as "----".
					if (runnerActionInfoList[i].m_targetBaseId != ConstBaseballCommon.BaseId.Invalid) {
						ret += "rosterIndex=" + runnerActionInfoList[i].RosterIndex +
							", targetBase=" + runnerActionInfoList[i].TargetBaseId +
							", action=" + runnerActionInfoList[i].ActionType +
							", sliding=" + runnerActionInfoList[i].SlidingType +
							", result=" + runnerActionInfoList[i].ResultType;
					} else {
						ret += "----";
					}
					ret += ", ";
				}
			}

			ret += " }\n";

			return ret;
		}

		string ToFielderThrowingInfoListString(List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfoList)
		{
			// Every throw is written as thrower, target base and catcher, then both results and
			// the backup fielder, each in braces.
			string ret = "FielderAction{ ";

			int fielderThrowingNum = fielderThrowingInfoList.Count;
			for (int i = 0; i < fielderThrowingNum; ++i) {
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfo = fielderThrowingInfoList[i];
				ret += "{ ";
				// Positions go through posIdToString, so an unknown PosId prints "null" rather
				// than failing.
				ret += posIdToString(fielderThrowingInfo.m_throwPlayerPosId) + " => " + fielderThrowingInfo.m_targetBaseId +
									" base (" + posIdToString(fielderThrowingInfo.m_catchPlayerPosId) + "), " +
									"throwingResult=" + fielderThrowingInfo.m_throwingResult + ", " +
									"catchingResult=" + fielderThrowingInfo.m_catchingResult;
				ret += ", backupPlayer=" + posIdToString(fielderThrowingInfo.m_backupPlayerPosId);
				ret += " },";
			}

			ret += " }\n";

			return ret;
		}

		/// <summary>
		/// Prints the infield and outfield shift values on one line.
		/// </summary>
		string ToFielderShiftString(BaseballSceneFielderShift fielderShilft)
		{
			string ret = "FielderShift { InFielder=" + fielderShilft.InFielderShift.ToString() +
						 ", OutFielder=" + fielderShilft.OutFielderShift +
						 " }\n";
			return ret;
		}

		/// <summary>
		/// Wraps the core batted summary in a labelled brace pair.
		/// </summary>
		string ToBattedResultInfoString(BaseballSceneBattedResultInfo battedResultInfo)
		{
			return "BattedResultInfo{ " + ToBattedResultInfoStringCore(battedResultInfo) + "}";
		}

		/// <summary>
		/// Builds the batted-ball summary: an optional bunt prefix, the position, an optional foul
		/// note, the ball type, the result, then catch details in brackets.
		/// </summary>
		string ToBattedResultInfoStringCore(BaseballSceneBattedResultInfo battedResultInfo)
		{
			string ret = string.Empty;
			if (battedResultInfo.m_battedSwingType == Baseball.ConstBaseballScene.SwingType.Bunt) {
				ret += "Bunt ";
			}
			ret += posIdToString(battedResultInfo.m_battedBallPosId);
			if (battedResultInfo.IsFoulZone) {
				ret += " Foul";
			}
			ret += " " + battedResultInfo.m_battedBallType + " ";

			// A hit prints its kind from total bases, for example "Double"; any other result
			// prints the enum name.
			switch (battedResultInfo.m_battedResultType) {
			case ConstBaseballCommon.BattedResultType.Hit:
				ret += totalBasesToString(battedResultInfo.m_battedTotalBases);
				break;
			default:
				ret += battedResultInfo.m_battedResultType;
				break;
			}
			ret += " ";

			// 詳細情報
			ret += "[ ";
			ret += "Strength=" + battedResultInfo.m_battedBallStrengthType + " ";
			Vector3 catchPosition = battedResultInfo.GetBattedBallCatchPosition();
			// Only the x and y parts of both catch positions are printed.
			ret += "CatchPos=(" + catchPosition.x + "," + catchPosition.y + ") ";
			ret += "CatchDist=" + battedResultInfo.GetBattedBallCatchDistance() + " ";
			// The catch direction is converted from radians to degrees for display.
			ret += "CatchDir=" + battedResultInfo.GetBattedBallCatchDirection() * 180f / Mathf.PI + " ";
			Vector3 realCatchPosition = battedResultInfo.GetBattedBallRealCatchPosition();
			ret += "RealCatchPos=(" + realCatchPosition.x + "," + realCatchPosition.y + ") ";
			ret += "] ";

			return ret;
		}

		/// <summary>
		/// Writes one line per match-point entry with phase, type, count, point, team side and
		/// roster type.
		/// </summary>
		string ToMatchPointDataString(List<BaseballSceneMatchPointData> matchPointDataList)
		{
			string ret = string.Empty;

			foreach (var matchPointData in matchPointDataList) {
				// Entries are separated by newlines with no trailing newline; an empty list gives
				// an empty string.
				if (ret != string.Empty) {
					ret += "\n";
				}
				ret += "Phase=" + matchPointData.InningPhase.ToString() + ", Type=" + matchPointData.Type.ToString() + ", Count=" + matchPointData.Count + ", Point=" + matchPointData.Point;
				ret += ", TeamSide=" + matchPointData.TeamSide + ", RosterRype=" + matchPointData.RosterType;
			}

			return ret;
		}

		/// <summary>
		/// Writes one "{lower,upper}" pair of dirt counts per roster slot from 0 up to PlayerNum,
		/// with no separators between pairs.
		/// </summary>
		string ToTeamUniformDirtInfoString(BaseballSceneAtBatData atBatData, ConstBaseballCommon.TeamSide teamSide)
		{
			string ret = string.Empty;

			for (int i = 0; i < (int)ConstBaseballCommon.RosterType.PlayerNum; ++i) {
				ret += "{" + atBatData.GetUniformDirtCount(teamSide, (ConstBaseballCommon.RosterType)i, Baseball.ConstBaseballScene.UniformDirtType.LowerBody) + "," + atBatData.GetUniformDirtCount(teamSide, (ConstBaseballCommon.RosterType)i, Baseball.ConstBaseballScene.UniformDirtType.UpperBody) + "}";
			}

			return ret;
		}

		/// <summary>
		/// Writes a team's nine batting slots as "N番:{role:last name}", then the pitcher.
		/// </summary>
		string ToTeamOrderListString(BaseballSceneAtBatData atBatData, ConstBaseballCommon.TeamSide teamSide)
		{
			string ret = string.Empty;
			string roleNameString = string.Empty;
			string playerNameString = string.Empty;
			var rosterType = ConstBaseballCommon.RosterType.None;
			var teamData = atBatData.sceneData.GetTeamData(teamSide);
			// Slots No1..No9 are walked inclusive, and the numeric enum value is printed as the
			// slot label.
			for (var i = ConstBaseballCommon.BattingOrder.No1; i <= ConstBaseballCommon.BattingOrder.No9; ++i) {
				rosterType = atBatData.GetRosterTypeFromBattingOrder(teamSide, i);
				var posId = atBatData.GetPositionIdFromBattingOrder(teamSide, i);
				roleNameString = posIdToShortString(posId);
				// The role comes from the position of the slot, and the name from the roster
				// player of that slot.
				playerNameString = teamData.getRosterPlayer(rosterType).PersonalInfo.getLastName();
				ret += "" + ((int)i) + "番:{" + roleNameString + ":" + playerNameString + "} ";
			}
			// The pitcher is appended after the nine batters, since that slot may not appear in
			// the batting order.
			rosterType = atBatData.GetRosterTypeFromPositionId(teamSide, ConstBaseballCommon.PosId.Pitcher);
			roleNameString = posIdToShortString(ConstBaseballCommon.PosId.Pitcher);
			playerNameString = teamData.getRosterPlayer(rosterType).PersonalInfo.getLastName();
			// The pitcher entry uses the same "{role:name}" form and closes the line.
			ret += "{" + roleNameString + ":" + playerNameString + "} ";
			return ret;
		}
	}
}
