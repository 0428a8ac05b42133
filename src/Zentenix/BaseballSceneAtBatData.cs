/*
 * Models one at-bat scene of a baseball game playback. It wraps the BaseballSceneAtBatRawData
 * record given to the constructor and adds derived state that other code fills in: base
 * situations, scores, batting and fielding orders, player indexes and stats. Most properties
 * forward to the raw record. The rest combine raw fields to answer game questions, such as the
 * count after the pitch, runner results, bunt, squeeze, tag-up and infield-fly status, and the
 * inning-detail category. Several lookups go back to the owning BaseballSceneData, either to its
 * team data to turn roster indexes into players or to its atbatData list to read the next scene of
 * the same half inning. ModifyPrePostBaseSituationData and setupInfiedFlyFlag rewrite state in
 * place, so results read before those calls reflect the earlier data.
 */
namespace Zentenix {
	/// <summary>
	/// The public fields are the state that other code assigns after construction. Most properties
	/// forward to rawData, so an instance made with the parameterless constructor throws a
	/// NullReferenceException from any forwarding property until rawData is set by the two-argument
	/// constructor.
	/// </summary>
	[System.Serializable]
	public class BaseballSceneAtBatData {
		/// <summary>
		/// Assigned only in the two-argument constructor and never replaced afterwards. Every
		/// forwarding property such as SceneType, BallCount or RunnerToGoList dereferences it.
		/// </summary>
		private BaseballSceneAtBatRawData rawData; // データ元
		// シーンハッシュ値
		public int SceneHash; // シーンハッシュ値
		// 攻守交替したら true
		public bool isReversal; // 攻守交替したら true
		// ゲーム終了したら true
		public bool isGameSet;
		// サヨナラなら true
		public bool isSayonara;
		// Plus:「ファインプレー」などの&para;結果によるアウトの増加加算分
		public int Outs; // Plus:「ファインプレー」などの&para;結果によるアウトの増加加算分
						 
		/// <summary>
		/// getDefenseRosterIndexFromPositionId indexes this array by the integer value of a PosId.
		/// It returns -1 while the array is null or empty, so the array must cover every one of the
		/// nine field positions once it is assigned.
		/// </summary>
		public int[] defenseFieldingOrder = null;// 事前打順から 守備ポジション => 打席ID に変換可能
		/// <summary>
		/// Indexed by a zero-based batting order number taken from BattingOrderNo or a base slot,
		/// and gives a roster index. playerStatsData reads (BattingOrderNo + i) % 9, so it needs at
		/// least nine entries. getBattingOrderNoFromRosterIndex searches it from the start and
		/// returns the first matching index.
		/// </summary>
		public int[] offenseBattingOrder = null; // インデックスはプレイヤー打順からで、そのIDに入っているのがその打順の選手（実際は1~9で使われる）
												 // 統計データ
		public BaseballSceneStatsData batterTotalStatsData;
		/// <summary>
		/// The constructor creates the batter and pitcher total and today stats objects. Callers
		/// can rely on these four being non-null after the two-argument constructor.
		/// </summary>
		public BaseballSceneStatsData batterTodayStatsData;
		public BaseballSceneStatsData pitcherTotalStatsData;
		public BaseballSceneStatsData pitcherTodayStatsData; 
		/// <summary>
		/// Not created by either constructor, so it stays null until some other code assigns it.
		/// </summary>
		public BaseballSceneStatsData switchPlayerTotalStatsData;
		/// <summary>
		/// Starts as an empty list. Each instance gets its own list, so adding to one scene does
		/// not affect another.
		/// </summary>
		public System.Collections.Generic.List<BaseballScenePotentialActuatedData> PotentialActuatedDataList = new System.Collections.Generic.List<BaseballScenePotentialActuatedData>();
		
		// チームヒット本数（打撃を入れた前のカウント数）
		public int[] m_teamHitCountList = new int[2];
		// チームエラー本数（打撃を入れた前のカウント数）
		public int[] m_teamErrorCountList = new int[2];
		/// <summary>
		/// Four slots: slot 0 is the batter, slots 1 to 3 are first, second and third base. Each
		/// holds the batting order number of the player there, or -1 when empty. isExistRunner,
		/// HasRunner and getRunnerRosterIndexFromBaseId all treat any value &gt;= 0 as an occupied
		/// slot.
		/// </summary>
		public int[] preBaseSituationData = new int[4];
		/// <summary>
		/// Same four-slot layout as the pre array, describing the bases after the scene.
		/// ModifyPrePostBaseSituationData replaces both arrays with newly built ones, so references
		/// taken earlier through PreBaseSituation or PostBaseSituation keep the old contents.
		/// </summary>
		public int[] postBaseSituationData = new int[4];
		/// <summary>
		/// Two entries indexed by the integer value of a TeamSide or an InningSide. The GetPreScore
		/// and GetPostScore overloads cast the enum directly, with no range check.
		/// </summary>
		public int[] preScoreData = new int[2];
		public int[] postScoreData = new int[2];

		/// <summary>
		/// Both default to -1. DefensiveFielder uses the pair only on a Fielder switch scene.
		/// Runner compares every runner against switchFromPlayerIndex whatever the scene type, and
		/// substitutes switchToPlayerIndex on a match.
		/// </summary>
		public int switchFromPlayerIndex = -1; // 交替選手(交替スキルがある場合、交替前の「交替される選手」)
		public int switchToPlayerIndex = -1; // 交替スキルがある場合、交替後の「交替するプレイヤー」
		/// <summary>
		/// Roster indexes used to look up the pitcher in the defense team and the batter in the
		/// offense team. They default to -1. Pitcher, Batter, the short names and CurrentPitcher or
		/// CurrentBatter all read them without a range check.
		/// </summary>
		public int pitcherIndex = -1;
		public int batterIndex = -1;

		/// <summary>
		/// The +1 offset leaves slot 0 empty, so an id of None lands on it.
		/// </summary>
		public int[][] m_teamBattingOrderList = new int[2][]; // 打順：実際のプレイヤーの格納位置は打順IDの +1 位置 (0 は、不要 意図：打順IDが ConstBaseballCommon.BattingOrder.None = 0 で来た際に、 0 で素早く判定できるようにするのに使う)
		/// <summary>
		/// Both outer arrays start with two null rows, one per team side. The inner arrays must be
		/// assigned before GetRosterTypeFromBattingOrder, GetPositionIdFromRosterType or
		/// GetRosterTypeFromPositionId run, or those methods throw.
		/// </summary>
		public int[][] m_teamFieldingOrderList = new int[2][]; // ポジションごとの事前打席ID：チームごとの実際のプレイヤーの格納位置は打席IDの +1 位置(0 は、不要 意図：打席IDが ConstBaseballCommon.PrePosId.None = -1 で来た際に、 0 で素早く判定できるようにするのに使う)
		/// <summary>
		/// Both lists start empty for each instance and are filled by other code.
		/// </summary>
		public System.Collections.Generic.List<BaseballSceneMatchPointData> StreakPlayerRecordInfoList = new System.Collections.Generic.List<BaseballSceneMatchPointData>();	// psyPlayerStat詰め替え用
		public System.Collections.Generic.List<BaseballSceneMatchPointData> StreakAtBatRecordInfoList = new System.Collections.Generic.List<BaseballSceneMatchPointData>();	// psyPlayerStat詰め替え用
		/// <summary>
		/// Starts with two null entries, one per team side. GetUniformDirtCount dereferences the
		/// entry for the requested side with no null check, so both must be set before that call.
		/// </summary>
		public BaseballSceneTeamUniformDirtInfo[] TeamUniformDirtInfoList = new BaseballSceneTeamUniformDirtInfo[2];

		/// <summary>
		/// Leaves rawData, sceneData and the stats objects null. It also leaves the base arrays at
		/// their default zeros rather than -1, so isExistRunner would report every slot as occupied
		/// until the arrays are replaced.
		/// </summary>
		public BaseballSceneAtBatData(){}

		/// <summary>
		/// Stores the raw record and the owning scene data, marks all pre and post base slots empty
		/// with -1, and creates the four batter and pitcher stats objects. The scene data reference
		/// is what the next-scene lookups and all player lookups use later.
		/// </summary>
		public BaseballSceneAtBatData( BaseballSceneAtBatRawData raw, BaseballSceneData sceneData){
			rawData	 = raw;
			this.sceneData = sceneData;

			int preBaseSituationDataLength = preBaseSituationData.Length;
			for (int i = 0; i < preBaseSituationDataLength; i++) {
				preBaseSituationData[i] = -1;
			}
			// Both arrays are created with four slots, so the pre length bounds the post loop as
			// well.
			for (int i = 0; i < preBaseSituationDataLength; i++) {
				postBaseSituationData[i] = -1;
			}

			// 統計データを作る
			batterTotalStatsData = new BaseballSceneStatsData();
			batterTodayStatsData = new BaseballSceneStatsData();
			pitcherTotalStatsData = new BaseballSceneStatsData();
			pitcherTodayStatsData = new BaseballSceneStatsData();
		}	

		/** JSONデータ元の `atbat_data` メンバを参照している`baseball_scene` メンバのインデックス */
		public int SourceDataIndex { get { return rawData.sourceDataIndex; } }
		/// <summary>
		/// Plain storage with no logic here; it is whatever other code assigns.
		/// </summary>
		public int RandomSeed{get;set;}

		public int SceneId{ get { return rawData.sceneId; } }
		/// <summary>
		/// A zero-based batting order number. getNextBattingOrder keeps results in 0 to 8, and
		/// playerStatsData and offenseBattingOrder use it as an index.
		/// </summary>
		public int BattingOrderNo{get; set;}

		public System.Collections.Generic.List<BaseballScenePointData> RecordPointData{ get ; private set; } // 得点経過の情報
		public System.Collections.Generic.List<BaseballSceneComboData> ComboPointData{ get ; private set; } // 得点経過の情報
		/// <summary>
		/// Most derived logic branches on this value. Pitbat is a single pitch, Batted is a ball
		/// put in play (fair or foul), and Switch is a substitution. Other values fall through to
		/// the default branches, which mostly give false, None or the unchanged input.
		/// </summary>
		public Zentenix.Baseball.ConstBaseballScene.SceneType SceneType { get { return rawData.sceneType; } }

		// 現在の回数
		public int InningNo {get;set; }

		// 現在の表裏
		public ConstBaseballCommon.InningSide InningSide{get; set;}
		
		// 現在チームサイド
		public ConstBaseballCommon.TeamSide TeamSide {
			// The team at bat: the visitor in the top half, the home team in the bottom. Every
			// player lookup in this class uses it to pick the offense team data, and its opposite
			// through GetOppositeTeamData to pick the defense.
			get { 
				return InningSide == ConstBaseballCommon.InningSide.Top ? ConstBaseballCommon.TeamSide.Visitor : ConstBaseballCommon.TeamSide.Home; 
			}
		}
		/// <summary>
		/// Gives the same result as TeamSide for every InningSide.
		/// </summary>
		public ConstBaseballCommon.TeamSide OffenseTeamSide{
			get { 
				return InningSide == ConstBaseballCommon.InningSide.Top ? ConstBaseballCommon.TeamSide.Visitor : ConstBaseballCommon.TeamSide.Home; 
			}
		}
		/// <summary>
		/// The opposite of OffenseTeamSide: home in the top half, visitor in the bottom.
		/// </summary>
		public ConstBaseballCommon.TeamSide DefenseTeamSide{
			get { 
				return InningSide == ConstBaseballCommon.InningSide.Top ? ConstBaseballCommon.TeamSide.Home: ConstBaseballCommon.TeamSide.Visitor; 
			}
		}

		/// <summary>
		/// Counts before this pitch, straight from the raw record. The Post properties below derive
		/// the counts after the pitch.
		/// </summary>
		public int BallCount {get{ return rawData.ballCount; } }
		public int StrikeCount {get{ return rawData.strikeCount; } }

		/// <summary>
		/// Outs before the scene. Outs, the field, holds the outs the scene adds, and PostOutCount
		/// clamps their sum to 0 to 3.
		/// </summary>
		public int OutCount { get; set; }
		// この時のボールカウント
		public int PreBallCount{ get{ return rawData.ballCount;}}
		// この時のボールカウント
		public int PostBallCount{
			// Only Pitbat scenes change the ball count. Batted and other scenes return the count
			// from before the pitch.
			get{ 
				// For example, a Pitbat Ball on a 2-1 count returns 3, and a Pitbat Walk on 3-2
				// returns 4. A Batted scene on the same count returns 2.
				int ballCount = PreBallCount;
				switch (SceneType) {
				case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
					switch( PitBatResult) {
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall:
						++ballCount;
						break;
					}
					break;
				}
				return ballCount;
			}
		}
		// この時のストライクカウント
		public int PreStrikeCount{ get{ return StrikeCount;}}
		// この時のストライクカウント
		public int PostStrikeCount{
			get{ 
				// For example, a Pitbat Strike on a 1-1 count returns 2, and a StrikeOut on 1-2
				// returns 3. Pitbat results outside the three listed ones, such as Ball, keep the
				// strike count unchanged.
				int strikeCount = PreStrikeCount;
				switch (SceneType) {
				case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:			// 投球
					switch( PitBatResult) {
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
					case Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
						++strikeCount;
						break;
					}
					break;
				case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:			// 打球 
					// Foul balls add a strike. A bunt foul always counts, even with two strikes,
					// while a swinging foul stops at 2. For example, a 0-2 swinging foul stays at
					// 2 and a 0-2 bunt foul becomes 3.
					if (BattedResultInfo.IsFoulZone) {	// ファール
						if (BattedResultInfo.BattedSwingType == Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt) { // バント
							++strikeCount;
						} else {
							// ストライク数が２の状態の時は入れない
							if (strikeCount < 2) ++strikeCount;
						}
					}
					break;
				}
				return strikeCount;
			}
		}
		// この時のアウトカウント
		public int PreOutCount{ get{ return OutCount;}}
		// この時のアウトカウント
		public int PostOutCount{ get{ return UnityEngine.Mathf.Clamp(OutCount + Outs,0,3);}}

		// 次のランナーの進塁予定ベース
		public int[] RunnerToGoList { get { return rawData.runnerToGoData; } }
		// ランナーの開始位置
		public int[] RunnerStartList { get { return rawData.runnerStartData; } }
		// ランナーの結果
		public Zentenix.Baseball.ConstBaseballScene.RunnerResultType[] RunnerResultList { get { return rawData.runnerResultData; } }
		// 盗塁の結果
		public Zentenix.Baseball.ConstBaseballScene.StealResultType[] StealResultList { get { return rawData.stealResultData; } }
		// 場面前の状態
		public int[] PreBaseSituation {get{return preBaseSituationData;}}
		// 場面後の状態
		public int[] PostBaseSituation {get{return postBaseSituationData;}}

		/**
		 * 同じ攻撃側で次の交代以外のATBATのインデックスを取得する（攻守交代したら -1）
		 */
		private int GetNextSceneIdExclusiveSwitch(int i, ConstBaseballCommon.TeamSide teamSide) {
			// Scans forward from index i. It stops at the first entry for the other team side,
			// which means the half inning is over, so the search returns -1 even if later entries
			// would match.
			for (int j = i + 1; j < sceneData.atbatData.Count; j++) {
				// A switch scene of the same side is skipped rather than ending the search, so
				// several substitutions in a row are passed over until a pitch or batted scene is
				// found.
				if (sceneData.atbatData[j].TeamSide != teamSide) {
					// 攻守交代したら-1
					return -1;
				} else if (sceneData.atbatData [j].SceneType != Baseball.ConstBaseballScene.SceneType.Switch) {
					// 交代以外なら
					return j;
				}
			}
			// Also reached when i is the last index or the list runs out with only switch scenes
			// left.
			return -1;
		}

		/**場面前の得点圏の有無を返却*/
		public bool IsScoringPosition{ get{	int[] postData = PreBaseSituation; return (postData[2] >= 0 || postData[3] >= 0);	}}

		// ピッチャーの体力ゲージ
		public int PitcherStrength { get { return rawData.pitcherStrength; } }
		// 変化球の種類
		public ConstBaseballCommon.BreakingBallType BreakingBallType { get { return rawData.breakingBallType; } }
		// 投球レベル
		public int PitchedBallLevel { get { return rawData.pitchedBallLevel; } }
		// コースX
		public int PitchedCourseX { get { return rawData.pitchedCourseX; } }
		// コースY
		public int PitchedCourseY { get { return rawData.pitchedCourseY; } }

		// キロ速度
		public int BallSpeedKm { get { return rawData.ballSpeed; } }
		
		// １球の球数
		public int PitchCount {get{ return rawData.pitchCount;}}

		// スイングタイプ
		public Zentenix.Baseball.ConstBaseballScene.SwingType SwingType { get { if( IsBunt ){ return Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt; } return rawData.swingType; } }
		// 投打結果
		public Zentenix.Baseball.ConstBaseballScene.PitBatType PitBatResult { get { return rawData.pitBatResult; } }
		// 投打結果のプラス
		public ConstBaseballCommon.PlusResult PitBatPlusResult { get { return rawData.pitBatPlusResult; } }
		// ヒットかどうか
		public bool IsHit { get { return rawData.isHit; } }
		// バントかどうか
		public bool IsBunt {get{ return isBunt(); }}
		// ホームランかどうか
		public bool IsHR {get{ return isHomerun();	}	}
		// 犠牲フライの種類
		public Zentenix.Baseball.ConstBaseballScene.SacrificeType SacrifyType { get { return rawData.sacrifyType; } }
		// インフィールドフライかどうか
		public bool IsInfieldFly { get; private set; }

		// 打撃結果の詳細
		public BaseballSceneBattedResultInfo BattedResultInfo { get { return rawData.battedResultInfo; } }

		// スクィズプレーかどうか
		public bool IsSqueezePlay {get{	return isSqueezePlay();	}	}
		// タッチアッププレーかどうか
		public bool IsTagUpPlay {get{	return isTagUpPlay(); }	}
		// 攻守交替かどうか
		public bool IsReversal { get { return isReversal; } }
		// 回終了かどうか
		public bool IsInningChange { get { return OutCount + Outs >= 3; } }

		/// <summary>
		/// Both only expose flags that other code assigns; nothing in this class sets them.
		/// </summary>
		public bool IsGameSet { get { return isGameSet; } }
		public bool IsWalkOff { get { return isSayonara; } }

		// 得点数
		public int Run { get { return rawData.run; } }	
		// 打点数
		public int RunBattedIn { get { return rawData.runBattedIn; } }	
		// 帰塁数
		public int RunsArrowed { get { return rawData.runsArrowed; } }

		/// <summary>
		/// Forwarded from the raw record with no calculation here.
		/// </summary>
		public int EarnedRun { get { return rawData.earnedRun; } }

		// 交代の種類
		public Zentenix.Baseball.ConstBaseballScene.SwitchType SwitchType { get { return rawData.switchType; } }
		// 交代された選手の交代前の打順
		public int SwitchBattingOrder { get { return rawData.switchBattingOrder; } }
		// 交代で交代された対象のプレイヤー番号
		public int SwitchPlayerIndex { get { return rawData.switchPlayerIndex; } }
		// 交代された選手のポジション番号
		public ConstBaseballCommon.PosId SwitchPlayerPosId { get { return rawData.switchPlayerPosId; } }
		/// <summary>
		/// Both casts take the index as-is with no range check. The default -1 is cast as well.
		/// </summary>
		public ConstBaseballCommon.RosterType CurrentPitcher {  get { return (ConstBaseballCommon.RosterType)pitcherIndex; } }	// pitcherIndexは１始まり
		public ConstBaseballCommon.RosterType CurrentBatter { get { return (ConstBaseballCommon.RosterType)batterIndex; } }		// batterIndexは１始まり
		// 獲得称号データ
		public BaseballSceneEarnedItemData EarnedItemData { get { return rawData.earnedItemData; } }

		// チーム練習実行情報
		public System.Collections.Generic.List<BaseballSceneTeamTrainingExecData> TeamTrainingExecDataList { get { return rawData.m_teamTrainingExecDataList; } }

		/// <summary>
		/// getMatchPointDataList filters this list by inning phase. The list is read from the raw
		/// record each time, not copied.
		/// </summary>
		public System.Collections.Generic.List<BaseballSceneMatchPointData> MatchPointDataList { get { return rawData.MatchPointDataList; } }
		// 守備ベースカバーポジション番号
		public ConstBaseballCommon.PosId[] baseCoverFielderPosList{get{return rawData.m_baseCoverFielderPosList;}}
		// 野手送球情報リスト
		public System.Collections.Generic.List<BaseballSceneFielderThrowingInfoRawData> fielderThrowingInfoList{get{return rawData.m_fielderThrowingInfoList;}}
		// 守備シフト情報
		public BaseballSceneFielderShift FielderShift {
			get {
				return rawData.m_fielderShift;
			}
		}
		// ランナー移動情報リスト
		public System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> runnerActionInfoList{get{return rawData.m_runnerActionInfoList;}}

		// 今日の打撃結果の履歴全体
		public System.Collections.Generic.List<BaseballSceneData.DetailedResultData> TodaysBattedRecord { get {
				// Builds a new list on each call from the batter's detailed result history in
				// sceneData, choosing the visitor or home table by the batter's team side. Only
				// entries with a scene id lower than this scene are kept. For example, at scene 40
				// a history of 12, 25, 40 and 51 gives 12 and 25. Batter must resolve to a player,
				// because its TeamSide and PlayerId are read without a null check.
				System.Collections.Generic.List<BaseballSceneData.DetailedResultData> list = new System.Collections.Generic.List<BaseballSceneData.DetailedResultData>();
				var side = Batter.TeamSide;
				var id = Batter.PlayerId;
				if (side == ConstBaseballCommon.TeamSide.Visitor) {
					if (sceneData.DetailedResultHistoryVisitor.ContainsKey(id)) {
						var detailedResultDataList = sceneData.DetailedResultHistoryVisitor[id];
						foreach (var detailedResultData in detailedResultDataList) {
							if (detailedResultData.sceneId < this.SceneId) list.Add(detailedResultData);
						}
					}
				} else {
					if (sceneData.DetailedResultHistoryHome.ContainsKey(id)) {
						var detailedResultDataList = sceneData.DetailedResultHistoryHome[id];
						foreach (var detailedResultData in detailedResultDataList) {
							if (detailedResultData.sceneId < this.SceneId) list.Add(detailedResultData);
						}
					}
				}
				return list;
			} }

		/// <summary>
		/// Set only by the two-argument constructor. The next-scene search, player lookups and
		/// today's batting record all go through it.
		/// </summary>
		public BaseballSceneData sceneData { get;private set; }

		// 打撃シーンかどうか 
		public bool IsPlayBattersBox {
			get {
				// True for Pitbat and Batted scenes, the only scene types in which a batter is in
				// the box.
				if (this.SceneType == Baseball.ConstBaseballScene.SceneType.Batted || this.SceneType == Baseball.ConstBaseballScene.SceneType.Pitbat) {
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// The TeamSide and InningSide overloads index the same array by the enum's integer value.
		/// They agree only where the two enums share numbering.
		/// </summary>
		public int GetPreScore (ConstBaseballCommon.TeamSide teamSide) {
			return preScoreData [(int)teamSide];
		}
		public int GetPreScore (ConstBaseballCommon.InningSide inningSide) {
			return preScoreData [(int)inningSide];
		}
		public int GetPostScore (ConstBaseballCommon.TeamSide teamSide) {
			return postScoreData [(int)teamSide];
		}
		public int GetPostScore (ConstBaseballCommon.InningSide inningSide) {
			return postScoreData [(int)inningSide];
		}
		
		/// <summary>
		/// getScore and getPostScore both read postScoreData by a raw integer index.
		/// </summary>
		public int getScore (int inningSide) {
			return this.postScoreData [inningSide];
		}

		public int getPostScore (int inningSide) {
			return this.postScoreData [inningSide];
		}
		
		/// <summary>
		/// Checks the batter slot only: the batter must be headed to base 4 with a Homein result.
		/// Runners on base who scored do not count.
		/// </summary>
		public bool isHomerun () {
			if (RunnerToGoList [0] == 4 && RunnerResultList [0] == Baseball.ConstBaseballScene.RunnerResultType.Homein) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only the BuntAfter2strikes plus result counts. A plain Bunt plus result returns false.
		/// </summary>
		public bool isBuntFailed () {
			if (PitBatPlusResult == ConstBaseballCommon.PlusResult.BuntAfter2strikes) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Counts Homein results across all four slots, the batter included. For example, Homein,
		/// Stay, Homein and Homein give 3.
		/// </summary>
		private int getRunsFromRunnerResult (Baseball.ConstBaseballScene.RunnerResultType[] runnerResultList) {
			int runs = 0;
			for (int i = 0; i < runnerResultList.Length; i++) {
				if (runnerResultList [i] == Baseball.ConstBaseballScene.RunnerResultType.Homein) {
					runs++;
				}
			}
			return runs;
		}
		
		/// <summary>
		/// Counts Fout and Tout results across all four slots. Every other result, including None,
		/// adds nothing.
		/// </summary>
		private int getOutsFromRunnerResult (Baseball.ConstBaseballScene.RunnerResultType[] runnerResultList) {
			int outs = 0;
			int len = runnerResultList.Length;
			for (int i = 0; i < len; i++) {
				switch (runnerResultList [i]) {
				case Baseball.ConstBaseballScene.RunnerResultType.Fout:
				case Baseball.ConstBaseballScene.RunnerResultType.Tout:
					outs++;
					break;
				}
			}
			return outs;
		}

		/// <summary>
		/// Returns -1 for an empty base slot, and otherwise the raw target base for that slot.
		/// runnerId must be 0 to 3, because it indexes both four-slot arrays.
		/// </summary>
		public int getTargetBaseIdFromRunnerId(int runnerId){
			int[] preBaseSituation = PreBaseSituation;
			int targetId = -1;
			if (preBaseSituation[runnerId] >= 0) {
				targetId = RunnerToGoList[runnerId];
			}
			return targetId;
		}

		// RunnerId（0:到達対象/1-3:塁のランナー）が移動かどうか
		public bool isMoveOnRunner (int runnerId) {
			int targetId = getTargetBaseIdFromRunnerId(runnerId);
			// Index is the runner's current base. A target higher than that base means the runner
			// advances, and -1 from an empty base is never higher.
			if (targetId > runnerId) {
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Resets IsInfieldFly first, so calling it again re-evaluates from current state. It reads
		/// OutCount, Outs, both base arrays, RunnerResultList and BattedResultInfo, so all of these
		/// must be final before the call. getInningDetailTypeOfHitting depends on the flag it sets.
		/// </summary>
		public void setupInfiedFlyFlag () {
			IsInfieldFly = false;
			int[] preBase = PreBaseSituation;
			int[] postBase = PostBaseSituation;
			// Skips the check with two outs already. It also skips it unless first and second are
			// both occupied, since the condition reduces to first or second being empty. For
			// example, runners on first and second with one out pass this check.
			if (OutCount >= 2 || (preBase[1] < 0 || preBase[2] < 0) && (preBase[1] < 0 || preBase[2] < 0 || preBase[3] < 0)) {
				return;
			}
			// Only plays that add exactly one out qualify. A fly that turned into a double play
			// does not count.
			if (this.Outs != 1) {
				return;
			}
			// Only Batted scenes go past this switch. Pitbat and other scene types leave
			// IsInfieldFly false.
			ConstBaseballCommon.BattedBallType battedBallType;
			ConstBaseballCommon.PosId posId;
			switch (SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
				if (BattedResultInfo.IsFoulZone)
					return;
				battedBallType = BattedResultInfo.BattedBallType;
				posId = BattedResultInfo.BattedBallPosId;
				switch (posId) {
				case ConstBaseballCommon.PosId.First:
				case ConstBaseballCommon.PosId.Second:
				case ConstBaseballCommon.PosId.Third:
				case ConstBaseballCommon.PosId.Shortstop:
					// Requires a fair fly swung at and caught for the batter's out, fielded by an
					// infielder, with no runner changing base.
					if (
					(battedBallType == ConstBaseballCommon.BattedBallType.Fly) && 
					(BattedResultInfo.BattedSwingType == Baseball.ConstBaseballScene.SwingType.Swing) && 
					(RunnerResultList [0] == Baseball.ConstBaseballScene.RunnerResultType.Fout) && 
							preBase [1] == postBase [1] && 
							preBase [2] == postBase [2] && 
							preBase [3] == postBase [3]
						) {
						IsInfieldFly = true;
					}
					break;
				}
				break;
			}
			
		}
		
		/// <summary>
		/// Every Batted scene ends the plate appearance. Pitbat ends it except for the four pitch
		/// results below. Switch and other scene types return false.
		/// </summary>
		public bool isFinishBattedScene () {
			bool isFinishBattedScene = false;
			switch (SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
				isFinishBattedScene = true;
				break;
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
				switch (PitBatResult) {
				case Baseball.ConstBaseballScene.PitBatType.Ball:
				// Ball, passed ball, strike and wild pitch keep the batter at the plate. Every
				// other pitch result ends the plate appearance.
				case Baseball.ConstBaseballScene.PitBatType.PassedBall:
				case Baseball.ConstBaseballScene.PitBatType.Strike:
				case Baseball.ConstBaseballScene.PitBatType.WildPitch:
					break;
				default:
					isFinishBattedScene = true;
					break;
				}
				break;
			}
			return isFinishBattedScene;
		}
		
		/// <summary>
		/// For example, with runners on first and second, baseId 2 gives true and baseId 3 gives
		/// false.
		/// </summary>
		public bool isFilledToBaseId (int baseId) {
			// 現在の先頭ベースからbaseIdまで埋まっているかどうか
			int[] preBase = PreBaseSituation;
			bool isFilled = true;
			// Checks every base from baseId down to first. baseId 0 or lower always yields true.
			for (int i = baseId; i >= 1; i--) {
				if (preBase [i] < 0) {
					isFilled = false;
					break;
				}
			}
			return isFilled;	
		}
		/// <summary>
		/// Returns the first base, checked from third down to first, that is occupied and whose
		/// runner result is Stay or Tout. It returns -1 when no such runner exists. The batter slot
		/// 0 is never checked.
		/// </summary>
		public int getBaseOfTopOutRunner () {
			int[] preBase = PreBaseSituation;
			// RunnerResultが「そのまま」or「アウト」であり一塁側から優先的に
			for (int i = 3; i >= 1; i--) {
				if (preBase [i] >= 0) {
					if (this.RunnerResultList [i] == Baseball.ConstBaseballScene.RunnerResultType.Stay ||
						this.RunnerResultList [i] == Baseball.ConstBaseballScene.RunnerResultType.Tout) {
						return i;
					}
				}
			}
			return -1;
		}
		
		// 次にバッターボックスに来る打順を返す
		public int getNextBattingOrder () {
			// For example, a Batted scene with BattingOrderNo 8 increments to 9, which wraps to 0.
			// A Pitbat Ball with BattingOrderNo 3 stays 3. Switch scenes take the default branch
			// and keep the number.
			int battingOrderNo = BattingOrderNo;
			switch (SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
				battingOrderNo++;
				break;
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
				switch (PitBatResult) {
				case Baseball.ConstBaseballScene.PitBatType.Ball:
				case Baseball.ConstBaseballScene.PitBatType.PassedBall:
				case Baseball.ConstBaseballScene.PitBatType.Strike:
				case Baseball.ConstBaseballScene.PitBatType.WildPitch:
					break;
				default:
					battingOrderNo++;
					break;
				}
				break;
			default:
				break;
			}
			// The order wraps to 0 after reaching 9, so valid results are 0 to 8. A pitch that
			// doesn't end the plate appearance keeps the same number.
			if (battingOrderNo >= 9) {
				battingOrderNo = 0;
			}
			return battingOrderNo;
		}

		/// <summary>
		/// Returns false when there is no batted result info, which is possible on non-batted
		/// scenes.
		/// </summary>
		public bool isFinePlay () {
			bool result = false;
			if (BattedResultInfo != null) {
				result = BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay;
			}
			return result;
		}

		/// <summary>
		/// True for a catching or throwing error in the batted result. It is false when there is no
		/// batted result info.
		/// </summary>
		public bool isError () {
			bool result = false;
			if (BattedResultInfo != null) {
				switch (BattedResultInfo.m_battedFieldingResultType) {
				case ConstBaseballCommon.BattedFieldingResultType.ErrorCatch:
				case ConstBaseballCommon.BattedFieldingResultType.ErrorThrow:
					result = true;
					break;
				default:
					result = false;
					break;
				}
				return result;
			}
			return false;
		}

		// 送球結果から送球情報を探す
		public BaseballSceneFielderThrowingInfoRawData getThrowingInfo (ConstBaseballCommon.ThrowingResult throwingResult) {
			// Returns the first throw whose result matches, or null when none matches.
			// IsErrorThrowOver relies on the null to mean no such throw.
			for (int i = 0; i < fielderThrowingInfoList.Count; i++) {
				if (fielderThrowingInfoList [i].m_throwingResult == throwingResult) {
					return fielderThrowingInfoList [i];
				}
			}
			return null;
		}

		/// <summary>
		/// True when any throw in the list has the ErrorOver result.
		/// </summary>
		public bool IsErrorThrowOver {
			get { return (getThrowingInfo( ConstBaseballCommon.ThrowingResult.ErrorOver) != null); }
		}
		
		/// <summary>
		/// Unlike the IsHit property, this ignores the raw hit flag outside Batted scenes, so a
		/// Pitbat scene always gives false.
		/// </summary>
		public bool isHit () {
			bool isHit = false;
			switch (SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:
				isHit = IsHit;
				break;
			}
			return isHit;
		}
		
		public bool isBunt () {
			// Bunt status needs batted result info. Without it the result is always false,
			// whatever the plus result says.
			if (BattedResultInfo != null) {
				return this.PitBatPlusResult == ConstBaseballCommon.PlusResult.Bunt || this.PitBatPlusResult == ConstBaseballCommon.PlusResult.BuntAfter2strikes;
			}
			return false;
		}
		
		// バッターもしくは走者のバントかどうか
		public bool IsBatterBunt () {
			// For Pitbat, a bunt plus result counts, as does a failed steal where the runner on
			// third was heading home (BaseId.Num). For Batted, a bunt swing type or a bunt plus
			// result counts. Switch and other scenes give false. The Pitbat steal case reads
			// runnerActionInfoList at the Third index, so the list must have at least four
			// entries.
			bool isBunt = false;
			switch (SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
                isBunt = PitBatPlusResult == ConstBaseballCommon.PlusResult.Bunt 
                    || PitBatPlusResult == ConstBaseballCommon.PlusResult.BuntAfter2strikes 
					|| (PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail && runnerActionInfoList[ (int)ConstBaseballCommon.BaseId.Third ].TargetBaseId == ConstBaseballCommon.BaseId.Num);
				break;
			case Baseball.ConstBaseballScene.SceneType.Batted:
                isBunt = ((this.BattedResultInfo != null) && (this.BattedResultInfo.m_battedSwingType == Baseball.ConstBaseballScene.SwingType.Bunt)) 
                    || ((PitBatPlusResult == ConstBaseballCommon.PlusResult.Bunt) 
                    || (PitBatPlusResult == ConstBaseballCommon.PlusResult.BuntAfter2strikes));
				break;
			default:
				isBunt = false;
				break;
			}
			return isBunt;
		}
		
		/// <summary>
		/// Checks third, second and first. The batter slot 0 is not checked, so only runners on
		/// base can produce a tag-up.
		/// </summary>
		public bool isTagUpPlay () {
			for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Third; baseId >= ConstBaseballCommon.BaseId.First; baseId--) {
				if (runnerActionInfoList [(int)baseId].ActionType == ConstBaseballCommon.RunnerActionType.TagUp) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// IsSqueezePlay, GetBuntType and the bunt detail logic all go through this method. It
		/// needs both a bunt and the runner on third targeting home.
		/// </summary>
		public bool isSqueezePlay () {
			if (IsBatterBunt ()) {
				// A bunt is a squeeze when the runner from third goes home.
				if (runnerActionInfoList [(int)ConstBaseballCommon.BaseId.Third].TargetBaseId == ConstBaseballCommon.BaseId.Num) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// BattedResultInfo is dereferenced first, so it must be non-null even for the
		/// strikeout-with-bunt case. Squeeze takes priority over Safety. Safety needs all three
		/// base runner slots to have RosterType None. A bunt that is neither stays Sacrifice, and a
		/// non-bunt gives None.
		/// </summary>
		public ConstBaseballCommon.BuntType GetBuntType () {
			ConstBaseballCommon.BuntType buntType = ConstBaseballCommon.BuntType.None;
			if (BattedResultInfo.BattedSwingType == Baseball.ConstBaseballScene.SwingType.Bunt || (PitBatResult == Baseball.ConstBaseballScene.PitBatType.StrikeOut && SwingType == Baseball.ConstBaseballScene.SwingType.Bunt)) {
				buntType = ConstBaseballCommon.BuntType.Sacrifice;
				if (isSqueezePlay ()) {
					buntType = ConstBaseballCommon.BuntType.Squeeze;
				} else if (runnerActionInfoList [(int)ConstBaseballCommon.BaseId.Third].RosterType == ConstBaseballCommon.RosterType.None && runnerActionInfoList [(int)ConstBaseballCommon.BaseId.Second].RosterType == ConstBaseballCommon.RosterType.None && runnerActionInfoList [(int)ConstBaseballCommon.BaseId.First].RosterType == ConstBaseballCommon.RosterType.None) {
					buntType = ConstBaseballCommon.BuntType.Safety;
				}
			}
			return buntType;
		}

		/// <summary>
		/// Scans third down to first, so the result is ordered from the highest base. The batter
		/// slot 0 is excluded. A new list is returned on each call, and it is empty when nothing
		/// matches.
		/// </summary>
		public System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> GetRunnerActioInfoList(ConstBaseballCommon.RunnerActionType actionType, ConstBaseballCommon.RunnerResultType resultType) {
			System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> cardList = new System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData>();
			for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Third; baseId >= ConstBaseballCommon.BaseId.First; baseId-- ) {
				var currRunnerActionInfo = runnerActionInfoList[(int)baseId];
				if (currRunnerActionInfo.ActionType == actionType && currRunnerActionInfo.ResultType == resultType) {
					cardList.Add(currRunnerActionInfo);
				}
			}
			return cardList;
		}

				// タッチアップがあり攻撃を終えた直後であるか？
		public bool isToutchUpSituation () {
			// フライ？
			if (this.SceneType != Baseball.ConstBaseballScene.SceneType.Batted) return false;
			// Only Batted scenes with fewer than two outs and a non-grounder qualify. It is then
			// true if third was occupied before the play, or if any runner on base has a target
			// beyond its current base. For example, a runner on first with RunnerToGoList[1] = 2
			// gives true.
			if (this.OutCount >= 2) {
				return false;
			}
			if (this.BattedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Grounder) {
				return false;
			}
			// 三塁にランナーがいるか、これから進塁するランナーがいるか
			int[] preBase = PreBaseSituation;
			if (preBase[3] >= 0) {
				return true;
			}
			for (int i = 1; i <= 3; i++) {
				if (preBase[i] >= 0 && RunnerToGoList[i] > i) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Needs a Batted scene with fewer than two outs, a grounder fielded at any infield
		/// position (pitcher and catcher included), and a runner on first before the play.
		/// </summary>
		public bool isForceOutDoublePlaySituation () {
			if (this.SceneType != Baseball.ConstBaseballScene.SceneType.Batted) return false;
			if (this.OutCount >= 2) {
				return false;
			}
			
			bool retVal = false;
			var battedInfo = this.BattedResultInfo;
			// 打球情報
			if (battedInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Grounder &&
			    isInnerPos(battedInfo.m_battedBallPosId) && 
			    isExistRunner(1)) {
				retVal = true;
			}
			return retVal;
		}

		// 内野
		public static bool isInnerPos (ConstBaseballCommon.PosId posId) {
			// Counts pitcher and catcher as infield along with the four infielders. Outfield
			// positions and any other PosId give false.
			switch (posId) {
			case ConstBaseballCommon.PosId.Pitcher:
			case ConstBaseballCommon.PosId.Catcher:
			case ConstBaseballCommon.PosId.First:
			case ConstBaseballCommon.PosId.Second:
			case ConstBaseballCommon.PosId.Third:
			case ConstBaseballCommon.PosId.Shortstop:
				return true;
			default:
				break;
			}
			return false;
		}

		/// <summary>
		/// The double-play setup held, but the scene recorded exactly one out. For example, a
		/// grounder to short with a runner on first and Outs = 1 gives true.
		/// </summary>
		public bool isForceOutDoublePlayBreakSituation () {
			bool retVal = false;
			if (this.isForceOutDoublePlaySituation() && this.Outs == 1) {
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// getRunnerResult reports Homein as Safe, so asking for Homein always gives an empty list,
		/// and asking for Safe includes runners who scored.
		/// </summary>
		public System.Collections.Generic.List<int> getRunnerBaseIdListFromRunnerResult (Baseball.ConstBaseballScene.RunnerResultType result) {
			var runnerList = new System.Collections.Generic.List<int>();
			// Goes from third down to the batter at 0, so the list is ordered from the top base
			// down.
			for (int i = 3; i >= 0; i--) {
				if (getRunnerResult(i) == result) {
					runnerList.Add(i);
				}
			}
			return runnerList;
		}

		// 現在存在するランナーの結果を返す
		public Baseball.ConstBaseballScene.RunnerResultType getRunnerResult (int baseId) {
			// Empty slots give None. A runner staying put gives Stay, whatever the raw result.
			// Only a forward target takes the raw result, with Homein mapped to Safe.
			Baseball.ConstBaseballScene.RunnerResultType status;
			
			if (isExistRunner(baseId)) {
				// A target below the current base gives None. A home-in is reported as Safe.
				if (RunnerToGoList [baseId] == baseId) {
					status = Baseball.ConstBaseballScene.RunnerResultType.Stay;
				} else if (RunnerToGoList [baseId] > baseId) {
					status = RunnerResultList [baseId];
					if (status == Baseball.ConstBaseballScene.RunnerResultType.Homein) {
						status = Baseball.ConstBaseballScene.RunnerResultType.Safe;
					}
				} else {
					status = Baseball.ConstBaseballScene.RunnerResultType.None;
				}
			} else {
				status = Baseball.ConstBaseballScene.RunnerResultType.None;
			}
			return status;
		}

		// ランナーの進塁ベース番号
		public int getTargetBaseIdFromRunnerBaseId (int runnerBaseId) {
			// Same result as getTargetBaseIdFromRunnerId: -1 for an empty slot, otherwise the raw
			// target. baseId must be 0 to 3.
			int targetBaseId = -1;
			if (isExistRunner(runnerBaseId)) {
				targetBaseId = RunnerToGoList [runnerBaseId];
			}
			return targetBaseId;
		}
		
		// 現在存在するランナー
		public bool isExistRunner (int baseId) {
			// baseId must be 0 to 3. Slot 0 is the batter, who counts as present whenever that
			// slot is non-negative.
			int[] preBase = PreBaseSituation;
			return preBase [baseId] >= 0;
		}
		
		// ランナー有無
		public bool HasRunner {
			get {
				// Only bases 1 to 3 are checked; the batter slot is ignored.
				int[] preBase = PreBaseSituation;
				return preBase[1] >= 0 || preBase[2] >= 0 || preBase[3] >= 0;
			}
		}
		// ランナー有無(bitフラグ)
		// bit0 なし
		// bit1 １塁
		// bit2 ２塁
		// bit3 ３塁
		public int getRunnerSituationBitFlag () {
			// Bit 0 is never set, because the loop starts at base 1. Empty bases give 0, and bases
			// loaded give 2|4|8 = 14.
			int bitFlag = 0;
			for (int i = 1; i <= 3; i++) {
				if (isExistRunner(i)) {
					// Bit i marks base i. For example, runners on first and second give 2|4 = 6.
					bitFlag |= (1 << i);
				}
			}
			return bitFlag;
		}

		// ランナーが１塁２塁以上にいるときにのみ、走者一掃プレー判定
		public bool isBaseRunnerPlaySituation()
		{
			int bitFlag = getRunnerSituationBitFlag ();
			// Accepts 2, 6 and 14, meaning first only, first and second, or the bases loaded. That
			// is, runners filled from first upward.
			if( (bitFlag == 2) || (bitFlag == 6) || (bitFlag == 14) ){
				return true;
			}
			return false;
		}

		// ランナーの進塁ベース塁数
		public int getRunnerTotalBasesFromBaseId (int baseId) {
			// Returns -1 for an empty slot, and 0 for a runner whose result is not Safe (stay, out
			// or None). A runner who scores counts as Safe with target 4, so a runner scoring from
			// second gives 2 bases.
			int totalBases = -1;
			if (isExistRunner(baseId)) {
				if (getRunnerResult (baseId) == Baseball.ConstBaseballScene.RunnerResultType.Safe) {
					int targetBaseId = getTargetBaseIdFromRunnerBaseId (baseId);
					// For example, a safe runner moving from first to third gives 2 bases.
					totalBases = targetBaseId - baseId;
				} else {
					totalBases = 0;
				}
			} else {
				totalBases = -1;
			}
			return totalBases;
		}
		// ランナーの最大進塁ベース数を返す
		public int getRunnerTotalBasesMax () {
			int totalBases = 0;
			for (int i = 0; i < 4; i++) {
				int bases = getRunnerTotalBasesFromBaseId (i);
				// The batter at slot 0 is included. Runners who stayed or were out give 0 and are
				// ignored.
				if ((bases > 0) && (bases > totalBases)) {
					totalBases = bases;
				}
			}
			return totalBases;
		}

		/// <summary>
		/// Looks up the pitcher in the defense team by pitcherIndex, and returns "----" when no
		/// player data is found for that index.
		/// </summary>
		public string PitcherShortName { get {
				BaseballSceneTeamData defTeamData = sceneData.GetOppositeTeamData(TeamSide);
				BaseballScenePlayerData playerData = defTeamData.getPlayerDataFromRosterIndex (pitcherIndex);
				if (playerData != null) {
					return playerData.PersonalInfo.getShortName();
				}
				return "----";
			} }
		/// <summary>
		/// Looks up the batter in the offense team by batterIndex, with the same "----" fallback as
		/// the pitcher.
		/// </summary>
		public string BatterShortName { get {
				BaseballSceneTeamData team = sceneData.GetTeamData(TeamSide);
				BaseballScenePlayerData playerData = team.getPlayerDataFromRosterIndex (batterIndex);
				if (playerData != null) {
					return playerData.PersonalInfo.getShortName();
				}
				return "----";
			} }

		// 次打者表示で並べる人数
		public const int NextBatterNum = 3;

		/// <summary>
		/// 次打者表示用：この打席の打者から NextBatterNum 人分の攻撃側の選手。
		/// キーは 0 始まりの打順（9 番の次は 1 番に戻る）で、打順の順に並ぶ。
		/// </summary>
		public System.Collections.Generic.Dictionary<int, BaseballScenePlayerData> playerStatsData { get {
				// For example, with BattingOrderNo 7 the keys are 7, 8 and 0. Orders whose roster
				// index gives no player are left out, so the dictionary can hold fewer than
				// NextBatterNum entries.
				var ret = new System.Collections.Generic.Dictionary<int, BaseballScenePlayerData>();
				BaseballSceneTeamData team = sceneData.GetTeamData(TeamSide);
				for (int i = 0; i < NextBatterNum; i++) {
					int order = (BattingOrderNo + i) % 9;
					BaseballScenePlayerData playerData = team.getPlayerDataFromRosterIndex (offenseBattingOrder [order]);
					if (playerData != null) {
						ret [order] = playerData;
					}
				}
				return ret;
			} }

		/// <summary>
		/// Returns -1 while the fielding order is null or empty, or when posId is not one of the
		/// nine field positions. Catcher passes that -1 on to the team lookup.
		/// </summary>
		public int getDefenseRosterIndexFromPositionId (ConstBaseballCommon.PosId posId) {
			if (null != defenseFieldingOrder && defenseFieldingOrder.Length > 0) {
				switch (posId) {
				case ConstBaseballCommon.PosId.Pitcher:
				case ConstBaseballCommon.PosId.Catcher:
				case ConstBaseballCommon.PosId.First:
				case ConstBaseballCommon.PosId.Second:
				case ConstBaseballCommon.PosId.Third:
				case ConstBaseballCommon.PosId.Shortstop:
				case ConstBaseballCommon.PosId.Left:
				case ConstBaseballCommon.PosId.Center:
				case ConstBaseballCommon.PosId.Right:
					return defenseFieldingOrder [(int)posId];
				}
			}
			return -1;
		}

		public int getRunnerRosterIndexFromBaseId (int baseId) {
			// Reads the pre-scene array, so this gives the runner who was on the base before the
			// play. It returns -1 for a base outside 0 to 3 or an empty slot.
			int[] postBase = preBaseSituationData;
			int rosterIndex = -1;
			if (baseId >= 0 && baseId < 4) {
				// Base slots hold batting order numbers, which map to roster indexes through
				// offenseBattingOrder.
				int battingOrder = postBase [baseId];
				if (battingOrder >= 0) {
					rosterIndex = offenseBattingOrder [battingOrder];
				}
			}
			return rosterIndex;
		}

		/// <summary>
		///  送球先の情報から、送球の対象になったランナーの塁情報を返却する
		///   送球先情報にはランナー情報も含まれているため、それを反映して取得。
		/// </summary>
		public ConstBaseballCommon.BaseId GetRunnerBaseIdFromThrowingTargetBaseId (ConstBaseballCommon.TargetBaseId throwingTargetBaseId) {
			// Non-home targets are cast straight to BaseId, so their numeric values line up with
			// the base numbering. The first slot, 0 to 3, whose runner target matches is returned,
			// and Invalid when none does.
			ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Invalid;
			// A home target maps to BaseId.Num. That is the value runner actions use for running
			// home.
			ConstBaseballCommon.BaseId targetRunnerBaseId = (throwingTargetBaseId == ConstBaseballCommon.TargetBaseId.Home) ? ConstBaseballCommon.BaseId.Num : (ConstBaseballCommon.BaseId)(throwingTargetBaseId);
			for( int i = 0; i < 4; i++) {
				if (runnerActionInfoList [i].TargetBaseId == targetRunnerBaseId) {
					baseId = (ConstBaseballCommon.BaseId)i;
					break;
				}
			}
			return baseId;
		}

		/// <summary>
		/// 該当の送球がタッチプレーを伴うアンパイア判定が必要か？
		///  スロー系は、目の判定に委ねる。
		/// </summary>
		public bool IsTouchPlayThrowingIndex (int throwingInfoIndex) {
			// throwingInfoIndex must be a valid index into fielderThrowingInfoList. Throws with an
			// Invalid or Relay target, and throws in Switch or other scene types, never count as
			// tag plays.
			bool isTouchPlay = false;
			bool isFlySituation = false;
			bool isSteal = false;
			ConstBaseballCommon.TargetBaseId throwingTargetBaseId = this.fielderThrowingInfoList [throwingInfoIndex].m_targetBaseId;
			if( throwingTargetBaseId == ConstBaseballCommon.TargetBaseId.Invalid ||  throwingTargetBaseId == ConstBaseballCommon.TargetBaseId.Relay ) {
				return false;
			}
			// シーンタイプにより、チェック内容を切り分け
			switch (this.SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Batted:	
				isFlySituation = (this.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly || this.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner)
						&& this.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out;
				break;
			case Baseball.ConstBaseballScene.SceneType.Pitbat:
				isSteal = this.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail || this.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealSuccess;
				break;
			default:
				return false;
			}
			// ターゲットのランナー情報から判定
			ConstBaseballCommon.BaseId runnerBaseId = GetRunnerBaseIdFromThrowingTargetBaseId (throwingTargetBaseId);
			// For example, a runner on second with first base empty, thrown out at third, fails
			// isFilledToBaseId(2) and is a tag play. A runner from first sent to third has 3 - 1 =
			// 2 > 1 and is also a tag play.
			if( runnerBaseId != ConstBaseballCommon.BaseId.Invalid){
				// A throw is a tag play when the play is a caught fly, a steal, a base without a
				// force from first up to the runner, or a runner trying for more than one base.
				if( isFlySituation
					|| isSteal
					|| !isFilledToBaseId( (int)runnerBaseId )
					|| ( (int)runnerActionInfoList[ (int)runnerBaseId ].TargetBaseId - (int)runnerBaseId > 1 )
				){
					isTouchPlay = true;
				}
			}
			return isTouchPlay;
		}


		/// <summary>
		/// 変化球に「驚く」「感心する」リアクションが出来る
		///（実験的）変化球のタイプがシンカー系かどうか
		/// </summary>
		public bool isBreakingBallTypeSink () {
			// →このくコードだと、カーブ、スプリットチェンジ、シュート、シンカー、カットボール、ツーシーム、縦スラ、ナックル、ドロップ
			return (this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Changeup) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Curve) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Fork) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Sinker) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Sff) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.TwoSeam) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Vslider) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Knuckle) ||
				(this.BreakingBallType == ConstBaseballCommon.BreakingBallType.Drop);
		}

		/// <summary>
		/// Returns Invalid when no slot matches. Slot 0, the batter, is included in the search.
		/// </summary>
		public ConstBaseballCommon.BaseId getBaseIdFromRunnerRosterType (ConstBaseballCommon.RosterType rosterType) {
			ConstBaseballCommon.BaseId runnerBaseId = ConstBaseballCommon.BaseId.Invalid;
			for( int i = 0; i < 4; i++){
				// With no break, the last match wins, so a higher base is preferred over a lower
				// one.
				ConstBaseballCommon.RosterType baseIdToRosterType = (ConstBaseballCommon.RosterType)getRunnerRosterIndexFromBaseId( i );
				if( baseIdToRosterType == rosterType ){
					runnerBaseId = (ConstBaseballCommon.BaseId)i;
				}
			}
			return runnerBaseId;
		}

		/// <summary>
		/// No range check: orderNo must be a valid index into offenseBattingOrder.
		/// </summary>
		public int getOffenseRosterIndexFromBattingOrderNo (int orderNo) {
			return offenseBattingOrder[orderNo];
		}
		
		/// <summary>
		/// A roster index that is not in the batting order gives -1. In
		/// ModifyPrePostBaseSituationData that -1 becomes an empty base slot.
		/// </summary>
		public int getBattingOrderNoFromRosterIndex (int rosterIndex) {
			for (int i = 0; i < offenseBattingOrder.Length; i++) {
				if (offenseBattingOrder[i] == rosterIndex) {
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Can return null when pitcherIndex does not resolve to a player in the defense team;
		/// callers must check.
		/// </summary>
		public BaseballScenePlayerData Pitcher { get {
				BaseballSceneTeamData defTeamData = sceneData.GetOppositeTeamData(this.TeamSide);
				return defTeamData.getPlayerDataFromRosterIndex (pitcherIndex);
			} }
		
		/// <summary>
		/// The offense counterpart of Pitcher, and TodaysBattedRecord depends on it being non-null.
		/// </summary>
		public BaseballScenePlayerData Batter { get {
				BaseballSceneTeamData team = sceneData.GetTeamData(this.TeamSide);
				return team.getPlayerDataFromRosterIndex (batterIndex);
			} }
		
		/// <summary>
		/// Finds the catcher through defenseFieldingOrder. When the order is missing, -1 is passed
		/// to the team lookup.
		/// </summary>
		public BaseballScenePlayerData Catcher { get {
				BaseballSceneTeamData defTeamData = sceneData.GetOppositeTeamData(TeamSide);
				int rosterIndex = getDefenseRosterIndexFromPositionId (ConstBaseballCommon.PosId.Catcher);
				return defTeamData.getPlayerDataFromRosterIndex (rosterIndex);
			} }

		/// <summary>
		/// Uses the visitor manager id from the current scene info. When that info is null, it
		/// falls back to a fixed id of 1.
		/// </summary>
		public global::ManagerSpec VisitorManager {
			get {
				if (UIBaseballHelper.sceneInfo != null) {
					int visitorManagerId = UIBaseballHelper.sceneInfo.param.data.visitorManagerId;
					return MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec (visitorManagerId);
				} else {
					return MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec (1);
				}
			}
		}
		/// <summary>
		/// Same lookup as VisitorManager, but for the home manager id, with the same fallback.
		/// </summary>
		public global::ManagerSpec HomeManager {
			get {
				if (UIBaseballHelper.sceneInfo != null) {
					int homeManagerId = UIBaseballHelper.sceneInfo.param.data.homeManagerId;
					return MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec (homeManagerId);
				} else {
					return MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec (1);
				}
			}
		}
		
		/// <summary>
		/// Returns the incoming player only on Switch scenes. Batter and runner switches look in
		/// the offense team, and pitcher and fielder switches look in the defense team. Any other
		/// case gives null.
		/// </summary>
		public BaseballScenePlayerData SwitchPlayer { get {
				if (SceneType == Baseball.ConstBaseballScene.SceneType.Switch) {
					if (SwitchType == Baseball.ConstBaseballScene.SwitchType.Batter ||
						SwitchType == Baseball.ConstBaseballScene.SwitchType.Runner) {
						BaseballSceneTeamData team = sceneData.GetTeamData(TeamSide);
						return team.getPlayerDataFromRosterIndex (switchToPlayerIndex);
					} else if (SwitchType == Baseball.ConstBaseballScene.SwitchType.Pitcher ||
						SwitchType == Baseball.ConstBaseballScene.SwitchType.Fielder) {
						BaseballSceneTeamData team = sceneData.GetOppositeTeamData(TeamSide);
						return team.getPlayerDataFromRosterIndex (switchToPlayerIndex);
					}
				}
				return null;
			} }
		/// <summary>
		/// Mirrors SwitchPlayer, but resolves switchFromPlayerIndex, the outgoing player.
		/// </summary>
		public BaseballScenePlayerData SwitchPlayerFrom { get {
				if (SceneType == Baseball.ConstBaseballScene.SceneType.Switch) {
					if (SwitchType == Baseball.ConstBaseballScene.SwitchType.Batter ||
						SwitchType == Baseball.ConstBaseballScene.SwitchType.Runner) {
						BaseballSceneTeamData team = sceneData.GetTeamData(TeamSide);
						return team.getPlayerDataFromRosterIndex (switchFromPlayerIndex);
					} else if (SwitchType == Baseball.ConstBaseballScene.SwitchType.Pitcher ||
						SwitchType == Baseball.ConstBaseballScene.SwitchType.Fielder) {
						BaseballSceneTeamData team = sceneData.GetOppositeTeamData(TeamSide);
						return team.getPlayerDataFromRosterIndex (switchFromPlayerIndex);
					}
				}
				return null;
			} }
		
		// 普段ならランナーを含まないが、交代シーンなら一塁の代走が代入されている
		public System.Collections.Generic.Dictionary<ConstBaseballCommon.PosId, BaseballScenePlayerData> DefensiveFielder { get {
				// Covers the seven positions other than pitcher and catcher. A player that cannot
				// be resolved is stored as a null value rather than left out.
				System.Collections.Generic.List<ConstBaseballCommon.PosId> posIdList = new System.Collections.Generic.List<ConstBaseballCommon.PosId>(){
					ConstBaseballCommon.PosId.First,
					ConstBaseballCommon.PosId.Second,
					ConstBaseballCommon.PosId.Third,
					ConstBaseballCommon.PosId.Shortstop,
					ConstBaseballCommon.PosId.Left,
					ConstBaseballCommon.PosId.Center,
					ConstBaseballCommon.PosId.Right
				};
				int switchFrom = -1;
				int switchTo = -1;
				if (SceneType == Baseball.ConstBaseballScene.SceneType.Switch &&
					SwitchType == Baseball.ConstBaseballScene.SwitchType.Fielder) {
					switchFrom = switchFromPlayerIndex;
					switchTo = switchToPlayerIndex;
				}
				
				BaseballSceneTeamData defTeamData = sceneData.GetOppositeTeamData(TeamSide);
				System.Collections.Generic.Dictionary<ConstBaseballCommon.PosId, BaseballScenePlayerData> dic = new System.Collections.Generic.Dictionary<ConstBaseballCommon.PosId, BaseballScenePlayerData>();
				foreach (ConstBaseballCommon.PosId key in posIdList) {
					int rosterIndex = getDefenseRosterIndexFromPositionId (key);
					// On a fielder switch, the outgoing player's slot is shown with the incoming
					// player.
					if (rosterIndex == switchFrom) {
						rosterIndex = switchTo;
					}
					dic.Add (key, defTeamData.getPlayerDataFromRosterIndex (rosterIndex));
				}
				return dic;
			} }
		// 塁上のランナーを返す。交代元の選手は交代先の選手に置き換える
		public System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role, BaseballScenePlayerData> Runner { get {
				// Returns null, not an empty dictionary, when the bases are empty, so callers must
				// check for null.
				if (HasRunner == false) {
					return null;
				}
				System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role, BaseballScenePlayerData> dic = new System.Collections.Generic.Dictionary<Baseball.ConstBaseballScene.Role, BaseballScenePlayerData>();
				BaseballSceneTeamData offTeamData = sceneData.GetTeamData(TeamSide);
				int[] preBase = PreBaseSituation;
				Baseball.ConstBaseballScene.Role[] roles = new Baseball.ConstBaseballScene.Role[]{ Baseball.ConstBaseballScene.Role.Runner1st, Baseball.ConstBaseballScene.Role.Runner2nd, Baseball.ConstBaseballScene.Role.Runner3rd };
				for (int i = 1; i <= 3; i++) {
					if (preBase[i] >= 0) {
						// The base slot holds a batting order number, which the offense team
						// converts to a roster index. roles[i - 1] maps bases 1 to 3 onto the
						// first, second and third runner roles.
						int rosterIndex = offTeamData.getRosterIndexOfBatter(preBase[i]);
						// A runner being replaced shows the substitute.
						if (rosterIndex == switchFromPlayerIndex) {
							dic.Add(roles[i - 1], offTeamData.getPlayerDataFromRosterIndex (switchToPlayerIndex));
						} else {
							dic.Add(roles[i - 1], offTeamData.getPlayerDataFromRosterIndex (rosterIndex));
						}
					}
				}
				return dic;
			} }

		// フェーズごとのイベントログを返す
		public System.Collections.Generic.List < BaseballSceneMatchPointData > getMatchPointDataList ( ConstBaseballCommon.InningPhase inningPhase ) {
			// Builds a new list on each call, in the order of MatchPointDataList, with only the
			// entries for the given phase.
			System.Collections.Generic.List < BaseballSceneMatchPointData > list = new System.Collections.Generic.List< BaseballSceneMatchPointData >();
			foreach ( var logData in this.MatchPointDataList ) {
				if (logData.InningPhase == inningPhase) {
					list.Add (logData);
				}
			}
			return list;
		}

		/// <summary>
		/// Only runner switches map to a base, using the outgoing player's roster index. Other
		/// switch types give Invalid.
		/// </summary>
		public ConstBaseballCommon.BaseId SwitchBaseId () {
			if (SwitchType == Baseball.ConstBaseballScene.SwitchType.Runner) {
				return this.getBaseIdFromRunnerRosterType ((ConstBaseballCommon.RosterType)switchFromPlayerIndex);
			} else {
				return ConstBaseballCommon.BaseId.Invalid;
			}
		}


		// 進塁先のあるランナーのうち最後に見つかった現在の塁を返す。
		// 該当のランナーがいないときは Invalid
		public ConstBaseballCommon.BaseId topRunnerBaseId { get { 
				ConstBaseballCommon.BaseId runnerBaseId = ConstBaseballCommon.BaseId.Invalid;
				foreach (var runnerActionInfo in this.runnerActionInfoList) {
					// Later slots overwrite earlier ones, so the highest slot with a target wins.
					if (runnerActionInfo.TargetBaseId != ConstBaseballCommon.BaseId.Invalid) {
						runnerBaseId = runnerActionInfo.CurrentBaseId;
					}
				}
				return runnerBaseId;
			} }

		// イニング 詳細記録 取得
		public global::Zentenix.Baseball.ConstBaseballScene.InningDetailType GetInningDetailType () {

			// A Pitbat scene with a bunt swing goes to the bunt rules, and any other Pitbat scene
			// goes to the non-hitting rules. A Batted scene splits by swing or bunt, and any other
			// swing type gives None. A Switch scene maps each switch type to its own detail type.
			Zentenix.Baseball.ConstBaseballScene.InningDetailType detailSheetCellType = Zentenix.Baseball.ConstBaseballScene.InningDetailType.None;
			switch (this.SceneType) {
			case Baseball.ConstBaseballScene.SceneType.Pitbat: {
					// バント
					switch (this.SwingType) {
					case Baseball.ConstBaseballScene.SwingType.Bunt: {
							detailSheetCellType = this.getInningDetailTypeOfBunt (Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat);
							break;
						}
					default: {
							detailSheetCellType = this.getInningDetailTypeOfNohitting ();
							break;
						}
					}
				}
				break;
			case Baseball.ConstBaseballScene.SceneType.Batted: { 
					// 打者 / 打球
					switch (this.SwingType) {
					case Baseball.ConstBaseballScene.SwingType.Swing: {
							detailSheetCellType = this.getInningDetailTypeOfHitting ();
							break;
						}
					case Baseball.ConstBaseballScene.SwingType.Bunt: {
							detailSheetCellType = this.getInningDetailTypeOfBunt (Zentenix.Baseball.ConstBaseballScene.SceneType.Batted);
							break;
						}
					default: {
							break;
						}
					}
				}
				break;
			case Baseball.ConstBaseballScene.SceneType.Switch: 
				switch (this.SwitchType) {
				case Baseball.ConstBaseballScene.SwitchType.Batter: 
					detailSheetCellType = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchBatter; 
					break;
				case Baseball.ConstBaseballScene.SwitchType.Pitcher: 
					detailSheetCellType = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchPitcher; 
					break;
				case Baseball.ConstBaseballScene.SwitchType.Fielder: 
					detailSheetCellType = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchFielder; 
					break;
				case Baseball.ConstBaseballScene.SwitchType.Runner: 
					detailSheetCellType = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwitchRunner; 
					break;
				}
				break;
			default: 
				break;
			}
			return detailSheetCellType;

		}
		
		/// <summary>
		/// Strikeouts split by swing type. Walk-type and wild or passed pitch results split by
		/// whether runs scored. Plain Strike and Ball defer to the steal check. Any other result
		/// gives None.
		/// </summary>
		private Zentenix.Baseball.ConstBaseballScene.InningDetailType getInningDetailTypeOfNohitting () {

			Zentenix.Baseball.ConstBaseballScene.InningDetailType retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.None;
			switch (this.PitBatResult) {
			case Baseball.ConstBaseballScene.PitBatType.StrikeOut: {
					switch (this.SwingType) {
					case Baseball.ConstBaseballScene.SwingType.None: 
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.CalledStrikeout;
						break;
					case Baseball.ConstBaseballScene.SwingType.Swing: 
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SwingStrikeout;
						break;
					case Baseball.ConstBaseballScene.SwingType.Bunt: 
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntStrikeout;
						break;
					}
					break;
				}
			// Walk-type results count as advances when any run scored in the scene.
			case Baseball.ConstBaseballScene.PitBatType.Walk: 
			case Baseball.ConstBaseballScene.PitBatType.HitByPitch: 
			case Baseball.ConstBaseballScene.PitBatType.Intentional: 
			case Baseball.ConstBaseballScene.PitBatType.PassedBall: 
			case Baseball.ConstBaseballScene.PitBatType.WildPitch: 
			case Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike: {
					// Holds the run count of the scene, not a base state. For example, a
					// bases-loaded walk with Run 1 gives WalkAdvance, and a walk with no runs
					// gives Walk.
					int hasRunner = this.Run;
					// 得点有無の条件
					switch (this.PitBatResult) {
					case Baseball.ConstBaseballScene.PitBatType.Walk: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.WalkAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.Walk;
						break;
					case Baseball.ConstBaseballScene.PitBatType.HitByPitch: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.HitByPitchAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.HitByPitch;
						break;
					case Baseball.ConstBaseballScene.PitBatType.Intentional: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.IntentionalWalkAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.IntentionalWalk;
						break;
					case Baseball.ConstBaseballScene.PitBatType.PassedBall: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.PassedBallAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.PassedBall;
						break;
					case Baseball.ConstBaseballScene.PitBatType.WildPitch: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.WildPitchAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.WildPitch;
						break;
					case Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike: 
						retVal = (hasRunner > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.UncaughtThirdStrikeAdvance
                                                 : Zentenix.Baseball.ConstBaseballScene.InningDetailType.UncaughtThirdStrike;
						break;
					}
					break;
				}
			// A plain strike or ball is only recorded when a runner stole on the pitch.
			case Baseball.ConstBaseballScene.PitBatType.Strike: 
			case Baseball.ConstBaseballScene.PitBatType.Ball: 
				retVal = this.getInningDetailTypeOfSteal();
				break;
			}
			return retVal;
		}
		
		/// <summary>
		/// A stealing runner whose result is neither Safe nor TouchOut leaves the value as it was.
		/// With no steal at all, the result is None.
		/// </summary>
		private Zentenix.Baseball.ConstBaseballScene.InningDetailType getInningDetailTypeOfSteal() {
			Zentenix.Baseball.ConstBaseballScene.InningDetailType retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.None;
			
			// Third is checked last, so a steal by the runner on first overrides one from a higher
			// base.
			for (ConstBaseballCommon.BaseId runnerBaseId = ConstBaseballCommon.BaseId.Third; runnerBaseId >= ConstBaseballCommon.BaseId.First; --runnerBaseId) {
				var runnerActionInfo = runnerActionInfoList[(int)runnerBaseId];
				if (runnerActionInfo.ActionType == ConstBaseballCommon.RunnerActionType.Steal) {
					switch (runnerActionInfo.ResultType) {
					case ConstBaseballCommon.RunnerResultType.Safe: 
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealSuccess;
						break;
					case ConstBaseballCommon.RunnerResultType.TouchOut: 
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.StealFailed;
						break;
					}
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// Out, Hit, Error and fielder's choice results each have their own rules. Foul and unknown
		/// result types give None.
		/// </summary>
		private Zentenix.Baseball.ConstBaseballScene.InningDetailType getInningDetailTypeOfHitting() {
			Zentenix.Baseball.ConstBaseballScene.InningDetailType retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.None;
			
			switch (this.BattedResultInfo.BattedResultType) {
			case ConstBaseballCommon.BattedResultType.Out: {
					switch (this.BattedResultInfo.BattedBallType) {
					case ConstBaseballCommon.BattedBallType.Grounder: {
							// A grounder out with 0 or 3 outs recorded falls through both cases
							// and gives None.
							switch (Outs) {
							case 1:
								retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutAdvance
                                                        : Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutGrounder;
								break;
							case 2:
								retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutDoubleplayAdvance
                                                        : Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutDoubleplay;
								break;
							}
							break;
						}
					case ConstBaseballCommon.BattedBallType.Liner: 
					case ConstBaseballCommon.BattedBallType.Fly: {
							// The order of checks decides the type: a liner double play first,
							// then infield fly, foul fly, tag-up, and otherwise a plain out. In
							// the tag-up case with no run, the loop goes from third down to first,
							// so a runner on first overrides one on third.
							if (this.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner && Outs == 2) {
								// ライナーでアウトが２つならダブルプレー
								retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutDoubleplay;
							} else if (this.IsInfieldFly) {	// インフィールドフライ
                                if (BattedResultInfo.IsFoulZone)
                                    retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutFoulFly;
                                else
								    retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutInfieldFly;
							} else if (this.BattedResultInfo.IsFoulZone) {	// ファウルフライ
								retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOutFoulFly;
							} else if (this.IsTagUpPlay) {	// タッチアッププレイ
								if (this.Run > 0) {
									retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupRun;
								} else {
									// タッチアッププレイのランナーアクションタイプを探す
									for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Third; baseId >= ConstBaseballCommon.BaseId.First; --baseId) {
										if (runnerActionInfoList[(int)baseId].ActionType == ConstBaseballCommon.RunnerActionType.TagUp) {
											switch (runnerActionInfoList[(int)baseId].ResultType) {
											case ConstBaseballCommon.RunnerResultType.Safe: 
												retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupAdvance;
												break;
											case ConstBaseballCommon.RunnerResultType.TouchOut: 
												retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingTagupFailed;
												break;
											default:
												break;
											}
										}
									}
								}
							} else {	// 外野フライ
								retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOut;
							}
							break;
						}
					default: 
						break;
					}
					break;
				}
			case ConstBaseballCommon.BattedResultType.Hit: {
					// Every non-homer hit uses the single types. For example, a double that scores
					// a run gives HittingSingleAdvance.
					if (this.BattedResultInfo.BattedTotalBases == 4) {
						// 本塁打
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingHomerun;
					} else {
						retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingSingleAdvance
                                                : Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingSingle;
					}
					break;
				}
			// Any run scored turns an error into the advance variant, whatever the batted ball
			// type.
			case ConstBaseballCommon.BattedResultType.Error: {
					retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingErrorAdvance
                                            : Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingError;
					break;
				}
			// A fielder's choice gives a single type, whatever the runs scored.
			case ConstBaseballCommon.BattedResultType.Fc: {
					retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingFieldersChoice;
					break;
				}
			case ConstBaseballCommon.BattedResultType.Foul: {
					break;
				}
			default: 
				break;
			}
			return retVal;
		}
		
		private Zentenix.Baseball.ConstBaseballScene.InningDetailType getInningDetailTypeOfBunt (Baseball.ConstBaseballScene.SceneType sceneType) {
			
			Zentenix.Baseball.ConstBaseballScene.InningDetailType retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.None;
			switch (sceneType) {
			case Baseball.ConstBaseballScene.SceneType.Pitbat: {
					// Slot 3 is the runner on third. If that runner was starting or stealing, a
					// missed bunt is a squeeze miss.
					if (this.runnerActionInfoList[3].ActionType == ConstBaseballCommon.RunnerActionType.Start ||
                        this.runnerActionInfoList[3].ActionType == ConstBaseballCommon.RunnerActionType.Steal
                    ) {
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeSwingMiss;
					} else {
						retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSwingMiss;
					}
					break;
				}
			case Baseball.ConstBaseballScene.SceneType.Batted: {
					switch (BattedResultInfo.BattedResultType) {
					case ConstBaseballCommon.BattedResultType.Out: {
							// The bunt type is computed once here and shared by the grounder and
							// fly branches below.
							ConstBaseballCommon.BuntType buntType = GetBuntType ();
							
							switch (this.BattedResultInfo.BattedBallType) {
							default:
							// An unknown batted ball type is treated as a grounder.
							case ConstBaseballCommon.BattedBallType.Grounder: {
									// A plain Bunt plus result is checked before the squeeze type,
									// so a squeeze that also carries that plus result is reported
									// as a sacrifice. A runner on third left after the safety and
									// squeeze checks marks a failed squeeze.
									if (this.PitBatPlusResult == ConstBaseballCommon.PlusResult.Bunt) {
										retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSacrificeAdvance
                                                                : Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSacrifice;
									} else if (buntType == ConstBaseballCommon.BuntType.Safety) {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOut;
									} else if (buntType == ConstBaseballCommon.BuntType.Squeeze) {
										retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSacrificeAdvance
                                                                : Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeFailed;
									} else if (this.runnerActionInfoList[3].RosterType != ConstBaseballCommon.RosterType.None) {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeFailed;
									} else {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntFailed;
									}
									break;
								}
							case ConstBaseballCommon.BattedBallType.Liner: 
							case ConstBaseballCommon.BattedBallType.Fly: {
									if (buntType == ConstBaseballCommon.BuntType.Safety) {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.HittingOut;
									} else if (this.runnerActionInfoList[3].RosterType != ConstBaseballCommon.RosterType.None) {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.SqueezeFailed;
									} else {
										retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntFailed;
									}
									break;
								}
							}
							break;
						}
					// A bunt hit that scores a run is reported as a sacrifice advance; otherwise
					// it is a bunt hit.
					case ConstBaseballCommon.BattedResultType.Hit: {
							retVal = (this.Run > 0) ? Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntSacrificeAdvance
                                                    : Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntHit;
							break;
						}
					case ConstBaseballCommon.BattedResultType.Error: {
							retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntError;
							break;
						}
					case ConstBaseballCommon.BattedResultType.Fc: 
						break;
					// A foul bunt gives BuntWithTwoStrike, and a fielder's choice gives None.
					case ConstBaseballCommon.BattedResultType.Foul:{
							retVal = Zentenix.Baseball.ConstBaseballScene.InningDetailType.BuntWithTwoStrike; 
							break;
						}
					default: {
							break;
						}
					}
					break;
				}
			default: 
				break;
			}
			return retVal;
		}
		/// <summary>
		/// レフト・ライト方向の打球で、ファウルラインに近ければフェアの声を再生する
		/// </summary>
		/// <param name="vPos">打球到達位置</param>
		public void CheckAndPlayFairCall(UnityEngine.Vector3 vPos) {
			// Only balls toward left or right can get the call. Every other position returns
			// before any angle math.
			if (this.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Left &&
				this.BattedResultInfo.BattedBallPosId != ConstBaseballCommon.PosId.Right) {
				return;
			}
			float angle = 0f;
			if (this.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Left) {
				// The numbers are 3π/4 and π/4 radians, the foul line angles. d is the
				// perpendicular distance of the ball from the line.
				angle = 2.3561945f - this.BattedResultInfo.BattedBallDirection;
			} else if (this.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Right) {
				angle = this.BattedResultInfo.BattedBallDirection - 0.7853982f;
			}
			// For example, a ball to left with direction 2.2 rad gives an angle of about 0.156. At
			// a distance of 60 from the origin, d is about 9.3. The voice plays when that is below
			// the configured call distance.
			float d = vPos.magnitude * UnityEngine.Mathf.Sin (angle);
			if (d < BaseballPlaybackEngine.Instance.fieldingParameter.umpireData.callFairDistance) {
				BaseballSeUtility.PlayVoice(2005, 1f);
			}
		}

		/// <summary>
		/// Returns the index of the first throw to the target, or -1 when there is none.
		/// </summary>
		public int GetThrowingIndexFromRunTargetBaseId (ConstBaseballCommon.TargetBaseId runTargetBaseId) {
			// A relay target is looked up as a home throw.
			if (runTargetBaseId == ConstBaseballCommon.TargetBaseId.Relay) {
				runTargetBaseId = ConstBaseballCommon.TargetBaseId.Home;
			}
			int index = -1;
			for (int i = 0; i < this.fielderThrowingInfoList.Count; i++) {
				if (this.fielderThrowingInfoList [i].m_targetBaseId == runTargetBaseId) {
					index = i;
					break;
				}
			}
			return index;
		}
		// モーション取得用、ユニフォームの汚れ値を取得
		public int GetUniformDirtCount (ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.RosterType rosterType, Zentenix.Baseball.ConstBaseballScene.UniformDirtType uniformDirtType)
		{
			// No range or null checks. The dirt info for the side, its player entry and the dirt
			// type index must all exist.
			return this.TeamUniformDirtInfoList[ ( int )teamSide ].m_playerDirtInfoList[ ( int )rosterType ].m_dirtCountList[ ( int )uniformDirtType ];
		}
		// モーション取得用、対象チームのヒット本数取得
		public int GetTeamHitCount (ConstBaseballCommon.TeamSide teamSide)
		{
			// The -1 initial value is always overwritten. teamSide must index one of the two
			// entries, or the read throws.
			int teamHitCount = -1;
			teamHitCount = this.m_teamHitCountList[ ( int )teamSide ];
			return teamHitCount;
		}
		// モーション取得用、対象チームのエラー本数取得
		public int GetTeamErrorCount (ConstBaseballCommon.TeamSide teamSide)
		{
			int teamErrorCount = -1;
			teamErrorCount = this.m_teamErrorCountList[ ( int )teamSide ];
			return teamErrorCount;
		}
		// RosterType（選手ID）取得
		public ConstBaseballCommon.RosterType GetRosterTypeFromBattingOrder (ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.BattingOrder battingOrder)
		{
			// The team's batting order row must be assigned, and battingOrder must give an index
			// inside it.
			ConstBaseballCommon.RosterType rosterType = ConstBaseballCommon.RosterType.None;
			// Batting order is one-based, so order 1 reads index 0.
			int battingOrderIndex = ( int )battingOrder - 1;
			rosterType = ( ConstBaseballCommon.RosterType )this.m_teamBattingOrderList[ ( int )teamSide ][ battingOrderIndex ];
			return rosterType;
		}
		// PosId（守備位置ID）取得
		private ConstBaseballCommon.PosId GetPositionIdFromRosterType (ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.RosterType rosterType)
		{
			// Returns PosId.None when no slot of the team's fielding order holds this roster type.
			ConstBaseballCommon.PosId posId = ConstBaseballCommon.PosId.None;
			for ( int i = 0 ; i < this.m_teamFieldingOrderList[ ( int )teamSide ].Length ; i++ )
			{
				// The position id is the index of the first matching slot.
				if ( this.m_teamFieldingOrderList[ ( int )teamSide ][ i ] == ( int )rosterType )
				{
					posId = ( ConstBaseballCommon.PosId )i;
					break;
				}
			}
			return posId;
		}
		// PosId（守備位置ID）取得
		public ConstBaseballCommon.PosId GetPositionIdFromBattingOrder (ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.BattingOrder battingOrder)
		{
			// A RosterType of None skips the search and gives PosId.None, so a missing batter maps
			// to no position.
			ConstBaseballCommon.RosterType rosterType = this.GetRosterTypeFromBattingOrder( teamSide, battingOrder );
			ConstBaseballCommon.PosId posId = ConstBaseballCommon.PosId.None;
			// 守備位置なら入れる
			if ( rosterType != ConstBaseballCommon.RosterType.None )
			{
				posId = this.GetPositionIdFromRosterType( teamSide, rosterType );
			}
			return posId;
		}
		
		// RosterType取得（RosterTypeの端末計算用）
		public ConstBaseballCommon.RosterType GetRosterTypeFromPositionId(  ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.PosId posId )
		{
			// No range check: posId must index the team's fielding order row.
			int rosterIndex = ( int )posId;
			return ( ConstBaseballCommon.RosterType )this.m_teamFieldingOrderList[ ( int )teamSide ][ ( int )rosterIndex ];
		}

		/// <summary> runnerActionInfoList をもとに preBaseSituationData と postBaseSituationData を作り直す。
		/// <para/> 交代シーンは、同じ攻撃側で次の交代以外のシーンのランナー情報を使い、post はすべて -1 にする。
		/// <para> 塗りかえる形で実施。塗り替え前の値を使いたいなら先に値をキャッシュしてから</para>
		/// </summary>
		public void ModifyPrePostBaseSituationData( ) {
			// 作る段階で、ランナーが入ってないところを -1 かを入れて置く。
			int[] preBaseSituationDataBuff = new int[] { -1, -1, -1, -1 };
			// For a Switch scene, runner positions come from the next non-switch scene of the same
			// offense. When that scene can't be found, the scene's own list is used and an error
			// is logged.
			System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> targetRunnerActionList = runnerActionInfoList;    //対象となるAtBat
			//SceneTypeがSwitchの場合は、SwitchでないAtBatから情報を取得する
			if (this.SceneType == Zentenix.Baseball.ConstBaseballScene.SceneType.Switch)
			{
				//次のIndexの攻守が同じで交代でないAtBatを見つける
				int nextAtBatIndex = GetNextSceneIdExclusiveSwitch(SceneId, TeamSide);
				// The scene id is passed as an index into atbatData, so this assumes the id equals
				// the position in that list.
				if (nextAtBatIndex >= 0 && SceneId != nextAtBatIndex)
				{
					targetRunnerActionList = this.sceneData.atbatData[nextAtBatIndex].runnerActionInfoList;
				}
				else
				{
					UnityEngine.Debug.LogError("SceneId[ " + this.SceneId + " ] : not found runnerActionInfoList.");
				}
			}
			//
			if (targetRunnerActionList.Count == 4)
			{
				// Each slot's roster index is turned into a batting order number. A roster index
				// that is not in offenseBattingOrder gives -1, which reads as an empty slot.
				for (int i = 0; i < targetRunnerActionList.Count; ++i)
				{
					preBaseSituationDataBuff[i] = this.getBattingOrderNoFromRosterIndex(targetRunnerActionList[i].RosterIndex);
				}
			}
			else
			{
				UnityEngine.Debug.LogError("SceneId[ " + this.SceneId + " ] : number of runnerActionInfoList is not 4.");
			}

			// 一旦
			preBaseSituationData = preBaseSituationDataBuff;

			// ------------------------
			// postBaseSituationData の作成
			// ------------------------
			int[] postBaseSituationDataBuff = new int[] { -1, -1, -1, -1 };
			// Slot 0 is the batter and starts at -1 in post. Only bases 1 to 3 carry over from
			// pre.
			for (int i = 1; i < 4; ++i)
			{
				// This copy is the default post state, so runners whose moves have no result keep
				// their pre-scene bases.
				postBaseSituationDataBuff[i] = preBaseSituationData[i];
			}
			int nextAtBatIndex2 = -1;
			// チェンジシーンは、postは、undefine だった
			if (this.SceneType == Zentenix.Baseball.ConstBaseballScene.SceneType.Switch)
			{
				// A switch scene always leaves post empty, -1 on every slot, and returns before
				// the next-scene reflection below.
				postBaseSituationData = new int[] { -1, -1, -1, -1 };
				return;
			}
			// リアルランナーの表への反映
			nextAtBatIndex2 = GetNextSceneIdExclusiveSwitch(SceneId, TeamSide);
			// When a following non-switch scene of the same offense exists, its runner layout
			// becomes this scene's post state. That replaces the per-runner calculation in the
			// else branch.
			if (nextAtBatIndex2 >= 0 && nextAtBatIndex2 != SceneId)
			{
				// 実際の並びを反映したポスト統計情報を作る
				System.Collections.Generic.List<BaseballSceneRunnerActionInfoRawData> nextRunnerActionInfoList = this.sceneData.atbatData[nextAtBatIndex2].runnerActionInfoList;
				// When the next scene's list does not have four entries, the pre-scene bases stay
				// as the post state.
				if (nextRunnerActionInfoList.Count == 4)
				{
					for (int i = 1; i < nextRunnerActionInfoList.Count; ++i)
					{
						postBaseSituationDataBuff[i] = getBattingOrderNoFromRosterIndex(nextRunnerActionInfoList[i].RosterIndex);
					}
				}
			}
			else
			{
				// 自シーンのランナー情報から置き換え
				bool isSafe;
				// The runners are processed from third base down to the batter at slot 0. Each
				// advancing runner clears its own base before a safe runner from the base below is
				// written into it. Going in the other order would let a lower runner's write be
				// wiped when the higher base is cleared, losing a runner.
				if(NotAlreadyinPlace(3,out isSafe)) postBaseSituationDataBuff[3] = -1;
				if(NotAlreadyinPlace(2,out isSafe)){
					postBaseSituationDataBuff[2] = -1;
					// A safe runner always moves up exactly one base here, whatever RunnerToGoList
					// says. For example, a safe runner from second lands on third.
					if(isSafe) postBaseSituationDataBuff[3] = getBattingOrderNoFromRosterIndex(this.runnerActionInfoList [2].RosterIndex);
				}
				// For example, take a runner on first and the batter, both with Go and Safe. Base
				// 1 is cleared and that runner is written to 2. Then slot 0 is cleared and the
				// batter is written to 1.
				if(NotAlreadyinPlace (1,out isSafe)){
					postBaseSituationDataBuff[1] = -1;
					if(isSafe) postBaseSituationDataBuff[2] = getBattingOrderNoFromRosterIndex(this.runnerActionInfoList [1].RosterIndex);
				}
				if(NotAlreadyinPlace (0,out isSafe)){
					postBaseSituationDataBuff[0] = -1;
					if(isSafe) postBaseSituationDataBuff[1] = getBattingOrderNoFromRosterIndex(this.runnerActionInfoList [0].RosterIndex);
				}
			}

			// 確定
			postBaseSituationData = postBaseSituationDataBuff;
		}

		/**
		 * <para>引数のランナーのアクションが進塁系で結果が None でなければ配置転換が必要->true</para>
		 * <para>safe : 結果がセーフ->true それ以外->false</para>
		 */
		private bool NotAlreadyinPlace(int index,out bool safe){
			// Returns true only when the runner at this slot moved (Go, Start, Steal or TagUp) and
			// the move has a result other than None; safe is true only for a Safe result. A runner
			// who stayed, or whose move has no result yet, keeps the slot untouched, so the caller
			// leaves the base as it was.
			var action = this.runnerActionInfoList [index].ActionType;
			var rstLt  = this.runnerActionInfoList [index].ResultType;
			bool ret=  action == ConstBaseballCommon.RunnerActionType.Go || 
				action == ConstBaseballCommon.RunnerActionType.Start||
				action == ConstBaseballCommon.RunnerActionType.Steal ||
				action == ConstBaseballCommon.RunnerActionType.TagUp;
			safe = false;
			// A move action with a None result returns false, which leaves the runner's base as it
			// was in the caller.
			if (ret) {
				if (rstLt == ConstBaseballCommon.RunnerResultType.None) {
					return false;
				} else {
					safe = (rstLt == ConstBaseballCommon.RunnerResultType.Safe);
					return true;
				}
			}


			return false;
		}

	}
}
