/*
 * Holds the game's shared numeric codes as enums nested in one partial class, plus two small
 * static holders: one for a flag enum and one for an integer constant. Nothing here runs. Other
 * code casts and compares these values, so each member's number is the contract, and moving or
 * inserting an implicitly numbered member renumbers everything after it. Many enums add alias
 * names that share a number with an earlier member. Several enums reuse the same member names with
 * different numbers, so converting between enums has to go by name or by a stated offset, not by a
 * plain cast.
 */
using UnityEngine;

namespace Zentenix.Define
{
	public partial class CommonDefine
	{

		/// <summary>球種</summary>
		public enum PitchType
		{
			/// <summary>
			/// Values run without gaps from None = 0 to HighSlider = 19. SkillSystem and
			/// SkillParameterOrder copy this order for their learn entries from Changeup on, so a
			/// pitch inserted here breaks their offsets unless both are extended at the same place.
			/// Straight = 1 has no learn entry in either.
			/// </summary>
			None     = 0 ,	///<なし
			Straight      ,	///<ストレート
			Changeup      , ///<チェンジアップ
			Slider        ,	///<スライダー
			Shoot         ,	///<シュート
			Curve         ,	///<カーブ
			Slowcurve     ,	///<スローカーブ
			Sinker        ,	///<シンカー
			Screw         ,	///<スクリュー
			Fork          , ///<フォーク
			Sff           ,	///<スプリット
			Vslider       ,	///<Vスライダー
			Palm          ,	///<パーム
			Knuckle       ,	///<ナックル
			Cutball       ,	///<カットボール
			HighShoot     ,	///<ハイシュート
			TwoSeam       ,	///<ツーシーム
			CircleChange  ,	///<サークルチェンジ
			Drop          ,	///<ドロップ
			HighSlider    , ///<ハイスライダー
		}

		/// <summary>
		/// Ranks rise from H = 0 to Srp = 12 in declaration order, so a numeric comparison orders
		/// them from weakest to strongest. Inserting a rank renumbers every rank above it.
		/// </summary>
		public enum PlayerParamRank
		{
			/// <summary>
			/// H is 0, so default(PlayerParamRank), such as an unset field, reads as the lowest
			/// rank rather than as a missing value.
			/// </summary>
			H = 0,
			G,
			F,
			E,
			D,
			C,
			B,
			A,
			S,
			Ss,
			Ssp,
			Sr,
			Srp,
		}

		/// <summary>
		/// The values rise from Worst = 0 to Best = 4, so a numeric comparison follows the
		/// condition.
		/// </summary>
		public enum PlayerCondition
		{
			/// <summary>
			/// default(PlayerCondition) is Worst, not Normal = 2, so a field left unset reads as
			/// the lowest condition.
			/// </summary>
			Worst = 0,
			Bad,
			Normal,
			Good,
			Best,
		}

		/// <summary>
		/// 選手パラメータ種別
		/// </summary>
		public enum PlayerParamType
		{
			/// <summary>
			/// The count starts at 1 and runs without gaps. Control lands on 23, which puts
			/// PitchesVariety0 on 24.
			/// </summary>
			RightHit = 1,     ///< 右打ち
			LeftHit,     ///< 左打ち
			BattingEye,     ///< 選球眼
			LongHit,     ///< 長打力
			Running,     ///< 走力
			RunTechnology,     ///< 走塁技術
			Bunt,     ///< 犠打
			Catch,     ///< 捕球
			Shoulder,     ///< 肩
			Pitching,     ///< 投球
			CatcherLead,     ///< 捕手リード適正
			CatcherReaction,     ///< 捕手反応
			FirstReaction,     ///< 一塁手反応
			SecondReaction,     ///< 二塁手反応
			ThirdReaction,     ///< 三塁手反応
			ShortstopReaction,     ///< 遊撃手反応
			OutfieldReaction,     ///< 外野手反応
			FielderEmotionalStrength,     ///< 野手精神力
			PitcherEmotionalStrength,     ///< 投手精神力
			PhysicalStrength,     ///< 体力
			BallSpeed,     ///< 球速
			Power,     ///< 球威
			Control,     ///< 制球
			/// <summary>
			/// PitchesVariety0 through PitchesVariety10 are consecutive (24 through 34). Slot n is
			/// therefore PitchesVariety0 + n, and adding an entry inside this run moves
			/// PitcherReaction.
			/// </summary>
			PitchesVariety0,     ///< 球種0
			PitchesVariety1,     ///< 球種1
			PitchesVariety2,     ///< 球種2
			PitchesVariety3,     ///< 球種3
			PitchesVariety4,     ///< 球種4
			PitchesVariety5,     ///< 球種5
			PitchesVariety6,     ///< 球種6
			PitchesVariety7,     ///< 球種7
			PitchesVariety8,     ///< 球種8
			PitchesVariety9,     ///< 球種9
			PitchesVariety10,   ///< 球種10
			PitcherReaction,     ///< 投手反応
			/// <summary>
			/// Contact = 36 directly follows PitcherReaction = 35. From here on every value is
			/// written out, so an entry added above cannot shift these codes, although the
			/// implicitly numbered ones above can still move.
			/// </summary>
			Contact = 36,
			LongContact = 37,
			Speed = 38,
			Sense = 39,
			Mental = 40,
			Endurance = 41,
			Original = 42,
			Velocity = 43,
			Stamina = 44,
			BreakingBallLv = 45,
		}

		/// <summary>
		/// 選手の称号ID
		/// </summary>
		public enum PlayerTitle
		{
			/// <summary>
			/// LeadingHitter through SeasonMvp take 0 to 14 in order. The upper-case names below
			/// add no values; each one shares a number with one of these, for example HR = HrKing =
			/// 1 and MVP = SeasonMvp = 14.
			/// </summary>
			LeadingHitter = 0,       ///< 首位打者
			HrKing,       ///< 本塁打王
			RbiKing,       ///< 打点王
			StolenKing,       ///< 盗塁王
			MostHits,       ///< 最多安打
			HighbaseAverage,       ///< 出塁率
			EarnedRunAverage,       ///< 防御率
			MostWins,       ///< 最多勝利
			SaveKing,       ///< 最多セーブ
			BestRelieve,       ///< 最多ホールド
			StrikeoutKing,       ///< 最多奪三振
			BestWinAverage,       ///< 最多勝率
			DailyFielderMvp,       ///< 日間最優秀野手MVP
			DailyPitcherMvp,       ///< 日間最優秀投手MVP
			SeasonMvp,       ///< MVP
			/// <summary>
			/// When two names share a value, Enum.ToString may return either of them, because .NET
			/// does not fix which of several equal members it picks. Compare these values as
			/// numbers, not as strings.
			/// </summary>
			LEADING_HITTER = LeadingHitter,
			DAILY_BEST_FILELDER = DailyFielderMvp,
			DAILY_BEST_PITCHER = DailyPitcherMvp,
			EARNED_RUN_AVERAGE = EarnedRunAverage,
			HIT = MostHits,
			HOLD = BestRelieve,
			HR = HrKing,
			HIGHBASE_AVERAGE = HighbaseAverage,
			RBI = RbiKing,
			SAVE = SaveKing,
			MVP = SeasonMvp,
			STOLEN = StolenKing,
			STRIKEOUT = StrikeoutKing,
			WIN = MostWins,
			WIN_AVERAGE = BestWinAverage,
		}

		/// <summary>
		/// ポテンシャル条件ID
		/// </summary>
		public enum PotentialCondition
		{
			/// <summary>
			/// Characteristic = 1 only restates the implicit number. The count then runs without
			/// gaps up to Tpa = 32.
			/// </summary>
			None = 0,
			Characteristic = 1,    ///< 特徴パターン
			Probability,    ///< 確率パターン
			Inning,    ///< 回．パターン
			Score,    ///< 得点パターン
			Runner,    ///< ランナーパターン
			Strike,    ///< ストライクパターン
			Ball,    ///< ボールパターン
			Out,    ///< アウトパターン
			Hit,    ///< 安打パターン
			Rbi,    ///< 打点パターン
			PitcherRole,    ///< 投手役職パターン
			PitcherHandedness,    ///< 投手右左パターン
			BattingOrder,    ///< 打順パターン
			BatterHandedness,    ///< 打者右左パターン
			Cost,    ///< コストパターン
			Spectators,    ///< 観客動員数パターン
			RunsAllowed,    ///< 失点パターン
			StrikeOut,    ///< 投手奪三振パターン
			HomeRunsAllowed,    ///< 被本塁打パターン
			PlayerCondition,    ///< 選手調子パターン
			Technique,    ///< 技術パターン
			Power,    ///< 力パターン
			Run,    ///< 走パターン
			Bunt,    ///< 犠打パターン
			Fielding,    ///< 守備パターン
			Mental,    ///< 精神パターン
			BallSpeed,    ///< 球速パターン
			BallPower,    ///< 球威パターン
			BallControl,    ///< 制球パターン
			BallBreaking,    ///< 変化球パターン
			Physical,    ///< 体力パターン
			Tpa,    ///< TPAパターン
		}

		/// <summary>
		/// ポテンシャル効果種別ID
		/// </summary>
		public enum PotentialEffectType
		{
			ParameterAdd = 0,    ///< パラメータ加算
			Characteristic,    ///< 特徴
		}

		/// <summary>
		///  ポテンシャル敵表示列挙値
		/// </summary>
		public enum PotentialDispOption
		{
			/// <summary>
			/// None is 1, not 0, so default(PotentialDispOption) is not a named member.
			/// </summary>
			None=1	,	///<表示なし
			/// <summary>
			/// These follow None = 1, so FielderPotential is 2 and PitcherPotential is 3.
			/// </summary>
			FielderPotential	,	///<野手ポテンシャル
			PitcherPotential	,	///<投手ポテンシャル
		}

		/// <summary>
		///  覚醒パターン
		/// </summary>
		public enum AwakeType
		{
			None    = 0 ,	///<覚醒なし
			Normal      ,	///<通常覚醒
			Forced      ,	///<強制覚醒
		}


		/// <summary>
		///  能力ボーナス種別
		/// </summary>
		public enum AbroadCorrectionType
		{
			/// <summary>
			/// ParamUp starts at 1, so AbilityExplosion is 2 and 0 is not a member.
			/// </summary>
			ParamUp	= 1 ,	///<パラメータＵＰ
			AbilityExplosion	,	///<特性開花
		}

		/// <summary>
		/// 商品タイプ
		/// </summary>
		public enum PayItemType
		{
			/// <summary>
			/// Campaign starts at 1, so the types run from 1 to 7 with Function last, and 0 is not
			/// a member.
			/// </summary>
			Campaign 	= 1	,	///< キャンペーン
			Sc				,	///< 有償石
			FreeSc			,	///< 無償石
			Grant			,	///< 配布石
			Item			,	///< アイテムパック
			Gacha 			,	///< ガチャ
			Function		,	///  機能拡張券
		}

		/// <summary>
		/// 購入種別
		/// </summary>
		public enum PayKind
		{
			/// <summary>
			/// Buy = 1 gives Free = 2, Use = 3 and Expired = 4.
			/// </summary>
			Buy 	= 1	,	///< 購入石
			Free		,	///< 無料石
			Use			,	///< 消費石
			Expired		,	///< 失効石
		}

		/// <summary>
		/// 決済種別
		/// </summary>
		public enum PayType
		{
			/// <summary>
			/// Here Free is 0, unlike PayKind.Free, which is 2. Do not exchange these values
			/// between the two enums.
			/// </summary>
			Free 	= 0	,	///< 無料石
			/// <summary>
			/// Ios is 1 and the last member is 4. LoginUserType numbers the same four names the
			/// same way, with Test rather than Free at 0. Platform, by contrast, puts Android at 3
			/// instead of 2.
			/// </summary>
			Ios			,	///< ios
			Android		,	///< Android
			Segaid		,	///< Dorbetor ID
			Yahooid		,	///< ヤフーID
		}

		/// <summary>
		/// 課金誘導UI確認画面タイプ
		/// </summary>
		public enum ConfirmedType
		{
			Shop 	= 1	,	///< ショップ
			Gacha		,	///< ガチャ
			GachaRepeatTime		,	///< ガチャ連続時間
		}

		/// <summary>
		/// シナリオ分岐状態種別
		/// </summary>
		public enum ConsumptionSce
		{
			/// <summary>
			/// BpRecover = 1, so the implicit run ends with GekitoJapanBoxKey = 11. The aliases
			/// below reuse 1 to 11, except CES_MAX = 15 and TSUKUTAMA = 18, which add their own
			/// numbers; 12 to 14, 16 and 17 have no member.
			/// </summary>
			BpRecover	= 1	,	///<BP回復
			DropSkillMaterial		,	///<ドロップスキル素材追加
			MpRecover				,	///<MP回復
			HighCostScout			,	///<コスト上限上昇
			BonusRarityUp			,	///<載る確率上昇
			Abroad					,	///<野球留学終了
			TeamColor				,	///<チームカラー追加
			Costup					,	///<コストアップ
			ApRecover				,	///<行動回復
			OriginalStaminaRecover	,	///<オリジナル選手GP回復
			GekitoJapanBoxKey		,	///<激凸ジャパンBOXのカギ
			ScoutHighCostContinued = HighCostScout,
			POINT_SHORT = MpRecover,
			ExciteRecovery = BpRecover,
			/// <summary>
			/// A loop that stops at CES_MAX covers 15 but does not reach TSUKUTAMA = 18.
			/// </summary>
			CES_MAX = 15,
			OriginalRecover = OriginalStaminaRecover,
			ChallengeOptimal = BonusRarityUp,
			TSUKUTAMA = 18,
			ExtendTeam = TeamColor,
			CostPlusTickets = Costup,
			OpenExciteMatchEventChanceBonusBox = GekitoJapanBoxKey,	///<激闘ジャパンの宝箱を開ける (GekitoJapanBoxKey の別名)
		}

		/// <summary>
		///  兼任上限
		/// </summary>
		public enum ContractLimit
		{
			/// <summary>
			/// The enum only carries the number 80, read through a cast such as
			/// (int)ContractLimitNum.
			/// </summary>
			ContractLimitNum    = 80,
		}


		// 選手守備列挙値
		public enum FieldingPos
		{
			/// <summary>
			/// Pitcher = 1 gives Catcher = 2 up to Dh = 8. DefenceProper numbers the fielders one
			/// lower, so FieldingPos.Third = 5 corresponds to DefenceProper.Third = 4.
			/// DefenceProper has no pitcher or DH member.
			/// </summary>
			Pitcher=1	,	///<投手
			Catcher		,	///<捕手
			First		,	///<一塁手
			Second		,	///<二塁手
			Third		,	///<三塁手
			Short		,	///<遊撃手
			Outfielder	,	///<外野手
			Dh			,	///<DH
		}

		public enum RentalOnlyPosition
		{
			/// <summary>
			/// The value 99 lies above the FieldingPos range of 1 through 8.
			/// </summary>
			RentalOnly 	= 99,                      
		}

		/// <summary>比較状態</summary>
		public enum HighAndLowType
		{
			None  =0,	///<なし
			Low   ,	///<以下
			Even  ,	///<同値
			High  ,	///<以上
		}

		/// <summary> 球場リーグ </summary>
		public enum League
		{
			/// <summary>
			/// None = 0 through SsClass = 6 count up. WC = 8 leaves 7 without a member.
			/// </summary>
			None	= 0,			/// 新人
			DClass		 ,			/// Ｄ
			CClass		 ,			/// Ｃ
			BClass		 ,			/// Ｂ
			AClass       ,			/// Ａ
			SClass		 ,			/// Ｓ
			SsClass      , 			/// ＳＳ
			/// <summary>
			/// B through SS are short names for BClass through SsClass. L_2 to L_7 name the same
			/// six classes with a number one above the value, for example L_2 = DClass = 1 and L_7
			/// = SsClass = 6.
			/// </summary>
			B = BClass,
			WC = 8,
			GC = 9,
			AMATEUR = 10,
			D = DClass,
			C = CClass,
			A = AClass,
			S = SClass,
			SS = SsClass,
			/// <summary>
			/// Beginner1 and Beginner2 take 16 and 17, apart from the class run and from the block
			/// starting at GONE_FAR_EAST = 25.
			/// </summary>
			Beginner1 = 16,
			Beginner2 = 17,
			L_2 = DClass,
			L_3 = CClass,
			L_4 = BClass,
			L_5 = AClass,
			L_6 = SClass,
			L_7 = SsClass,
			BEGINNER = None,
			/// <summary>
			/// These run from 25 to 34 without gaps. The trailing digit of BRONZE_2 through
			/// RAINBOW_7 equals the value minus 24, for example GOLD_4 = 28 and 28 − 24 = 4.
			/// </summary>
			GONE_FAR_EAST = 25,
			BRONZE_2 = 26,
			SILVER_3 = 27,
			GOLD_4 = 28,
			PLATINUM_5 = 29,
			DIAMOND_6 = 30,
			RAINBOW_7 = 31,
			G_A = 32,
			G_S = 33,
			G_SS = 34,
		} ;

		/// <summary> リーグ名種別 </summary>
		public enum LeagueNameType
		{
			Ocean = 1 ,			/// 海リーグ
			Mountain  ,			/// 山リーグ
		} ;

		/// <summary> 二軍種別 </summary>
		public enum ManagerType
		{
			/// <summary>
			/// Defaultmanager = 0 through Legendmanager = 3 are implicit. ORIGINAL_MANAGER is
			/// written as 4, which is also the next implicit number, so a member inserted right
			/// after Legendmanager would silently share 4 with it.
			/// </summary>
			Defaultmanager = 0 ,			/// 初期監督
			Firstmanager       ,			/// 一軍監督
			Secondmanager      ,			/// 二軍監督
			Legendmanager      ,			/// レジェンド監督
			Legend = Legendmanager,
			ORIGINAL_MANAGER = 4,
		} ;

		public enum AptitudeLevel
		{
			/// <summary>
			/// None = 0 sits below LevelC = 1, and LevelS = 4 is the highest number.
			/// </summary>
			None = 0,
			LevelC,
			LevelB,
			LevelA,
			LevelS,
		}

		public enum AttributeType
		{
			Mediocre = 0,
			Brilliant,
			Genius,
		}

		public enum BaseballTeamType
		{
			/// <summary>
			/// The twelve teams take 0 to 11. The shorter names below alias them, and 11 ends up
			/// with three names in all.
			/// </summary>
			SeibuLions = 0,
			SoftbankHawks,
			NipponHamFighters,
			LotteMarines,
			OrixBuffaloes,
			RakutenGoldenEagles,
			ChunichiDragons,
			YakultSwallows,
			Giants,
			HanshinTigers,
			HiroshimaToyoCarp,
			DenaBaystars,
			Babystars = DenaBaystars,
			Seibu = SeibuLions,
			Softbank = SoftbankHawks,
			Nippon = NipponHamFighters,
			Lotte = LotteMarines,
			Orix = OrixBuffaloes,
			Rakuten = RakutenGoldenEagles,
			Chunichi = ChunichiDragons,
			Yakult = YakultSwallows,
			Yomiuri = Giants,
			Hanshin = HanshinTigers,
			Toyo = HiroshimaToyoCarp,
			Dena = DenaBaystars,
		}

		public enum BattingProper
		{
			/// <summary>
			/// Upper = 1, Cleanup = 2 and Bottom = 3. EffectTarget numbers the same three names 6
			/// to 8, five higher, so a cast between the two enums does not carry them over.
			/// </summary>
			None = 0,
			Upper,
			Cleanup,
			Bottom,
		}

		public enum BattingResult
		{
			Overlooked = 0,
			Swing,
			Foul,
			Hit,
			Homerun,
		}

		public enum BeginnersLeagueEventType
		{
			/// <summary>
			/// AfterTutorial = 1 comes first, then four outcomes per quest in the order of
			/// BeginnersLeagueQuestType. The code is 2 + (quest − 1) × 4 + k, where k = 0 for
			/// BeforeWin, 1 for BeforeLose, 2 for AfterWin and 3 for AfterLose. For Skill (quest 4)
			/// AfterWin, that gives 2 + 12 + 2 = 16.
			/// </summary>
			AfterTutorial = 1,
			QuestCostBeforeWin,
			QuestCostBeforeLose,
			QuestCostAfterWin,
			QuestCostAfterLose,
			QuestTeamColorBeforeWin,
			QuestTeamColorBeforeLose,
			QuestTeamColorAfterWin,
			QuestTeamColorAfterLose,
			QuestFielderTrainingBeforeWin,
			QuestFielderTrainingBeforeLose,
			QuestFielderTrainingAfterWin,
			QuestFielderTrainingAfterLose,
			QuestSkillBeforeWin,
			QuestSkillBeforeLose,
			QuestSkillAfterWin,
			QuestSkillAfterLose,
			QuestStrategyBeforeWin,
			QuestStrategyBeforeLose,
			QuestStrategyAfterWin,
			QuestStrategyAfterLose,
			/// <summary>
			/// Complete lands on 22 after QuestStrategyAfterLose = 21, and BeginnersLeague = 23 is
			/// written out as the next number.
			/// </summary>
			Complete,
			BeginnersLeague = 23,
		}

		public enum BeginnersLeagueQuestType
		{
			/// <summary>
			/// Cost = 1 to Strategy = 5 set the block order used by BeginnersLeagueEventType.
			/// Complete here is 6, not 22 as in that enum.
			/// </summary>
			Cost = 1,
			TeamColor,
			FielderTraining,
			Skill,
			Strategy,
			Complete,
		}

		public enum BigimagePositionType
		{
			Center = 0,
			Left,
			Right,
		}

		public enum BuildError
		{
			/// <summary>
			/// Yp = 0 to KyoutouStar = 4. Because 0 is a real error kind, default(BuildError) is
			/// Yp.
			/// </summary>
			Yp = 0,
			Mp,
			OwnerLv,
			TownParam,
			KyoutouStar,
		}

		public enum CampaignType
		{
			/// <summary>
			/// GjPoints = 1 runs without gaps to TrainingSpEncouragement = 10.
			/// </summary>
			GjPoints = 1,
			GjWins,
			DsRookiestar,
			DsComplete,
			GvgPoints,
			GuildMembers,
			HtImmBuild,
			AbroadImmReturn,
			TrainingSpTraining,
			TrainingSpEncouragement,
		}

		public enum DefenceProper
		{
			/// <summary>
			/// Catcher = 1 to Outfield = 6. Each is one below the same position in FieldingPos.
			/// </summary>
			None = 0,
			Catcher,
			First,
			Second,
			Third,
			Shortstop,
			Outfield,
		}

		/// <summary>
		/// Catcher is 0 here, unlike FieldingPos.Catcher = 2 and Position.Catcher = 4. The bench
		/// slots are 9 through 13, the starters are 14 through 19, and the relief slots are 20
		/// through 24.
		/// </summary>
		public enum DefensePosition
		{
			/// <summary>
			/// Left, Center and Right are 5 to 7, and Designatedheader is 8, just below the bench
			/// block.
			/// </summary>
			Catcher = 0,
			First,
			Second,
			Third,
			Short,
			Left,
			Center,
			Right,
			Designatedheader,
			Bench1,
			Bench2,
			Bench3,
			Bench4,
			Bench5,
			Starter1,
			Starter2,
			Starter3,
			Starter4,
			Starter5,
			Starter6,
			Relief1,
			Relief2,
			Relief3,
			Setupper,
			Closer,
		}

		public enum DetailOpenStatus
		{
			None = 0,
			Web,
			Dialog,
		}

		public enum DreamScoutBonusType
		{
			SelectionPoint = 1,
		}

		public enum DreamScoutClairvoyanceType
		{
			Glasses = 0,
			Yc,
		}

		public enum DreamScoutEffectType
		{
			None = 0,
			Rate,
			FixedValue,
		}

		public enum DreamScoutSpecialEffectType
		{
			None = 0,
			TotalPower,
			SelectionPoint,
		}

		public enum DreamScoutWinRewardType
		{
			TotalWin = 1,
		}

		/// <summary>
		/// Monday is 1 and Sunday is 7. This differs from System.DayOfWeek, where Sunday is 0 and
		/// Monday is 1, so the two cannot be cast into each other.
		/// </summary>
		public enum Dweek
		{
			/// <summary>
			/// None = 0 makes Mon 1 and Sun 7, the same numbers as ReturnStatus MONDAY to SUNDAY,
			/// so a cast between those two keeps the day.
			/// </summary>
			None = 0,
			Mon,
			Tue,
			Wed,
			Thu,
			Fri,
			Sat,
			Sun,
		}

		public enum EffectTarget
		{
			/// <summary>
			/// FirstOne = 1 to FirstFielder = 22 are numbered implicitly, and Upper, Cleanup and
			/// Bottom land on 6 to 8. An entry inserted here shifts the values after it but not the
			/// hometown blocks, whose starts are written out, as long as the run stays below 101.
			/// </summary>
			None = 0,
			FirstOne,
			FielderOne,
			FielderAll,
			StartFielderOne,
			StartFielderAll,
			Upper,
			Cleanup,
			Bottom,
			PitcherOne,
			PitcherAll,
			StartingAll,
			RelieveAll,
			SetuperAll,
			CloserAll,
			StartingOne,
			RelieveOne,
			Hometown,
			FirstAll,
			NoneStarting,
			FourthBatter,
			FirstPitcher,
			FirstFielder,
			/// <summary>
			/// The HometownAll entries run from 101 (Hokkaido) to 147 (Okinawa), with Random at
			/// 148. The prefectures are in the same order as HometownType, so the value minus 101
			/// equals the HometownType value for that prefecture. For example, 101 + 46 = 147
			/// matches HometownType.HometownOkinawa = 46.
			/// </summary>
			HometownAllHokkaido = 101,
			/// <summary>
			/// Several spellings here differ from HometownType, for example HometownAllFukusima
			/// against HometownFukushima. Matching by name therefore fails, and only the numeric
			/// offset links the two enums.
			/// </summary>
			HometownAllAomori,
			HometownAllIwate,
			HometownAllMiyagi,
			HometownAllAkita,
			HometownAllYamagata,
			HometownAllFukusima,
			HometownAllIbaraki,
			HometownAllTotigi,
			HometownAllGunma,
			HometownAllSaitama,
			HometownAllTiba,
			HometownAllToukyo,
			HometownAllKanagawa,
			HometownAllNiigata,
			HometownAllToyama,
			HometownAllIsikawa,
			HometownAllFukui,
			HometownAllYamanasi,
			HometownAllNagano,
			HometownAllGifu,
			HometownAllSizuoka,
			HometownAllAiti,
			HometownAllMie,
			HometownAllSiga,
			HometownAllKyouto,
			HometownAllOosaka,
			HometownAllHyougo,
			HometownAllNara,
			HometownAllWakayama,
			HometownAllTotori,
			HometownAllSimane,
			HometownAllOkayama,
			HometownAllHirosima,
			HometownAllYamaguti,
			HometownAllTokusima,
			HometownAllKagawa,
			HometownAllEhime,
			HometownAllKouti,
			HometownAllFukuoka,
			HometownAllSaga,
			HometownAllNagasaki,
			HometownAllKumamoto,
			HometownAllOoita,
			HometownAllMiyazaki,
			HometownAllKagosima,
			HometownAllOkinawa,
			HometownAllRandom,
			/// <summary>
			/// The single-prefecture targets repeat the same order from 201. The value minus 201
			/// equals the HometownType value, and Random lands on 248.
			/// </summary>
			HometownHokkaido = 201,
			/// <summary>
			/// For example, HometownToukyo = 213, and 213 − 201 = 12 = HometownType.HometownTokyo.
			/// </summary>
			HometownAomori,
			HometownIwate,
			HometownMiyagi,
			HometownAkita,
			HometownYamagata,
			HometownFukusima,
			HometownIbaraki,
			HometownTotigi,
			HometownGunma,
			HometownSaitama,
			HometownTiba,
			HometownToukyo,
			HometownKanagawa,
			HometownNiigata,
			HometownToyama,
			HometownIsikawa,
			HometownFukui,
			HometownYamanasi,
			HometownNagano,
			HometownGifu,
			HometownSizuoka,
			HometownAiti,
			HometownMie,
			HometownSiga,
			HometownKyouto,
			HometownOosaka,
			HometownHyougo,
			HometownNara,
			HometownWakayama,
			HometownTotori,
			HometownSimane,
			HometownOkayama,
			HometownHirosima,
			HometownYamaguti,
			HometownTokusima,
			HometownKagawa,
			HometownEhime,
			HometownKouti,
			HometownFukuoka,
			HometownSaga,
			HometownNagasaki,
			HometownKumamoto,
			HometownOoita,
			HometownMiyazaki,
			HometownKagosima,
			HometownOkinawa,
			HometownRandom,
		}

		public enum EffectType
		{
			/// <summary>
			/// None = 0 and Item = 1 start an implicit run that puts Building on 19.
			/// </summary>
			None = 0,
			Item,
			Player,
			Rarity,
			BattingProper,
			DiffenceProper,
			NewBall,
			Connection,
			Chemistry,
			FatigueRec,
			Condition,
			TeamPop,
			PlayerPop,
			Inspiration,
			StrengthRec,
			MpUp,
			MpRec,
			Fanclub,
			Audience,
			Building,
			/// <summary>
			/// Counting from Item = 1, Skill is 20, so with PracticeWord at 22 the number 21 has no
			/// member.
			/// </summary>
			Skill,
			/// <summary>
			/// Skill already falls on 21 implicitly, so the explicit 22 keeps PracticeWord as the
			/// next consecutive value.
			/// </summary>
			PracticeWord = 22,
			/// <summary>
			/// Of the names from here on, only RandomSkillBoard = 43 adds a new value. Every other
			/// name aliases an earlier member, so Item = 1 is also SetItem, GetYp and ITEM.
			/// </summary>
			SetItem = Item,
			RandomSkill = Skill,
			RequotePractice = PracticeWord,
			GetYp = Item,
			PlayerParameter = Player,
			PlayerRarityUp = Rarity,
			BattingOrder = BattingProper,
			FieldingOrder = DiffenceProper,
			BreakingBall = NewBall,
			BattingLinkage = Connection,
			BatteryFit = Chemistry,
			FatigueHeal = FatigueRec,
			BallClubPopularity = TeamPop,
			PlayerPopularity = PlayerPop,
			FlashRate = Inspiration,
			PowerFatigueHeal = StrengthRec,
			MpMaxUp = MpUp,
			MpHeal = MpRec,
			FanClub = Fanclub,
			Attendee = Audience,
			BuildDiscount = Building,
			/// <summary>
			/// RandomSkillBoard = 43 stands alone, and 23 to 42 have no member.
			/// </summary>
			RandomSkillBoard = 43,
			RandomTrainingWord = PracticeWord,
			BATTING_LINKAGE = BattingLinkage,
			BATTERY_FIT = BatteryFit,
			TENSION_LEVEL = Condition,
			AUDIENCE = Audience,
			TEAM_POPULARITY = TeamPop,
			MANPOWER_PERCENT = MpUp,
			FAN_PERCENT = Fanclub,
			FLASH_RATE = FlashRate,
			BUILDING_DISCOUNT = Building,
			PLAYER_PARAMETER = PlayerParameter,
			PLAYER_RARITY = Rarity,
			BATTING_ORDER = BattingOrder,
			FIELDING_ORDER = FieldingOrder,
			BREAKINGBALL_VALUE = NewBall,
			FATIGUE_HEAL = FatigueHeal,
			OPW_HEAL = StrengthRec,
			MP_HEAL = MpHeal,
			PLAYER_POPULARITY = PlayerPopularity,
			ITEM = Item,
			RANDOM_SKILL = RandomSkill,
			RANDOM_TRAINING_WORD = RandomTrainingWord,
		}

		public enum EventEffectType
		{
			/// <summary>
			/// YpGain = 0 begins an implicit run to AudienceUp = 35. The Common, Fielder and Pither
			/// triples sit at 24 to 26, 27 to 29 and 30 to 32, so each fielder or pitcher code is
			/// the common code plus 1 or 2.
			/// </summary>
			YpGain = 0,
			SkillGain,
			SkillMaterialGain,
			ItemGain,
			BattingControlBallControlUp,
			LongHitBallPowerUp,
			DiffenceProperPhysicalStrengthUp,
			RunningAbilityBallSpeedUp,
			BuntBreakingBallUp,
			EmotionalStrengthUp,
			BattingControlUp,
			BattingPowerUp,
			RunningAbilityUp,
			DefenseUp,
			BuntUp,
			BallSpeedUp,
			BallPowerUp,
			BallControlUp,
			BreakingBallUp,
			PhysicalStrengthUp,
			FielderAbility,
			PitherAbility,
			BattingOrderProperGain,
			DefenseProperGain,
			RareUpCommon,
			RareUpFielder,
			RareUpPither,
			PlayerCondition,
			FielderCondition,
			PitherCondition,
			PlayerPopCommon,
			PlayerPopFielder,
			PlayerPopPither,
			OriginalPlayerStrengthRec,
			MpRec,
			AudienceUp,
		}

		public enum EventLogCategory
		{
			Season = 1,
			Team,
			Hometown,
		}

		public enum EventLogType
		{
			None = 0,
			NumValue,
			Item,
			TownItem,
			Player,
			Original,
			Manager,
			Yc,
			BaseballSoul,
			FriendEvent,
			PennantMedal,
			SpBaseballSoul,
			KyoutouStar,
		}

		public enum EventPowerEffectType
		{
			Point = 1,
			Parameter,
		}

		public enum EventPowerOverlaid
		{
			/// <summary>
			/// This enum only holds the number 9, read through a cast.
			/// </summary>
			EventPowerNum = 9,
		}

		public enum EventStatus
		{
			/// <summary>
			/// None = 0 to GraceTime = 3 count up. DuringPreliminaryTime = 5 and FINISHED = 7 leave
			/// 4 and 6 without a member, and Active and EventEnded alias 2 and 3.
			/// </summary>
			None = 0,
			NoticeTime,
			OpenTime,
			GraceTime,
			Active = OpenTime,
			DuringPreliminaryTime = 5,
			EventEnded = GraceTime,
			FINISHED = 7,
		}

		public enum ExciteMatchEventBonusChanceBoxType
		{
			Bronze = 1,
			Silver,
			Gold,
			Gold2,
		}

		public enum ExciteMatchTicketType
		{
			/// <summary>
			/// Medal = 0, SkillMaterial = 1 and Yp = 2 are the only values. SkillMaterial also
			/// answers to SkillOpportunity, BUST_SKILL and Material.
			/// </summary>
			Medal = 0,
			SkillMaterial,
			Yp,
			SkillOpportunity = SkillMaterial,
			MedalOpportunity = Medal,
			YpOpportunity = Yp,
			BUST_SKILL = SkillMaterial,
			BUST_MEDAL = Medal,
			BUST_POINT = Yp,
			Material = SkillMaterial,
		}

		public enum FanClubState
		{
			/// <summary>
			/// Each upper-case name aliases one of the five values 0 to 4. NONE equals None; the
			/// two names differ only in case.
			/// </summary>
			None = 0,
			Result,
			Wait,
			Able,
			Noexecute,
			NONE = None,
			FANSREPORT = Result,
			STARTSUPPORTING = Wait,
			OPEN = Able,
			PREPARATION = Noexecute,
		}

		public enum FollowStatus
		{
			/// <summary>
			/// Follow = 1 up to NoFollow = 4. The alias None is 4, not 0, so default(FollowStatus)
			/// is not a named member.
			/// </summary>
			Follow = 1,
			Follower,
			FollowEachOther,
			NoFollow,
			FOLLOW = Follow,
			MUTUAL = FollowEachOther,
			None = NoFollow,
			Follwer = Follower,
			FollowMutual = FollowEachOther,
			Mutual = MUTUAL,
		}

		public enum GachaCampaignType
		{
			NoCampaign = 0,
			OneTime,
			OneTimePerDay,
			NoLimit,
		}

		public enum GameBattleType
		{
			/// <summary>
			/// Pennant = 0 to Term = 4 are implicit. None = 7, Normal = 8, Tutorial = 9, Max = 15
			/// and SALARY_NEGOTIATION = 18 add their own numbers, so 5, 6, 10 to 14, 16 and 17 have
			/// no member. Because Max = 15 is below 18, a bound on Max excludes SALARY_NEGOTIATION.
			/// </summary>
			Pennant = 0,
			ExciteMatch,
			Tournament,
			Gvg,
			Term,
			ExciteOrderMatch = ExciteMatch,
			Exite = ExciteMatch,
			None = 7,
			GVG = Gvg,
			Normal = 8,
			Tutorial = 9,
			ShunkanTraining = Pennant,
			GvG = Gvg,
			NormaTeamBatting = ExciteMatch,
			PENNANT = Pennant,
			NPB_MATCH = ExciteMatch,
			TOURNAMENT = Tournament,
			EXCITE = ExciteMatch,
			EVENT_GVG = Gvg,
			NORMAL = Normal,
			Max = 15,
			Excite = EXCITE,
			Team = Pennant,
			Tournament_schedule = Tournament,
			EXCITE_MATCH = ExciteMatch,
			SALARY_NEGOTIATION = 18,
		}

		public enum GameEventType
		{
			/// <summary>
			/// GekitouJapan = 1 to Allstar = 4 are implicit. SHOP = 5 onward write out the same
			/// numbers the run would have given.
			/// </summary>
			GekitouJapan = 1,
			Bootcamp,
			Dreamscout,
			Allstar,
			SHOP = 5,
			Gvg = 6,
			ExciteMatch = 7,
		}

		/// <summary>
		/// Values 1 through 6 match GameType exactly. Tournament is 7, and None is 8 rather than 0,
		/// so a cast from GameType is valid only for 1 through 6.
		/// </summary>
		public enum GameSummaryType
		{
			/// <summary>
			/// SeasonNormal = 9 onward stand apart, and 14 and 16 to 22 have no member. The BATTING
			/// and PITCHING names reuse 1 to 6, except PITCHING1P = 23.
			/// </summary>
			PennantRace = 1,
			Interleague,
			Climax,
			Training,
			Final,
			BeginnerRank,
			Tournament,
			None,
			SeasonNormal = 9,
			SeasonCombination = 10,
			InterLeague = Interleague,
			FutureStage = 11,
			CLimaxFirstStage = 12,
			CLimaxFinalStage = 13,
			TournamentNormal = Tournament,
			Friendly = 15,
			Nothing = None,
			BATTING1P = PennantRace,
			BATTING1F = Interleague,
			BATTING2F = Climax,
			BATTINGVS = Training,
			PITCHING2P = Final,
			PITCHING1F = BeginnerRank,
			PITCHING1P = 23,
		}

		public enum GameType
		{
			/// <summary>
			/// PennantRace = 1 to BeginnerRank = 6 match GameSummaryType. Pennant = 7, KnockOut = 9
			/// and REGULAR = 10 follow, leaving 8 without a member.
			/// </summary>
			PennantRace = 1,
			Interleague,
			Climax,
			Training,
			Final,
			BeginnerRank,
			InterLeague = Interleague,
			Pennant = 7,
			/// <summary>
			/// C# lets an enum member refer to one declared later, so ChampionShip is 9 even though
			/// KnockOut is declared on the next line. CONTINUITY_POINT is 9 as well.
			/// </summary>
			ChampionShip = KnockOut,
			KnockOut = 9,
			REGULAR = 10,
			INTERLEAGUE = Interleague,
			CLIMAX = Climax,
			FINAL = Final,
			LEAGUE = Pennant,
			CHALLENGE_MATCH = Climax,
			CONTINUITY_POINT = KnockOut,
		}

		public enum GekitoJapanBoxKeyAdd
		{
			/// <summary>
			/// This enum only holds the number 1, read through a cast.
			/// </summary>
			GekitoJapanBoxKeyNum = 1,
		}

		public enum Grade
		{
			/// <summary>
			/// Normal = 0 through Gold = 3. Bronze is another name for Copper = 1.
			/// </summary>
			Normal = 0,
			Copper,
			Silver,
			Gold,
			Bronze = Copper,
		}

		public enum GrowthType
		{
			/// <summary>
			/// NiceHit = 1, LongHit = 2, Running = 3, Technic = 4 and Defense = 5. TrainingCardType
			/// uses some of the same names at other numbers (Defense 3, Running 4), so the two
			/// cannot be cast into each other.
			/// </summary>
			NiceHit = 1,
			LongHit,
			Running,
			Technic,
			Defense,
			Spirit,
			BallSpeed,
			BallPower,
			BallControl,
			BreakingBall,
			Starter,
			Relief,
		}

		public enum GuildActiveTime
		{
			/// <summary>
			/// Type02 = 1 to Type2224 = 12. The digits in each name step by two from 0 to 24, one
			/// value per step, and None = 0 sits below the first step.
			/// </summary>
			None = 0,
			Type02,
			Type24,
			Type46,
			Type68,
			Type810,
			Type1012,
			Type1214,
			Type1416,
			Type1618,
			Type1820,
			Type2022,
			Type2224,
		}

		public enum GuildChatFrom
		{
			Guild = 1,
			Gvg,
			GVG = Gvg,
		}

		public enum GuildChatSenderType
		{
			User = 1,
			System,
			Secretary,
		}

		public enum GuildChatStyle
		{
			None = 0,
			Silent,
			Greeting,
			Lively,
		}

		public enum GuildOfferStatus
		{
			Applying = 1,
			ApprovalPending,
			Processed,
		}

		public enum GuildPlayStyle
		{
			None = 0,
			Sometimes,
			Chillin,
			Modestly,
			Thoroughly,
		}

		public enum GvgConditionDown
		{
			/// <summary>
			/// This enum only holds the number 2, read through a cast.
			/// </summary>
			ConditionDown = 2,
		}

		public enum GvgGuildLogType
		{
			/// <summary>
			/// Join = 0 to Boosttime = 3 are implicit. EVENT_JOIN = 6 and EVENT_GUILD_BONUS = 7
			/// skip 4 and 5, and the other names alias these six values.
			/// </summary>
			Join = 0,
			Win,
			Lose,
			Boosttime,
			EVENT_WIN = Win,
			EVENT_LOSE = Lose,
			EVENT_JOIN = 6,
			EVENT_GUILD_BONUS = 7,
			WIN = Win,
			LOSE = Lose,
			EVENT = EVENT_JOIN,
			GUILD_SCRAMBLE = EVENT_GUILD_BONUS,
		}

		public enum HometownType
		{
			/// <summary>
			/// Hokkaido = 0 to Okinawa = 46 count up without gaps. EffectTarget relies on this
			/// order, adding 101 for its all-targets block and 201 for its single-target block.
			/// </summary>
			HometownHokkaido = 0,
			HometownAomori,
			HometownIwate,
			HometownMiyagi,
			HometownAkita,
			HometownYamagata,
			HometownFukushima,
			HometownIbaraki,
			HometownTochigi,
			HometownGumma,
			HometownSaitama,
			HometownChiba,
			HometownTokyo,
			HometownKanagawa,
			HometownNiigata,
			HometownToyama,
			HometownIshikawa,
			HometownFukui,
			HometownYamanashi,
			HometownNagano,
			HometownGifu,
			HometownShizuoka,
			HometownAichi,
			HometownMie,
			HometownShiga,
			HometownKyoto,
			HometownOsaka,
			HometownHyogo,
			HometownNara,
			HometownWakayama,
			HometownTottori,
			HometownShimane,
			HometownOkayama,
			HometownHiroshima,
			HometownYamaguchi,
			HometownTokushima,
			HometownKagawa,
			HometownEhime,
			HometownKochi,
			HometownFukuoka,
			HometownSaga,
			HometownNagasaki,
			HometownKumamoto,
			HometownOita,
			HometownMiyazaki,
			HometownKagoshima,
			HometownOkinawa,
			/// <summary>
			/// The foreign entries restart at 50, so 47 through 49 are unused. Adding a prefecture
			/// after Okinawa would take 47, which is still below this block.
			/// </summary>
			HometownAmerica = 50,
			/// <summary>
			/// America = 50 begins an implicit run that ends with Thailand = 71.
			/// </summary>
			HometownCanada,
			HometownCuba,
			HometownDominica,
			HometownPuertoRico,
			HometownVenezuela,
			HometownTaiwan,
			HometownKorea,
			HometownAustralia,
			HometownFrance,
			HometownSouthAfrica,
			HometownItaly,
			HometownMexico,
			HometownPanama,
			HometownBrazil,
			HometownChina,
			HometownNetherlands,
			HometownGhana,
			HometownColumbia,
			HometownSpain,
			HometownNicaragua,
			HometownThailand,
			/// <summary>
			/// Each NHT alias carries its value in its digits: NHT010 = HometownSaitama = 10 and
			/// NHT039 = HometownFukuoka = 39.
			/// </summary>
			NHT010 = HometownSaitama,
			NHT039 = HometownFukuoka,
			NHT000 = HometownHokkaido,
			NHT011 = HometownChiba,
			NHT026 = HometownOsaka,
			NHT003 = HometownMiyagi,
			NHT022 = HometownAichi,
			NHT012 = HometownTokyo,
			NHT027 = HometownHyogo,
			NHT033 = HometownHiroshima,
			NHT013 = HometownKanagawa,
		}

		public enum ItemLimit
		{
			/// <summary>
			/// The value 9999999 fits easily in the int that backs the enum.
			/// </summary>
			Skill = 9999999,
		}

		public enum ItemScreenCategory
		{
			/// <summary>
			/// General = 1 to Other = 5. The upper-case names reuse these five values, so EQUIP is
			/// 1 and SUMMON is 4.
			/// </summary>
			General = 1,
			Ticket,
			Skill,
			SkillMaterial,
			Other,
			EQUIP = General,
			TREASURE = Ticket,
			COLLECTION = Skill,
			SUMMON = SkillMaterial,
			OTHER = Other,
		}

		public enum LegendTeamClearCondition
		{
			/// <summary>
			/// OverScore = 1 to NotThirdBase = 24 are implicit, and each LTCC name below aliases
			/// exactly one of them. Reordering this first block changes every LTCC value along with
			/// it.
			/// </summary>
			OverScore = 1,
			OpponentScore,
			DiffScore,
			Hit,
			Rbi,
			Steal,
			Homerun,
			FinePlay,
			SacrificeBunt,
			StreakHit,
			Over3hits,
			Ph,
			SacrificeFly,
			DoublePlay,
			Error,
			StrikeOut,
			CompleteGame,
			ShutOut,
			NoHitNoRun,
			OpponentHomeRuns,
			Opponent_stealing,
			StreakStrikeOut,
			OpponentFourBalls,
			NotThirdBase,
			LTCC_SCORE = OverScore,
			LTCC_CONCEDE = OpponentScore,
			LTCC_DIFFERENCE = DiffScore,
			LTCC_ATTACK_COUNT = Hit,
			LTCC_RBI_COUNT = Rbi,
			LTCC_STEAL_COUNT = Steal,
			LTCC_ATTACK_HOMERUN_COUNT = Homerun,
			LTCC_FINE_PLAY_COUNT = FinePlay,
			LTCC_BUNT_COUNT = SacrificeBunt,
			LTCC_HITTINGSTREAK_COUNT = StreakHit,
			LTCC_ATTACK_MOUDARD_COUNT = Over3hits,
			LTCC_PINCH_COUNT = Ph,
			LTCC_TAKEOUT_COUNT = SacrificeFly,
			LTCC_DOUBLE_PLAY_COUNT = DoublePlay,
			LTCC_ERROR_COUNT = Error,
			LTCC_STRIKEOUT_COUNT = StrikeOut,
			LTCC_COMPLETE = CompleteGame,
			LTCC_SHUTOUT = ShutOut,
			LTCC_NO_HITTER = NoHitNoRun,
			LTCC_HOMERUN_COUNT = OpponentHomeRuns,
			LTCC_STEAL_LOST_COUNT = Opponent_stealing,
			LTCC_SAME_STRIKEOUT_COUNT = StreakStrikeOut,
			LTCC_WALK_COUNT = OpponentFourBalls,
			LTCC_FIELDED_BALLS = NotThirdBase,
		}

		public enum LegendTeamStrongType
		{
			/// <summary>
			/// Strongest = 1, Strong = 2 and Normal = 3, so the number rises as strength falls. The
			/// aliases follow the same order, with LTST_HARD = 1 and LTST_EASY = 3.
			/// </summary>
			Strongest = 1,
			Strong,
			Normal,
			LTST_EASY = Normal,
			LTST_NORMAL = Strong,
			LTST_HARD = Strongest,
		}

		public enum LoginBonusPlatform
		{
			/// <summary>
			/// Common = 0, Pc = 1 and Mobile = 2. Pc matches Platform.Pc = 1, but Platform has no
			/// Mobile member.
			/// </summary>
			Common = 0,
			Pc,
			Mobile,
		}

		public enum LoginBonusState
		{
			Show = 0,
			Able,
			Aleady,
			Expiration,
			PlatinumAcceptOver,
		}

		public enum LoginBonusType
		{
			/// <summary>
			/// Normal = 1 to Bootcamp = 9 are implicit, and Reserve_01 = 10 through LoginCount = 14
			/// continue the same count explicitly.
			/// </summary>
			Normal = 1,
			Total,
			Platinum,
			Special,
			Event,
			Excitematchevent,
			Dreamscout,
			Gvg,
			Bootcamp,
			NORMAL = Normal,
			TOTAL = Total,
			Reserve_01 = 10,
			EventCumulative = 11,
			FreeCumulative = 12,
			ComeBack = 13,
			LoginCount = 14,
		}

		public enum LoginUserType
		{
			/// <summary>
			/// Test = 0, then the same numbering as PayType for Ios through the last member, 1 to
			/// 4.
			/// </summary>
			Test = 0,
			Ios,
			Android,
			Segaid,
			Yahooid,
		}

		public enum LogoType
		{
			UserLogo = 0,
			NpcLogo,
		}

		public enum MedalType
		{
			/// <summary>
			/// PennantMedal = 0, Medal = 1 and SpBaseballSoul = 2. PresentType uses Medal = 8 and
			/// PennantMedal = 9, so convert between the two by name.
			/// </summary>
			PennantMedal = 0,
			Medal,
			SpBaseballSoul,
		}

		public enum OplogUseYcType
		{
			/// <summary>
			/// All 35 entries are implicit, from BuildComp = 0 to ExciteMatchEventContinue = 34.
			/// Inserting or reordering one renumbers every entry after it.
			/// </summary>
			BuildComp = 0,
			RecoverMp,
			Rarityup,
			RetryStudyAbroad,
			Costup,
			ChangeSikillMaterial,
			AddTeamColor,
			RecoverBp,
			BuyPlatinum,
			UseGekitoKey,
			InvitationTrainer,
			UseProtein,
			DreamScoutRecoverAp,
			DreamScoutUseGlasses,
			DreamScoutContinue,
			OriginalPlayerBuyGlasses,
			DoubleSikillMaterial,
			DoubleExciteMatchMedal,
			DoubleExciteMatchYp,
			SpecialEncouragement,
			HighCostScout,
			PlayGacha,
			BuyItem,
			RecoverOriginalPlayerTraining,
			AddTeamColorExciteMatch,
			AddTeamColorTournament,
			AbroadFinishImmediately,
			AddTeamColorGvg,
			OpenSkill,
			RecoverGp,
			YcExpired,
			SpecialTrainingFielder,
			SpecialTrainingPitcher,
			ExtendGvgBoostTime,
			ExciteMatchEventContinue,
		}

		public enum OriginalGrowState
		{
			/// <summary>
			/// None = 0 to TrainingNow = 6, each with one upper-case alias. CLOSE is 3, the value
			/// of Full.
			/// </summary>
			None = 0,
			Noset,
			Able,
			Full,
			Pro,
			Chancetime,
			TrainingNow,
			NONE = None,
			EXIST = Noset,
			OPEN = Able,
			CLOSE = Full,
			PRO = Pro,
			CHANCETIME = Chancetime,
			TRAINING = TrainingNow,
		}

		public enum OutputLogBit
		{
			AssetBundleCacheError = 0,
		}

		public enum Personality
		{
			Dashing = 0,
			Luckpusher,
			Normal,
			Worrier,
		}

		public enum Platform
		{
			/// <summary>
			/// Pc = 1, Iphone = 2 and Android = 3. This Android value differs from PayType.Android
			/// and LoginUserType.Android, which are both 2.
			/// </summary>
			Pc = 1,
			Iphone,
			Android,
		}

		public enum PlatinumType
		{
			None = 0,
			Day,
			Continue,
			Stop,
		}

		public enum PlayerKind
		{
			/// <summary>
			/// Fielder = 1 and Pitcher = 2 match SkillCategory. SpecialTrainingType numbers them 0
			/// and 1.
			/// </summary>
			Fielder = 1,
			Pitcher,
			Batter = Fielder,
			BAT = Fielder,
			PITCH = Pitcher,
		}

		public enum PlayerType
		{
			/// <summary>
			/// Normal = 1 to Special = 5 are implicit. TOKEN = 7, UNIQUE = 8, BIG_STAR = 9 and
			/// MY_BEST = 10 follow, and 6 has no member.
			/// </summary>
			Normal = 1,
			Original,
			Legend,
			Revival,
			Special,
			ORIGINAL_PLAYER = Original,
			TOKEN = 7,
			SPECIAL = Special,
			UNIQUE = 8,
			NORMAL = Normal,
			ORIGINAL = Original,
			BIG_STAR = 9,
			MY_BEST = 10,
		}

		public enum Position
		{
			/// <summary>
			/// Pitcher = 0 through Outfielder = 9. Batter = 1 shares its value with Middle, so a
			/// value of 1 can print as either name.
			/// </summary>
			Pitcher = 0,
			Middle,
			Setupper,
			Closer,
			Catcher,
			FirstBaseman,
			SecondBaseman,
			ThirdBaseman,
			Shortstop,
			Outfielder,
			OUTFIELDER = Outfielder,
			Batter = 1,
		}

		public enum PracticeTeamState
		{
			/// <summary>
			/// None = 0, Able = 1 and Full = 2 are the same three numbers used by SponsorState,
			/// StudyAbroadState and SupportRoomState.
			/// </summary>
			None = 0,
			Able,
			Full,
			NONE = None,
			BEERU = Able,
			PERU = Full,
		}

		public enum PresentBoxType
		{
			All = 0,
			Item,
			Card,
			ITEM = Item,
			CARD = Card,
			SCOUT = Card,
		}

		public enum PresentType
		{
			/// <summary>
			/// Yp = 0 to KyoutouStar = 12 are implicit, and the written numbers continue from 13.
			/// Later names alias earlier ones freely, so 0 is also YP, YellPoint and GOLD, and 6 is
			/// also MP, Soul and SOUL.
			/// </summary>
			Yp = 0,
			Sp,
			Yc,
			Item,
			Player,
			Manager,
			Baseballsoul,
			SelectionPoint,
			Medal,
			PennantMedal,
			TutorialPlayer,
			SpBaseballsoul,
			KyoutouStar,
			BaseballLevelExp = 13,
			BaseballLevelExpS = 14,
			Daibo = 15,
			Flame = 16,
			AutoDraw = 17,
			Draw = 18,
			PowerupItemMedal = 19,
			ItemPackage = 20,
			SkillMaterial = 21,
			YP = Yp,
			Shop = 22,
			FRIEND_PLAYER = 23,
			MY_PLAYER = 24,
			PLAYER = Player,
			MANAGER_CARD = 25,
			BORDER = 26,
			GACHA_TICKET = 27,
			SKILL_SEED = 28,
			PRESENTER_SKILLCARD = 29,
			GET_CHAR_CARD = 30,
			PlayerByName = 31,
			MONEY = 32,
			FRIEND_POINT = 33,
			STAMINA = 34,
			PAID_STONE = 35,
			/// <summary>
			/// MINI_CARD and ENHANCED_MINI_CARD refer to members declared further down. They
			/// resolve to DURABLE_PLAYER = 1 and DURABLE_TRAINER = 40, so MINI_CARD shares 1 with
			/// Sp.
			/// </summary>
			MINI_CARD = DURABLE_PLAYER,
			ENHANCED_MINI_CARD = DURABLE_TRAINER,
			/// <summary>
			/// RARITY = 38 leaves 36 and 37 without a member, and DURABLE_TRAINER = 40 leaves 39.
			/// </summary>
			RARITY = 38,
			DURABLE_PLAYER = 1,
			DURABLE_TRAINER = 40,
			ITEM = Item,
			BONUS_POINT = 41,
			GUILD_GOLD = 42,
			CHARM_POINT = 43,
			GUILD_COIN = 44,
			CARD = 45,
			/// <summary>
			/// CHARM_CARD resolves through MyPlayer to MY_PLAYER = 24, and Card resolves through
			/// CARD to 45.
			/// </summary>
			CHARM_CARD = MyPlayer,
			Soul = Baseballsoul,
			SPSoul = SpBaseballsoul,
			SpecialItem = 49,
			MyPlayer = MY_PLAYER,
			Card = CARD,
			YK_CARD = Player,
			YK_MANAGER_CARD = Manager,
			YD = 52,
			BALL = 53,
			SOUL = Soul,
			SP_SOUL = SPSoul,
			HANADO_NOTE = 54,
			SUCCESSMEDAL = 55,
			YellPoint = YP,
			Stamina = STAMINA,
			Ten_Ball = 57,
			GOLD = YP,
			HOMERUN = 59,
			MANAGER = Manager,
			FOUNDATION_PENNANT = Medal,
			CHARA = 61,
			YC = Yc,
			MP = Baseballsoul,
			SPMP = SpBaseballsoul,
			PENNANT_MEDAL = PennantMedal,
			SPECIAL_ITEM = SpecialItem,
			p_card = 64,
			card_limit = 65,
			/// <summary>
			/// TOURNAMENT_ENTRY_TICKET is another name for Item = 3.
			/// </summary>
			TOURNAMENT_ENTRY_TICKET = Item,
			ObtainedCard = 67,
		}

		public enum ProperType
		{
			None = 0,
			Highest,
			Proper,
			NonProper,
			WeakPoint,
		}

		public enum Push
		{
			Pennant = 0,
			Guild,
			Cheer,
		}

		public enum QuestClearCheckType
		{
			Value = 0,
			Count,
		}

		public enum QuestClearState
		{
			/// <summary>
			/// UNCLEAR aliases None = 0 and COMPLETE aliases Aleady = 2. RookieQuestClearState also
			/// puts Aleady at 2, but has AfterAllclear rather than Clear at 1.
			/// </summary>
			None = 0,
			Clear,
			Aleady,
			UNCLEAR = None,
			COMPLETE = Aleady,
		}

		public enum QuestCondLarge
		{
			/// <summary>
			/// None is -1 so that it stays apart from the real codes, which start at 1. The default
			/// value 0 is not a named member of this enum.
			/// </summary>
			None = -1,
			/// <summary>
			/// Scoutplay = 1 to EventAllStars = 34 are implicit. QuestCondMiddle and QuestCondSmall
			/// write these numbers into their thousands, so reordering here breaks that link.
			/// </summary>
			Scoutplay = 1,
			Scout,
			Teamorder,
			Screenmove,
			FacilityLevelup,
			FacilityLevelupAble,
			FacilityLv,
			FacilityVacancy,
			Build,
			FacilityBuildAble,
			ExecPractice,
			ExecFanclub,
			ExecStudyabroad,
			OriginalPlayer,
			ExciteMatch,
			SkillSet,
			Friend,
			Pennant,
			PennantSeasonTotal,
			PennantGameTotal,
			Hometown,
			AlbumComplete,
			RevivalGet,
			SpecialScoutPeriod,
			ScoutPersons,
			PennantTargetTotalPlayer,
			PennantTargetTotalTeam,
			EventExciteMatch,
			PennantDailyTotal,
			EventBootcamp,
			EventHighAndLow,
			Login,
			SkillCreate,
			EventAllStars,
		}

		/// <summary>
		/// The codes come in blocks of a thousand; the leading digits of a block match the
		/// QuestCondLarge code it belongs to. For example, 18001 (PeClassUp) goes with 18
		/// (Pennant), and 21001 goes with 21 (Hometown). New entries must stay inside their block,
		/// because appending to the end of a block can run into the next block's explicit start.
		/// </summary>
		public enum QuestCondMiddle
		{
			None = -1,
			/// <summary>
			/// The Com entries start at 101 and run without a gap to ComTriplePlayerHr at 151.
			/// </summary>
			ComFacility = 101,
			ComAllTeams,
			ComCentralLeague,
			ComPacificLeague,
			ComVictoryCount,
			ComHomeRun,
			ComHit,
			ComStolenBase,
			ComScore,
			ComStrikeouts,
			ComSave,
			ComHold,
			ComChampion,
			ComInterLeagueChampion,
			ComCsChampion,
			ComGoodbyeWins,
			ComTripleHr,
			ComRank,
			ComBattingAverage,
			ComEarnedRunAverage,
			ComHrKing,
			ComLeadingHitter,
			ComStolenBaseKing,
			ComRbiKing,
			ComMostHits,
			ComHighbaseAverage,
			ComBatterTripleCrown,
			ComMostWins,
			ComStrikeoutKing,
			ComHoldKing,
			ComSaveKing,
			ComBestEarnedRunAverage,
			ComBestWinAverage,
			ComPitcherTripleCrown,
			ComRbi,
			ComDailyMvpPitcher,
			ComDailyMvpFielder,
			ComNoHitter,
			ComPerfectGame,
			ComCompleteGames,
			ComCompleteBlockade,
			ComCycleHit,
			ComGoodbyeHit,
			ComGoodbyeHr,
			ComGoodbyeBasesLoadedHr,
			ComPinchHitterHit,
			ComPinchHitterHr,
			ComBasesLoadedHr,
			ComHammeringAward,
			ComTripleThree,
			ComTriplePlayerHr,
			/// <summary>
			/// Integer division by 1000 gives the Large code, and the remainder counts from 1
			/// within the block. For example, TeConfirm = 3003 gives 3 (Teamorder) and is the third
			/// entry under it.
			/// </summary>
			ScpNormal = 1001,
			ScpSpecial,
			ScpTicket,
			ScJoined = 2001,
			ScDuplication,
			TeCostLimit = 3001,
			TeSetColor,
			TeConfirm,
			SmScreenmove = 4001,
			EpPitcher = 11001,
			EpFielder,
			EpEncourage,
			OpTraining = 14001,
			OpDuringTraining,
			OpFixTraining,
			OpDebut,
			OpAdd,
			EmTeamsBattle = 15001,
			EmCondBattle,
			EmCondPeriod,
			EmGetMedal,
			FrExec = 17001,
			FrVacancy,
			PeClassUp = 18001,
			/// <summary>
			/// HoPopulation = 21001 to HoEventRecovery = 21006 all sit under Hometown = 21.
			/// </summary>
			HoPopulation = 21001,
			HoFullHouseNum,
			HoTotalAttendance,
			HoParameter,
			HoGetYp,
			HoEventRecovery,
			EvemTeamsBattle = 28001,
			EvemOpenTreasure,
			EvCampGetInviteTicket = 30001,
			EvCampTrainning,
			EvCampSetExp,
			EvHlPlay = 31001,
			EvHlWin,
			EvStarsBattle = 34001,
		}

		/// <summary>
		/// These codes use the same thousand-block scheme as QuestCondMiddle. For example, 8001
		/// through 8004 sit under Large code 8, and 34001 sits under Large code 34.
		/// </summary>
		public enum QuestCondSmall
		{
			None = -1,
			/// <summary>
			/// ComTeam = 1 to ComFielder = 8 have no thousands digit. Like the Com entries in
			/// QuestCondMiddle, whose codes 101 to 151 also give 0 when divided by 1000, they match
			/// no Large code.
			/// </summary>
			ComTeam = 1,
			ComOriginalPlayer,
			ComOriginalPitcher,
			ComOriginalFielder,
			ComRevivalPlayer,
			ComPlayer,
			ComPitcher,
			ComFielder,
			ScpRandom = 1001,
			ScpFielder,
			ScpPitcher,
			ScpDaily,
			/// <summary>
			/// SuMeeting = 8001 to SuMassageRoom = 8004 fall under Large code 8, FacilityVacancy.
			/// </summary>
			SuMeeting = 8001,
			SuBigBath,
			SuRelaxRoom,
			SuMassageRoom,
			PeProvisionsBat = 18001,
			OpponentWeak = 28001,
			OpponentNormal,
			OpponentStrong,
			EvAstGamewin = 34001,
		}

		public enum QuestLink
		{
			/// <summary>
			/// None = −1 leaves Another = 0 free as a real link. Scout = 1 to Itemshop = 23 are
			/// implicit, and ComLvUpWithPoint = 24 continues the count.
			/// </summary>
			None = -1,
			Another = 0,
			Scout,
			Orderchange,
			Pennant,
			Hometown,
			Excitematch,
			Skill,
			Support,
			Studyabroad,
			Original,
			Fanclub,
			Traning,
			Ownerinfo,
			Japaneventtop,
			Campeventtop,
			Dreamscouteventtop,
			Rarityup,
			Contract,
			Shop,
			Purchaseplatinum,
			Guild,
			Gvg,
			OrderchangeOperationMenu,
			Itemshop,
			ComLvUpWithPoint = 24,
			Gacha = 25,
			Lottery = 26,
			TeamEdit = 27,
			Invalid = 28,
			KIRISHIMA_TOP = 29,
			OrderConvert = Orderchange,
			Banner = Pennant,
			HomeTown = Hometown,
			Excite = Excitematch,
			Supporter = Support,
			StudyAbroad = Studyabroad,
			FanClub = Fanclub,
			/// <summary>
			/// Training = 34 is its own value, while TRAINING, the same spelling apart from case,
			/// aliases Traning = 11. The two are not interchangeable.
			/// </summary>
			Training = 34,
			SquadChange = Ownerinfo,
			/// <summary>
			/// Null = 36 differs from None and NONE, which are both −1.
			/// </summary>
			Null = 36,
			INVALID = Invalid,
			SELECT_GVG = 37,
			SHOP_TOP = 38,
			EventVS = 39,
			MONEY_EXCHANGE = Shop,
			SCOUT = Scout,
			PLAYER_SORT = Orderchange,
			PENNANT_MODE = Pennant,
			HOMETOWN = Hometown,
			EXCITE_MATCH = Excitematch,
			EVENT_SKILL = Skill,
			SUPPORT = Support,
			STUDY_ABROAD = Studyabroad,
			ORIGINAL = Original,
			FAN_CLUB = Fanclub,
			TRAINING = Traning,
			OWNER_INFORMATION = Ownerinfo,
			TEAM = Orderchange,
			PENNANT = Pennant,
			EXCITE = Excite,
			SKILL = Skill,
			ABROAD = Studyabroad,
			FAN = Fanclub,
			OWNER = Ownerinfo,
			NONE = None,
			GEKITO_QUEST = 49,
			Order = 50,
			ShoppingPass = 51,
			Form = Orderchange,
			Abroad = ABROAD,
			Exercise = Traning,
			CompanyInfomation = Ownerinfo,
			ConvertShop = 55,
			TenballShop = 56,
			PromocodeSet = 57,
			OTHER = 58,
			Shop_IANCHOU = 59,
			ExciteMatch = Excitematch,
			OwnerGuild = 60,
			LH_EVENT_TOP = 61,
			ORGANIZATION = Orderchange,
			EXCITEMATCH = Excitematch,
			ORIGINALPLAYER = Original,
			FANCLUB = Fanclub,
			OWNERINFORMATION = OWNER_INFORMATION,
			ANOTHER = Another,
			FIGHTING = 64,
			EVENT = 65,
			EVENT_EXCAVATION = 66,
		}

		public enum QuestType
		{
			/// <summary>
			/// Rookie = 1 to EventAllStars = 8 are implicit. The written numbers 9, 10 and 13
			/// follow, leaving 11 and 12 without a member.
			/// </summary>
			Rookie = 1,
			Daily,
			Pennant,
			Achievement,
			EventGekitoJapan,
			EventCamp,
			EventDreamScout,
			EventAllStars,
			EVENT_MEASURE_QUEST = 9,
			EventVs = 10,
			ROOKIE = Rookie,
			DAILY_COMPLETE = Daily,
			Day = Daily,
			Event = 13,
		}

		public enum Rarity
		{
			/// <summary>
			/// C = 1 to Or = 8 are implicit. RARE = 10 to BASE = 13 follow, so 9 has no member.
			/// </summary>
			C = 1,
			B,
			A,
			S,
			Ss,
			Rs,
			Sp,
			Or,
			SS = Ss,
			ALL_OR = Or,
			RS = Rs,
			SP = Sp,
			RARE = 10,
			HARD = 11,
			HONOBONO_SUPER_STAR = 12,
			BASE = 13,
		}

		/// <summary>
		/// state of the scout bonus (ScoutBonusInfo.state); 0 is no bonus running.
		/// </summary>
		public enum ScoutBonusState
		{
			NONE = 0,
		}

		public enum ReadState
		{
			Unread = 0,
			Already,
		}

		public enum RecordPitcherType
		{
			Win = 0,
			Lose,
			Save,
		}

		public enum RedisAccessPoint
		{
			General = 0,
			Gvg,
			GvgResult,
			ExcitematchResult,
			Term,
		}

		public enum RepeatType
		{
			/// <summary>
			/// None = 0 to MonthWeek = 4 are implicit. The event cycles restart at Gvg = 101 and
			/// run to Bootcamp = 104.
			/// </summary>
			None = 0,
			Day,
			Week,
			MonthDay,
			MonthWeek,
			Gvg = 101,
			Excitematchevent,
			Dreamscout,
			Bootcamp,
			DAY_CYCLE = Day,
			WEEK_CYCLE = Week,
			MONTH_CYCLE = MonthDay,
			WEEK_MONTH_CYCLE = MonthWeek,
		}

		public enum RewardCategory
		{
			Yto2 = 1,
			Yts,
			Other,
		}

		public enum RewardType
		{
			/// <summary>
			/// Interleague = 1 to ChampionSerise = 4, and each alias below maps to one of them in
			/// the same order.
			/// </summary>
			Interleague = 1,
			TitlePlayer,
			ClimaxTournament,
			ChampionSerise,
			OffSeason = Interleague,
			Season = TitlePlayer,
			Pennant = ClimaxTournament,
			Champion = ChampionSerise,
		}

		public enum RookieQuestClearState
		{
			None = 0,
			AfterAllclear,
			Aleady,
		}

		public enum Scmanager
		{
			/// <summary>
			/// By its name, this value is a timeout in seconds: 120, or two minutes.
			/// </summary>
			DefaultScmanagerUpdateRequestTimeoutSec = 120,
		}

		public enum ScoutPattern
		{
			/// <summary>
			/// Random = 1, Batter = 2 and Pitcher = 3 match ScoutType. From 4 on the two enums name
			/// different things: Centralleague here and HighCost there.
			/// </summary>
			None = 0,
			Random,
			Batter,
			Pitcher,
			Centralleague,
			Pacificleague,
			Relief,
			Outfielder,
			Infielder,
			Starter,
			Veteran,
			Platinum,
			Bonuschallenge,
		}

		public enum ScoutType
		{
			None = 0,
			Random,
			Batter,
			Pitcher,
			HighCost,
			Discount,
			RarityUp,
			Reache,
			Roulette,
		}

		public enum SecretaryDescription
		{
			/// <summary>
			/// MainLoginBonus = 1 to AbroadStarterSuccessExp = 55 are implicit, and BBS_LIST = 56
			/// carries the count on.
			/// </summary>
			MainLoginBonus = 1,
			MainGameResult,
			NewsTop,
			ScoutingNomal,
			ScoutingFirstDouble,
			OrderFielderChange,
			OrderBattingOrderChange,
			OrderPitcherChange,
			OrderTeamColor,
			OrderManager,
			OrderTeamAnalysis,
			OrderOpMyset,
			ReinforcementSkillsetting,
			ReinforcementSkillsynthesis,
			ReinforcementHittingpractice,
			ReinforcementPitchingpractice,
			ReinforcementPlayerencouragement,
			ReinforcementStudyingabroad,
			ReinforcementPlayersupportActiveplayer,
			ReinforcementMakingplayerTop,
			ReinforcementMakingplayerUpbringing,
			ReinforcementContractextension,
			ReinforcementFanclubTop,
			HometownTop,
			HometownRoad,
			HometownConstructed,
			HometownDepot,
			ShopGacha,
			ShopItemPurchase,
			ShopPlatinumMember,
			ExcitedMatchTop,
			ExcitedMatch12TeamCompetition,
			ExcitedMatchTheConditionCompetitionConfrontation,
			ExcitedMatchtheConditionCompetitionTrade,
			ExcitedMatchtheConditionCompetitionRanking,
			PennantDataSchedule,
			MenuTeamInformationOwnerInformation,
			MenuTeamInformationRecord,
			MenuTeamInformationTheTitle,
			MenuTeamInformationOrganization,
			MenuTeamInformationAlbum,
			MenuQuestResultsDailyQuest,
			MenuQuestResultsPennantQuest,
			MenuQuestResultsResults,
			MenuFriendFollowList,
			MenuFriendFriendSearch,
			MenuOptionTop,
			MeetTop,
			GuildTop,
			GuilcChatTop,
			EventAllstars,
			ReinforcementSkillexchange,
			PassPurchased,
			AbroadStarterSuccessBig,
			AbroadStarterSuccessExp,
			BBS_LIST = 56,
			EVENT_ALL_STARS_RENTALPOINT = 57,
			AFTER_GEKITOJAPAN = 58,
			EXCITE_MATCH = 59,
			FIRST_EXTEND_CONTRACT_MAIN = 60,
			ID_052 = 61,
			PARTNER_SEARCH = 62,
			PARTNER_TOP = 63,
			TownSettingBegin = 64,
			OpenTrainingCamp = 65,
			LOGIN_BONUS_TIP = 66,
			/// <summary>
			/// From here on, aliases sit between the written numbers without taking one. As a
			/// result, 67, 69, 74, 78, 91 to 96, 100, 102 and 104 have no member.
			/// </summary>
			TeamOrganizationManager = OrderManager,
			GachaNumMedalIsNotEnough = 68,
			MySet = OrderOpMyset,
			SD_EXCITE_NPBMATCH = 70,
			PENNANT_NEWS = 71,
			REHEARSE_END_HYOUKATOUSI = 72,
			EXCITE_MATCH_START = 73,
			OriginalPlayerTop = ReinforcementMakingplayerTop,
			ORIGINAL_TRAINING_CARDSET = 75,
			GuildInfo = 76,
			OWNERINFO_ORDER = 77,
			OWNERINFO_ALBUM = MenuTeamInformationAlbum,
			PennantRace = 79,
			BattingOrder = 80,
			OmakeFix = 81,
			Kakutei = 82,
			GoodConditionToPlayer = 83,
			TrainingRookie = 84,
			TrainingAchievement = 85,
			TrainigPennant = 86,
			FirstExciteMatch = 87,
			RESULT = 88,
			STATE_UP = 89,
			HighAndLow = 90,
			SEC_SHOP_GACHA = ShopGacha,
			SEC_SHOP_ITEM = ShopItemPurchase,
			PLATINUM = ShopPlatinumMember,
			PassportPurchased = PassPurchased,
			SkillSynthesis = ReinforcementSkillsynthesis,
			SkillSetting = ReinforcementSkillsetting,
			SKILL_SETTING = SkillSetting,
			SKILL_SYNTHESIS = SkillSynthesis,
			SKILL_MATERIAL = 97,
			STUDY_ABROAD_GROWN_UP_ERROR = 98,
			STUDY_ABROAD_OVER_GROWN_UP_ERROR = 99,
			STUDY_ABROAD_MAIN = ReinforcementStudyingabroad,
			CoachingStaffRank_2_1 = 101,
			TeamColor = OrderTeamColor,
			Tournament = 103,
			TRAINING_ENCOURAGEMENT = ReinforcementPlayerencouragement,
			TRA_FIELDER = 105,
			MINI_GAME_PITCHER_19 = 106,
		}

		public enum SecretaryImage
		{
			Normal = 0,
			Happy,
			Sad,
			Cheer,
			Point,
			Dither,
			Thank,
			Present,
		}

		public enum SkillCategory
		{
			/// <summary>
			/// None = 0, Fielder = 1 and Pitcher = 2, with Batter as an alias of Fielder.
			/// </summary>
			None = 0,
			Fielder,
			Pitcher,
			Batter = Fielder,
		}

		public enum SkillMaterialRarity
		{
			Normal = 0,
			Rare,
			SuperRare,
		}

		/// <summary>
		/// This enum reuses many names from SkillSystem with different numbers. For example,
		/// ChangeupLearn is 1 here and 302 there, and BattingControl is 19 here and 100 there.
		/// Convert between the two by name, not by casting.
		/// </summary>
		public enum SkillParameterOrder
		{
			None = 0,
			/// <summary>
			/// Here ChangeupLearn is 1 while PitchType.Changeup is 2. The learn entries in this
			/// enum therefore sit one below the matching PitchType value.
			/// </summary>
			ChangeupLearn,
			SliderLearn,
			ShootLearn,
			CurveLearn,
			SlowcurveLearn,
			SinkerLearn,
			ScrewLearn,
			ForkLearn,
			SffLearn,
			VsliderLearn,
			PalmLearn,
			KnuckleLearn,
			CutballLearn,
			HighShootLearn,
			TwoSeamLearn,
			CircleChangeLearn,
			DropLearn,
			HighSliderLearn,
			/// <summary>
			/// BattingControl = 19 begins the parameter block. Here Bunt (22) comes after
			/// RunningAbility (21), while SkillSystem puts Bunt before RunningAbility, and
			/// BallControl and BreakingBall are also in a different order between the two enums.
			/// </summary>
			BattingControl,
			BattingPower,
			RunningAbility,
			Bunt,
			Defense,
			BallSpeed,
			BallPower,
			BallControl,
			BreakingBall,
			PhysicalStrength,
			EmotionalStrength,
			Popularity,
			/// <summary>
			/// UpperAptitude = 31 to OutfielderAptitude = 43 close the enum, with CathcerAptitude
			/// at 38.
			/// </summary>
			UpperAptitude,
			CleanupAptitude,
			BottomAptitude,
			ForerunnerAptitude,
			RelayAptitude,
			SetupperAptitude,
			PreventionAptitude,
			CathcerAptitude,
			FirstAptitude,
			SecondAptitude,
			ThirdAptitude,
			ShortstopAptitude,
			OutfielderAptitude,
		}

		/// <summary>
		/// Skills are grouped by hundreds: 0 and up are shared, 100 and up are fielder skills, 200
		/// and up are pitcher skills, and 300 and up are pitch learning. An entry added to a block
		/// must stay below the next block's explicit start.
		/// </summary>
		public enum SkillSystem
		{
			/// <summary>
			/// EmotionalStrength = 1 and Popularity = 2 form the shared block.
			/// </summary>
			None = 0,
			EmotionalStrength,
			Popularity,
			BattingControl = 100,
			BattingPower,
			Bunt,
			RunningAbility,
			Defense,
			UpperAptitude,
			CleanupAptitude,
			BottomAptitude,
			CathcerAptitude,
			FirstAptitude,
			SecondAptitude,
			ThirdAptitude,
			ShortstopAptitude,
			OutfielderAptitude,
			/// <summary>
			/// PhysicalStrength = 200 to PreventionAptitude = 208. The aptitudes from
			/// ForerunnerAptitude to PreventionAptitude belong to this block, while the batting and
			/// fielding aptitudes sit at 105 to 113.
			/// </summary>
			PhysicalStrength = 200,
			BallSpeed,
			BallPower,
			BreakingBall,
			BallControl,
			ForerunnerAptitude,
			RelayAptitude,
			SetupperAptitude,
			PreventionAptitude,
			/// <summary>
			/// The learn codes start at 302, so 300 and 301 are not members. The pitch order
			/// matches PitchType, and each learn code equals PitchType + 300. For example, Changeup
			/// is 2 and ChangeupLearn is 302.
			/// </summary>
			ChangeupLearn = 302,
			SliderLearn,
			ShootLearn,
			CurveLearn,
			SlowcurveLearn,
			SinkerLearn,
			ScrewLearn,
			ForkLearn,
			SffLearn,
			VsliderLearn,
			PalmLearn,
			KnuckleLearn,
			CutballLearn,
			HighShootLearn,
			TwoSeamLearn,
			CircleChangeLearn,
			DropLearn,
			HighSliderLearn,
			/// <summary>
			/// From here the upper-case names either alias a code above or add a new one. BASIC_HIT
			/// = 324 leaves 320 to 323 without a member after HighSliderLearn = 319.
			/// </summary>
			DEFENCE_CATCHING = CathcerAptitude,
			APTITUDE_DIST_ATT = UpperAptitude,
			PITCHING_NORMAL = ChangeupLearn,
			APTITUDE_DEAD_BALL = ForerunnerAptitude,
			BASIC_HIT = 324,
			BASIC_POWER = 325,
			BASIC_RUN = 326,
			BASIC_THROW = 327,
			BASIC_CATCH = 328,
			ADD_HIT = 329,
			ADD_POWER = 330,
			APTITUDE_DIST_DEF = CleanupAptitude,
			APTITUDE_TIMING = BottomAptitude,
			DEFENCE_ARM_POWER = FirstAptitude,
			DEFENCE_SHORT_FIELD = SecondAptitude,
			DEFENCE_AGILITY = ThirdAptitude,
			DEFENCE_DISTANCE = ShortstopAptitude,
			DEFENCE_DEXTERITY = OutfielderAptitude,
			/// <summary>
			/// BASIC_STAMINA = 338 follows ADD_POWER = 330, leaving 331 to 337 without a member.
			/// ADD_CONTROL = 344 is the last of these before PowerControl = 365.
			/// </summary>
			BASIC_STAMINA = 338,
			BASIC_CONTROL = 339,
			BASIC_AGILITY = 340,
			BASIC_BREAK_BALL = 341,
			BASIC_PITCH = 342,
			ADD_PITCH = 343,
			ADD_CONTROL = 344,
			APTITUDE_STAMINA = RelayAptitude,
			APTITUDE_CONCENTRATION = SetupperAptitude,
			APTITUDE_DEY = PreventionAptitude,
			PITCHING_AVOID_SPEED = SliderLearn,
			PITCHING_MOVE_BALL = ShootLearn,
			PITCHING_NARROW = CurveLearn,
			PITCHING_MIDDLE_SLIDE = SlowcurveLearn,
			PITCHING_LMOVE = SinkerLearn,
			PITCHING_EX_01 = ScrewLearn,
			PITCHING_EX_02 = ForkLearn,
			PITCHING_EX_03 = SffLearn,
			PITCHING_EX_04 = VsliderLearn,
			PITCHING_EX_05 = PalmLearn,
			PITCHING_EX_06 = KnuckleLearn,
			PITCHING_EX_07 = CutballLearn,
			PITCHING_EX_08 = HighShootLearn,
			PITCHING_EX_09 = TwoSeamLearn,
			PITCHING_EX_10 = CircleChangeLearn,
			PITCHING_EX_11 = DropLearn,
			PITCHING_EX_12 = HighSliderLearn,
			/// <summary>
			/// PowerControl = 365 to Defence = 376 are written out one by one and run without gaps.
			/// Defence differs from Defense = 104 by one letter and in value.
			/// </summary>
			PowerControl = 365,
			PowerVelo = 366,
			PowerBreaking = 367,
			PowerPhysical = 368,
			PowerMindNMoral = 369,
			BalanceO = 370,
			Penalty = 371,
			Contact = 372,
			Power = 373,
			Run = 374,
			Chance = 375,
			Defence = 376,
		}

		public enum SkillType
		{
			/// <summary>
			/// BattingControl = 1 to LearnBreakingBall = 15 form a third numbering of the skill
			/// names, distinct from both SkillParameterOrder (BattingControl 19) and SkillSystem
			/// (BattingControl 100).
			/// </summary>
			None = 0,
			BattingControl,
			BattingPower,
			RunningAbility,
			Bunt,
			Defense,
			PhysicalStrength,
			BattingOrderProper,
			DefenseProper,
			BallSpeed,
			BallPower,
			BallControl,
			BreakingBall,
			PitcherProper,
			EmotionalStrength,
			LearnBreakingBall,
		}

		/// <summary>
		/// Every member has an explicit value, so the declaration order, which is not numeric, does
		/// not change any code. Enum.GetValues still returns the members sorted by value, not in
		/// this listed order.
		/// </summary>
		public enum Skillmaterial
		{
			/// <summary>
			/// Each name carries its own value, for example Skillmaterial1101 = 1101. The values
			/// form the blocks 1001 to 1040, 1101 to 1108, 2001 to 2037, 2101 to 2107 and 3001 to
			/// 3006.
			/// </summary>
			Skillmaterial1001 = 1001,
			Skillmaterial1002 = 1002,
			Skillmaterial1003 = 1003,
			Skillmaterial1004 = 1004,
			Skillmaterial1005 = 1005,
			Skillmaterial1101 = 1101,
			Skillmaterial1006 = 1006,
			Skillmaterial1007 = 1007,
			Skillmaterial1008 = 1008,
			Skillmaterial1009 = 1009,
			Skillmaterial1010 = 1010,
			Skillmaterial1102 = 1102,
			Skillmaterial1011 = 1011,
			Skillmaterial1012 = 1012,
			Skillmaterial1013 = 1013,
			Skillmaterial1014 = 1014,
			Skillmaterial1015 = 1015,
			Skillmaterial1103 = 1103,
			Skillmaterial1016 = 1016,
			Skillmaterial1017 = 1017,
			Skillmaterial1018 = 1018,
			Skillmaterial1019 = 1019,
			Skillmaterial1020 = 1020,
			Skillmaterial1104 = 1104,
			Skillmaterial1021 = 1021,
			Skillmaterial1022 = 1022,
			Skillmaterial1023 = 1023,
			Skillmaterial1024 = 1024,
			Skillmaterial1025 = 1025,
			Skillmaterial1105 = 1105,
			Skillmaterial2001 = 2001,
			Skillmaterial2002 = 2002,
			Skillmaterial2003 = 2003,
			Skillmaterial2004 = 2004,
			Skillmaterial2005 = 2005,
			Skillmaterial2101 = 2101,
			Skillmaterial2006 = 2006,
			Skillmaterial2007 = 2007,
			Skillmaterial2008 = 2008,
			Skillmaterial2009 = 2009,
			Skillmaterial2010 = 2010,
			Skillmaterial2102 = 2102,
			Skillmaterial2016 = 2016,
			Skillmaterial2017 = 2017,
			Skillmaterial2018 = 2018,
			Skillmaterial2019 = 2019,
			Skillmaterial2020 = 2020,
			Skillmaterial2104 = 2104,
			Skillmaterial2011 = 2011,
			Skillmaterial2012 = 2012,
			Skillmaterial2013 = 2013,
			Skillmaterial2014 = 2014,
			Skillmaterial2015 = 2015,
			Skillmaterial2103 = 2103,
			Skillmaterial2021 = 2021,
			Skillmaterial2022 = 2022,
			Skillmaterial2023 = 2023,
			Skillmaterial2024 = 2024,
			Skillmaterial2025 = 2025,
			Skillmaterial2105 = 2105,
			Skillmaterial1026 = 1026,
			Skillmaterial1027 = 1027,
			Skillmaterial1028 = 1028,
			Skillmaterial1029 = 1029,
			Skillmaterial1030 = 1030,
			Skillmaterial1106 = 1106,
			Skillmaterial1031 = 1031,
			Skillmaterial1032 = 1032,
			Skillmaterial1033 = 1033,
			Skillmaterial1034 = 1034,
			Skillmaterial1035 = 1035,
			Skillmaterial1107 = 1107,
			Skillmaterial1036 = 1036,
			Skillmaterial1037 = 1037,
			Skillmaterial1038 = 1038,
			Skillmaterial1039 = 1039,
			Skillmaterial1040 = 1040,
			Skillmaterial1108 = 1108,
			Skillmaterial2026 = 2026,
			Skillmaterial2027 = 2027,
			Skillmaterial2028 = 2028,
			Skillmaterial2029 = 2029,
			Skillmaterial2030 = 2030,
			Skillmaterial2106 = 2106,
			Skillmaterial2031 = 2031,
			Skillmaterial2032 = 2032,
			Skillmaterial2033 = 2033,
			Skillmaterial2034 = 2034,
			Skillmaterial2035 = 2035,
			Skillmaterial2107 = 2107,
			Skillmaterial3001 = 3001,
			Skillmaterial3002 = 3002,
			Skillmaterial3003 = 3003,
			Skillmaterial3004 = 3004,
			Skillmaterial3005 = 3005,
			Skillmaterial3006 = 3006,
			Skillmaterial2036 = 2036,
			Skillmaterial2037 = 2037,
		}

		public enum SpEffectType
		{
			FanTeam = 1,
			Player,
		}

		public enum SpPlayerType
		{
			/// <summary>
			/// Sign = 1, Samurai = 2 and Comeback = 3. Spcardtype numbers these names differently
			/// (Samurai 1, Comeback 2, Sign 4), so map between them by name.
			/// </summary>
			Sign = 1,
			Samurai,
			Comeback,
		}

		public enum Spcardtype
		{
			/// <summary>
			/// None = 0, then Samurai = 1 to Revivalsp = 12, all implicit.
			/// </summary>
			None = 0,
			Samurai,
			Comeback,
			Titleholder,
			Sign,
			Rookiestar,
			Kyoutou,
			Worldace,
			Memorialstar,
			Dreamhero,
			Revival,
			Regular,
			Revivalsp,
		}

		public enum SpecialOffer
		{
			None = 0,
			Win,
			Score,
			Hit,
			HomeRun,
			StolenBase,
			Strikeouts,
			CompleteGames,
			Shutout,
			Hold,
			Save,
			Award,
		}

		public enum SpecialScoutType
		{
			None = 0,
			HighAndLowScout,
			LimiterScout,
			NewComerScout,
			HighAndLowContinue,
		}

		public enum SpecialTrainingType
		{
			/// <summary>
			/// Fielder = 0 and Pitcher = 1, one below PlayerKind's Fielder = 1 and Pitcher = 2.
			/// </summary>
			Fielder = 0,
			Pitcher,
		}

		public enum SpecificTeamLogoId
		{
			/// <summary>
			/// These two ids sit far apart: 100000 and 200000.
			/// </summary>
			DorbetorTeam = 100000,
			LegendTeam = 200000,
		}

		public enum SponsorState
		{
			None = 0,
			Able,
			Full,
		}

		public enum StudyAbroadLeague
		{
			/// <summary>
			/// Shikoku = 1 through Brazil = 17, all implicit.
			/// </summary>
			Shikoku = 1,
			Taipei,
			Seoul,
			Italy,
			NorthernCity,
			Toronto,
			MexicoCity,
			Netherlands,
			PuertoRico,
			Caracas,
			Dominica,
			Cuba,
			Canberra,
			Israel,
			Spain,
			Africa,
			Brazil,
		}

		public enum StudyAbroadState
		{
			None = 0,
			Able,
			Full,
			NONE = None,
			OPEN = Able,
			CLOSE = Full,
		}

		public enum SupportRoomState
		{
			None = 0,
			Able,
			Full,
			NONE = None,
			ENABLED = Able,
		}

		public enum TakeOverStatus
		{
			Regist = 0,
			ItemComplet,
			YcComplet,
			Complet,
		}

		/// <summary>
		/// The numbers do not follow strength. Willdefinitelywin is 0, below Slump and Worst, so do
		/// not rank conditions by comparing values.
		/// </summary>
		public enum TeamCondition
		{
			Willdefinitelywin = 0,
			Slump,
			Worst,
			Bad,
			Normal,
			Good,
			Better,
			Best,
			/// <summary>
			/// Weakness = 8 continues after Best = 7, and the written numbers run on to unrivaled =
			/// 12.
			/// </summary>
			Weakness = 8,
			SlightlyWeakness = 9,
			SlightlyGood = 10,
			Firney = 11,
			unrivaled = 12,
		}

		public enum TicketScoutPattern
		{
			/// <summary>
			/// TicketScoutPattern puts Random at 3, not at 1 as in ScoutPattern and ScoutType.
			/// </summary>
			None = 0,
			Fan,
			Position,
			Random,
			Manager,
		}

		public enum TournamentBrowseStatus
		{
			/// <summary>
			/// The statuses are grouped by tens: 1 is the result, 11 through 13 are the not-entered
			/// states, and 21 through 24 are the entered states. Keep any new status inside its
			/// group.
			/// </summary>
			ResultEnd = 1,
			NotEntryNo16 = 11,
			NotEntry16,
			NotEntryFinal,
			EntryMyUnknown = 21,
			EntryMyKnown,
			EntryRepUnknown,
			EntryRepKnown,
			/// <summary>
			/// MATCH_START_ALL_CONFIRMED = 26 and NOT_TOURNAMNET = 33 add values outside the
			/// groups. The other upper-case names alias values from 11 to 13 and 21 to 24.
			/// </summary>
			NOT_TOURNAMNET_ENTRY = NotEntryNo16,
			MATCH_START_ALL_CONFIRMED = 26,
			MATCH_BEST16_ALL_CONFIRMED = NotEntry16,
			MATCH_FINAL_ALL_CONFIRMED = NotEntryFinal,
			TEAM_FIRST_WAITING = EntryMyUnknown,
			TEAM_NOT_ALL_CONFIRMED = EntryMyKnown,
			BLOCK_FIRST_WAITING = EntryRepUnknown,
			BLOCK_NOT_ALL_CONFIRMED = EntryRepKnown,
			NOT_TOURNAMNET = 33,
		}

		public enum TournamentCutIn
		{
			None = 0,
			MyLose,
			MyBest16,
			MyFinal,
			RepDecide,
			RepLose,
			RepFinal,
		}

		public enum TournamentEntryLimit
		{
			/// <summary>
			/// NoLimit is -1 and sits apart from NoUse, which is 0. A positive value is not a named
			/// member.
			/// </summary>
			NoLimit = -1,
			NoUse = 0,
		}

		public enum TournamentGameResult
		{
			/// <summary>
			/// None = 0, Win = 1, Lose = 2 and Draw = 3, with Undecided = 4 written out and BYE = 9
			/// apart.
			/// </summary>
			None = 0,
			Win,
			Lose,
			Draw,
			Undecided = 4,
			/// <summary>
			/// LeftPlayerWin and RightPlayerWin refer forward to LeftWin and RightWin, which alias
			/// Win and Lose, so LeftPlayerWin is 1 and RightPlayerWin is 2.
			/// </summary>
			LeftPlayerWin = LeftWin,
			RightPlayerWin = RightWin,
			LeftWin = Win,
			RightWin = Lose,
			BYE = 9,
			DRAW = Draw,
			WIN = Win,
		}

		public enum TournamentGameType
		{
			Qualifying = 0,
			Main,
			Final,
			FINAL = Final,
			QUALIFYING = Qualifying,
			MAIN = Main,
			Tournament = Main,
		}

		/// <summary>
		/// The steps are spaced by tens. The entry result uses 20 and 21 so that both outcomes stay
		/// inside one step.
		/// </summary>
		public enum TournamentMainEventId
		{
			EntryStart = 10,
			EntryResultSuccess = 20,
			EntryResultCutoff = 21,
			ExecuteGame = 30,
			FixedBest16 = 40,
			ExecuteFinal = 50,
			FinalResult = 60,
		}

		public enum TournamentRank
		{
			/// <summary>
			/// Entry = 1 comes before Champion = 2, RunnerUp = 3 and Best4 = 4, so the numbers are
			/// not one ordering by result. OUT = 8 stands alone.
			/// </summary>
			None = 0,
			Entry,
			Champion,
			RunnerUp,
			Best4,
			NOT_PARTY = None,
			ENTRY = Entry,
			FIRST = Champion,
			SECOND = RunnerUp,
			OUT = 8,
		}

		public enum TournamentResultEvent
		{
			/// <summary>
			/// EventNone = 0 to EventEntryCutoff = 8 are implicit. BEST100_TEAMS = 13 and the
			/// written numbers after it leave 9 to 12 without a member.
			/// </summary>
			EventNone = 0,
			EventMyRank1,
			EventMyRank2,
			EventMyRank3,
			EventMyRank16,
			EventOtherVictory,
			EventRepVictory,
			EventNoEntry,
			EventEntryCutoff,
			FIRST_VICTORY_TEAMS = EventMyRank1,
			FIRST_VICTORY_TEAMS2 = EventMyRank2,
			FIRST_VICTORY_TEAMS3 = EventMyRank3,
			BEST16_TEAMS = EventMyRank16,
			BEST100_TEAMS = 13,
			NOT_BEST100_TEAMS = 14,
			DROP_OUT_OF_GRACE = 15,
			TIME_LIMIT = 16,
		}

		public enum TournamentStatus
		{
			Undisclosed = 0,
			Announcement,
			EntryStart,
			EntryEnd,
			QualifyingStart,
			QualifyingResult,
			MainStart,
			MainResult,
			FinalStart,
			FinalResult,
			FinalConfirmed,
			/// <summary>
			/// Abort is 99, set apart from the ordered run 0 through 10. A comparison such as
			/// status &gt;= FinalStart is also true for Abort.
			/// </summary>
			Abort = 99,
			/// <summary>
			/// The aliases map onto 1 to 10 and add only Standby = 121, which also passes a test
			/// such as status &gt;= FinalStart.
			/// </summary>
			REGULAR = EntryStart,
			EXCHANGE = FinalResult,
			WIN = FinalConfirmed,
			AWAIT = EntryEnd,
			ROUND = QualifyingStart,
			Before = Announcement,
			Entry = EntryStart,
			TournametEnd = QualifyingStart,
			Result = FinalResult,
			ResultDecided = FinalConfirmed,
			SEMI_FINAL = FinalStart,
			PRELIMINARY_ALL_GAME_END = FinalStart,
			BeforeEntry = Announcement,
			BeforeQualifying = EntryEnd,
			Qualifying1 = QualifyingStart,
			Qualifying1Result = QualifyingResult,
			Qualifying2 = MainStart,
			Qualifying2Result = MainResult,
			QualifyingFinal = FinalStart,
			AfterQualifying = FinalResult,
			AfterQualifyingResult = FinalConfirmed,
			Standby = 121,
			GROUPINGFUN = Announcement,
			QUALIFIERS = EntryStart,
			MAKECOMBINATION = EntryEnd,
			INPROGRESS = QualifyingStart,
			BROWSE = FinalResult,
			TOURNAMENT_END = FinalConfirmed,
		}

		public enum TournamentTeamType
		{
			/// <summary>
			/// Normal = 0, MyTeam = 1 and RepTeam = 2. NONE is 5, not 0, and Other is the member
			/// that equals Normal.
			/// </summary>
			Normal = 0,
			MyTeam,
			RepTeam,
			Other = Normal,
			MyTeamRepresentative = RepTeam,
			NONE = 5,
			REAL = 6,
			COM = RepTeam,
		}

		public enum TournamentType
		{
			Wct = 0,
			Tournament,
			/// <summary>
			/// All is 99, outside the real types 0 and 1.
			/// </summary>
			All = 99,
		}

		public enum TownType
		{
			None = 0,
			Life,
			Traffic,
			Economy,
			Amusement,
			LIFE = Life,
			TRAFFIC = Traffic,
			ECONOMY = Economy,
			AMUSEMENT = Amusement,
			NONE = None,
			COMMUTE = Traffic,
			ACTIVITY = Economy,
			ENTERTAIMENT = Amusement,
		}

		public enum TrainingCardGrade
		{
			Failure = 0,
			Fair,
			Good,
			Excellent,
		}

		public enum TrainingCardSetType
		{
			Normal = 0,
			Special,
			Bonus,
		}

		public enum TrainingCardType
		{
			/// <summary>
			/// None = 0 to EmotionalStrength = 12 are implicit, and NORMAL = 0 is another name for
			/// None.
			/// </summary>
			None = 0,
			NiceHit,
			LongHit,
			Defense,
			Running,
			Bunt,
			/// <summary>
			/// Emotional and EmotionalStrength are separate codes, 6 and 12.
			/// </summary>
			Emotional,
			BallSpeed,
			BallPower,
			Physical,
			BreakingBall,
			BallControl,
			EmotionalStrength,
			RIGHT_HIT = NiceHit,
			LONG_HIT = LongHit,
			FIRST_REACTION = Defense,
			RUNNING = Running,
			BUNT = Bunt,
			EMOTIONAL_STRENGTH = Emotional,
			BALL_SPEED = BallSpeed,
			POWER = BallPower,
			PHYSICAL_STRENGTH = Physical,
			PITCHES_VARIETY = BreakingBall,
			CONTROL = BallControl,
			PITCHER_EMOTIONAL_STRENGTH = EmotionalStrength,
			NORMAL = 0,
		}

		public enum TrainingResult
		{
			Failed = 0,
			Nice,
			Great,
		}

		/// <summary>
		/// The codes are grouped by tens and hundreds: 1 through 3 are events, 11 through 13 are
		/// the shop, 21 and 22 are scouting, 31 through 37 are player development, and 40, 50, 99,
		/// 101 and 201 are single screens.
		/// </summary>
		public enum Transition
		{
			Tournament = 1,
			Event = 2,
			Wct = 3,
			ShopGacha = 11,
			ShopShop = 12,
			ShopPlatinum = 13,
			ShopNormalScout = 21,
			ShopSpecialScout = 22,
			Abroad = 31,
			SkillSetting = 32,
			SkillSynthesis = 33,
			Supportcentor = 34,
			MakingPlayer = 35,
			ContractExtension = 36,
			Fanclub = 37,
			Hometown = 40,
			Excitematch = 50,
			Web = 99,
			TrainingCamp = 101,
			AllStarRecord = 201,
			CardGacha = 202,
			boostShop = 203,
			CompositeCard = ShopGacha,
			CardList = ShopShop,
			CardEvolution = ShopPlatinum,
			TalentGacha = ShopNormalScout,
			TalentGachaSelect = ShopSpecialScout,
			StudyAbroad = Abroad,
			Evolution = SkillSetting,
			SkillDevelop = SkillSynthesis,
			Support = Supportcentor,
			OrgPlayer = MakingPlayer,
			Contract = ContractExtension,
			Friends = Fanclub,
			Gate = Hometown,
			Kvs = Excitematch,
			URL = Web,
			/// <summary>
			/// The written numbers from 219 up leave gaps where an alias stands, such as 222, 225,
			/// 227 and 233, and 204 to 218 have no member. None is 226, not 0.
			/// </summary>
			CONTRACT_FREE = 219,
			ExciteTeamToGachaPlatinum = 220,
			TransitionExciteInventory = 221,
			HomeTown = Hometown,
			Gacha = ShopGacha,
			SHOP_YP_CONVERT = 223,
			SHOP_ONETIME_CARD = 224,
			SPECIAL_SCOUT = ShopSpecialScout,
			None = 226,
			Shop_Gacha = ShopGacha,
			Shop_Item = ShopShop,
			Shop_Platinum = ShopPlatinum,
			TOURNAMENT = Tournament,
			MEDALCHANGE = 228,
			SHOP_KEY = 229,
			WorldCup = 230,
			TOURNAMENT_LIST_WCT = 231,
			TournamentWCT = 232,
			SkillAreaOpen = SkillSynthesis,
			SkillArea = 234,
		}

		public enum TransitionScreen
		{
			/// <summary>
			/// Analysis = 1 to GvgGameTop = 12. The two Shop_ names alias Shop = 11 and Platinum =
			/// 9.
			/// </summary>
			Analysis = 1,
			Manager,
			PennantRank,
			Uniform,
			TeamLogo,
			ExciteMatch,
			Game3d,
			Digest,
			Platinum,
			Hometown,
			Shop,
			GvgGameTop,
			Shop_Gacha = Shop,
			Shop_Platinum = Platinum,
		}

		public enum TsukudamaPassportRewardId
		{
			/// <summary>
			/// The value 600000001 is still below int.MaxValue (2147483647).
			/// </summary>
			TsukudamaPassport = 600000001,
		}

		public enum TutorialNpc
		{
			/// <summary>
			/// The only member is -1, used as a code apart from non-negative ids.
			/// </summary>
			Tutorial = -1,
		}

		public enum Type
		{
			/// <summary>
			/// Stadium = 1 to Fanclub = 7, each with an alias prefixed with e.
			/// </summary>
			Stadium = 1,
			PlayerSupport,
			Scout,
			Abroad,
			Practice,
			Skill,
			Fanclub,
			eStadium = Stadium,
			eSupport = PlayerSupport,
			eScout = Scout,
			eAbroad = Abroad,
			eTraining = Practice,
			eSkill = Skill,
			eFanClub = Fanclub,
		}

		public enum YcChargeError
		{
			Exception = 0,
			Scmanager,
			Masterdata,
			ServerProcessing,
		}

		/// <summary> 汎用数値 (server flags sent as 0 / 1) </summary>
		public static class CommNumUtil
		{
			/// <summary>
			/// OFF = 0 and ON = 1 share their numbers with FlagType, JudgeFlag, EntryStatus,
			/// TournamentEntryType and FirstView, so a raw 0 or 1 casts to any of them.
			/// </summary>
			public enum Flag
			{
				OFF = 0,
				ON = 1,
			}
		}

		/// <summary> ペナントのリーグ種別 (teamInfo.leagueRankType; same numbering as League) </summary>
		public enum PennantLeaguType
		{
			/// <summary>
			/// BEGINNER = 0 to SS = 6 equal League's None through SsClass, so a cast between the
			/// two keeps the class for 0 to 6. League values from 8 up have no member here.
			/// </summary>
			BEGINNER = 0,
			D,
			C,
			B,
			A,
			S,
			SS,
		}

		/// <summary> ペナントの1カードの最大数 (Num - 1 opponent logos on the main menu) </summary>
		public static class PennantMaxEntryNum
		{
			/// <summary>
			/// A const is copied into callers at compile time, so a new value reaches other
			/// assemblies only after they are rebuilt. With Num = 4, Num − 1 gives 3.
			/// </summary>
			public const int Num = 4;
		}

		/// <summary> ペナント状況 (nextGameInfo.pennantStatusType, from 1) </summary>
		public enum PennantStatus
		{
			/// <summary>
			/// UNDECIDED = 1 to TOTAL_GAME = 10 are implicit. ReturnStatus also starts at 1, so a
			/// raw 3 reads as FIRST_PLACE here and as WEDNESDAY there; the number alone does not
			/// say which enum applies.
			/// </summary>
			UNDECIDED = 1,
			FINAL_GAME,
			FIRST_PLACE,
			FORCE_PROMOTION,
			PROMOTION,
			STAY,
			DEMOTION,
			PLAYOFFS,
			SEMI_FINAL,
			TOTAL_GAME,
		}

		/// <summary> 新人リーグの復帰曜日 (pennantStatusType in the BEGINNER league, from 1) </summary>
		public enum ReturnStatus
		{
			/// <summary>
			/// MONDAY = 1 to SUNDAY = 7 are the same numbers as Dweek Mon to Sun.
			/// </summary>
			MONDAY = 1,
			TUESDAY,
			WEDNESDAY,
			THURSDAY,
			FRIDAY,
			SATURDAY,
			SUNDAY,
		}

		/// <summary> カード画像の管理元 (PlayerSpec.Management) </summary>
		public enum CardManagement
		{
			/// <summary>
			/// Only 0 is named here, so any other value casts to an unnamed member.
			/// </summary>
			NONE = 0,
		}

		/// <summary> ボーナススカウトの状態 </summary>
		public enum Bonus
		{
			PROGRESS_NON = 0,
		}

		/// <summary> フラグ </summary>
		public enum FlagType
		{
			Off = 0,
			On = 1,
		}

		/// <summary> 判定フラグ (confirmed) </summary>
		public enum JudgeFlag
		{
			Disabled = 0,
			Enabled = 1,
		}

		/// <summary> 大会のエントリー状態 </summary>
		public enum EntryStatus
		{
			NotEntry = 0,
			Entryed = 1,
		}

		/// <summary> 大会のエントリー種別 </summary>
		public enum TournamentEntryType
		{
			NOT_ENTRY = 0,
			ENTRY = 1,
		}

		/// <summary> プレゼントのアイテム種別 (item type of the item info spec) </summary>
		public enum PresentItemType
		{
			/// <summary>
			/// The written codes run from 2 to 8, then jump to 23, so 0, 1 and 9 to 22 are not
			/// members.
			/// </summary>
			YP_PLAYER_PITCHER = 2,
			YP_PLAYER_LEGEND_BATTER = 3,
			YP_PLAYER_LEGEND_PITCHER = 4,
			YP_MANAGER_NORMAL = 5,
			YP_MANAGER_LEGEND = 6,
			YP_PLAYER_SPECIAL_BATTER = 7,
			YP_PLAYER_SPECIAL_PITCHER = 8,
			PENNANT_MEDAL_RECEIPT = 23,
		}

		/// <summary> 初回表示 </summary>
		public enum FirstView
		{
			NotFirst = 0,
			First = 1,
		}

		/// <summary> tweenGroup の種別 </summary>
		public enum TweenKind
		{
			In = 0,
			Open = 1,
		}


	}
}
