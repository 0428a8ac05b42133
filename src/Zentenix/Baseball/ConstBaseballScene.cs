/*
 * Defines the fixed vocabulary for in-game scene control. It holds int offsets that name each slot
 * of flat scene-data records (header, pitch-and-bat, batted ball, substitution, earned items,
 * training, team, per-player stats and abilities, activated potentials), plus bit flags for
 * potential effects, base ids, scene object names, and enums for field areas, roles, plays, camera
 * angles and animation override clips. Each offset chain starts at 0 and adds 1 per field, and its
 * closing Max, Num or DataSize member equals the record length, so inserting a field shifts every
 * later offset and grows the size. Everything is const or static readonly, and as consts the
 * values are compiled into each place that uses them. Several enums give one value more than one
 * name, and a few start at -1 for none.
 */
using System;
using UnityEngine;
using Zentenix;
namespace Zentenix.Baseball
{
	// 試合中制御に使う定数
	public static class ConstBaseballScene
	{
		// 試合中シーンデータ
		//シーンデータバージョン
		public const int ScenedataCurrentVersion = 1200;
		// 試合中シーンデータ ヘッダー開始位置
		public const int ScenedataHeaderVersion = 0;
		/// <summary>
		/// Header layout is version at 0 and binary size at 1, so ScenedataHeaderMax works out to
		/// 2, the header length.
		/// </summary>
		public const int ScenedataHeaderBinsize = ScenedataHeaderVersion + 1;
		public const int ScenedataHeaderMax = ScenedataHeaderBinsize + 1;
		/// <summary>
		/// ScenedataType starts its own chain at 0, the same value as the header version and the
		/// first pitch slot, so an offset only has meaning relative to the start of its own record.
		/// </summary>
		public const int ScenedataType = 0;
		/// <summary>
		/// Pitch-and-bat record: 64 slots, from ScenedataPbStrike = 0 to ScenedataPbReserve5 = 63,
		/// closed by ScenedataPbMax = 64. The Tgt, Runres and Cover groups keep the order home,
		/// first, second, third, matching BaseIdHome..BaseIdThird, so ScenedataPbTgtHb (14) plus
		/// BaseIdSecond (2) lands on ScenedataPbTgt2b (16). The Start group has no home slot, so it
		/// covers only 11–13.
		/// </summary>
		public const int ScenedataPbStrike = 0;
		public const int ScenedataPbBall = ScenedataPbStrike + 1;
		public const int ScenedataPbKind = ScenedataPbBall + 1;
		public const int ScenedataPbSpeed = ScenedataPbKind + 1;
		public const int ScenedataPbPitchedCourseX = ScenedataPbSpeed + 1;
		public const int ScenedataPbPitchedCourseY = ScenedataPbPitchedCourseX + 1;
		public const int ScenedataPbPitcherStrength = ScenedataPbPitchedCourseY + 1;
		public const int ScenedataPbPitchBallLevel = ScenedataPbPitcherStrength + 1;
		public const int ScenedataPbSwing = ScenedataPbPitchBallLevel + 1;
		public const int ScenedataPbType = ScenedataPbSwing + 1;
		public const int ScenedataPbPlusResult = ScenedataPbType + 1;
		public const int ScenedataPbStart1b = ScenedataPbPlusResult + 1;
		public const int ScenedataPbStart2b = ScenedataPbStart1b + 1;
		public const int ScenedataPbStart3b = ScenedataPbStart2b + 1;
		public const int ScenedataPbTgtHb = ScenedataPbStart3b + 1;
		public const int ScenedataPbTgt1b = ScenedataPbTgtHb + 1;
		public const int ScenedataPbTgt2b = ScenedataPbTgt1b + 1;
		public const int ScenedataPbTgt3b = ScenedataPbTgt2b + 1;
		public const int ScenedataPbRunresHb = ScenedataPbTgt3b + 1;
		public const int ScenedataPbRunres1b = ScenedataPbRunresHb + 1;
		public const int ScenedataPbRunres2b = ScenedataPbRunres1b + 1;
		public const int ScenedataPbRunres3b = ScenedataPbRunres2b + 1;
		public const int ScenedataPbEr = ScenedataPbRunres3b + 1;
		public const int ScenedataPbRbi = ScenedataPbEr + 1;
		public const int ScenedataPbSacrify = ScenedataPbRbi + 1;
		public const int ScenedataPbBallnum = ScenedataPbSacrify + 1;
		public const int ScenedataPbRun = ScenedataPbBallnum + 1;
		/// <summary>
		/// Runner blocks go batter, first, second, third, with three slots each (target base,
		/// action, result): batter 27–29, first 30–32, second 33–35, third 36–38.
		/// </summary>
		public const int ScenedataPbBatterRunnerTargetBase = ScenedataPbRun + 1;
		public const int ScenedataPbBatterRunnerAction = ScenedataPbBatterRunnerTargetBase + 1;
		public const int ScenedataPbBatterRunnerResult = ScenedataPbBatterRunnerAction + 1;
		public const int ScenedataPbFirstRunnerTargetBase = ScenedataPbBatterRunnerResult + 1;
		public const int ScenedataPbFirstRunnerAction = ScenedataPbFirstRunnerTargetBase + 1;
		public const int ScenedataPbFirstRunnerResult = ScenedataPbFirstRunnerAction + 1;
		public const int ScenedataPbSecondRunnerTargetBase = ScenedataPbFirstRunnerResult + 1;
		public const int ScenedataPbSecondRunnerAction = ScenedataPbSecondRunnerTargetBase + 1;
		public const int ScenedataPbSecondRunnerResult = ScenedataPbSecondRunnerAction + 1;
		public const int ScenedataPbThirdRunnerTargetBase = ScenedataPbSecondRunnerResult + 1;
		public const int ScenedataPbThirdRunnerAction = ScenedataPbThirdRunnerTargetBase + 1;
		public const int ScenedataPbThirdRunnerResult = ScenedataPbThirdRunnerAction + 1;
		public const int ScenedataPbCoverHome = ScenedataPbThirdRunnerResult + 1;
		public const int ScenedataPbCoverFirst = ScenedataPbCoverHome + 1;
		public const int ScenedataPbCoverSecond = ScenedataPbCoverFirst + 1;
		public const int ScenedataPbCoverThird = ScenedataPbCoverSecond + 1;
		public const int ScenedataPbCoverCut = ScenedataPbCoverThird + 1;
		/// <summary>
		/// ScenedataPbFldactThrowingNum (44) comes before two fielding-action blocks of six slots
		/// each. Block 1 mirrors block 0 shifted by 6; for example, Fldact0ThrowResult is 47 and
		/// Fldact1ThrowResult is 53. Only these two blocks have slots.
		/// </summary>
		public const int ScenedataPbFldactThrowingNum = ScenedataPbCoverCut + 1;
		public const int ScenedataPbFldact0ThrowTargetBase = ScenedataPbFldactThrowingNum + 1;
		public const int ScenedataPbFldact0ThrowPlayerPos = ScenedataPbFldact0ThrowTargetBase + 1;
		public const int ScenedataPbFldact0ThrowResult = ScenedataPbFldact0ThrowPlayerPos + 1;
		public const int ScenedataPbFldact0CatchPlayerPos = ScenedataPbFldact0ThrowResult + 1;
		public const int ScenedataPbFldact0CatchResult = ScenedataPbFldact0CatchPlayerPos + 1;
		public const int ScenedataPbFldact0BackupPlayerPos = ScenedataPbFldact0CatchResult + 1;
		public const int ScenedataPbFldact1ThrowTargetBase = ScenedataPbFldact0BackupPlayerPos + 1;
		public const int ScenedataPbFldact1ThrowPlayerPos = ScenedataPbFldact1ThrowTargetBase + 1;
		public const int ScenedataPbFldact1ThrowResult = ScenedataPbFldact1ThrowPlayerPos + 1;
		public const int ScenedataPbFldact1CatchPlayerPos = ScenedataPbFldact1ThrowResult + 1;
		public const int ScenedataPbFldact1CatchResult = ScenedataPbFldact1CatchPlayerPos + 1;
		public const int ScenedataPbFldact1BackupPlayerPos = ScenedataPbFldact1CatchResult + 1;
		public const int ScenedataPbInfielderShift = ScenedataPbFldact1BackupPlayerPos + 1;
		public const int ScenedataPbOutfielderShift = ScenedataPbInfielderShift + 1;
		/// <summary>
		/// The five reserve slots (59–63) hold the record at 64 entries. Renaming one into a real
		/// field leaves every other offset and ScenedataPbMax unchanged, whereas inserting a field
		/// before them shifts everything after it.
		/// </summary>
		public const int ScenedataPbReserve1 = ScenedataPbOutfielderShift + 1;
		public const int ScenedataPbReserve2 = ScenedataPbReserve1 + 1;
		public const int ScenedataPbReserve3 = ScenedataPbReserve2 + 1;
		public const int ScenedataPbReserve4 = ScenedataPbReserve3 + 1;
		public const int ScenedataPbReserve5 = ScenedataPbReserve4 + 1;
		public const int ScenedataPbMax = ScenedataPbReserve5 + 1;
		/// <summary>
		/// Batted-ball record: ScenedataBatHit = 0 through ScenedataBatReserve5 = 13, so
		/// ScenedataBatMax is 14. Its reserves begin at Reserve4, right after
		/// ScenedataBatBallStrengthType at 11.
		/// </summary>
		public const int ScenedataBatHit = 0;
		public const int ScenedataBatResultType = ScenedataBatHit + 1;
		public const int ScenedataBatBallType = ScenedataBatResultType + 1;
		public const int ScenedataBatBallPos = ScenedataBatBallType + 1;
		public const int ScenedataBatBallOffset = ScenedataBatBallPos + 1;
		public const int ScenedataBatTotalBases = ScenedataBatBallOffset + 1;
		public const int ScenedataBatFieldingResultType = ScenedataBatTotalBases + 1;
		public const int ScenedataBatSwingType = ScenedataBatFieldingResultType + 1;
		public const int ScenedataBatIsFoulZone = ScenedataBatSwingType + 1;
		/// <summary>
		/// The catch position is split into X (9) and Y (10) int slots.
		/// BattedBallCatchPositionNormalizeRate (1000), defined further down, is the constant named
		/// for normalising this position data.
		/// </summary>
		public const int ScenedataBatBallCatchPosX = ScenedataBatIsFoulZone + 1;
		public const int ScenedataBatBallCatchPosY = ScenedataBatBallCatchPosX + 1;
		public const int ScenedataBatBallStrengthType = ScenedataBatBallCatchPosY + 1;
		public const int ScenedataBatReserve4 = ScenedataBatBallStrengthType + 1;
		public const int ScenedataBatReserve5 = ScenedataBatReserve4 + 1;
		public const int ScenedataBatMax = ScenedataBatReserve5 + 1;
		/// <summary>
		/// HitflagFalse and HitflagTrue encode a yes/no hit as 0 or 1 in an int slot and are named
		/// to pair with ScenedataBatHit.
		/// </summary>
		public const int HitflagFalse = 0;
		public const int HitflagTrue = 1;
		/// <summary>
		/// Substitution record: type, batting order, player, position and two reserves at 0–5,
		/// giving ScenedataChgNum = 6. This chain ends in Num instead of Max.
		/// </summary>
		public const int ScenedataChgType = 0;
		public const int ScenedataChgOrder = ScenedataChgType + 1;
		public const int ScenedataChgPlayer = ScenedataChgOrder + 1;
		public const int ScenedataChgPos = ScenedataChgPlayer + 1;
		public const int ScenedataChgReserve1 = ScenedataChgPos + 1;
		public const int ScenedataChgReserve2 = ScenedataChgReserve1 + 1;
		public const int ScenedataChgNum = ScenedataChgReserve2 + 1;
		/// <summary>
		/// Earned-item block: the count sits at slot 0 and entries start at ScenedataEarnedItemTop
		/// = 1. ScenedataEarnedItemId, TeamSide and PlayerIndex are offsets 0–2 inside one entry,
		/// and ScenedataEarnedItemMax = 3 equals the number of per-entry fields, not a bound on the
		/// count.
		/// </summary>
		public const int ScenedataEarnedItemCount = 0;
		public const int ScenedataEarnedItemTop = ScenedataEarnedItemCount + 1;
		public const int ScenedataEarnedItemId = 0;
		public const int ScenedataEarnedItemTeamSide = 1;
		public const int ScenedataEarnedItemPlayerIndex = 2;
		public const int ScenedataEarnedItemMax = 3;
		/// <summary>
		/// The training block has the same count-then-entries shape: count at 0, entries from 1,
		/// and two fields per entry (id at 0, team side at 1), so ScenedataExecTrainingMax = 2.
		/// </summary>
		public const int ScenedataExecTrainingDataCount = 0;
		public const int ScenedataExecTrainingDataTop = ScenedataExecTrainingDataCount + 1;
		public const int ScenedataExecTrainingId = 0;
		public const int ScenedataExecTrainingTeamSide = 1;
		public const int ScenedataExecTrainingMax = 2;
		/// <summary>
		/// Team record: team side at 0, roster count at 1, and the roster list starting at slot 2
		/// (ScenedataTeamRosterListTop).
		/// </summary>
		public const int ScenedataTeamSide = 0;
		public const int ScenedataTeamRosterNum = ScenedataTeamSide + 1;
		public const int ScenedataTeamRosterListTop = ScenedataTeamRosterNum + 1;
		/// <summary>
		/// Per-player record of 27 slots: roster type, order number and id at 0–2, pitching stats
		/// at 3–15 (G through Pa), and batting stats at 16–26 (Pa through Sb), so
		/// ScenedataPlayerDataSize = 27. Pitching and batting each have their own Pa, H, So, Bb and
		/// Hbp slots, so use the one with the matching prefix.
		/// </summary>
		public const int ScenedataPlayerRosterType = 0;
		public const int ScenedataPlayerOrderNo = ScenedataPlayerRosterType + 1;
		public const int ScenedataPlayerId = ScenedataPlayerOrderNo + 1;
		public const int ScenedataPlayerStatsPitchingG = ScenedataPlayerId + 1;
		public const int ScenedataPlayerStatsPitchingW = ScenedataPlayerStatsPitchingG + 1;
		public const int ScenedataPlayerStatsPitchingL = ScenedataPlayerStatsPitchingW + 1;
		public const int ScenedataPlayerStatsPitchingSv = ScenedataPlayerStatsPitchingL + 1;
		public const int ScenedataPlayerStatsPitchingOut = ScenedataPlayerStatsPitchingSv + 1;
		public const int ScenedataPlayerStatsPitchingEr = ScenedataPlayerStatsPitchingOut + 1;
		public const int ScenedataPlayerStatsPitchingSo = ScenedataPlayerStatsPitchingEr + 1;
		public const int ScenedataPlayerStatsPitchingH = ScenedataPlayerStatsPitchingSo + 1;
		public const int ScenedataPlayerStatsPitchingBb = ScenedataPlayerStatsPitchingH + 1;
		public const int ScenedataPlayerStatsPitchingHbp = ScenedataPlayerStatsPitchingBb + 1;
		public const int ScenedataPlayerStatsPitchingR = ScenedataPlayerStatsPitchingHbp + 1;
		public const int ScenedataPlayerStatsPitchingNp = ScenedataPlayerStatsPitchingR + 1;
		public const int ScenedataPlayerStatsPitchingPa = ScenedataPlayerStatsPitchingNp + 1;
		public const int ScenedataPlayerStatsBattingPa = ScenedataPlayerStatsPitchingPa + 1;
		public const int ScenedataPlayerStatsBattingAb = ScenedataPlayerStatsBattingPa + 1;
		public const int ScenedataPlayerStatsBattingH = ScenedataPlayerStatsBattingAb + 1;
		public const int ScenedataPlayerStatsBattingHr = ScenedataPlayerStatsBattingH + 1;
		public const int ScenedataPlayerStatsBattingRbi = ScenedataPlayerStatsBattingHr + 1;
		public const int ScenedataPlayerStatsBattingSo = ScenedataPlayerStatsBattingRbi + 1;
		public const int ScenedataPlayerStatsBattingBb = ScenedataPlayerStatsBattingSo + 1;
		public const int ScenedataPlayerStatsBattingHbp = ScenedataPlayerStatsBattingBb + 1;
		public const int ScenedataPlayerStatsBattingSf = ScenedataPlayerStatsBattingHbp + 1;
		public const int ScenedataPlayerStatsBattingTb = ScenedataPlayerStatsBattingSf + 1;
		public const int ScenedataPlayerStatsBattingSb = ScenedataPlayerStatsBattingTb + 1;
		public const int ScenedataPlayerDataSize = ScenedataPlayerStatsBattingSb + 1;
		/// <summary>
		/// Ability record of 23 slots, from roster type at 0 to outfielder reaction at 22, so
		/// ScenedataPlayerAbilityDataSize = 23. Each infield position has its own reaction slot,
		/// but all outfielders share one.
		/// </summary>
		public const int ScenedataPlayerAbilityRosterType = 0;
		public const int ScenedataPlayerAbilityMental = ScenedataPlayerAbilityRosterType + 1;
		public const int ScenedataPlayerAbilityBallSpeed = ScenedataPlayerAbilityMental + 1;
		public const int ScenedataPlayerAbilityBallPower = ScenedataPlayerAbilityBallSpeed + 1;
		public const int ScenedataPlayerAbilityBallControl = ScenedataPlayerAbilityBallPower + 1;
		public const int ScenedataPlayerAbilityTechR = ScenedataPlayerAbilityBallControl + 1;
		public const int ScenedataPlayerAbilityTechL = ScenedataPlayerAbilityTechR + 1;
		public const int ScenedataPlayerAbilityPower = ScenedataPlayerAbilityTechL + 1;
		public const int ScenedataPlayerAbilityRun = ScenedataPlayerAbilityPower + 1;
		public const int ScenedataPlayerAbilityShoulder = ScenedataPlayerAbilityRun + 1;
		public const int ScenedataPlayerAbilityBunt = ScenedataPlayerAbilityShoulder + 1;
		public const int ScenedataPlayerAbilityDash = ScenedataPlayerAbilityBunt + 1;
		public const int ScenedataPlayerAbilityCatcherLead = ScenedataPlayerAbilityDash + 1;
		public const int ScenedataPlayerAbilityEye = ScenedataPlayerAbilityCatcherLead + 1;
		public const int ScenedataPlayerAbilityCatching = ScenedataPlayerAbilityEye + 1;
		public const int ScenedataPlayerAbilityThrowing = ScenedataPlayerAbilityCatching + 1;
		public const int ScenedataPlayerAbilityReactionPitcher = ScenedataPlayerAbilityThrowing + 1;
		public const int ScenedataPlayerAbilityReactionCatcher = ScenedataPlayerAbilityReactionPitcher + 1;
		public const int ScenedataPlayerAbilityReactionFirst = ScenedataPlayerAbilityReactionCatcher + 1;
		public const int ScenedataPlayerAbilityReactionSecond = ScenedataPlayerAbilityReactionFirst + 1;
		public const int ScenedataPlayerAbilityReactionThird = ScenedataPlayerAbilityReactionSecond + 1;
		public const int ScenedataPlayerAbilityReactionShortstop = ScenedataPlayerAbilityReactionThird + 1;
		public const int ScenedataPlayerAbilityReactionOutfielder = ScenedataPlayerAbilityReactionShortstop + 1;
		public const int ScenedataPlayerAbilityDataSize = ScenedataPlayerAbilityReactionOutfielder + 1;
		/// <summary>
		/// PbstartNull and PbstartStart are the 0/1 values named to pair with the
		/// ScenedataPbStart1b–3b slots.
		/// </summary>
		public const int PbstartNull = 0;
		public const int PbstartStart = 1;
		/// <summary>
		/// Out types: Safe 0, Fout 1, Tout 2, with OuttypeMax = 3 as the count. RunnerResultType
		/// numbers the same names differently (Fout 0, Tout 1, Safe 2), so values must not be cast
		/// between the two.
		/// </summary>
		public const int OuttypeSafe = 0;
		public const int OuttypeFout = 1;
		public const int OuttypeTout = 2;
		public const int OuttypeMax = 3;
		// 打球の捕球位置データの正規化用の定数
		public const int BattedBallCatchPositionNormalizeRate = 1000;
		// 試合中ポテンシャルシーンデータ
		public const int ScenedataPotentialPotentialId = 0;
		// 発動したポテンシャルのレベル
		public const int ScenedataPotentialPotentialLv = ScenedataPotentialPotentialId + 1;
		// イニング
		public const int ScenedataPotentialInning = ScenedataPotentialPotentialLv + 1;
		// 表裏
		public const int ScenedataPotentialInningSide = ScenedataPotentialInning + 1;
		// シーン番号
		public const int ScenedataPotentialInningSceneNo = ScenedataPotentialInningSide + 1;
		// 先攻後攻側
		public const int ScenedataPotentialTeamSide = ScenedataPotentialInningSceneNo + 1;
		// 野手投手側
		public const int ScenedataPotentialRosterType = ScenedataPotentialTeamSide + 1;
		// 効果対象フラグ
		public const int ScenedataPotentialEffectFlag = ScenedataPotentialRosterType + 1;
		// 発動時データのデータサイズ
		public const int ScenedataPotentialActuatedDataSize = ScenedataPotentialEffectFlag + 1;

		// ポテンシャルの効果対象のフラグ
		public const Int32 PotentialEffectFlagTechnique = 0x0001;    // ミート系能力(率系)
		/// <summary>
		/// The twelve effect flags are distinct single bits from 0x0001 to 0x0800, so they combine
		/// with OR into one Int32. For example, Technique plus Power gives 0x0003, and a run effect
		/// is present when value &amp; 0x0004 is non-zero.
		/// </summary>
		public const Int32 PotentialEffectFlagPower = 0x0002;    // パワー系能力(率系)
		public const Int32 PotentialEffectFlagRun = 0x0004;    // 走力
		public const Int32 PotentialEffectFlagBunt = 0x0008;    // バント
		public const Int32 PotentialEffectFlagFielding = 0x0010;    // 守備能力
		public const Int32 PotentialEffectFlagBallSpeed = 0x0020;    // 球速
		public const Int32 PotentialEffectFlagBallPower = 0x0040;    // 球威
		public const Int32 PotentialEffectFlagBallBreaking = 0x0080;    // 変化球コントロール
		public const Int32 PotentialEffectFlagBallControl = 0x0100;    // 投手コントロール
		public const Int32 PotentialEffectFlagPhisical = 0x0200;    // 体力系能力（回復量／効果時間以外）
		public const Int32 PotentialEffectFlagMental = 0x0400;    // 精神系能力
		public const Int32 PotentialEffectFlagBattingEye = 0x0800;    // 選球眼


		/// <summary>
		/// Base ids run from home 0 to third 3, with BaseIdNum = 4 as the count. This is the same
		/// order as the Hb/1b/2b/3b slot groups above.
		/// </summary>
		public const int BaseIdHome = 0;
		public const int BaseIdFirst = 1;
		public const int BaseIdSecond = 2;
		public const int BaseIdThird = 3;
		public const int BaseIdNum = 4;
		/// <summary>
		/// These names are const strings, so their exact spelling, spaces and case are embedded at
		/// each use site when it is compiled.
		/// </summary>
		public const String TerrainLayerName = "Terrain Collider";
		public const String UIRootName = "UI Root Baseball";
		public const String NamePlatePrefabName = "BaseballPlayerNameplate";
		/// <summary>
		/// Umpire voice power steps along a 0 to 1 scale: light 0, medium 0.5, heavy 1.
		/// </summary>
		public const float UmpireVoicePowerLight = 0;
		public const float UmpireVoicePowerMedium = 0.5f;
		public const float UmpireVoicePowerHeavy = 1;


		//アニメーションクリップ取得エリア番号
		public enum Area
		{
			/// <summary>
			/// Area values are implicit, counting up from None = 0. Inserting a member shifts every
			/// later value. Members after UmpireThirdOutSide already break the alphabetical order,
			/// so new ones belong at the end, before the Invalid alias.
			/// </summary>
			None,
			AraundBaseFirst,
			AraundBaseSecond,
			AraundBaseThird,
			AraundStopBaseFirst,
			AraundStopBaseSecond,
			AraundStopBaseThird,
			BatterLeft,
			BatterRight,
			BenchHome,
			BenchHome01,
			BenchHome02,
			BenchHome03,
			BenchHome04,
			BenchHome05,
			BenchHome06,
			BenchHome07,
			BenchHome08,
			BenchHome09,
			BenchHome10,
			BenchHome11,
			BenchHome12,
			BenchHome13,
			BenchVisitor,
			BenchVisitor01,
			BenchVisitor02,
			BenchVisitor03,
			BenchVisitor04,
			BenchVisitor05,
			BenchVisitor06,
			BenchVisitor07,
			BenchVisitor08,
			BenchVisitor09,
			BenchVisitor10,
			BenchVisitor11,
			BenchVisitor12,
			BenchVisitor13,
			Bt1B,
			Bt3B,
			Bunt1B,
			CameraFirstToSecond,
			CameraHome,
			CameraThirdToHome,
			Catcher,
			Center,
			Coach,
			Coach1st,
			Coach3rd,
			CoverFirst,
			CoverHomeLeft,
			CoverHomeRight,
			CoverSecondInside,
			CoverSecondLeft,
			CoverSecondRight,
			CoverThird,
			Err1B,
			Err2B,
			Err3B,
			ErrC,
			ErrCF,
			ErrLF,
			ErrP,
			ErrRF,
			ErrSS,
			Fc_1B,
			Fc_2B,
			Fc_3B,
			Fc_C,
			Fc_P,
			Fc_SS,
			First,
			FirstBase,
			FirstBaseSide,
			FirstLine,
			Fly1B_F,
			Fly1B_L,
			Fly2B1,
			Fly2B2,
			Fly2B3,
			Fly3B_F,
			Fly3B_R,
			FlyC1,
			FlyC2,
			FlyC3,
			FlyC4,
			FlyCF_F,
			FlyCF_L,
			FlyCF_R,
			FlyLF_F,
			FlyLF_L,
			FlyLF_R,
			FlyRF_F,
			FlyRF_L,
			FlyRF_R,
			FlySS1,
			FlySS2,
			FlySS3,
			ForcedRun,
			GatewayHome,
			GatewayHome_Fielder,
			GatewayHomeUmpire,
			GatewayVisitor,
			GatewayVisitor_Fielder,
			GatewayVistorUmpire,
			H1_CF_1,
			H1_CF_2,
			H1_CF_3,
			H1_LF_1,
			H1_LF_2,
			H1_LF_3,
			H1_RF_1,
			H1_RF_2,
			H1_RF_3,
			Hit1B,
			Hit1CF1,
			Hit1LF1,
			Hit1RF1,
			Hit2B,
			Hit2B_1,
			Hit2B_2,
			Hit2B_3,
			Hit2B_4,
			Hit2B_5,
			Hit2B_6,
			Hit3B,
			Hit3B_1,
			Hit3B_2,
			Hit3B_3,
			Hit3B_4,
			Hit3B_5,
			Hit3B_6,
			HitCenter,
			HitFirstSecond,
			HitLeft,
			HitLeftCenter,
			HitPitcher,
			HitRight,
			HitRightCenter,
			HitShortstopSecond,
			HitSS,
			HitThirdShortstop,
			Home,
			HomeCover,
			HomeGettwo1B,
			HomeGettwo2B,
			HomeGettwo3B,
			HomeGettwoSS,
			Homein,
			Homerun2nd,
			Homerun3rd,
			HomerunHomeinHome,
			HomerunHomeinVisitor,
			HomerunStay1,
			HomerunStay2,
			HomerunStay3,
			HomeSide,
			HRCF,
			HRLF,
			HRRF,
			Left,
			ManagerHome,
			ManagerVisitor,
			Out1B_R,
			Out2B_F,
			Out2B_L,
			Out2B_R,
			OutBunt3B,
			OutCatcher,
			OutCenter,
			OutDP_1,
			OutDP_2,
			OutDP_3,
			OutDP_4,
			OutDP_5,
			OutDP_6,
			OutFirst,
			OutFirst_Toss,
			OutLeft,
			OutPitcher,
			OutRight,
			OutSS_F,
			OutSS_L,
			OutSS_R,
			OutThird,
			OutThirdToFirst,
			Passball1,
			Passball2,
			Pitcher,
			PitcherSp,
			PitcherWu,
			RelayCenter_1,
			RelayCenter_2,
			RelayLeft_1,
			RelayLeft_2,
			RelayRight_1,
			RelayRight_2,
			Right,
			Runner1st,
			Runner2nd,
			Runner3rd,
			RunningStart,
			Second,
			SecondBase,
			SecondBaseSideFar,
			SecondBaseSideLeft,
			SecondBaseSideRight,
			Shortstop,
			Steal1st,
			Steal2nd,
			Steal3rd,
			SwitchBatter_Left,
			SwitchBatter_Right,
			SwitchPitcher_Fielder01,
			SwitchPitcher_Fielder02_Coach,
			SwitchRunner_First,
			SwitchRunner_Second,
			SwitchRunner_Third,
			Third,
			ThirdBase,
			ThirdBaseSide,
			ThirdLine,
			Umpire,
			UmpireCallPositionFirstInSide,
			UmpireCallPositionFirstOutSide,
			UmpireFirstInSide,
			UmpireFirstOutSide,
			UmpireLeft,
			UmpireRight,
			UmpireSecondInSideLeft,
			UmpireSecondInSideRight,
			UmpireSecondOutSide,
			UmpireThirdInSide,
			UmpireThirdOutSide,
			AfterThird,
			BaseballBench1,
			BaseballBench3,
			SwitchManager_Dug,
			SwitchManager_First,
			SwitchManager_Home,
			SwitchManager_Third,
			UmpireAway,
			UmpireHome,
			/// <summary>
			/// Invalid is an alias of None (0), not a separate value, so comparing with either
			/// matches both.
			/// </summary>
			Invalid = None,
		};

		//塁のときの状況
		public enum BaseSituation
		{
			/// <summary>
			/// BaseSituation is a plain 0–7 code, not a bit set. FirstAndSecond is 4, while OR-ing
			/// First (1) and Second (2) gives 3, which is Third. Bases_Empty is an alias of None.
			/// </summary>
			None		= 0,			//ランナーなし
			First		= 1,			//1塁
			Second		= 2,			//2塁
			Third		= 3,			//3塁
			FirstAndSecond	= 4,		//1,2塁
			FirstAndThird	= 5,		//1,3塁
			SecondAndThird	= 6,		//2,3塁
			Full		= 7,			//満塁
			Bases_Empty	= None,
		}

		// 投球打撃タイプ
		public enum PitBatType
		{
			/// <summary>
			/// Implicit values run from Strike 0 through Bunt 10.
			/// </summary>
			Strike,
			Ball,
			StrikeOut,
			Walk,
			Intentional,
			HitByPitch,
			WildPitch,
			Batted,
			PassedBall,
			UncaughtThirdStrike,
			Bunt,
		}

		/// <summary>
		/// Vector3 is a struct, so this is static readonly rather than const. Reading it yields a
		/// copy, so changing a local copy leaves the shared value untouched.
		/// </summary>
		public static readonly Vector3 StandByPosition = new Vector3(0, 10000, 10000);

		/// <summary>
		/// Only x and y are passed, so this two-argument Vector4 constructor leaves z and w at 0.
		/// </summary>
		public static readonly Vector4 UniformNumberOffset = new Vector4(-6.67f, 0.79f);


		public enum BattedBall
		{
			/// <summary>
			/// None = 0 means no batted ball; the remaining values run in declaration order up to
			/// FlyBunt = 12.
			/// </summary>
			None,		//打球なし
			Goro,		//ゴロ
			Liner,		//ライナー
			Fly,		//フライ
			GoroOuter,	//外野前にはねたゴロ
			LinerOuter,	//外野へのライナー
			FlyOuter,	//浅いフライ
			HitOuter,	//外野手をゆるすヒット
			Over2,		//二塁打
			Over3,		//三塁打
			Over4,		//本塁打
			GoroBunt,	//バント・ゴロ（投手前）
			FlyBunt,	//バント・フライ（投手前）
		}
		// スイング:見せかけ
		public enum SwingType
		{
			None,
			Bunt,		//バント
			Swing,		//スイング
			/// <summary>
			/// NoSwing is an alias of None (0), not a third state; Bunt is 1 and Swing is 2.
			/// </summary>
			NoSwing = None,
		}

		// 盗塁判定結果
		public enum StealResultType
		{
			None,
			Success,
			Failure,
		}

		// 送球種別
		public enum ThrowingType
		{
			Toss,
			CloseRange,
			MiddleRange,
			LongRange,
		}

		// 犠飛犠打種別
		public enum SacrificeType
		{
			None,
			Fly,
			Bunt,
		}

		public enum SceneType
		{
			/// <summary>
			/// None is -1, so Batted starts at 0. Fielding, Hit and NORMAL all alias Batted, so a
			/// switch cannot list them as separate cases, and ToString on 0 may return any of these
			/// names.
			/// </summary>
			None = -1,
			Batted,		// 打撃
			Pitbat,		// 投球打撃
			Switch,		// 交代
			Top,
			Fielding = Batted,
			Hit = Batted,
			NORMAL = Batted,
		};

		// 交替の種類
		public enum SwitchType
		{
			Pitcher,
			Batter,
			Runner,
			Fielder,
		};

		// 内野手側のキャッチする場所を示す
		public enum CatchingCourse
		{
			/// <summary>
			/// LH through RM occupy 0–8 and Max = 9 counts them. Left (10) and Right (11) lie past
			/// Max, so loops bounded by Max never visit them, and None = -1 cannot serve as an
			/// array index.
			/// </summary>
			None = -1,
			LH,
			LL,
			LM,
			MH,
			ML,
			MM,
			RH,
			RL,
			RM,
			Max,
			Left,
			Right,
		}

		// 投手側のキャッチする場所を示す
		public enum PitchingCourse
		{
			/// <summary>
			/// Same layout as CatchingCourse: nine cells OH..IL at 0–8, Max = 9, with Top and RowE
			/// at 10 and 11, beyond the count.
			/// </summary>
			None = -1,
			OH,
			OM,
			OL,
			MH,
			MM,
			ML,
			IH,
			IM,
			IL,
			Max,
			Top,
			RowE,
		}

		// ランナーのイベント結果
		public enum RunnerResultType
		{
			/// <summary>
			/// None is -1, then Fout 0, Tout 1, Safe 2, Homein 3, Stay 4.
			/// </summary>
			None = -1,
			Fout,
			Tout,
			Safe,
			Homein,
			Stay,
		}

		// シナリオの詳細種別
		public enum InningDetailType
		{
			/// <summary>
			/// The main values run from None 0 to SqueezeSwingMiss 45.
			/// </summary>
			None,
			HittingOut,				// 打者凡退
			HittingOutRun,			// 打者凡退
			HittingOutInfieldFly,	// 打者凡退
			HittingOutFoulFly,		// 打者凡退
			HittingOutDoubleplay,	// 打者凡退
			HittingOutDoubleplayRun,// 打者凡退
			HittingError,			// 打者エラー
			HittingErrorRun,		// 打者エラー
			HittingFieldersChoice,	// 打者エラー
			HittingTagupRun,		// 打者タッチアップ得点
			HittingTagupAdvance,	// 打者タッチアップ進塁
			HittingTagupFailed,		// 打者タッチアップ失敗
			HittingHit,				// 打者ヒット
			HittingHitRun,			// 打者ヒット得点
			HittingHomerun,			// 打者ホームラン
			BuntSuccess,			// 打者バント成功
			BuntFailed,				// 打者バント失敗
			SafetyBunt,				// 打者セーフティ
			SqueezeRun,				// 打者スクイズ成功
			SqueezeFailed,			// 打者スクイズ失敗
			BuntError,				// 打者バントエラー
			BuntWithTwoStrike,		// 打者バント（二振りあり）
			SwingStrikeout,			// 打者三振（空振り）
			CalledStrikeout,		// 打者三振（見逃し）
			BuntStrikeout,			// 打者三振（バントの空振り、共通）
			Walks,					// 打者四球
			WalksRun,				// 打者四球
			Intentional,			// 打者敬遠
			IntentionalRun,			// 打者敬遠
			HitByPitch,				// 打者死球
			HitByPitchRun,			// 打者死球
			PassedBall,				// 打者振り逃げ
			PassedBallRun,			// 打者振り逃げ
			Wildpitch,				// ランナー暴投
			WildpitchRun,			// ランナー暴投
			UncaughtThirdStrike,	// ランナー振り逃げ
			UncaughtThirdStrikeRun,	// ランナー振り逃げ
			StealSuccess,			// 盗塁成功
			StealFailed,			// 盗塁失敗
			SwitchBatter,			// 交代（打者）
			SwitchRunner,			// 交代（走者）
			SwitchPitcher,			// 交代（投手）
			SwitchFielder,			// 交代（守備)
			BuntSwingMiss,			// 空振り（スイング）
			SqueezeSwingMiss,		// 空振り（スクイズ）
			/// <summary>
			/// Every name from here down aliases an earlier value; for example, Walk = Walks = 26
			/// and BuntSacrificeAdvance = SqueezeRun = 19. New main members belong above this line.
			/// A member added after BuntHit (18) without an explicit value would get 19 and collide
			/// with SqueezeRun.
			/// </summary>
			WalkAdvance = WalksRun,
			Walk = Walks,
			HitByPitchAdvance = HitByPitchRun,
			IntentionalWalkAdvance = IntentionalRun,
			IntentionalWalk = Intentional,
			PassedBallAdvance = PassedBallRun,
			WildPitchAdvance = WildpitchRun,
			WildPitch = Wildpitch,
			UncaughtThirdStrikeAdvance = UncaughtThirdStrikeRun,
			HittingOutAdvance = HittingOutRun,
			HittingOutGrounder = HittingOut,
			HittingOutDoubleplayAdvance = HittingOutDoubleplayRun,
			HittingSingleAdvance = HittingHitRun,
			HittingSingle = HittingHit,
			HittingErrorAdvance = HittingErrorRun,
			BuntSacrificeAdvance = SqueezeRun,
			BuntSacrifice = BuntSuccess,
			BuntHit = SafetyBunt,
		}

		// 審判ローカル座標系のどちらの拳を付き出してるか
		public enum UmpireStanceType
		{
			/// <summary>
			/// None is -1, so Scissor starts at 0.
			/// </summary>
			None = -1,
			Scissor,
			Slot,
			SlotSwastika,
		}

		// 汚れ箇所
		public enum UniformDirtType
		{
			UpperBody,
			LowerBody,
			/// <summary>
			/// Num = 2 is the count of dirt locations, one past the last real member.
			/// </summary>
			Num,
		}
		public enum PitchingType
		{
			Strike,
			Ball,
		}
		public enum Role
		{
			/// <summary>
			/// Invalid is -1, and Pitcher through Right take 0–8, the nine fielding positions,
			/// followed by Batter at 9 and the rest. F7 aliases Left (6), and the Changing and
			/// Coach names below alias bench slots, so they share those numbers.
			/// </summary>
			Invalid = -1,
			Pitcher = 0,
			Catcher,
			First,
			Second,
			Third,
			Shortstop,
			Left,
			Center,
			Right,
			Batter,
			Ball,
			Umpire,
			UmpireFirst,
			UmpireSecond,
			UmpireThird,
			UmpireRight,
			UmpireLeft,
			Runner1st,
			Runner2nd,
			Runner3rd,
			ManagerVisitor,
			ManagerHome,
			Coach,
			Coach1st,
			Coach3rd,
			BenchVisitor,
			BenchHome1,
			BenchHome2,
			BenchHome3,
			BenchHome4,
			BenchHome5,
			BenchHome6,
			BenchHome7,
			BenchHome8,
			BenchHome9,
			BenchHome10,
			BenchHome11,
			BenchHome12,
			BenchHome13,
			BenchVisitor1,
			BenchVisitor2,
			BenchVisitor3,
			BenchVisitor4,
			BenchVisitor5,
			BenchVisitor6,
			BenchVisitor7,
			BenchVisitor8,
			BenchVisitor9,
			BenchVisitor10,
			BenchVisitor11,
			BenchVisitor12,
			BenchVisitor13,
			CatcherMask,
			InField,
			F7 = Left,
			ChangingBatterHome1st = BenchHome1,
			CoachBatterHome_3b = BenchHome13,
			ChangingBatterVisit1st = BenchVisitor1,
			CoachBatterVisit_3b = BenchVisitor13,
		};
		// カメラアングル.
		public enum CameraPositionType
		{
			/// <summary>
			/// Implicit values run from PCRight 0 through Invisible 9.
			/// </summary>
			PCRight,
			PCLeft,
			FirstUp,
			FirstSide,
			ThirdUp,
			ThirdSide,
			FirstStand,
			Backnet,
			Debug,
			Invisible,
		};

		// アニメーション差し替えクリップの番号（BaseballAnimationOverrideClip.ClipInfo.overrideClipName の添字）
		public enum UmpireBaseSetType { Define, }
		public enum UmpireActRun1Type { Define, }
		public enum UmpireClSafeType { Act_Both_Arms_1, }
		public enum UmpireClOutType { Act_R_Arm_2, }
		public enum UmpireScissorSetType { Define, }
		public enum UmpireSlotSetType { N_Action, }
		/// <summary>
		/// Member order is the index: UmpireScissorAct9Type.R_Pass_Ball_RA is 2, so reordering
		/// members changes which name an index selects.
		/// </summary>
		public enum UmpireScissorAct9Type { Load_Scissors, R_Pass_Ball_LA, R_Pass_Ball_RA, }
		public enum UmpireSlotAct9Type { LeftFoot_R_Action, Pass_Ball_LA, Pass_Ball_RA, }
		/// <summary>
		/// UmpireClType has 11 members, indices 0 to 10.
		/// </summary>
		public enum UmpireClType { Ball, Ball_Scissor, Hit, Hit_Scissors, StrikeOut_Front, StrikeOut_Back_RA, StrikeOut_Back_LA, StrikeOut_OutSide_1, StrikeOut_OutSide_2, StrikeOut_RA_Witha, StrikeOut_LA_Witha, }
		public enum PitcherAfterActType { Hold_4_Throw, Leg_R_Action_1, Leg_R_Action_2, Leg_Out_1_Action_1, Computer, HBP, }
		public enum RunnerRoundStop2Type { Straight, Curve, }
		public enum RunnerRoundStop3Type { Straight, }
		public enum RunnerScissorFootSlidingOutType { N_Attitude, }
		public enum RunnerHomeInType { Winning_Taekwon_Suction_Center, Winning_Scissor_Jump_Center, Winning_Front_Facing_Center, Winning_Taekwon_Suction_Edge, Winning_Scissor_Jump_Edge, Winning_Front_Facing_Edge, }
	}
}
