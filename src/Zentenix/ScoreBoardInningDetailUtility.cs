/*
 * Turns recorded baseball scene data into Japanese play-by-play text in three shapes: a list of
 * highlighted digest lines, one plain-text log of the whole game, and per-half-inning
 * InningDetailsRecordData rows. All three walk the half-innings in the same order. For each at-bat
 * they join a subject from getInningDetailTargetText with a sentence from
 * getInningDetailTextOfAtBatData, and getInningDetailTextOfResultData then appends reversal,
 * streak, game-set or inning-change text. Most sentences come from TextManager templates, so each
 * case loads wildcards into the shared static textManager immediately before GetText. A second
 * family of helpers builds comparable text from literal strings and the lookup tables.
 */
namespace Zentenix
{
	/// <summary>
	/// Instances hold only defenseTypeList. Every lookup table and the TextManager reference are
	/// static and shared by all instances.
	/// </summary>
	public class ScoreBoardInningDetailUtility
	{
		/// <summary>
		/// Divider written before each half-inning block of the game log and once more before the
		/// final score.
		/// </summary>
		private static readonly string SEPARATER_TEXT = "---------------------------------------------------------------------------------";
		
		/// <summary>
		/// Placeholder written when a swing, bunt or run case has no mapping.
		/// </summary>
		private static readonly string UNKNOWN_TEXT = "????";

		/// <summary>
		/// Captured once, when the type initializes, so the TextManager singleton must already
		/// exist the first time this class is touched. Nothing in this class clears wildcards, so
		/// every template case sets the wildcards its text needs just before calling GetText.
		/// </summary>
		private static TextManager textManager = MonoBehaviourSingleton<TextManager>.Instance;

		/// <summary>
		/// Maps total bases 1–4 to text ids for the OfHit wildcard. getHitText returns an empty
		/// string for any other count, including 0.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<int, string> m_totalBasesToHitTextTbl = new System.Collections.Generic.Dictionary<int, string>()
        {
            { 1, TextId.INNING_DETAIL_HIT_1 },
            { 2, TextId.INNING_DETAIL_HIT_2 },
            { 3, TextId.INNING_DETAIL_HIT_3 },
            { 4, TextId.INNING_DETAIL_HIT_4 },
        };
		
		/// <summary>
		/// Keyed by runs scored on the home run (atBatData.Run), not by bases. A Run of 0 or above
		/// 4 leaves the OfHomerun wildcard empty.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<int, string> m_runsToHomerunTextTbl = new System.Collections.Generic.Dictionary<int, string>()
        {
            { 1, TextId.INNING_DETAIL_HR_1 },
            { 2, TextId.INNING_DETAIL_HR_2 },
            { 3, TextId.INNING_DETAIL_HR_3 },
            { 4, TextId.INNING_DETAIL_HR_4 },
        };

		/// <summary>
		/// Literal labels for pitch and plate results used by getPitbatTypeText. Types not listed
		/// fall back to the enum name.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<Zentenix.Baseball.ConstBaseballScene.PitBatType, string> m_pitBatTypeToTextTbl = new System.Collections.Generic.Dictionary<Zentenix.Baseball.ConstBaseballScene.PitBatType, string>()
        {
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike, "ｽﾄﾗｲｸ" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball, "ﾎﾞｰﾙ" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut, "三振" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk, "四球" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional, "敬遠" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch, "死球" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch, "暴投" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall, "捕逸" },
            { Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike, "振り逃げ" },
		};

		/// <summary>
		/// Literal hit names by total bases for getBattedHitString. Any other count prints the raw
		/// number instead.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<int, string> m_hitTotalBasesToStringTbl = new System.Collections.Generic.Dictionary<int, string>()
        {
            { 1, "ﾋｯﾄ" },
            { 2, "2ﾍﾞｰｽﾋｯﾄ" },
            { 3, "3ﾍﾞｰｽﾋｯﾄ" },
            { 4, "ﾎｰﾑﾗﾝ" },
		};

		/// <summary>
		/// Text ids for the four record kinds that getStreakAtBatInfoText renders. No1Hit and
		/// AtbatHomerun are not listed, and they produce no text there.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<ConstBaseballCommon.MatchPointType, string> m_matchPointTypeToTextTbl = new System.Collections.Generic.Dictionary<ConstBaseballCommon.MatchPointType, string>()
        {
            { ConstBaseballCommon.MatchPointType.TheCycle, TextId.INNING_DETAIL_CYCLE },
            { ConstBaseballCommon.MatchPointType.Over3hits, TextId.INNING_DETAIL_OVER_3_HIT },
            { ConstBaseballCommon.MatchPointType.StreakAtbatHomerun, TextId.INNING_DETAIL_STREAK_HR },
            { ConstBaseballCommon.MatchPointType.StreakAtbatHit, TextId.INNING_DETAIL_STREAK_HIT },
		};

		/// <summary>
		/// Batted-ball kinds to text ids. getBattedBallTypeText prints the enum name for any kind
		/// not listed.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<ConstBaseballCommon.BattedBallType, string> m_battedBallTypeToTextTbl = new System.Collections.Generic.Dictionary<ConstBaseballCommon.BattedBallType, string>()
        {
            { ConstBaseballCommon.BattedBallType.Grounder, TextId.INNING_DETAIL_GROUNDER },
            { ConstBaseballCommon.BattedBallType.Liner, TextId.INNING_DETAIL_LINEAR },
            { ConstBaseballCommon.BattedBallType.Fly, TextId.INNING_DETAIL_FLY },
        };

		/// <summary>
		/// Fielding positions to text ids. getPositionText falls back to the enum name for unlisted
		/// positions.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<ConstBaseballCommon.PosId, string> m_posIdToTextTbl = new System.Collections.Generic.Dictionary<ConstBaseballCommon.PosId, string>()
        {
            { ConstBaseballCommon.PosId.Pitcher, TextId.INNING_DETAIL_POSITION_PITCHER },
            { ConstBaseballCommon.PosId.Catcher, TextId.INNING_DETAIL_POSITION_CATCHER },
            { ConstBaseballCommon.PosId.First, TextId.INNING_DETAIL_POSITION_FIRST },
            { ConstBaseballCommon.PosId.Second, TextId.INNING_DETAIL_POSITION_SECOND },
            { ConstBaseballCommon.PosId.Third, TextId.INNING_DETAIL_POSITION_THIRD },
            { ConstBaseballCommon.PosId.Shortstop, TextId.INNING_DETAIL_POSITION_SHORTSTOP },
            { ConstBaseballCommon.PosId.Left, TextId.INNING_DETAIL_POSITION_LEFT },
            { ConstBaseballCommon.PosId.Center, TextId.INNING_DETAIL_POSITION_CENTER },
            { ConstBaseballCommon.PosId.Right, TextId.INNING_DETAIL_POSITION_RIGHT },
        };

		/// <summary>
		/// Literal base names keyed by BaseId, the base a runner stands on. The table is separate
		/// from the TargetBaseId table, which stores text ids instead.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<ConstBaseballCommon.BaseId, string> m_baseIdToTextTbl = new System.Collections.Generic.Dictionary<ConstBaseballCommon.BaseId, string>()
        {
            { ConstBaseballCommon.BaseId.Home, "本塁" },
            { ConstBaseballCommon.BaseId.First, "1塁" },
            { ConstBaseballCommon.BaseId.Second, "2塁" },
            { ConstBaseballCommon.BaseId.Third, "3塁" },
        };

		/// <summary>
		/// Text ids for the bases named in steal text, fielder's-choice throws and the pinch
		/// runner's base.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<ConstBaseballCommon.TargetBaseId, string> m_targetBaseIdToTextTbl = new System.Collections.Generic.Dictionary<ConstBaseballCommon.TargetBaseId, string>()
        {
			{ ConstBaseballCommon.TargetBaseId.Home, TextId.INNING_DETAIL_BASE_HOME },
			{ ConstBaseballCommon.TargetBaseId.First, TextId.INNING_DETAIL_BASE_FIRST },
			{ ConstBaseballCommon.TargetBaseId.Second, TextId.INNING_DETAIL_BASE_SECOND },
			{ ConstBaseballCommon.TargetBaseId.Third, TextId.INNING_DETAIL_BASE_THIRD },
		};

	   	/// <summary>
	   	/// One highlighted at-bat: the half-inning it happened in and its finished digest line.
	   	/// </summary>
	   	public class DigestData
		{
			public ConstBaseballCommon.InningSide inningSide;
			public string digestText; 
			/// <summary>
			/// Integer value of the ConstBaseballCommon.Inning enum.
			/// </summary>
			public int inning;
		}

		/// <summary>
		/// Detail types credited to the fielding team in GetRecordList (team id, logo and NPB
		/// flag). Rows of these types are never marked isPotential as a batter row.
		/// </summary>
		private System.Collections.Generic.List<Zentenix.Baseball.ConstBaseballScene.InningDetailType> defenseTypeList = new System.Collections.Generic.List<Zentenix.Baseball.ConstBaseballScene.InningDetailType>()
        {
			Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher ,
            Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchFielder
        };

		// 	ダイジェスト情報文字列の取得
		public System.Collections.Generic.List<DigestData> getInningDetailDigestStringFromBaseballSceneData(BaseballSceneData sceneData)
		{
			// Produces one DigestData per at-bat whose SceneId appears in
			// BaseballDigestQuery.SelectDigest's list, in play order. Text is still built for
			// at-bats that are not selected, but it is discarded.
			System.Collections.Generic.List<DigestData> datas = new System.Collections.Generic.List<DigestData>();
			

			string     detailText = string.Empty;
			
            ConstBaseballCommon.Inning lastInningNo   = sceneData.GetLastInningNo();
            // The digest id list is fetched once per call, and each at-bat is then tested against
            // it by SceneId.
            System.Collections.Generic.List<int>      DigestSceneIdLists = BaseballDigestQuery.SelectDigest(sceneData);
            
			// The walk visits Top, then Bottom. The inning advances only after Bottom, and the
			// loop stops once it passes lastInningNo, so both halves of the last inning are tried.
			// For example, a last inning of 9 visits 1表, 1裏 … 9表, 9裏.
			ConstBaseballCommon.Inning     inning = ConstBaseballCommon.Inning.No1;
			ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top;
			while (inning <= lastInningNo)
			{
                detailText = string.Empty;

                BaseballSceneTeamData offenseTeamData = sceneData.GetTeamData(inningSide, ConstBaseballCommon.InningPhase.Batting);
                BaseballSceneTeamData defenseTeamData = sceneData.GetTeamData(inningSide, ConstBaseballCommon.InningPhase.Fielding);
                BaseballSceneInningData matchSceneInningData = sceneData.GetMatchSceneInningData(inning, inningSide);
				// A half-inning for which GetMatchSceneInningData returns null adds nothing, but
				// the walk still advances past it.
				if (matchSceneInningData != null)
				{
					int sceneNum = matchSceneInningData.getSceneNum();
					for (int sceneNo = 0; sceneNo < sceneNum; sceneNo++)
					{
						BaseballSceneAtBatData atBatData = matchSceneInningData.getMatchSceneAtBatDataFromLocalSceneNo(sceneNo);
						if (atBatData != null)
						{
							Zentenix.Baseball.ConstBaseballScene.InningDetailType inningDetailType = atBatData.GetInningDetailType();
							detailText = getInningDetailTargetText(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
							// Only the subject (player name or substitution label) is converted to
							// half-width katakana. The result sentence is kept as produced.
							detailText = StringConversion.ToKatakanaHalfFromKatakana(detailText);

							string currentText = getInningDetailTextOfAtBatData(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
							currentText = getInningDetailTextOfResultData(currentText, atBatData);
							// '#' markers inserted by getInningDetailTextOfResultData become plain
							// spaces here.
							currentText = currentText.Replace("#", " ");
							if (DigestSceneIdLists.Contains(atBatData.SceneId))
                            {
								DigestData data = new DigestData();
                                // Digest line shape is subject, space, sentence, then the
                                // half-inning label in parentheses. For example, subject "X" and
                                // sentence "Y" in the top of inning 3 give "X Y (3回表)".
                                detailText = detailText + " " + currentText + " (" + getInningText(inning, inningSide) + ")";
								data.inningSide = inningSide;
                                data.digestText = detailText;
								data.inning = (int)inning;
								datas.Add(data);
                            }
						}
					}
				}
                if (inningSide == ConstBaseballCommon.InningSide.Top)
                {
                    inningSide = ConstBaseballCommon.InningSide.Bottom;
                }
                else
                {
                    inning = inning + 1;
                    inningSide = ConstBaseballCommon.InningSide.Top;
                }
            }
            return datas;
        }

		// 	イニング詳細情報文字列の取得
		public string getInningDetailInfoStringFromBaseballSceneData(BaseballSceneData sceneData)
		{
			// Builds the whole game as one newline-separated log. Each half-inning with data
			// starts with a divider and a heading, then one row per at-bat shaped
			// "score|runners|subject sentence", optionally followed by a digest star and the skill
			// and training dumps. The log ends with a divider and the final total score.
			string strTextTable = string.Empty;
			
			ConstBaseballCommon.Inning lastInningNo   = sceneData.GetLastInningNo();
            System.Collections.Generic.List<int>       DigestSceneIdLists = BaseballDigestQuery.SelectDigest(sceneData);
			
            ConstBaseballCommon.Inning inning = ConstBaseballCommon.Inning.No1;
            ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top;
            while (inning <= lastInningNo)
			{
                BaseballSceneTeamData offenseTeamData = sceneData.GetTeamData(inningSide, ConstBaseballCommon.InningPhase.Batting);
                BaseballSceneTeamData defenseTeamData = sceneData.GetTeamData(inningSide, ConstBaseballCommon.InningPhase.Fielding);
                BaseballSceneInningData matchSceneInningData = sceneData.GetMatchSceneInningData(inning, inningSide);
				if (matchSceneInningData != null)
				{
					// Heading line, e.g. "3回表 T の攻撃" for team T batting in the top of inning 3.
					strTextTable += SEPARATER_TEXT + "\n";
					strTextTable += string.Empty + getInningText(inning, inningSide) + string.Empty;
					strTextTable += " ";
					strTextTable += offenseTeamData.TeamName + " の攻撃";
					strTextTable += "\n";

					int sceneNum = matchSceneInningData.getSceneNum();
                    // Pitcher potentials already printed in this half-inning. The list is
                    // recreated for each half-inning, so the same potential can be printed again
                    // in a later half-inning.
                    System.Collections.Generic.List<BaseballScenePotentialActuatedData> potentialUsedList = new System.Collections.Generic.List<BaseballScenePotentialActuatedData>();
					for (int sceneNo = 0; sceneNo < sceneNum; sceneNo++)
					{
						BaseballSceneAtBatData atBatData = matchSceneInningData.getMatchSceneAtBatDataFromLocalSceneNo(sceneNo);
						if (atBatData != null)
						{
							// Row prefix shows the score before this at-bat, then the runner
							// situation, each followed by '|'.
							strTextTable += getScoreText(atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Visitor), atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Home));
							strTextTable += "|";

							strTextTable += getRunnerSituationText(atBatData);
							strTextTable += "|";

							Zentenix.Baseball.ConstBaseballScene.InningDetailType inningDetailType = atBatData.GetInningDetailType();

							//本日使用されたポテンシャル
							if  (!atBatData.PotentialActuatedDataList.IsNullOrEmpty()) {
                                //投手のみ
                                var potential  = atBatData.PotentialActuatedDataList.Find( x => x.inningSceneNo == sceneNo && CheckPitcherRoasterType(x.rosterType));
                                // The candidate must belong to this scene index and to a pitcher
                                // roster slot (CheckPitcherRoasterType). Only the first such entry
                                // in the list is considered.
                                if (potential != null) {
                                    //まだ使っていないもの
                                    var usedInningData =
                                        potentialUsedList.Find(x => x.rosterType == potential.rosterType
                                                                    && x.potentialId == potential.potentialId);
                                    // Deduplication key is roster slot plus potential id, so a
                                    // potential already printed in this half-inning is skipped and
                                    // only the normal at-bat line is written.
                                    if (usedInningData == null) {
                                        // The potential is marked as used before its spec is
                                        // looked up. If GetPotentialInfoSpec then returns null,
                                        // nothing is printed for it and it is never retried in
                                        // this half-inning.
                                        potentialUsedList.Add(potential);

                                        // The name comes from the fielding team's roster, using
                                        // this at-bat's pitcherIndex.
                                        string playerName = defenseTeamData.getPlayerDataFromRosterIndex(atBatData.pitcherIndex).getLastName();
                                        PotentialInfoSpec potentialInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPotentialInfoSpec(potential.potentialId, potential.potentialLv);
                                        if (potentialInfoSpec != null) {
                                            // NumericOrder holds potential name, level label and
                                            // numeric level run together; name "P", label "Lv" and
                                            // level 2 give "PLv2". INNING_DETAIL_BOOT_POTENTIAL is
                                            // then fetched with that wildcard in place.
                                            textManager.SetWildCard(TextWildCard.NumericOrder, textManager.GetText(potentialInfoSpec.TextIdName) + textManager.GetText(TextId.COMM_PARAMETER_LEVEL) + potential.potentialLv);
                                            string pitcherText = textManager.GetText(TextId.INNING_DETAIL_BOOT_POTENTIAL);
                                            strTextTable += playerName + " " + pitcherText;
                                            strTextTable += "\n";
                                            //また スコアと出塁状態表示
                                            strTextTable += getScoreText(atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Visitor), atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Home));
                                            strTextTable += "|";

                                            strTextTable += getRunnerSituationText(atBatData);
                                            strTextTable += "|";
                                        }
                                    }
                                }
                            }

							string atBatParam = getInningDetailTargetText(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
							string resultParam =  getInningDetailTextOfAtBatData(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
							resultParam = getInningDetailTextOfResultData(resultParam, atBatData);
							resultParam = resultParam.Replace("#", " ");
                            // IndexOf >= 0 serves as a membership test. Digest at-bats get the
                            // star marker appended directly to the sentence.
                            if (DigestSceneIdLists.IndexOf(atBatData.SceneId) >= 0)
                            {
                                resultParam += "★ダイジェスト";
                            }
							strTextTable += atBatParam + " " + resultParam;
							
							string switchPlayerText = string.Empty;
							// Skill items and team-training entries are appended in bracketed
							// key=value form, each only when the at-bat has any.
							if (atBatData.EarnedItemData.ItemNum > 0)
							{
								switchPlayerText = getEarnedSkillText(atBatData, atBatData.EarnedItemData, inningSide, offenseTeamData, defenseTeamData);
							}
							if (switchPlayerText != string.Empty)
							{
								strTextTable += " " + switchPlayerText;
							}

							string trainingText = string.Empty;
							if (atBatData.TeamTrainingExecDataList.Count > 0)
							{
								trainingText = getTeamTraningExecDataListText(atBatData, atBatData.TeamTrainingExecDataList);
							}
							if (trainingText != string.Empty)
							{
								strTextTable += " " + trainingText;
							}
							strTextTable += "\n";
						}
					}
				}
				if ((inningSide == ConstBaseballCommon.InningSide.Top))
				{
					inningSide = ConstBaseballCommon.InningSide.Bottom;
				}
				else
				{
					inning = inning + 1;
					inningSide = ConstBaseballCommon.InningSide.Top;
				}
			}
			// Closing divider, then the game totals, formatted the same way as the per-row scores.
			strTextTable = strTextTable + SEPARATER_TEXT + "\n";
		
			int endVisitorScore = sceneData.GetTotalScore(ConstBaseballCommon.TeamSide.Visitor);
			int endHomeScore = sceneData.GetTotalScore(ConstBaseballCommon.TeamSide.Home);
			strTextTable += getScoreText(endVisitorScore, endHomeScore);
			strTextTable += "\n";
			
			return strTextTable;
		}
		
		// 内容文字列の取得
		// Argument	detailType	InningDetailTypeの値
		//			atBatData	打席結果データ
		private string getInningDetailTargetText(Zentenix.Baseball.ConstBaseballScene.InningDetailType inningDetailType, BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData)
		{
			// Chooses the subject of a line. Steals name the first runner whose steal matched the
			// outcome, or give an empty string when none matched. The four substitution types use
			// fixed labels, and every other type uses the batter's last name, looked up on the
			// batting team by batterIndex.
			BaseballScenePlayerData      playerData = null;
			System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> runnerActionInfoDataList = null;
			string result = string.Empty;
			switch (inningDetailType)
			{
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealSuccess:
                // Steal success and failure differ only in the RunnerResultType filter (Safe or
                // TouchOut). When several runners match, only the first listed is named.
                runnerActionInfoDataList = atBatData.GetRunnerActioInfoList(ConstBaseballCommon.RunnerActionType.Steal, ConstBaseballCommon.RunnerResultType.Safe);
                if (runnerActionInfoDataList.Count > 0)
                {
                    playerData = offenseTeamData.getPlayerDataFromRosterIndex(runnerActionInfoDataList[0].RosterIndex);
                    result = playerData.PersonalInfo.getLastName();
                }
				break;
			case  Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealFailed:
                runnerActionInfoDataList = atBatData.GetRunnerActioInfoList(ConstBaseballCommon.RunnerActionType.Steal, ConstBaseballCommon.RunnerResultType.TouchOut);
                if (runnerActionInfoDataList.Count > 0)
                {
                    playerData = offenseTeamData.getPlayerDataFromRosterIndex(runnerActionInfoDataList[0].RosterIndex);
                    result = playerData.PersonalInfo.getLastName();
                }
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchBatter:
				result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.INNING_DETAIL_PINCH_HITTER);
				break;
			case  Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchRunner:
				result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.INNING_DETAIL_PINCH_RUNNER);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher:
				result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.INNING_DETAIL_PITCHING_CHANGE);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchFielder:
				result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.INNING_DETAIL_POSITION_CHANGE);
				break;
			default:
				playerData = offenseTeamData.getPlayerDataFromRosterIndex(atBatData.batterIndex);
				result = playerData.PersonalInfo.getLastName();
				break;
			}
			return result;
		}

		private string getInningDetailTextOfAtBatData(Zentenix.Baseball.ConstBaseballScene.InningDetailType inningDetailType, BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData)
		{
			// Each case loads the wildcards its template uses and then fetches the template.
			// Setting must come first because GetText resolves the text at that call. Types with
			// no case return an empty string, which callers still append after the subject.
			// Wildcard roles: Position is the fielder, OfHittingOut the batted-ball kind, Number
			// the outs after the play, and Number1 the runs scored.
			string strResult = string.Empty;
			System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> runnerActionInfoDataList = null;
			
			switch (inningDetailType)
			{
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOut:
                textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                // PostOutCount is the out count after this play, not before it.
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutRun:
                textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                // Number1 carries the runs scored on this play.
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutInfieldFly:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT_INFIELD_FLY);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutFoulFly:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT_FOUL_FLY);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutDoubleplay:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT_DOUBLEPLAY);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutDoubleplayRun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_OUT_DOUBLEPLAY_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingError:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_ERROR);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingErrorRun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_ERROR_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingFieldersChoice:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_FIELDERS_CHOICE);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupRun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_TAGUP_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupAdvance:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_TAGUP_ADVANCE);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupFailed:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHittingOut, getBattedBallTypeText(atBatData.BattedResultInfo.BattedBallType));
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_TAGUP_FAILED);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingHit:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                // Total bases choose the hit wording through getHitText. A value of 0 or above 4
                // sets an empty wildcard.
                textManager.SetWildCard(TextWildCard.OfHit, getHitText(atBatData.BattedResultInfo.BattedTotalBases));
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_HIT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingHitRun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.OfHit, getHitText(atBatData.BattedResultInfo.BattedTotalBases));
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_HIT_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingHomerun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                // Home-run wording is chosen by runs scored; for example, Run 4 selects the
                // INNING_DETAIL_HR_4 text.
                textManager.SetWildCard(TextWildCard.OfHomerun, getHomerunText(atBatData.Run));
                strResult = textManager.GetText(TextId.INNING_DETAIL_HITTING_HOMERUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSuccess:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_SUCCESS);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntFailed:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_FAILED);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SafetyBunt:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_SAFETYBUNT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeRun:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_SQUEEZE_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeFailed:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_SQUEEZE_FAILED);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntError:
				textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.BattedResultInfo.BattedBallPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_ERROR);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntWithTwoStrike:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_WITH_TWO_STRIKE);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwingStrikeout:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_SWING_STRIKEOUT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.CalledStrikeout:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_CALLED_STRIKEOUT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntStrikeout:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_STRIKEOUT);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.Walks:
				strResult = textManager.GetText(TextId.INNING_DETAIL_FOURBALL);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.WalksRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_FOURBALL_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.Intentional:
				strResult = textManager.GetText(TextId.INNING_DETAIL_INTENTIONAL);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.IntentionalRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_INTENTIONAL_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HitByPitch:
				strResult = textManager.GetText(TextId.INNING_DETAIL_DEADBALL);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.HitByPitchRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_DEADBALL_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.PassedBall:
				strResult = textManager.GetText(TextId.INNING_DETAIL_PASSED_BALL);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.PassedBallRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_PASSED_BALL_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.Wildpitch:
				strResult = textManager.GetText(TextId.INNING_DETAIL_WILDPITCH);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.WildpitchRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_WILDPITCH_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.UncaughtThirdStrike:
				strResult = textManager.GetText(TextId.INNING_DETAIL_UNCAUGHT_THIRD_STRIKE);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.UncaughtThirdStrikeRun:
				textManager.SetWildCard(TextWildCard.Number1, atBatData.Run.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_UNCAUGHT_THIRD_STRIKE_RUN);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealSuccess:
                // Base_1 is set only when a matching steal entry exists. Otherwise the template is
                // fetched without Base_1 being refreshed by this call.
                runnerActionInfoDataList = atBatData.GetRunnerActioInfoList(ConstBaseballCommon.RunnerActionType.Steal, ConstBaseballCommon.RunnerResultType.Safe);
                if (runnerActionInfoDataList.Count > 0)
                {
                    // The entry's TargetBaseId is cast to the enum so the base text can be looked
                    // up.
                    textManager.SetWildCard(TextWildCard.Base_1, getTargetBaseIdText((ConstBaseballCommon.TargetBaseId)runnerActionInfoDataList[0].TargetBaseId));
                }
                strResult = textManager.GetText(TextId.INNING_DETAIL_STEAL_SUCCESS);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealFailed:
                runnerActionInfoDataList = atBatData.GetRunnerActioInfoList(ConstBaseballCommon.RunnerActionType.Steal, ConstBaseballCommon.RunnerResultType.TouchOut);
                if (runnerActionInfoDataList.Count > 0)
                {
                    textManager.SetWildCard(TextWildCard.Base_1, getTargetBaseIdText((ConstBaseballCommon.TargetBaseId)runnerActionInfoDataList[0].TargetBaseId));
                }
                textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_STEAL_FAILED);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchBatter:
				// Substitution cases treat switchFromPlayerIndex and switchToPlayerIndex as roster
				// slots. Batter and runner changes read the batting team; pitcher and fielder
				// changes read the fielding team.
				textManager.SetWildCard(TextWildCard.PlayerName, offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex).getLastName());
                textManager.SetWildCard(TextWildCard.PlayerName1, offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchToPlayerIndex).getLastName());
                int switchPlayerhitCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
				int switchPlayerabCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);
				int switchPlayerrbiCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI);
				int switchPlayerhrCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
				
				// Season batting average to three decimals, guarded against zero at-bats. For
				// example, 3 hits in 10 at-bats give "0.300", and 0 at-bats give "-". Number3 and
				// Number4 then carry home runs and RBI.
				string strBattingAverage = (0 < switchPlayerabCount ? ((float)switchPlayerhitCount/(float)switchPlayerabCount).ToString("F3") : "-");
				textManager.SetWildCard(TextWildCard.Ratio, strBattingAverage);
                textManager.SetWildCard(TextWildCard.Number3, switchPlayerhrCount.ToString());
                textManager.SetWildCard(TextWildCard.Number4, switchPlayerrbiCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_SWITCH_BATTER);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchRunner:
				textManager.SetWildCard(TextWildCard.PlayerName, offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex).getLastName());
                textManager.SetWildCard(TextWildCard.PlayerName1, offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchToPlayerIndex).getLastName());
                // The replaced runner's base is found by roster slot. Its BaseId is cast by
                // numeric value to TargetBaseId, and Invalid leaves Base_1 unset.
                ConstBaseballCommon.BaseId base_Id = atBatData.getBaseIdFromRunnerRosterType((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex);
				if (base_Id != ConstBaseballCommon.BaseId.Invalid)
				{
					textManager.SetWildCard(TextWildCard.Base_1, getTargetBaseIdText((ConstBaseballCommon.TargetBaseId)base_Id));
				}
				int switchPlayerSbCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB);
				textManager.SetWildCard(TextWildCard.Number5, switchPlayerSbCount.ToString());
				strResult = textManager.GetText(TextId.INNING_DETAIL_SWITCH_RUNNER);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher:
				textManager.SetWildCard(TextWildCard.PlayerName, defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex).getLastName());
                textManager.SetWildCard(TextWildCard.PlayerName1, defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchToPlayerIndex).getLastName());
                // Pitcher-change text carries the incoming pitcher's games, wins and losses as
                // Number6, Number7 and Number8.
                int switchPitcherGameCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME);
				int switchPitcherWinCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN);
				int switchPitcherLoseCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE);
				
				textManager.SetWildCard(TextWildCard.Number6, switchPitcherGameCount.ToString());
                textManager.SetWildCard(TextWildCard.Number7, switchPitcherWinCount.ToString());
                textManager.SetWildCard(TextWildCard.Number8, switchPitcherLoseCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_SWITCH_PITCHER);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchFielder:
				textManager.SetWildCard(TextWildCard.PlayerName, defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex).getLastName());
                textManager.SetWildCard(TextWildCard.PlayerName1, defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)atBatData.switchToPlayerIndex).getLastName());
                // Position is the one given by SwitchPlayerPosId for the change.
                textManager.SetWildCard(TextWildCard.Position, getPositionText(atBatData.SwitchPlayerPosId));
                strResult = textManager.GetText(TextId.INNING_DETAIL_SWITCH_FIELDER);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSwingMiss:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_BUNT_SWING_MISS);
				break;
			case Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeSwingMiss:
				textManager.SetWildCard(TextWildCard.Number, atBatData.PostOutCount.ToString());
                strResult = textManager.GetText(TextId.INNING_DETAIL_SQUEEZE_SWING_MISS);
				break;
			default:
				break;
			}
			return strResult;
		}


 
		private string getHitText(int tb)
		{
			// Empty unless tb is 1–4.
			string hitText = string.Empty;
			if (m_totalBasesToHitTextTbl.ContainsKey(tb))
			{
				hitText = textManager.GetText(m_totalBasesToHitTextTbl[tb]);
			}
			return hitText;
		}

        public string GetTitleString(int inningNo, int inningSide, BaseballSceneData sceneData)
        {
            // Builds the same heading used in the game log; for example, inningNo 5, the Bottom
            // side and batting team "T" give "5回裏 T の攻撃". Both ints are cast straight to their
            // enums, so callers must pass enum integer values.
            var offenseTeamData = sceneData.GetTeamData((ConstBaseballCommon.InningSide) inningSide, ConstBaseballCommon.InningPhase.Batting);
            string text = string.Empty;
            text += string.Empty + getInningText((ConstBaseballCommon.Inning) inningNo, (ConstBaseballCommon.InningSide) inningSide) + string.Empty;
            text += " ";
            text += offenseTeamData.TeamName + " の攻撃";
            return text;
        }

		private string convWildcardText(string baseText, System.Collections.Generic.Dictionary<string,string> wildcardInfo)
		{
			// Applies each key-to-value replacement in dictionary enumeration order, one after
			// another. A value that contains a later key is therefore replaced again:
			// {"A":"B","B":"C"} enumerated in that order turns "A" into "C".
			string stringConvedWildcard = baseText;
			
			foreach (System.Collections.Generic.KeyValuePair<string, string> data in wildcardInfo)
			{
				stringConvedWildcard = stringConvedWildcard.Replace(data.Key, data.Value);
			}
			return stringConvedWildcard;
		}

		private string getHomerunText(int runs)
		{
			// Empty unless runs is 1–4.
			string homerunText = string.Empty;
			if (m_runsToHomerunTextTbl.ContainsKey(runs))
			{
				homerunText = textManager.GetText(m_runsToHomerunTextTbl[runs]);
			}
			return homerunText;
		}


		private string getTeamTraningExecDataListText(BaseballSceneAtBatData atBatData, System.Collections.Generic.List<BaseballSceneTeamTrainingExecData> trainingDataList)
		{
			// Writes a [TRANING] tag followed by one {teamSide=…,id=…} group per entry, with no
			// separators between groups.
			string result = string.Empty;
			result += "[TRANING]";
			for (int i = 0; i < trainingDataList.Count; i++)
			{
				result += "{teamSide=" + trainingDataList[i].TeamSide + "," + "id=" + trainingDataList[i].Id + "}";
			}
			return result;
		}


		public System.Collections.Generic.List<InningDetailsRecordData> GetRecordList(int inningNo, int inningSide, BaseballSceneData sceneData, long offenseTeamId = 0, int offenseTeamLogo = 0 , long defenseTeamId = 0, int defenseTeamLogo = 0, bool isDreamMatch = false, bool isDreamMatchNpbOffence = false, bool isDreamMatchNpbDiffence = false)
		{
			// Builds the display rows for one half-inning. It returns null when the half-inning
			// has no scene data. It can also return an empty list, when every scene lookup yields
			// null.
			BaseballSceneInningData matchSceneInningData = sceneData.GetMatchSceneInningData((ConstBaseballCommon.Inning)inningNo, (ConstBaseballCommon.InningSide)inningSide);
			
			if (matchSceneInningData == null)
			{
				return null;
			}

			BaseballSceneTeamData offenseTeamData = sceneData.GetTeamData((ConstBaseballCommon.InningSide)inningSide, ConstBaseballCommon.InningPhase.Batting);
			BaseballSceneTeamData defenseTeamData = sceneData.GetTeamData((ConstBaseballCommon.InningSide)inningSide, ConstBaseballCommon.InningPhase.Fielding);
			System.Collections.Generic.List<InningDetailsRecordData> dataList = new System.Collections.Generic.List<InningDetailsRecordData>();

			// The previous at-bat row. Potential rows are never stored here, so the score-change
			// flags compare at-bat rows only.
			InningDetailsRecordData prevData = null;
			int sceneNum = matchSceneInningData.getSceneNum();
            // Pitcher potentials already given a row in this half-inning, keyed by roster slot
            // plus potential id.
            System.Collections.Generic.List<BaseballScenePotentialActuatedData> potentialUsedList = new System.Collections.Generic.List<BaseballScenePotentialActuatedData>();
			for (int sceneNo = 0 ; sceneNo < sceneNum; sceneNo++)
			{
				BaseballSceneAtBatData atBatData = matchSceneInningData.getMatchSceneAtBatDataFromLocalSceneNo(sceneNo);
                // A row shows the state after its at-bat, read as the next at-bat's pre-score.
                // When the following lookup yields null, the at-bat itself stands in; the
                // reference comparison below relies on that to detect the end.
                BaseballSceneAtBatData atBatDateNext =
                    matchSceneInningData.getMatchSceneAtBatDataFromLocalSceneNo(sceneNo + 1) ?? atBatData;
				// The null check comes after the next-scene lookup, and a missing scene is skipped
				// without producing a row.
				if (atBatData == null)
				{
					continue;
				}
				InningDetailsRecordData data = new InningDetailsRecordData();
				data.isDreamMatch = isDreamMatch;
				data.Runner = getRunnerPositionText(atBatData);
				data.showSkillIcon = atBatData.EarnedItemData.ItemNum > 0;
				data.ScoreVisitor = atBatDateNext.GetPreScore(ConstBaseballCommon.TeamSide.Visitor);
				data.ScoreHome = atBatDateNext.GetPreScore(ConstBaseballCommon.TeamSide.Home);
                data.outCount = (object)atBatDateNext == (object)atBatData ? 3 : atBatDateNext.OutCount;
                if (prevData != null)
                {
                    // On the last scene, when an earlier row exists, scores and outs switch to
                    // atBatDateNext's post values, and PostOutCount overrides the fallback of 3. A
                    // single-scene half-inning never reaches this branch, so it keeps pre-scores
                    // and 3 outs.
                    if (sceneNo == sceneNum - 1)
                    {
                        data.ScoreVisitor = atBatDateNext.GetPostScore(ConstBaseballCommon.TeamSide.Visitor);
                        data.ScoreHome = atBatDateNext.GetPostScore(ConstBaseballCommon.TeamSide.Home);
                        data.outCount = atBatDateNext.PostOutCount; // 対戦後のアウトを指定
                    }
					
					// A flag is set when the shown score exceeds the previous row's; for example,
					// visitor 2 before and 4 now sets isScoreVisitorAdded.
					data.isScoreVisitorAdded = data.ScoreVisitor > prevData.ScoreVisitor;
					data.isScoreHomeAdded = data.ScoreHome > prevData.ScoreHome;
				}
				else
				{
					// The first row has nothing to compare with, so the batting side's flag comes
					// from runs on this at-bat: Top sets the visitor flag and Bottom sets the home
					// flag.
					if (inningSide == (int)ConstBaseballCommon.InningSide.Top)
					{
						data.isScoreVisitorAdded = atBatData.Run > 0;
					}
					if (inningSide == (int)ConstBaseballCommon.InningSide.Bottom)
					{
						data.isScoreHomeAdded = atBatData.Run > 0;
					}
				}

				Zentenix.Baseball.ConstBaseballScene.InningDetailType inningDetailType = atBatData.GetInningDetailType();

                // A pitcher potential that fired in this scene gets its own row, inserted before
                // the at-bat row, at most once per half-inning. Pitching-change scenes skip this
                // step and are handled after the change row, for the incoming pitcher.
                if (!atBatData.PotentialActuatedDataList.IsNullOrEmpty() && !(inningDetailType == Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher))
                {
                    //投手のみ
                    var potential = atBatData.PotentialActuatedDataList.Find(x => x.inningSceneNo == sceneNo && CheckPitcherRoasterType(x.rosterType));
                    if (potential != null)
                    {
                        //まだ使っていないもの
	                    var usedData = potentialUsedList.Find(x => x.rosterType == potential.rosterType && x.potentialId == potential.potentialId);
	                    if (usedData == null)
	                    {
		                    potentialUsedList.Add(potential);

		                    // The potential row copies runner, score and out state from this
		                    // at-bat row and is credited to the fielding team's id and logo.
		                    var potentialData = CreatePitcherPotentialData(data, potential, atBatData, offenseTeamData,
			                    defenseTeamData, defenseTeamId, defenseTeamLogo);
		                    dataList.Add(potentialData);
	                    }
                    }
                }
                string atBatParam = getInningDetailTargetText(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
				string resultParam =  getInningDetailTextOfAtBatData(inningDetailType, atBatData, offenseTeamData, defenseTeamData);
				resultParam = getInningDetailTextOfResultData(resultParam, atBatData);
				string current = atBatParam + " " + resultParam;
				// Subject and sentence are joined with a space and split again on spaces. Token 0
				// becomes PlayerName, and the remaining tokens are concatenated with no separator.
				// Spaces inside the sentence therefore vanish, except those made from '#' in the
				// last token: "N A B#C" gives PlayerName "N" and Result "AB C".
				string[] strSplit = current.Split(' ');
				data.PlayerName = strSplit[0];
				strSplit[strSplit.Length - 1] = strSplit[strSplit.Length - 1].Replace("#", " ");
				data.Result = string.Join(string.Empty, strSplit, 1, strSplit.Length - 1);
				// Defensive substitutions take the fielding team's id, logo and NPB flag; every
				// other row takes the batting team's.
				data.TeamId = defenseTypeList.Contains(inningDetailType) ? defenseTeamId : offenseTeamId;
				data.TeamLogo = defenseTypeList.Contains(inningDetailType) ? defenseTeamLogo : offenseTeamLogo;
                data.isDreamMatchNpb = defenseTypeList.Contains(inningDetailType) ? isDreamMatchNpbDiffence : isDreamMatchNpbOffence;
                // A batting row is flagged as a potential row when this scene has a potential
                // entry for the current batter's roster slot.
                data.isPotential = !defenseTypeList.Contains(inningDetailType) && atBatData.PotentialActuatedDataList.Find( x => x.inningSceneNo == sceneNo && x.rosterType == atBatData.CurrentBatter) != null;
                dataList.Add(data);

				prevData = data;

				// For a pitching change, the incoming pitcher's potential (roster slot equal to
				// switchToPlayerIndex) gets a row after the change row. The same
				// once-per-half-inning rule applies, and the pitcher is named through
				// switchToPlayerIndex.
				if (inningDetailType == Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher)
				{
					//交代した投手のポテンシャル
					if (atBatData.PotentialActuatedDataList.Find( x => x.inningSceneNo == sceneNo && CheckPitcherRoasterType(x.rosterType) &&  (int)x.rosterType == atBatData.switchToPlayerIndex) != null)
					{
						//投手のみ
						var potential = atBatData.PotentialActuatedDataList.Find(x =>
							x.inningSceneNo == sceneNo && CheckPitcherRoasterType(x.rosterType) &&
							(int) x.rosterType == atBatData.switchToPlayerIndex);
						if (potential != null)
						{
							//まだ使っていないもの
							var usedData = potentialUsedList.Find(x => x.rosterType == potential.rosterType && x.potentialId == potential.potentialId);
							if (usedData == null)
							{
								potentialUsedList.Add(potential);

								var potentialData = CreatePitcherPotentialData(data, potential, atBatData, offenseTeamData,
									defenseTeamData, defenseTeamId, defenseTeamLogo, atBatData.switchToPlayerIndex);
								dataList.Add(potentialData);
							}
							
						}
					}
				}
			}
			
			return dataList;
		}

		/// <summary>
		/// ロースタが投手かどうかチェック
		/// </summary>
        private bool CheckPitcherRoasterType(ConstBaseballCommon.RosterType type)
        {
            // True only for the six pitching slots Sp, Mr1, Mr2, Mr3, Su and Cl. Every other
            // roster type, None included, is false.
            switch (type)
            {
                case ConstBaseballCommon.RosterType.Sp:
                case ConstBaseballCommon.RosterType.Mr1:
                case ConstBaseballCommon.RosterType.Mr2:
                case ConstBaseballCommon.RosterType.Mr3:
                case ConstBaseballCommon.RosterType.Su:
                case ConstBaseballCommon.RosterType.Cl:
					return true;
                default:
	                return false;
			}
        }

		/// <summary>
		/// InningDetailsRecordDataをポテンシャル用に作り替える
		/// </summary>
        private InningDetailsRecordData CreatePitcherPotentialData(InningDetailsRecordData originaldata, BaseballScenePotentialActuatedData current, BaseballSceneAtBatData atBatData, 
	        BaseballSceneTeamData offenseData, BaseballSceneTeamData defenseData, long teamId, int teamLogo, int pitcherIndex = -1)
        {
	        // Copies runner, skill icon, scores, out count and score flags from the at-bat row.
	        // isDreamMatch and isDreamMatchNpb are not copied and keep their default values.
	        var dt = new InningDetailsRecordData();
	        dt.Runner = originaldata.Runner;
	        dt.showSkillIcon = originaldata.showSkillIcon;
	        dt.ScoreVisitor = originaldata.ScoreVisitor;
	        dt.ScoreHome = originaldata.ScoreHome;
	        dt.outCount = originaldata.outCount;

	        dt.isScoreVisitorAdded = originaldata.isScoreVisitorAdded;
	        dt.isScoreHomeAdded = originaldata.isScoreHomeAdded;

            // pitcherIndex overrides only when above 0. The default of -1, and also 0, fall back
            // to the at-bat's pitcherIndex.
            int tempPitcherIndex = pitcherIndex > 0 ? pitcherIndex : atBatData.pitcherIndex;
            string playerName = defenseData.getPlayerDataFromRosterIndex(tempPitcherIndex).getLastName();
	        // When no spec is found the text stays a single space, so the split below gives an
	        // empty Result: "N" + " " + " " splits into ["N","",""] and joins to "".
	        string pitcherText = " ";
	        PotentialInfoSpec potentialInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPotentialInfoSpec(current.potentialId, current.potentialLv);
	        if (potentialInfoSpec != null) {
		        textManager.SetWildCard(TextWildCard.NumericOrder, textManager.GetText(potentialInfoSpec.TextIdName) + textManager.GetText(TextId.COMM_PARAMETER_LEVEL) + current.potentialLv);
		        pitcherText = textManager.GetText(TextId.INNING_DETAIL_BOOT_POTENTIAL);
	        }

	        string current2 = playerName + " " + pitcherText;
	        // Same split and join as the at-bat rows: token 0 is the name, and the rest is
	        // concatenated with '#' in the last token turned into a space.
	        string[] strSplit = current2.Split(' ');
	        dt.PlayerName = strSplit[0];
	        strSplit[strSplit.Length - 1] = strSplit[strSplit.Length - 1].Replace("#", " ");
	        dt.Result = string.Join(string.Empty, strSplit, 1, strSplit.Length - 1);
	        dt.TeamId = teamId;
	        dt.TeamLogo = teamLogo;
	        dt.isPotential = true;

	        return dt;
        }

		public string getInningDetailTextOfResultData(string txt, BaseballSceneAtBatData atBatData)
		{
			// Appends in a fixed order: reversal, then the streak note, then either game set or
			// inning change, never both. Reversal and game-set text are preceded by '#', which
			// callers turn into a space only after any splitting; the streak and inning-change
			// text are attached directly.
			if (atBatData.IsReversal)
			{
				txt = txt + "#" + textManager.GetText(TextId.INNING_DETAIL_ISREVERSAL);
			}
			
			if (atBatData.StreakAtBatRecordInfoList.Count > 0)
			{
				txt += getStreakAtBatInfoText(atBatData);
			}
			
			if (atBatData.isGameSet)
			{
				txt = txt + "#" + textManager.GetText(TextId.INNING_DETAIL_GAMESET);
			}
			else if (atBatData.IsInningChange)
			{
				txt += textManager.GetText(TextId.INNING_DETAIL_CHANGE);
			}
			
			return txt;
		}


		public string getScoreText(int visitorScore, int homeScore)
		{
			// Visitor is right-aligned and home left-aligned in two columns, so the dash stays in
			// one column for scores below 100. For example, (3,10) gives " 3-10" and (12,5) gives
			// "12-5 ".
			string ret = string.Format("{0,2}", visitorScore)
						+ "-"
						+ string.Format("{0,-2}", homeScore);
			return ret;
		}

		private string getPitbatResultText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData, string batterName)
		{
			string strResult = string.Empty;
			// Strike and Ball report only steals on the pitch plus any outs it produced. Every
			// other result leads with the batter name and the result label; strikeouts are
			// prefixed 見逃し when SwingType is None and 空振り when it is Swing.
			switch (atBatData.PitBatResult)
			{
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
			case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
				strResult = getStealResultText(atBatData, offenseTeamData);
				if (atBatData.Outs > 0)
				{
					strResult = strResult + " " + getOutPlayText(atBatData.Outs, atBatData.OutCount);
				}
				break;
			default:
				string typeText = getPitbatTypeText(atBatData.PitBatResult);
				if (atBatData.PitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut)
				{
					switch (atBatData.SwingType)
					{
					case Zentenix.Baseball.ConstBaseballScene.SwingType.None:
                        typeText = "見逃し" + typeText;
						break;
					case Zentenix.Baseball.ConstBaseballScene.SwingType.Swing:
                        typeText = "空振り" + typeText;
						break;
					default:
						break;
					}
				}
				strResult = batterName + " " + typeText;
				if (atBatData.Outs > 0)
				{
					strResult = strResult + " " + getOutPlayText(atBatData.Outs, atBatData.OutCount);
				}
				break;
			}
			return strResult;
		}

		private string getPitbatTypeText(Zentenix.Baseball.ConstBaseballScene.PitBatType pitBatType)
		{
			string typeText = string.Empty;
			// Unlisted pitch types print their enum name.
			if (m_pitBatTypeToTextTbl.ContainsKey(pitBatType))
			{
				typeText = m_pitBatTypeToTextTbl[pitBatType];
			}
			else
			{
				typeText = pitBatType.ToString();
			}
			return typeText;
		}

		private string getBattedResultText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData, string batterName)
		{
			BaseballSceneBattedResultInfo battedResultInfo = atBatData.BattedResultInfo;
			string strResult = string.Empty;
			// Dispatches on SwingType. Anything other than a swing or a bunt prints the batter
			// name with UNKNOWN_TEXT.
			switch (atBatData.SwingType)
			{
			case Zentenix.Baseball.ConstBaseballScene.SwingType.Swing:
				strResult = batterName + " " + getBattedSwingResultText(atBatData, offenseTeamData, defenseTeamData, battedResultInfo);
				break;
			case Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt:
				strResult = batterName + " " + getBattedBuntResultText(atBatData, offenseTeamData, defenseTeamData, battedResultInfo);
				break;
			default:
				strResult = batterName + " " + UNKNOWN_TEXT;
				break;
			}
			
			return strResult;
		}

		private string getMultiOutPlayText(BaseballSceneAtBatData atBatData)
		{
			string retString = string.Empty;
			// Two outs on one play read as a failed tag-up when IsTagUpPlay is set, and as a
			// double play otherwise. Three outs read as a triple play, and any other count gives
			// an empty string.
			switch (atBatData.Outs)
			{
			case 2:
				if (atBatData.IsTagUpPlay)
				{
					retString = "ﾀｯﾁｱｯﾌﾟ失敗";
				}
				else
				{
					retString = "ﾀﾞﾌﾞﾙﾌﾟﾚｲ";
				}
				break;
			case 3:
				retString = "ﾄﾘﾌﾟﾙﾌﾟﾚｲ";
				break;
			}
			return retString;
		}

		private string getBattedSwingResultText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData, BaseballSceneBattedResultInfo battedResultInfo)
		{
			string strResult = string.Empty;
			// For an out, the text is position, infield or foul marker, ball type and multi-out
			// label, followed by the outs text and any runs.
			string bbPosText = getPositionText(atBatData.BattedResultInfo.BattedBallPosId);
			string bbTypeText = getBattedBallTypeText(battedResultInfo.BattedBallType) + getMultiOutPlayText(atBatData);
			string foulText = string.Empty;
			// Infield fly takes precedence over the foul-zone marker when both hold.
			if (atBatData.IsInfieldFly)
			{
				foulText = "ｲﾝﾌｨｰﾙﾄﾞ";
			}
			else if (battedResultInfo.IsFoulZone)
			{
				foulText = "ﾌｧｰﾙ";
			}
			
			switch (battedResultInfo.m_battedResultType)
			{
			case ConstBaseballCommon.BattedResultType.Out:
				strResult = bbPosText + foulText + bbTypeText;
				if (atBatData.Outs > 0)
				{
					strResult = strResult + " " + getOutPlayText(atBatData.Outs, atBatData.OutCount);
				}
				if (atBatData.Run > 0)
				{
					string runText = string.Empty;
					// Runs scored on an out are worded by ball type: grounders score "meanwhile",
					// liners and flies score by tag-up, and any other type shows UNKNOWN_TEXT.
					switch (battedResultInfo.BattedBallType)
					{
						case ConstBaseballCommon.BattedBallType.Grounder:
							runText = "その間に" + atBatData.Run + "点";
							break;
						case ConstBaseballCommon.BattedBallType.Liner:
						case ConstBaseballCommon.BattedBallType.Fly:
							runText = "ﾀｯﾁｱｯﾌﾟで" + atBatData.Run + "点";
							break;
						default:
							runText = UNKNOWN_TEXT;
							break;
					}
					if (atBatData.IsReversal)
					{
						runText += "逆転!";
					}
					strResult = strResult + " " + runText;
				}
				break;
			case ConstBaseballCommon.BattedResultType.Hit:
				strResult = bbPosText + getBattedHitString(atBatData);
				if (atBatData.Run > 0)
				{
					// Runs on a 1–3 base hit get a suffix such as "で2点!" for Run 2. A home run, or
					// any other base count, gets just "!", since getBattedHitString already
					// carries the run label.
					if (battedResultInfo.BattedTotalBases > 0
					    && battedResultInfo.BattedTotalBases < 4)
					{
						string runText = string.Empty;
						runText = "で" + atBatData.Run + "点!";
						strResult += runText;
					}
					else
					{
						strResult += "!";
					}
					if (atBatData.IsReversal)
					{
						strResult += "逆転!";
					}
				}
				if (atBatData.StreakAtBatRecordInfoList.Count > 0)
				{
					strResult += getStreakAtBatInfoText(atBatData);
				}
				break;
			case ConstBaseballCommon.BattedResultType.Error:
				strResult = getBattedErrorText(atBatData);
				break;
			case ConstBaseballCommon.BattedResultType.Fc:
				strResult = getBattedFieldersChoiceText(atBatData, Zentenix.Baseball.ConstBaseballScene.SwingType.Swing);
				break;
			case ConstBaseballCommon.BattedResultType.Foul:
				// A swing foul produces no text.
				break;
			default:
				break;
			}
			return strResult;
		}

		private string getRunsByBuntText(BaseballSceneAtBatData atBatDat)
		{
			string text = string.Empty;
			// Suffix such as "で2点" for Run 2; empty when no runs scored.
			if (atBatDat.Run > 0)
			{
				text = text + "で" + atBatDat.Run + "点";
			}
			return text;
		}

		private string getReversalText(BaseballSceneAtBatData atBatData)
		{
			string text = string.Empty;
			if (atBatData.IsReversal)
			{
				text += "逆転!";
			}
			return text;
		}

		private string getBattedBuntResultText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData, BaseballSceneBattedResultInfo battedResultInfo)
		{
			// Squeeze plays replace the position-based bunt wording. The run and reversal suffixes
			// are appended after every branch, including the foul (three-bunt failure) case and
			// the UNKNOWN_TEXT default.
			string strResult = string.Empty;
			string posText = getPositionText(atBatData.BattedResultInfo.BattedBallPosId);
			string runText = getRunsByBuntText(atBatData);
			string reversalText = getReversalText(atBatData);
			bool squeezeText = atBatData.IsSqueezePlay;
			
			switch (battedResultInfo.BattedResultType)
			{
			case ConstBaseballCommon.BattedResultType.Out:
				if (squeezeText)
				{
					strResult += "ｽｸｲｽﾞ";
				}
				else
				{
					strResult = strResult + posText + "前送りﾊﾞﾝﾄ";
				}
				break;
			case ConstBaseballCommon.BattedResultType.Hit:
				if (squeezeText)
				{
					strResult += "ｽｸｲｽﾞ";
				}
				else
				{
					strResult = strResult + posText + "前ﾊﾞﾝﾄﾋｯﾄ!";
				}
				break;
			case ConstBaseballCommon.BattedResultType.Error:
				if (squeezeText)
				{
					strResult = strResult + "ｽｸｲｽﾞ" + posText + "ｴﾗｰ！";
				}
				else
				{
					strResult = strResult + posText + "前ﾊﾞﾝﾄｴﾗｰ";
				}
				break;
			case ConstBaseballCommon.BattedResultType.Fc:
				if (squeezeText)
				{
					strResult = strResult + "ｽｸｲｽﾞ" + posText;
				}
				else
				{
					strResult = strResult + posText + "前ﾊﾞﾝﾄ";
				}
				// Names the base of the first throw when it is valid, then the fielder's-choice
				// label.
				strResult = strResult + " " + getFieldersChoiceText(defenseTeamData, atBatData.fielderThrowingInfoList);
				break;
			case ConstBaseballCommon.BattedResultType.Foul:
				strResult += "ｽﾘｰﾊﾞﾝﾄ失敗";
				if (atBatData.Outs > 0)
				{
					strResult = strResult + " " + getOutPlayText(atBatData.Outs, atBatData.OutCount);
				}
				break;
			default:
				strResult = UNKNOWN_TEXT;
				break;
			}
			strResult = strResult + runText + reversalText;
			return strResult;
		}

		private string getBattedHitString(BaseballSceneAtBatData atBatData)
		{
			string strResult = string.Empty;
			// Composes connector, run label and hit name from total bases and runs. For example,
			// tb 4 and Run 3 give "への3ﾗﾝﾎｰﾑﾗﾝ", and tb 1 with Run 1 gives "前ﾀｲﾑﾘｰﾋｯﾄ". A tb of 4
			// with Run above 4 leaves the run label empty.
			int tb = atBatData.BattedResultInfo.BattedTotalBases;
			string placeAndByText = string.Empty;
			if (tb == 1)
			{
				placeAndByText = "前";
			}
			else if (2 <= tb && tb <= 4)
			{
				placeAndByText = "への";
			}
			
			string runText = string.Empty;
			if (atBatData.Run > 0)
			{
				if (tb < 4)
				{
					runText = "ﾀｲﾑﾘｰ";
				}
				else if (tb == 4)
				{
					switch (atBatData.Run)
					{
					case 1:
						runText = "ｿﾛ";
						break;
					case 2:
					case 3:
						runText = atBatData.Run.ToString() + "ﾗﾝ";
						break;
					case 4:
						runText = "満塁";
						break;
					default:
						break;
					}
				}
			}
			
			string hitText = string.Empty;
			if (m_hitTotalBasesToStringTbl.ContainsKey(tb))
			{
				hitText = m_hitTotalBasesToStringTbl[tb];
			}
			else
			{
				hitText = tb.ToString();
			}
			strResult = placeAndByText + runText + hitText;
			return strResult;
		}

		private string getStreakAtBatInfoText(BaseballSceneAtBatData atBatData)
		{
			string strResult = string.Empty;
			// Only the first streak record is rendered. A count of 1 is omitted, so only repeats
			// show a number: Count 3 gives "(3…)". No1Hit, AtbatHomerun and unknown types give an
			// empty string without parentheses.
			BaseballSceneMatchPointData streakAtBatRecordInfo = atBatData.StreakAtBatRecordInfoList[0];
			switch (streakAtBatRecordInfo.Type)
			{
			case ConstBaseballCommon.MatchPointType.StreakAtbatHomerun:
			case ConstBaseballCommon.MatchPointType.StreakAtbatHit:
			case ConstBaseballCommon.MatchPointType.Over3hits:
			case ConstBaseballCommon.MatchPointType.TheCycle:
				if (m_matchPointTypeToTextTbl.ContainsKey(streakAtBatRecordInfo.Type))
				{
					string streakStr = string.Empty;
					if (streakAtBatRecordInfo.Count > 1)
					{
						streakStr = streakAtBatRecordInfo.Count.ToString();
					}
					strResult = streakStr + textManager.GetText(m_matchPointTypeToTextTbl[streakAtBatRecordInfo.Type]);
				}
				else
				{
					strResult = "----";
				}
				break;
			case ConstBaseballCommon.MatchPointType.No1Hit:
			case ConstBaseballCommon.MatchPointType.AtbatHomerun:
				break;
			default:
				break;
			}
			if (strResult != string.Empty)
			{
				strResult = "(" + strResult + ")";
			}
			return strResult;
		}

		private string getBattedErrorText(BaseballSceneAtBatData atBatData)
		{
			string strResult = string.Empty;
			BaseballSceneBattedResultInfo battedResultInfo = atBatData.BattedResultInfo;
			// Position, ball type, then the reached-on-error label.
			strResult = getPositionText(battedResultInfo.BattedBallPosId) + getBattedBallTypeText(battedResultInfo.BattedBallType) + "ｴﾗｰで出塁";
			return strResult;
		}

		private string getBattedFieldersChoiceText(BaseballSceneAtBatData atBatData, Zentenix.Baseball.ConstBaseballScene.SwingType swingType)
		{
			string strResult = string.Empty;
			BaseballSceneBattedResultInfo battedResultInfo = atBatData.BattedResultInfo;
			strResult = getPositionText(battedResultInfo.BattedBallPosId) + getBattedBallTypeText(battedResultInfo.BattedBallType) + " ﾌｨﾙﾀﾞｰｽﾁｮｲｽ";
			return strResult;
		}

		private string getFieldersChoiceText(BaseballSceneTeamData defenseTeamData, System.Collections.Generic.List<BaseballSceneFielderThrowingInfoRawData> throwingInfoList)
		{
			string retString = string.Empty;
			// Only the first throw is considered. The fielder's-choice label is appended whether
			// or not a throw exists or its base is valid.
			if (0 < throwingInfoList.Count)
			{
				BaseballSceneFielderThrowingInfoRawData data = throwingInfoList[0];
				if (data.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
				{
					retString = retString + getTargetBaseIdText(data.m_targetBaseId) + "送球";
				}
			}
			retString += "ﾌｨﾙﾀﾞｰｽﾁｮｲｽ";
			return retString;
		}

		private static string getInningText(ConstBaseballCommon.Inning inningNo, ConstBaseballCommon.InningSide inningSide)
		{
			string retString = string.Empty;
			// The label is the inning's integer value plus 回, then 表 for Top or 裏 for Bottom; any
			// other side adds nothing. For example, inning value 7 with Bottom gives "7回裏".
			retString = ((int)inningNo).ToString() + "回";
			switch (inningSide)
			{
			case ConstBaseballCommon.InningSide.Top:
				retString += "表";
				break;
			case ConstBaseballCommon.InningSide.Bottom:
				retString += "裏";
				break;
			default:
				break;
			}
			return retString;
		}

		private string getBattedBallTypeText(ConstBaseballCommon.BattedBallType battedBallType)
		{
			string typeText = string.Empty;
			if (m_battedBallTypeToTextTbl.ContainsKey(battedBallType))
			{
				typeText = textManager.GetText(m_battedBallTypeToTextTbl[battedBallType]);
			}
			else
			{
				typeText = battedBallType.ToString();
			}
			return typeText;
		}
		
		private static string getPositionText(ConstBaseballCommon.PosId posId)
		{
			// Looked-up position name, or the enum name for positions not in the table.
			string strResult = string.Empty;
			if (m_posIdToTextTbl.ContainsKey(posId))
			{
				strResult = textManager.GetText(m_posIdToTextTbl[posId]);
			}
			else
			{
				strResult = posId.ToString();
			}
			return strResult;
		}

		private string getRunnerSituationText(BaseballSceneAtBatData atBatData)
		{
			string strResult = string.Empty;
			// Runner occupancy as a 3-bit mask: each occupied base sets bit (int)baseId - 1. The
			// table below reads bit 0 as first, bit 1 as second and bit 2 as third, so runners on
			// first and third give 1 | 4 = 5, "1,3塁".
			int runnerState = 0;
            for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.First; baseId <= ConstBaseballCommon.BaseId.Third; baseId++)
			{
				// A base counts as occupied when its runner roster index is 0 or more.
				if (atBatData.getRunnerRosterIndexFromBaseId((int)baseId) >= 0)
				{
					runnerState |= 1 << (((int)baseId - 1) % 32);
				}
			}
			
			// Labels are padded with spaces to a common width so the columns of the game log line
			// up.
			string[] runnerStateText = new string[]
			{
				"無し ",
				"1塁  ",
				"2塁  ",
				"1,2塁",
				"3塁  ",
				"1,3塁",
				"2,3塁",
				"満塁 ",
			};
			strResult += "ﾗﾝﾅｰ";
			if (0 <= runnerState
			    && runnerState <= 8)
			{
				strResult += runnerStateText[runnerState];
			}
			else
			{
				strResult += "      ";
			}
			return strResult;
		}

		private string getRunnerPositionText(BaseballSceneAtBatData atBatData)
		{
			string strResult = string.Empty;
			// Same mask and label order as getRunnerSituationText, but with unpadded labels, no
			// prefix, and an empty string outside the checked range.
			int runnerState = 0;
			for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.First; baseId <= ConstBaseballCommon.BaseId.Third; baseId++)
			{
				if (atBatData.getRunnerRosterIndexFromBaseId((int)baseId) >= 0)
				{
					runnerState |= 1 << (((int)baseId - 1) % 32);
				}
			}
			
			string[] runnerStateText = new string[]
			{
				"無し",
				"1塁",
				"2塁",
				"1,2塁",
				"3塁",
				"1,3塁",
				"2,3塁",
				"満塁",
			};
			if (0 <= runnerState
			    && runnerState <= 8)
			{
				strResult = runnerStateText[runnerState];
			}
			return strResult;
		}

		private string getStealResultText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData)
		{
			string strResult = string.Empty;
            // Scans first to third base. runnerActionInfoList is indexed by the BaseId's integer
            // value, so it needs entries at those indices. Each steal adds "name base盗塁result",
            // and several steals are separated by newlines.
            for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.First; baseId <= ConstBaseballCommon.BaseId.Third; baseId++)
            {
				BaseballSceneRunnerActionInfoRawData actionInfo = atBatData.runnerActionInfoList[(int) baseId];
				if (actionInfo.m_actionType == ConstBaseballCommon.RunnerActionType.Steal)
				{
					string resultText = string.Empty;
					ConstBaseballCommon.RosterType rosterType = (ConstBaseballCommon.RosterType)atBatData.getRunnerRosterIndexFromBaseId((int)baseId);
					string playerName = string.Empty;
					// With no runner on the base, the enum name of None is printed in place of a
					// name.
					if (rosterType != ConstBaseballCommon.RosterType.None)
					{
						playerName = offenseTeamData.getRosterPlayer(rosterType).PersonalInfo.getLastName();
					}
					else
					{
						playerName = rosterType.ToString();
					}
					
					// Uses the literal BaseId table, not the TargetBaseId text ids.
					string base_Name = getBaseIdText(actionInfo.m_targetBaseId);
					switch (actionInfo.m_resultType) {
						case ConstBaseballCommon.RunnerResultType.Safe:
							resultText = "成功!";
							break;
						case ConstBaseballCommon.RunnerResultType.TouchOut:
							resultText = "失敗";
							break;
						default:
							resultText = "????";
							break;
					}
					if (strResult != string.Empty)
					{
						strResult += "\n";
					}
					strResult = strResult + playerName + " " + base_Name + "盗塁" + resultText;
				}
			}
			return strResult;
		}
		
		private string getBaseIdText(ConstBaseballCommon.BaseId baseId)
		{
			string strResult = string.Empty;
			if (m_baseIdToTextTbl.ContainsKey(baseId))
			{
				strResult = m_baseIdToTextTbl[baseId];
			}
			else
			{
				strResult = baseId.ToString();
			}
			return strResult;
		}

		private string getTargetBaseIdText(ConstBaseballCommon.TargetBaseId baseId)
		{
			string strResult = string.Empty;
			if (m_targetBaseIdToTextTbl.ContainsKey(baseId))
			{
				strResult = textManager.GetText(m_targetBaseIdToTextTbl[baseId]);
			}
			else
			{
				strResult = baseId.ToString();
			}
			return strResult;
		}


		private string getOutPlayText(int atBatOuts, int currentOuts)
		{
			string outPlayText = string.Empty;
			// Total outs are the outs made on the play plus the outs already recorded. Exactly 3
			// appends the change-of-sides label, so 2 on the play with 1 already gives
			// "3ｱｳﾄﾁｪﾝｼﾞ". No outs on the play give an empty string.
			if (atBatOuts > 0)
			{
				int outsNum = atBatOuts + currentOuts;
				outPlayText = outPlayText + outsNum.ToString() + "ｱｳﾄ";
				if (outsNum == 3)
				{
					outPlayText += "ﾁｪﾝｼﾞ";
				}
			}
			return outPlayText;
		}

		private string getEarnedSkillText(BaseballSceneAtBatData atBatData, BaseballSceneEarnedItemData earnedItemData, ConstBaseballCommon.InningSide inningSide, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData)
		{
			string text = string.Empty;
			// Writes a [SKILL] tag, then one {teamSide=…,teamPlayerIndex=…,itemId=…} group for
			// each of the first ItemNum entries of ItemList.
			text = "[SKILL]";
			for (int i = 0; i < earnedItemData.ItemNum; i++)
			{
				BaseballSceneItemData itemData = earnedItemData.ItemList[i];
				text += "{teamSide=" + itemData.TeamSide + ",teamPlayerIndex=" + itemData.m_teamPlayerIndex + ",itemId=" + itemData.Id + "}";                            
			}
			return text;
		}

		private string getSwitchPlayerText(BaseballSceneAtBatData atBatData, BaseballSceneTeamData offenseTeamData, BaseballSceneTeamData defenseTeamData)
		{
			// Builds "type from → to", with season stats in brackets when available. Fielder
			// changes add the position in parentheses, and runner changes add the replaced
			// runner's base. An unrecognised SwitchType leaves type and names empty, giving "  →
			// ".
			string strResult = string.Empty;
			string switchTypeText = string.Empty;
			string statsText = string.Empty;
			int switchFromPlayerIndex = atBatData.switchFromPlayerIndex;
			int switchToPlayerIndex = atBatData.switchToPlayerIndex;
			string switchFromPlayerText = string.Empty;
			string switchToPlayerText = string.Empty;
			switch (atBatData.SwitchType)
			{
			case Zentenix.Baseball.ConstBaseballScene.SwitchType.Batter:
				switchTypeText = "代打";
				switchFromPlayerText = offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchFromPlayerIndex).getLastName();
				switchToPlayerText = offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchToPlayerIndex).getLastName();
				if (atBatData.switchPlayerTotalStatsData != null)
				{
					int switchPlayerhitCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
					int switchPlayerabCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);
					int switchPlayerrbiCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI);
					int switchPlayerhrCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
					
					// Same guard as the template version: 3 hits in 10 at-bats give "0.300", and 0
					// at-bats give "-".
					string strBattingAverage = switchPlayerabCount > 0 ? (switchPlayerhitCount/(float)switchPlayerabCount).ToString("F3") : "-";
					statsText = "率" + strBattingAverage + " 本" + switchPlayerhrCount + " 点" + switchPlayerrbiCount;
				}
				break;
			case Zentenix.Baseball.ConstBaseballScene.SwitchType.Fielder:
				switchTypeText = "守備交代";
				ConstBaseballCommon.PosId switchPlayerpos = atBatData.SwitchPlayerPosId;
				switchTypeText = switchTypeText + " (" + getPositionText(switchPlayerpos) + ")";
				switchFromPlayerText = defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchFromPlayerIndex).getLastName();
				switchToPlayerText = defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchToPlayerIndex).getLastName();
				break;
			case Zentenix.Baseball.ConstBaseballScene.SwitchType.Pitcher:
				switchTypeText = "投手交代";
				switchFromPlayerText = defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchFromPlayerIndex).getLastName();
				switchToPlayerText = defenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchToPlayerIndex).getLastName();
				if (atBatData.switchPlayerTotalStatsData != null)
				{
					int switchPitcherGameCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME);
					int switchPitcherWinCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN);
					int switchPitcherLoseCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE);
					
					// For example, 12 games, 5 wins and 3 losses give "12試合 5勝 3敗".
					statsText = switchPitcherGameCount + "試合 " + switchPitcherWinCount + "勝 " + switchPitcherLoseCount + "敗";
				}
				break;
			case Zentenix.Baseball.ConstBaseballScene.SwitchType.Runner:
				switchTypeText = "代走";
				ConstBaseballCommon.BaseId base_Id = atBatData.getBaseIdFromRunnerRosterType((ConstBaseballCommon.RosterType)atBatData.switchFromPlayerIndex);
				if (base_Id != ConstBaseballCommon.BaseId.Invalid)
				{
					switchTypeText = switchTypeText + " " + getBaseIdText(base_Id) + "走者";
				}
				switchFromPlayerText = offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchFromPlayerIndex).getLastName();
				switchToPlayerText = offenseTeamData.getRosterPlayer((ConstBaseballCommon.RosterType)switchToPlayerIndex).getLastName();
				if (atBatData.switchPlayerTotalStatsData != null)
				{
					int switchPlayerSbCount = atBatData.switchPlayerTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB);
					statsText = switchPlayerSbCount + "盗塁";
				}
				break;
			}
			// The stats bracket is added only when statsText was filled, which requires non-null
			// switchPlayerTotalStatsData for the batter, pitcher and runner types.
			strResult = strResult + switchTypeText + " " + switchFromPlayerText + " → " + switchToPlayerText;
			if (statsText != string.Empty)
			{
				strResult = strResult + " [ｼｰｽﾞﾝ成績:" + statsText + "]";
			}
			return strResult;
		}
	}
}
