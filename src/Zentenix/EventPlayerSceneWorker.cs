/*
 * Holds the lookup tables and per-instance state of a scene worker that plays event presentations
 * and receives EventPlayerCue cues. Effect images, specific operations, specific types and event
 * ids map to prefab or panel names, while effect grades, player groups, parameters, positions and
 * win-rate grades map to TextId values. Static tables are shared by every instance, and instance
 * tables are built when each worker is constructed. Awake runs the base Awake and then creates the
 * slide and scene-worker lists, so those two fields stay null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Event;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Param = Zentenix.ProtocolService.Param;
using SpecificOperation = Zentenix.Define.Event.SpecificOperation;

namespace Zentenix
{
	public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
	{
		/// <summary>
		/// A compile-time constant, so its value is copied into every place that reads it within
		/// this assembly.
		/// </summary>
		private const int torophySerifId = 20067;

		/// <summary>
		/// Starts empty. The readonly modifier fixes only the reference, so entries can still be
		/// added, and indexing an operation that was never added throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<Define.Event.SpecificOperation, int> priorityList = new Dictionary<Define.Event.SpecificOperation, int>();

		/// <summary>
		/// Holds 23 entries, and several images share one prefab. PlayerParameter, PlayerRarityUp,
		/// FieldingOrderSence and BreakingBall all give EV_RESULT_PLAYER_PARAMETER_UP, and GetItem
		/// plus the three Random entries give EV_RESULT_ITEM_GET. A repeated key in this
		/// initializer throws ArgumentException when the worker is constructed.
		/// </summary>
		private readonly Dictionary<Event.EffectImage,string> effectPrefabNameList = new Dictionary<Event.EffectImage, string>
		{
			{ Event.EffectImage.GetYP , "EV_RESULT_YP_GET"},
			{ Event.EffectImage.GetItem ,"EV_RESULT_ITEM_GET"},
			{ Event.EffectImage.PlayerParameter ,"EV_RESULT_PLAYER_PARAMETER_UP"},
			{ Event.EffectImage.PlayerRarityUp ,"EV_RESULT_PLAYER_PARAMETER_UP"},
			{ Event.EffectImage.BattingOrderSence ,"EV_RESULT_BATTING_ORDER_UP"},
			{ Event.EffectImage.FieldingOrderSence ,"EV_RESULT_PLAYER_PARAMETER_UP"},
			{ Event.EffectImage.BreakingBall ,"EV_RESULT_PLAYER_PARAMETER_UP"},
			{ Event.EffectImage.BattingLinkage ,"EV_RESULT_LINEUP_CHEMISTRY_UP"},
			{ Event.EffectImage.BatteryFit ,"EV_RESULT_BATTERY_CHEMISTRY_UP"},
			{ Event.EffectImage.FatigueHeal ,"EV_RESULT_PLAYER_FATIGUE_RECOVER"},
			{ Event.EffectImage.Condition ,"EV_RESULT_PLAYER_CONDITION_UP"},
			{ Event.EffectImage.BallClubPopularity ,"EV_RESULT_TEAM_POPULARITY_UP"},
			{ Event.EffectImage.PlayerPopularity ,"EV_RESULT_PLAYER_POPULARITY_UP"},
			{ Event.EffectImage.FlashRate ,"EV_RESULT_SKILL_IDEA_UP"},
			{ Event.EffectImage.OriginalPowerHeal ,"EV_RESULT_ORIGINAL_FATIGUE_RECOVER"},
			{ Event.EffectImage.MpMaxUp,"EV_RESULT_MPMAX_UP"},
			{ Event.EffectImage.MpHeal,"EV_RESULT_MP_RECOVER"},
			{ Event.EffectImage.FanClub,"EV_RESULT_FANCLUB_MEMBER_UP"},
			{ Event.EffectImage.Audience ,"EV_RESULT_ATTENDEE_UP"},
			{ Event.EffectImage.BuildDiscount,"EV_RESULT_FACILITY_DISCOUNT"},
			{ Event.EffectImage.RandomSkill,"EV_RESULT_ITEM_GET"},
			{ Event.EffectImage.RandomSkillBoard,"EV_RESULT_ITEM_GET"},
			{ Event.EffectImage.RandomTrainingWord,"EV_RESULT_ITEM_GET"},
		};

		/// <summary>
		/// 特殊な演出のEV名を取得するためのディクショナリ
		/// |------------|-------------|
		/// | 演出名     | EV名        |
		/// |------------|-------------|
		/// | 開幕演出   | EV_STARTING_BUNNER  |
		/// |------------|-------------|
		/// </summary>
		private readonly Dictionary<Define.Event.SpecificOperation, string> specificOperationPrefabNameList = new Dictionary<Define.Event.SpecificOperation, string>
		{
			{ SpecificOperation.OpeningEvent, "EV_STARTING_BUNNER"},
			{ SpecificOperation.PracticeGameSecretareAct_Team_Weak, "EV_GAME_PRACTICE_PRESENT"},
			{ SpecificOperation.PracticeGameSecretareAct_Team_Strong, "EV_GAME_PRACTICE_PRESENT"},
		};

		/// <summary>
		/// 特殊な演出のパネル名を取得するためのディクショナリ
		/// |------------|-------------|
		/// | 演出名     | パネル名    |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_D  |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_C  |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_B  |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_A  |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_S  |
		/// |------------|-------------|
		/// | リーグ順位 | EV_SEASON_SEASON_RESULT_SS  |
		/// |------------|-------------|
		/// </summary>
		private readonly Dictionary<int, string> LeagueRankEventNameList = new Dictionary<int, string>
		{
			{ 1, "EV_SEASON_SEASON_RESULT_D" },
			{ 2, "EV_SEASON_SEASON_RESULT_C" },
			{ 3, "EV_SEASON_SEASON_RESULT_B" },
			{ 4, "EV_SEASON_SEASON_RESULT_A" },
			{ 5, "EV_SEASON_SEASON_RESULT_S" },
			{ 6, "EV_SEASON_SEASON_RESULT_SS" },
		};

		/// <summary>
		/// Maps six fielding value types to position TextId constants, with a single Outfield
		/// entry. A type outside these six throws on indexing and returns false from TryGetValue.
		/// </summary>
		private readonly Dictionary<Event.EffectDetailFieldingValueType, string> fieldingSenseTextTable = new Dictionary<Event.EffectDetailFieldingValueType, string>
		{
			{ EffectDetailFieldingValueType.Catcher, TextId.COMM_POSITION_CATCHER },
			{ EffectDetailFieldingValueType.First, TextId.COMM_POSITION_FIRST },
			{ EffectDetailFieldingValueType.Second, TextId.COMM_POSITION_SECOND },
			{ EffectDetailFieldingValueType.Third, TextId.COMM_POSITION_THIRD },
			{ EffectDetailFieldingValueType.Shortstop, TextId.COMM_POSITION_SHORT },
			{ EffectDetailFieldingValueType.Outfield, TextId.COMM_POSITION_OUTFIELD },
		};

		/// <summary>
		/// Static, so the ten group-to-text pairs are built once for the type and shared by every
		/// worker.
		/// </summary>
		private static readonly Dictionary<EffectDetailPlayerGroupType, string> playerGroupTextTable = new Dictionary<EffectDetailPlayerGroupType, string>
		{
			{EffectDetailPlayerGroupType.TeamAll, TextId.EVENT_EFFECT_TEAM_ALL},
			{EffectDetailPlayerGroupType.TeamFielder, TextId.EVENT_EFFECT_TEAM_FIELDER},
			{EffectDetailPlayerGroupType.TeamFielderStarting, TextId.EVENT_EFFECT_TEAM_FIELDER_STARTING},
			{EffectDetailPlayerGroupType.TeamFielderTop, TextId.EVENT_EFFECT_TEAM_FIELDER_TOP},
			{EffectDetailPlayerGroupType.TeamFielderCleanUp, TextId.EVENT_EFFECT_TEAM_FIELDER_CLEANUP},
			{EffectDetailPlayerGroupType.TeamFielderBottom, TextId.EVENT_EFFECT_TEAM_FIELDER_BOTTOM},
			{EffectDetailPlayerGroupType.TeamPitcher, TextId.EVENT_EFFECT_TEAM_PITCHER},
			{EffectDetailPlayerGroupType.TeamPitcherStarting, TextId.EVENT_EFFECT_TEAM_PITCHER_STARTING},
			{EffectDetailPlayerGroupType.TeamPitcherMiddle, TextId.EVENT_EFFECT_TEAM_PITCHER_MIDDLE},
			{EffectDetailPlayerGroupType.TeamPitcherRelief, TextId.EVENT_EFFECT_TEAM_PITCHER_RELIEF},
		};

		/// <summary>
		/// Twelve entries. Mental and Endurance both map to TextId.COMM_EMOTIONAL_STRENGTH, so
		/// those two parameters show the same label.
		/// </summary>
		private static readonly Dictionary<CommonDefine.PlayerParamType, string> playerParamTextTable = new Dictionary<CommonDefine.PlayerParamType, string>
		{
			{CommonDefine.PlayerParamType.Contact, TextId.COMM_HIT},
			{CommonDefine.PlayerParamType.LongContact, TextId.COMM_LONG_HIT},
			{CommonDefine.PlayerParamType.Speed, TextId.COMM_RUN},
			{CommonDefine.PlayerParamType.Bunt, TextId.COMM_BUNT},
			{CommonDefine.PlayerParamType.Sense, TextId.COMM_DEFENSE},
			{CommonDefine.PlayerParamType.Mental, TextId.COMM_EMOTIONAL_STRENGTH},
			{CommonDefine.PlayerParamType.Endurance, TextId.COMM_EMOTIONAL_STRENGTH},
			{CommonDefine.PlayerParamType.Original, TextId.COMM_PHYSICAL_STRENGTH},
			{CommonDefine.PlayerParamType.Velocity, TextId.COMM_BALL_SPEED},
			{CommonDefine.PlayerParamType.Control, TextId.COMM_BALL_POWER},
			{CommonDefine.PlayerParamType.Stamina, TextId.COMM_BALL_CONTROL_STRENGTH},
			{CommonDefine.PlayerParamType.BreakingBallLv, TextId.COMM_BREAKING_BALL},
		};

		/// <summary>
		/// Both this table and the one below are keyed by the same three EffectCloudyValue grades
		/// that the rankers below produce, so a grade from any ranker is a key in each table. This
		/// one gives the vague amount wording for a grade.
		/// </summary>
		private static readonly Dictionary<EffectCloudyValue, string> cloudlyValueTextTable = new Dictionary<EffectCloudyValue, string>
		{
			{EffectCloudyValue.Small, TextId.EVENT_EFFECT_CLOUDY_VALUE_SMALL},
			{EffectCloudyValue.Middle, TextId.EVENT_EFFECT_CLOUDY_VALUE_MIDDLE},
			{EffectCloudyValue.Large, TextId.EVENT_EFFECT_CLOUDY_VALUE_LARGE},
		};

		/// <summary>
		/// Gives the "up" wording for the same Small, Middle and Large grades, so one grade can
		/// fill both the amount text and the effect text.
		/// </summary>
		private static readonly Dictionary<EffectCloudyValue, string> effectTextTable = new Dictionary<EffectCloudyValue, string>
		{
			{EffectCloudyValue.Small, TextId.EVENT_EFFECT_VALUE_SMALL_UP},
			{EffectCloudyValue.Middle, TextId.EVENT_EFFECT_VALUE_MEDIUM_UP},
			{EffectCloudyValue.Large, TextId.EVENT_EFFECT_VALUE_LARGE_UP},
		};

		/// <summary>
		/// The keys ascend 0, 20, 40 and pair with Small, Middle and Large. These are the same keys
		/// and grades as the battery fit ranker below.
		/// </summary>
		private static RankSelector<int, EffectCloudyValue> battingLinkageCloudyRanker = new RankSelector<int, EffectCloudyValue>
		{
			{ 0, EffectCloudyValue.Small },
			{ 20, EffectCloudyValue.Middle },
			{ 40, EffectCloudyValue.Large },
		};

		/// <summary>
		/// The same thresholds as the batting linkage ranker. The two are separate objects, so
		/// changing one leaves the other as it is.
		/// </summary>
		private static RankSelector<int, EffectCloudyValue> batteryFitCloudyRanker = new RankSelector<int, EffectCloudyValue>
		{
			{ 0, EffectCloudyValue.Small },
			{ 20, EffectCloudyValue.Middle },
			{ 40, EffectCloudyValue.Large },
		};

		/// <summary>
		/// A narrower scale than the other integer rankers, with keys 0, 12 and 15 for Small,
		/// Middle and Large.
		/// </summary>
		private static RankSelector<int, EffectCloudyValue> teamPopularityCloudyRanker = new RankSelector<int, EffectCloudyValue>
		{
			{ 0, EffectCloudyValue.Small },
			{ 12, EffectCloudyValue.Middle },
			{ 15, EffectCloudyValue.Large },
		};

		/// <summary>
		/// The widest integer scale here, with keys 0, 200 and 500 for Small, Middle and Large.
		/// </summary>
		private static RankSelector<int, EffectCloudyValue> playerPopularityCloudyRanker = new RankSelector<int, EffectCloudyValue>
		{
			{ 0, EffectCloudyValue.Small },
			{ 200, EffectCloudyValue.Middle },
			{ 500, EffectCloudyValue.Large },
		};

		/// <summary>
		/// The only ranker keyed by float, with keys 0, 2 and 3. Input must be a float to use it.
		/// </summary>
		private static RankSelector<float, EffectCloudyValue> flashRateCloudyRanker = new RankSelector<float, EffectCloudyValue>
		{
			{ 0f, EffectCloudyValue.Small },
			{ 2f, EffectCloudyValue.Middle },
			{ 3f, EffectCloudyValue.Large },
		};

		/// <summary>
		/// Every grade that winRateRanker can produce (S, A, B, C, D) has an entry here, so a grade
		/// from that ranker always finds a text id.
		/// </summary>
		private readonly Dictionary<WinRateCommentValue, string> WinRateSecretaryDictionary = new Dictionary<Event.WinRateCommentValue, string>
		{
			{ WinRateCommentValue.S,  TextId.PENNANT_DAILY_SECRETARY_COMMENT_VERYGODD},
			{ WinRateCommentValue.A,  TextId.PENNANT_DAILY_SECRETARY_COMMENT_GOOD},
			{ WinRateCommentValue.B,  TextId.PENNANT_DAILY_SECRETARY_COMMENT_MIDDLE},
			{ WinRateCommentValue.C,  TextId.PENNANT_DAILY_SECRETARY_COMMENT_BAD},
			{ WinRateCommentValue.D,  TextId.PENNANT_DAILY_SECRETARY_COMMENT_TOOBAD},
		};

		/// <summary>
		/// Keyed by CommonDefine.EffectType, unlike effectPrefabNameList, which is keyed by
		/// Event.EffectImage. Holds 21 entries, and some names differ between key and value: GetYp
		/// gives SecretarySerif.GetItem, RandomSkillBoard gives SecretarySerif.RandomSkill, and
		/// PowerFatigueHeal gives SecretarySerif.OriginalPowerHeal.
		/// </summary>
		private readonly Dictionary<CommonDefine.EffectType, SecretarySerif> effectSecretarySerifTable = new Dictionary<CommonDefine.EffectType, SecretarySerif>
		{
			{ CommonDefine.EffectType.GetYp, SecretarySerif.GetItem },
			{ CommonDefine.EffectType.PlayerParameter, SecretarySerif.PlayerParameter },
			{ CommonDefine.EffectType.PlayerRarityUp, SecretarySerif.PlayerRarityUp },
			{ CommonDefine.EffectType.BattingOrder, SecretarySerif.BattingOrderSence },
			{ CommonDefine.EffectType.FieldingOrder, SecretarySerif.FieldingOrderSence },
			{ CommonDefine.EffectType.BreakingBall, SecretarySerif.BreakingBall },
			{ CommonDefine.EffectType.BattingLinkage, SecretarySerif.BattingLinkage },
			{ CommonDefine.EffectType.BatteryFit, SecretarySerif.BatteryFit },
			{ CommonDefine.EffectType.FatigueHeal, SecretarySerif.FatigueHeal },
			{ CommonDefine.EffectType.Condition, SecretarySerif.Condition },
			{ CommonDefine.EffectType.BallClubPopularity, SecretarySerif.BallClubPopularity },
			{ CommonDefine.EffectType.PlayerPopularity, SecretarySerif.PlayerPopularity },
			{ CommonDefine.EffectType.FlashRate, SecretarySerif.FlashRate },
			{ CommonDefine.EffectType.PowerFatigueHeal, SecretarySerif.OriginalPowerHeal },
			{ CommonDefine.EffectType.MpMaxUp, SecretarySerif.MpMaxUp },
			{ CommonDefine.EffectType.MpHeal, SecretarySerif.MpHeal },
			{ CommonDefine.EffectType.FanClub, SecretarySerif.FanClub },
			{ CommonDefine.EffectType.Attendee, SecretarySerif.Audience },
			{ CommonDefine.EffectType.BuildDiscount, SecretarySerif.BuildDiscount },
			{ CommonDefine.EffectType.RandomSkillBoard, SecretarySerif.RandomSkill },
			{ CommonDefine.EffectType.RandomTrainingWord, SecretarySerif.RandomTrainingWord },
		};

		/// <summary>
		/// The keys ascend 0, 21, 41, 61, 81 against grades D, C, B, A, S. It is the only ranker
		/// keyed by double, and it is an instance field, unlike the static effect rankers.
		/// </summary>
		private RankSelector<double, WinRateCommentValue> winRateRanker = new RankSelector<double, WinRateCommentValue>
		{
			{ 0, WinRateCommentValue.D },
			{ 21, WinRateCommentValue.C },
			{ 41, WinRateCommentValue.B },
			{ 61, WinRateCommentValue.A },
			{ 81, WinRateCommentValue.S },
		};

		/// <summary>
		/// A two-level lookup with an outer key from 2 to 6 and an inner key of 1, -1 or 0. For
		/// example, outer 3 and inner -1 give 1650. An outer key of 1 or any value outside 2 to 6
		/// is absent, so indexing it throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int, Dictionary<int, int>> secretaryCommentDictionary = new Dictionary<int, Dictionary<int, int>>
		{
			{ 2, new Dictionary<int, int>{ { 1, 1646 }, { -1, 1647 }, { 0, 1648 } } },
			{ 3, new Dictionary<int, int>{ { 1, 1649 }, { -1, 1650 }, { 0, 1651 } } },
			{ 4, new Dictionary<int, int>{ { 1, 1652 }, { -1, 1653 }, { 0, 1654 } } },
			{ 5, new Dictionary<int, int>{ { 1, 1655 }, { -1, 1656 }, { 0, 1657 } } },
			{ 6, new Dictionary<int, int>{ { 1, 1658 }, { -1, 1659 }, { 0, 1660 } } },
		};

		/// <summary>
		/// The twelve ids are unordered and several share a label. Ids 202, 217, 218, 219, 220 and
		/// 222 all give COMM_PENNANT, and 204, 205 and 229 all give COMM_CLIMAX_TOURNAMENT.
		/// </summary>
		private Dictionary<int, string> conpetitionNameDictionary = new Dictionary<int, string>
		{
			{203,TextId.COMM_STRENGTH_INNING },
			{202,TextId.COMM_PENNANT },
			{201,TextId.COMM_INTERLEAGUE },
			{217,TextId.COMM_PENNANT },
			{218,TextId.COMM_PENNANT },
			{219,TextId.COMM_PENNANT },
			{220,TextId.COMM_PENNANT },
			{222,TextId.COMM_PENNANT },
			{206,TextId.COMM_CHAMPION_SERIES },
			{205,TextId.COMM_CLIMAX_TOURNAMENT },
			{204,TextId.COMM_CLIMAX_TOURNAMENT },
			{229,TextId.COMM_CLIMAX_TOURNAMENT },
		};

		/// <summary>
		/// Public static readonly, so any code can read and even add to these entries.
		/// PennantResult, PennantSeasonResult and PennantUnSeenResult all resolve to the same
		/// summary prefab.
		/// </summary>
		public static readonly Dictionary<SpecificType, string> specificPrefabNameList = new Dictionary<SpecificType, string>
		{
			{ SpecificType.PennantMvp , "EV_SEASON_INFO_MVP"},			//ペナントリーグMVP演出
			{ SpecificType.PennantResult , "EV_SEASON_INFO_SUMMARY_CURRENT_PENNANT"},			//ペナントリーグ結果
			{ SpecificType.PennantSeasonResult , "EV_SEASON_INFO_SUMMARY_CURRENT_PENNANT"},	//シーズン終了時ペナントリーグ結果
			{ SpecificType.PennantUnSeenResult , "EV_SEASON_INFO_SUMMARY_CURRENT_PENNANT"},	//閲覧済みシーズン終了時ペナントリーグ結果
			{ SpecificType.PennantBehind , "EV_SEASON_INFO_TEAM_RANK"},			//ペナントリーグ順位
			{ SpecificType.PennantChampionResult , "EV_SEASON_CS_RESULT_2"},	//チャンピオンシリーズ勝敗結果
			{ SpecificType.StudyAbroadEnd , "EV_GAME_STUDY_ENDLIST_New"},		//留学終了
			{ SpecificType.PennantQuest , "EV_GAME_PENNANTQUEST_CLEARED"},		//ミッションクリア演出
			{ SpecificType.DailyQuestClear , "EV_GAME_DAILYQUEST_COMPLETE"},			//デイリークエストクリア演出
			{ SpecificType.RookieQuestClear , "EV_GAME_ROOKIEQUEST_CLEARED"},			//階級クエストクリア演出
			{ SpecificType.AchievementsQuestClear , "EV_GAME_ACHIEVEMENT_CLEARED"},		//実績クエストクリア演出
			{ SpecificType.RookieQuestAllClear , "EV_GAME_ROOKIEQUEST_ALL_CLEARED"},	//階級クエスト全クリア演出
			{ SpecificType.PennantSeasonResultNew, "EV_SEASON_SUMMARY_1WEEK"},		//ペナントシーズン終了時演出(1W)
			{ SpecificType.PennantSeasonResultDouble, "EV_SEASON_SUMMARY_2WEEKS"},	//ペナントシーズン終了時演出(2W)
			{ SpecificType.PennantItemGet, "EV_SEASON_ITEM_GET"},		           //ペナントアイテム獲得演出
			{ SpecificType.WeekSynopsis,  "EV_SEASON_OUTLINE"},
			{ SpecificType.HometownBallClubLevelUp,  "EV_GAME_TEAM_BUILDING_UP"},
			{ SpecificType.IntroductionLeague,  "EV_SEASON_START_MOUNTAIN"},
			{ SpecificType.IntroductionPennantReward, "EV_SEASON_PENNANT_PRESENT"},
			{ SpecificType.IntroductionClimax,  "EV_SEASON_CT_INTRO" },
			{ SpecificType.InterLeagueResult,  "EV_SEASON_INTERL_RESULT_2"},
			{ SpecificType.TitleAnounceBatter,  "EV_SEASON_INFO_MEDALS_BATTER"},
			{ SpecificType.TitleAnouncePitcher,  "EV_SEASON_INFO_MEDALS_PITCHER"},
			{ SpecificType.SeasonMvp,  "EV_SEASON_INFO_MVP_SEASON"},
			{ SpecificType.ComebackSumResult, "EV_SEASON_OUTLINE_COMEBACK"},
			{ SpecificType.DLeagueSumResult, "EV_SEASON_OUTLINE_D"}, //Dリーグシーズン終了時演出
			{ SpecificType.Torophy, "EV_SEASON_TROPHIES"}, //トロフィー演出
		};

		#region 2値演出判定
		/// <summary>
		/// Starts true for every new worker.
		/// </summary>
		private bool possesion = true;

		#endregion 2値演出判定


		/// <summary>
		/// Public and static. Key 0 gives a dummy panel, and many ids share prefabs: 30001, 40001,
		/// 50001 and 70001 all give EV_STARTING_BUNNER. The 1000101 to 1000106 and 1009401 to
		/// 1009406 runs end in the D to SS suffixes. For example, 1009405 gives
		/// EV_SEASON_SEASON_RESULT_S, the same name that LeagueRankEventNameList holds for key 5.
		/// Key 5 itself gives the B result panel.
		/// </summary>
		public static readonly Dictionary<int, string> eventPanelNameTable = new Dictionary<int, string>
		{
			{ 0, "EventPanel_dummy"},
			{ 1, "EV_SEASON_START_D"},
			{ 2, "EV_SEASON_INTERL_START"},
			{ 3, "EV_SEASON_BC_START"},
			{ 4, "EV_SEASON_CT_START"},
			{ 5, "EV_SEASON_SEASON_RESULT_B"},
			{ 6, "EV_SEASON_COST_CHANGE"},
			{ 7, "EV_SEASON_CLASS_CHANGE_TO_SS"},
			{ 8, "EV_SEASON_CS_START"},
			{ 9, "EV_SEASON_INTERL_RESULT"},
			{ 10, "EV_SEASON_PENNANT_RESULT"},
			{ 11, "EV_SEASON_BC_RESULT"},
			{ 12, "EV_SEASON_CT_RESULT"},
			{ 13, "EV_SEASON_CS_RESULT"},
			{ 14, "EV_SELECT_PREVIOUS"}, //前回の選択演出
			{ 10263, "EV_SEASON_CS2nd_START"}, //CS2ndステージ開始演出
			{ 20004, "EV_GAME_OWNER_LVUP"},
			{ 20007, "EV_GAME_STUDY_END"},
			{ 20008, "EV_GAME_STUDY_START"},
			{ 20014, "EV_GAME_ORIGINAL_NEW"},
			{ 20015, "EV_GAME_EXSERIES_ONE_TEAM_CLEARED"},
			{ 20016, "EV_GAME_EXSERIES_ALL_TEAM_CLEARED"},
			{ 20031, "EV_GAME_SLUMP_NOW"},
			{ 20032, "EV_GAME_SLUMP_RECOVER"},
			{ 20028, "EV_GAME_CONTRACT_END_PLAYER"},
			{ 20029, "EV_GAME_CONTRACT_END_BONUS" },
			{ 20033, "EV_GAME_PRACTICE_RESULT"},
			{ 20043, "EV_GAME_PRACTICE_PRESENT"},
			{ 20045, "EV_GAME_FANCLUB_FAN_FEST"},
			{ 20046, "EV_GAME_FANCLUB_RESULT"},
			{ 20047, "EV_GAME_FANCLUB_FAN_FEST_RESULT"},
			{ 22100, "EV_GAME_TOURNAMENT_START"},
			{ 22101, "EV_GAME_TOURNAMENT_WIN"},
			{ 22102, "EV_GAME_TOURNAMENT_WIN"},
			{ 22103, "EV_GAME_TOURNAMENT_LOSE"},
			{ 22104, "EV_GAME_TOURNAMENT_WIN_OTHER"},
			{ 22105, "EV_GAME_TOURNAMENT_LOSE_OTHER"},
			{ 22106, "EV_GAME_TOURNAMENT_WIN_OTHER"},
			{ 22110, "EV_GAME_TOURNAMENT_END"},
			{ 22111, "EV_GAME_TOURNAMENT_VICTORY"},
			{ 22112, "EV_GAME_TOURNAMENT_2ND"},
			{ 22113, "EV_GAME_TOURNAMENT_3RD"},
			{ 22114, "EV_GAME_TOURNAMENT_BEST16"},
			{ 22115, "EV_GAME_TOURNAMENT_BEST100"},
			{ 22116, "EV_GAME_TOURNAMENT_END"},
			{ 22117, "EV_GAME_TOURNAMENT_END_OTHER"},
			{ 22118, "EV_GAME_TOURNAMENT_END_ABSENT"},
			{ 22119, "EV_GAME_TOURNAMENT_START_LOSE"},
			{ 22120, "EV_GAME_TOURNAMENT_START"},
			{ 22121, "EV_GAME_TOURNAMENT_START_LOSE"},
			{ 22122, "EV_GAME_TOURNAMENT_START"},
			{ 22123, "EV_GAME_TOURNAMENT_START"},
			{ 22124, "EV_GAME_TOURNAMENT_START"},
			{ 24001, "EV_GAME_ORIGINAL_NEW"},
			{ 24002, "EV_GAME_ORIGINAL_END"},
			{ 24003, "EV_GAME_ORIGINAL_RETIRE"},
			{ 30001, "EV_STARTING_BUNNER"},
			{ 30003, "EV_EVENT_FIGHTING_FINISH"},
			{ 30004, "EV_EVENT_FIGHTING_FINISH"},
			{ 40001, "EV_STARTING_BUNNER"},
			{ 50001, "EV_STARTING_BUNNER"},
			{ 50002, "EV_EVENT_DREAM_SCOUT_FINISH"},
			{ 50003, "EV_EVENT_DREAM_SCOUT_FINISH"},
			{ 70001, "EV_STARTING_BUNNER" },
			{ 70002, "EV_EVENT_ALL_STARS_FINISH" },
			{ 70003, "EV_EVENT_ALL_STARS_FINISH" },
			{ 70004, "EV_EVENT_ALL_STARS_FINISH" },
			{ 70005, "EV_EVENT_ALL_STARS_FINISH" },
			{ 1000101, "EV_SEASON_START_D"},
			{ 1000102, "EV_SEASON_START_C"},
			{ 1000103, "EV_SEASON_START_B"},
			{ 1000104, "EV_SEASON_START_A"},
			{ 1000105, "EV_SEASON_START_S"},
			{ 1000106, "EV_SEASON_START_SS"},

			{ 1009401, "EV_SEASON_SEASON_RESULT_D"},
			{ 1009402, "EV_SEASON_SEASON_RESULT_C"},
			{ 1009403, "EV_SEASON_SEASON_RESULT_B"},
			{ 1009404, "EV_SEASON_SEASON_RESULT_A"},
			{ 1009405, "EV_SEASON_SEASON_RESULT_S"},
			{ 1009406, "EV_SEASON_SEASON_RESULT_SS"},
		};

		/// <summary>
		/// Public and mutable with a default of 1.5, so other code can change it on each instance.
		/// </summary>
		public float SecretaryOpenAnimeDelay = 1.5f;
		/// <summary>
		/// The event list, the group list and the current event all start null and hold nothing
		/// until something assigns them.
		/// </summary>
		private List<Param.EventInfo> eventInfo = null;
		private List<Param.EventGroup> eventGroupInfo = null;
		private Param.EventInfo currentEvent = null;
		/// <summary>
		/// Starts at -1 rather than 0.
		/// </summary>
		private long bigCardTeamId = -1;
		private bool LoginBonusSkip = false;
		/// <summary>
		/// Stores operations as int, while priorityList is keyed by the SpecificOperation enum, so
		/// moving values between the two needs a cast. It starts as a non-null empty list, unlike
		/// slideList.
		/// </summary>
		private List<int> SpecificOperationList = new List<int>();
		/// <summary>
		/// Null until Awake creates it.
		/// </summary>
		private List<SlideDelegate> slideList = null;
		/// <summary>
		/// Starts at zero for each worker.
		/// </summary>
		private int speakCount = 0;
		/// <summary>
		/// Null until Awake creates it, like slideList.
		/// </summary>
		private List<SceneWorker> sceneWorkerList = null;
		private SecretaryPanel secretaryPanel = null;
		private EventPanel eventPanel = null;
		public UIPanel MainPanel = null;
		public Camera EventPlayerCamera = null;
		private bool isProceed = false; //マルチ演出が実行中かどうかの判定に利用
		public bool SkipMode = false; //何かしらのスキップモードを実施中の演出可変を格納
		/// <summary>
		/// Public and false by default, alongside SkipMode.
		/// </summary>
		public bool SkipOneShot = false;
		/// <summary>
		/// Public static and not readonly, so assigning it through any worker changes the value
		/// seen by all of them.
		/// </summary>
		public static BannerManager.Scene EventBannerScene = BannerManager.Scene.GekitoJapan;
		/// <summary>
		/// Starts as an empty string, not null, so string calls on it work before any name is set.
		/// </summary>
		private string followUserName = string.Empty;
		/// <summary>
		/// Returns false on every read, and nothing in this class can set it.
		/// </summary>
		private bool isEventNotConsume {get { return false; }}
		/// <summary>
		/// The default of -1 is not a key of LeagueRankEventNameList, which holds only 1 to 6.
		/// Indexing that table before a rank is stored therefore throws KeyNotFoundException.
		/// </summary>
		private int currentLeagueRank = -1; // 前週Dランク or ペナント1位の場合に格納
		/// <summary>
		/// Left at the int default of zero until set.
		/// </summary>
		private int PennantDay;

		/// <summary>
		/// The player, player list and current group fields start null.
		/// </summary>
		private Param.PlayerInfo bigCardPlayerInfo = null;
		private List<ArrivalPlayerInfo> playerInfoList = null;
		private EventGroup CurrentEventGroup = null;
		/// <summary>
		/// The protocol responses stored here are null until a matching request fills them.
		/// </summary>
		private GetDailySummaryResult.Response DailySumResult;
		private GetUnknownGameClimaxTeamInfo.Response ClimaxTeamInfo;
		private GetUnknownGameRewardInfo.Response RewardInfo;
		private GetTitleAnnounced.Response titleplayers;
		/// <summary>
		/// Starts at zero.
		/// </summary>
		private int RisingCost = 0;
		/// <summary>
		/// Both flags start false.
		/// </summary>
		private bool Call = false;
		private bool Conpetiton = false;
		/// <summary>
		/// Null until the all-stars result response is stored.
		/// </summary>
		private GetEventAllStarsResult.Response allstarsEventResultResponse = null;
		/// <summary>
		/// Public and false by default.
		/// </summary>
		public bool unseenGamefg = false;
		/// <summary>
		/// Null until the event log response is stored.
		/// </summary>
		private GetEventLog.Response eventlogResponse = null;
		/// <summary>
		/// The daily, rookie and achievement quest lists all start null, separate from one another.
		/// </summary>
		private List<Param.QuestInfo> dailyQuestInfos = null;
		private List<Param.QuestInfo> rookieQuestInfos = null;
		private List<Param.QuestInfo> achievementsQuestInfos = null;

		/// <summary>
		/// Holds ids as long, while eventPanelNameTable uses int keys, so a cast is needed to cross
		/// between them. Id 20031 here is also a key there, giving EV_GAME_SLUMP_NOW.
		/// </summary>
		private List<long> badEventIdList = new List<long>
		{
			20031,//スランプ現在
		};

		/// <summary>
		/// Id 20028 is also a key of eventPanelNameTable, where it gives
		/// EV_GAME_CONTRACT_END_PLAYER. It is stored as long, like badEventIdList.
		/// </summary>
		private List<long> voidEventIdList = new List<long>
		{
			20028,//契約満了予定選手
		};

		/// <summary>
		/// Its type parameter matches the EventPlayerCue of the ICueReceiver interface this class
		/// implements. It is null until assigned.
		/// </summary>
		private Cue.CallBackTable<EventPlayerCue> CallBackTable;

		/// <summary>
		/// Starts empty but non-null, so adding to it works before any setup.
		/// </summary>
		private List<int> deffParamList = new List<int>();

		#region 演出の自分で管理しているパネル、シーンを保存する
		/// <summary>
		/// Any read of slideList or sceneWorkerList before this runs finds null.
		/// </summary>
		public override void Awake()
		{
			// The base Awake runs first, so its setup is done before this class creates its lists.
			base.Awake();
			// Each call replaces the list with a new empty one, so running Awake again drops
			// anything gathered before.
			slideList = new List<SlideDelegate>();
			// Created at the same time as slideList, so both lists are ready together once Awake
			// has run.
			sceneWorkerList = new List<SceneWorker>();
		}
		#endregion 演出の自分で管理しているパネル、シーンを保存する
	}
}
