using System.Collections.Generic;
using System.Timers;

namespace Zentenix.Event {
	public enum EffectCloudyValue {
		Small,
		Middle,
		Large,
	}

	//演出(割引)の対象値
	public enum EffectDetailDiscountType {
		Dummy = 0,
		YP = 1,
		MP = 2,
	}

	//演出(野手上昇値)
	public enum EffectDetailFieldingValueType {
		Dummy = 0,          //未該当
		Catcher = 1,        //捕手
		First = 2,          //1塁
		Second = 3,         //2塁
		Third = 4,          //3塁
		Shortstop = 5,      //遊撃
		Outfield = 6,       //外野
	}

	//演出(対象選手タイプ)
	public enum EffectDetailPlayerGroupType {
		Dummy = 0,                  //未該当
		TeamAll = 1,                //チーム全員

		TeamFielder = 11,           //野手全員
		TeamFielderStarting = 12,   //先発野手
		TeamFielderTop = 13,        //1,2番
		TeamFielderCleanUp = 14,    //3,4,5番
		TeamFielderBottom = 15,     //6～9番

		TeamPitcher = 21,           //投手全員
		TeamPitcherStarting = 22,   //先発投手
		TeamPitcherMiddle = 23,     //中継
		TeamPitcherRelief = 24,     //セットアッパー,クローザー

		TeamHomeTown = 100,         //本城選手,
	}

	//演出タイプ
	public enum EffectDetailType {
		Dummy = 0,
		Item = 1,
		YP = 2,
		Player = 3,
		PlayerGroup = 4,
		Discount = 5,
		OriginalPlayer = 6,
		PennantMedal = 7,
	}

	//演出(画像種類)
	public enum EffectImage {
		Dummy = 0,
		GetYP = 1,
		GetItem = 2,
		PlayerParameter = 3,
		PlayerRarityUp = 4,
		BattingOrderSence = 5,
		FieldingOrderSence = 6,
		BreakingBall = 7,
		BattingLinkage = 8,
		BatteryFit = 9,
		FatigueHeal = 10,
		Condition = 11,
		BallClubPopularity = 12,
		PlayerPopularity = 13,
		FlashRate = 14,
		OriginalPowerHeal = 15,
		MpMaxUp = 16,
		MpHeal = 17,
		FanClub = 18,
		Audience = 19,
		BuildDiscount = 20,
		RandomSkill = 21,
		RandomSkillBoard = 22,
		RandomTrainingWord = 23,
	}

	/// <summary>
	/// There is no 0 member: None is -1 and Season is 1.
	/// </summary>
	public enum EventLogType {
		None = -1,

		/// <summary>
		/// ペナント
		/// </summary>
		Season = 1,
		/// <summary>
		/// チーム
		/// </summary>
		Team,
		/// <summary>
		/// 本城
		/// </summary>
		Hometown,
	}

	/// <summary>
	/// Numbering starts at 1, and None is 1 rather than 0, so default(EventLogValueType) matches no
	/// member.
	/// </summary>
	public enum EventLogValueType {
		/// <summary>
		/// なし
		/// </summary>
		None = 1,
		/// <summary>
		/// アイテム
		/// </summary>
		Item = 2,
		/// <summary>
		/// 施設
		/// </summary>
		Building = 3,
		/// <summary>
		/// 選手
		/// </summary>
		Player = 4,
		/// <summary>
		/// オリジナル選手
		/// </summary>
		Original = 5,
		/// <summary>
		/// 監督
		/// </summary>
		Manager = 6,
		/// <summary>
		/// 石
		/// </summary>
		Stone = 7,
		/// <summary>
		/// 特別な魂
		/// </summary>
		Soul = 8,

		Friend = 9,

		PennantMedal = 10,
	}

	/// <summary>
	/// IDs are sparse and fixed. The ones from 24001 to 24003 repeat values from SecretarySerif.
	/// </summary>
	public enum GamePlayEventId {
		/// <summary>
		///開始：ログイン成功
		/// </summary>
		Login = 20001,
		/// <summary>
		///開始：経営者レベルアップ
		/// </summary>
		OwnerLevelUp = 20004,
		/// <summary>
		///開始：経営者情報を見る
		/// </summary>
		OwnerLevelUpInfo = 20006,
		/// <summary>
		///開始：留学復帰者決定
		/// </summary>
		AbroadReturn = 20007,
		/// <summary>
		///開始：留学復帰者出発
		/// </summary>
		AbroadStart = 20008,
		/// <summary>
		///開始：施設レベルアップ
		/// </summary>
		CapitalizeLevelUp = 20009,
		/// <summary>
		///開始：NPB対戦成功
		/// </summary>
		NpbMatchPresent = 20015,
		/// <summary>
		///開始：NPB対戦全勝
		/// </summary>
		NpbMatchAllClear = 20016,
		/// <summary>
		///終了：ベースボールクラブレベルアップ
		/// </summary>
		BaseballClubLevelUp = 20019,
		/// <summary>
		///終了：練習結果表示
		/// </summary>
		TrainingResult = 20033,
		/// <summary>
		///開始：復帰発生
		/// </summary>
		ComeBackLogin = 20040,
		/// <summary>
		///開始：練習ボーナス
		/// </summary>
		TrainingBonus = 20043,
		/// <summary>
		///開始：ファンクラブ祭
		/// </summary>
		FanClubFesta = 20045,
		/// <summary>
		///終了：ファンクラブ(通常勝敗)
		/// </summary>
		FanClubNomalResult = 20046,
		/// <summary>
		///終了：ファンクラブ(祭り勝敗)
		/// </summary>
		FanClubFestaResult = 20047,

		/// <summary>
		///開始：経営者ランクアップ
		/// </summary>
		OwnerGradeUp = 20068,

		/// <summary>
		///開始：経営者ランクアップ（新規）
		/// </summary>
		OwnerGradeUpNew = 20069,

		/// <summary>
		/// 開始：経営者ランクアップ（情報）
		/// </summary>
		OwnerGradeUpInfo = 20070,

		/// <summary>
		///開始：球団に新しい仲間が加わりました
		/// </summary>
		OriginalPlayerFindRookie = 24001,
		/// <summary>
		///開始：ドラフト結果
		/// </summary>
		OriginalPlayerDebut = 24002,
		/// <summary>
		///開始：選手リタイア
		/// </summary>
		OriginalPlayerRetire = 24003,
		/// <summary>
		///開始：キャンプ開始
		/// </summary>
		StartTrainingCamp = 40001,
	}

	public enum MvpScene {
		None = 0,
		Daily,
		Interleague,
		Pennant,
		Season,
	}

	public enum PannentQuestType {
		List,
		Lottery,
		Result,
	}

	/// <summary>
	/// Values are implicit from 0, so the order is the stored value.
	/// </summary>
	public enum PostResult {
		Winning = 0,
		ClimaxFirst,
		ClimaxSecond,
		ClimaxThird,
		Strengthening
	}

	public enum QuestEventType {
		RookieQuest = 1,
		DailyQuest = 2,
		PennantQuest = 3,
		AchievementsQuest = 4,
	}

	/// <summary>
	/// Values are implicit from 0, so appending is the only change that keeps existing numbers.
	/// </summary>
	public enum ResultScene {
		None = 0,
		Pennant,
		Interleague,
		ClimaxTornament,
		Strengthening,
		ChampionSeries,
		Season,
		UnSeen,
		ComeBack,
		DailyPennant,
		DailyInterleague,
		DailyClimaxTornament,
		DailyStrengthening,
		DailyChampionSeries,
		DailyChampionOthers,
		HalfWayPennant,
	}

	public enum Scene {
		Dummy = 0,
		Login,
		UnseenGameListToday,
		UnseenGameListYesterday,
		UnseenGameSummary,
		DailyMVP,
		MVP,
		InterleagueMVP,
		PenanntMVP,
		SeasonMVP,
		InterleagueResult,
		PennantResult,
		ChampionResult,
		ClimaxResult,
		ClimaxWin,
		ClimaxLose,
		StrengtheningResult,
		SeasonResult,
		PennantHalf,
		PennantFinal,
		PennantEnd,
		StudyAdd,
		StudyEnd,
	}

	//####################################################################
	//enums
	//####################################################################

	//秘書の台詞
	public enum SeasonEventId {
		//シーズン開始告知
		SeasonStart = 10001,
		//インターリーグ開始告知
		InterleagueStart = 10002,
		//インターリーグ終了
		InterleagueEndFirst = 10003,
		/// <summary>
		/// The range ends are inclusive, so a lookup has to accept every ID from First to Last.
		/// </summary>
		InterleagueEndLast = 10038,
		//ペナントレース終了告知
		PennantEndFirst = 10039,
		PennantEndLast = 10056,
		//補強期開始
		StrengtheningStartFirst = 10057,
		StrengtheningStartLast = 10068,
		//補強期終了告知
		StrengtheningEndFirst = 10069,
		StrengtheningEndLast = 10079,
		//CS告知
		ClimaxStartFirst = 10080,
		ClimaxStartLast = 10085,
		//CS終了告知
		ClimaxEnd = 10086,
		//日本シリーズ
		ChampionStart = 10091,
		ChampionWin = 10092,
		ChampionLose = 10093,
		//シーズン終了
		SeasonEnd = 10094,
		//マッチMVP
		DailyMvpFirst = 10095,
		DailyMvpLast = 10098,
		//年俸変動
		TeamCostChange = 10099,
		//順位変動
		LeagueRankChangeFirst = 10100,
		LeagueRankChangeLast = 10101,

		//13:00 集計（未視聴）
		UnSeenToday = 10102,
		//21:45 集計（未視聴）
		UnSeenYesterday = 10103,
		//00:30 未視聴試合結果告知
		UnSeenResult = 10104,

		/// <summary>
		/// 前半戦終了
		/// </summary>
		PennantHalf = 10105,

		/// <summary>
		/// 後半戦終了
		/// </summary>
		PennantFinal = 10106,

		/// <summary>
		/// インターリーグＭＶＰ
		/// </summary>
		InterleagueMvp = 10107,

		/// <summary>
		/// ペナントＭＶＰ
		/// </summary>
		PennantMvp = 10108,

		/// <summary>
		/// シーズンＭＶＰ
		/// </summary>
		SeasonMvp = 10109,

		/// <summary>
		/// 史上初！　クライマックスシリーズへの出場権を獲得！
		/// </summary>
		Climax1st = 10110,

		/// <summary>
		/// 史上初！　日本シリーズへの出場権を獲得！
		/// </summary>
		Climax2nd = 10111,

		/// <summary>
		/// 史上初！　日本シリーズで優勝！
		/// </summary>
		Climax3rd = 10112,

		/// <summary>
		/// シーズン勝敗の表示時
		/// </summary>
		SeasonSummary = 10113,

		/// <summary>
		/// シーズン勝敗の表示時(消化試合がある場合)
		/// </summary>
		SeasonSummaryDouble = 10114,

		/// <summary>
		/// 今週のあらまし
		/// </summary>
		ThisWeekSynopsis = 10115,

		/// <summary>
		/// ペナント２位確定
		/// </summary>
		PennantSecond = 10116,

		/// <summary>
		/// ペナント未達成
		/// </summary>
		PennantFifth = 10117,

		/// <summary>
		/// Each league-end range holds 12 IDs; for example 10200 to 10211.
		/// </summary>
		DLeagueEndFirst = 10200,
		DLeagueEndLast = 10211,

		/// <summary>
		/// 復帰　リーグ終了告知　Sリーグ
		/// </summary>
		ComeBackSLeagueEndFirst = 10212,
		ComeBackSLeagueEndLast = 10223,

		/// <summary>
		/// 復帰　リーグ終了告知　Aリーグ
		/// </summary>
		ComeBackALeagueEndFirst = 10224,
		ComeBackALeagueEndLast = 10235,

		/// <summary>
		/// 復帰　リーグ終了告知　Bリーグ
		/// </summary>
		ComeBackBLeagueEndFirst = 10236,
		ComeBackBLeagueEndLast = 10247,

		/// <summary>
		/// デイスケ結果開始
		/// </summary>
		DailySumResult = 10264,

		/// <summary>
		/// デイスケ結果開始(ビュー専用)
		/// </summary>
		DailySumResultHalfWay = 10261,

		/// <summary>
		/// 翌日の試合開始待機
		/// </summary>
		ConfirmNextDay = 10266,

		/// <summary>
		/// ペナント開始直後(未視聴がある)
		/// </summary>
		UnSeenGameChampion = 10271,
	}

	/// <summary>
	/// Secretary lines of the craftsmen (warp) quest end. TextSecretaryTable has no lines of their
	/// own, so they use the pennant quest result lines.
	/// </summary>
	public enum SomewhatGameSerifId {
		WarpClear = SecretarySerif.PennantQuestResult,
		WarpNg = SecretarySerif.PennantQuestNoClear,
	}

	/// <summary>
	/// These IDs are spread across separate bands: 300 to 1661, 20000s, 24000s, 27000s, and 50000
	/// to 60023. Several values repeat ones in GamePlayEventId.
	/// </summary>
	public enum SecretarySerif {
		/// <summary>
		///開始：ログイン
		/// </summary>
		LoginNoneUnseen = 20000,
		//開始：ログアウト時
		Logout = 20002,
		//開始：留学復帰者発生
		LoginResumption = 20007,
		/// <summary>
		/// 想定外：開始：インターリーグ試合結果（負け、引き分け
		/// </summary>
		InterLeagueResult = 302,
		/// <summary>
		/// 想定外：開始：クライマックス終了試合結果（負け、引き分け）
		/// </summary>
		ClimaxLose = 801,
		/// <summary>
		/// 想定外：開始：クライマックス終了試合結果（勝ち）
		/// </summary>
		ClimaxWin = 802,
		/// <summary>
		/// 想定外：開始：日本シリーズ（開始）
		/// </summary>
		ChampionSeriesStart = 901,
		/// <summary>
		/// 想定外：開始：日本シリーズ（終了・勝ち）
		/// </summary>
		ChampionSeriesWin = 1001,
		/// <summary>
		/// 想定外：開始：日本シリーズ（終了・負け）
		/// </summary>
		ChampionSeriesLose = 1101,
		/// <summary>
		/// 想定外：開始：未視聴試合（本日分報告）
		/// </summary>
		UnSeenGameToday = 1601,
		/// <summary>
		/// 想定外：開始：未視聴試合（昨日分報告）
		/// </summary>
		UnSeenGameYesterday = 1602,
		/// <summary>
		/// 想定外：開始：（すでに）気づけなかった未視聴試合報告
		/// </summary>
		UnSeenGamePassed = 1603,
		/// <summary>
		/// 想定外：開始：スピード報告（インターリーグＭＶＰ
		/// </summary>
		InterLeagueMvp = 1606,
		/// <summary>
		/// 想定外：開始：スピード報告（ペナントＭＶＰ）
		/// </summary>
		PennantMvp = 1607,
		/// <summary>
		/// 想定外：開始：スピード報告（シーズンＭＶＰ）
		/// </summary>
		SeasonMvp = 1608,
		/// <summary>
		/// 想定外：開始：スピード報告（ＭＶＰ）マイチームの場合
		/// </summary>
		MvpMyTeam = 1609,
		/// <summary>
		/// 想定外：開始：スピード報告（ＭＶＰ）よそのチームの場合
		/// </summary>
		MvpOthersTeam = 1610,
		/// <summary>
		/// 開始：ペナントの開始時にリーグ順位が高い球団があった
		/// </summary>
		PennantCondition = 1618,
		/// <summary>
		/// 開始：ペナント開始直後（勝敗報告）勝ち
		/// </summary>
		DailySummary = 1621,

		/// <summary>
		/// 想定外：開始：インターリーグのホーム結果・・・２位か３位
		/// </summary>
		InterLeagueresultComment = 1622,

		/// <summary>
		/// 想定外：開始：デイスケ告知　試合途中
		/// </summary>
		DailyHalfWayResult = 1623,

		/// <summary>
		/// 想定外：開始：ペナント訪問時　試合終了としているが未視聴の試合があります（当日）
		/// </summary>
		NextDayResult = 1624,

		/// <summary>
		/// 想定外：開始：ペナント訪問時　試合終了としているが未視聴の試合があります（当日）　※もう一度演出するパターン
		/// </summary>
		NextDayResult2 = 1625,

		/// <summary>
		/// 想定外：未視聴試合を報告する
		/// </summary>
		UnseenGame = 1626,

		/// <summary>
		/// 未視聴試合を報告する(前日）
		/// </summary>
		UnseenGameRecently = 1627,

		/// <summary>
		/// リーグ開始告知
		/// </summary>
		IntroductionLeague = 1628,

		/// <summary>
		/// 賞金ボックス開始セリフ
		/// </summary>
		IntroductionReward = 1629,

		/// <summary>
		/// 最近あったことを話す
		/// </summary>
		RecentlyEvent = 1630,

		/// <summary>
		/// CS開始告知
		/// </summary>
		IntroductionClimax = 1631,

		/// <summary>
		/// 日本シリーズその他の優勝
		/// </summary>
		ChampionOthersWin = 1632,

		/// <summary>
		/// 日本シリーズその他の負け
		/// </summary>
		ChampionOthersLose = 1633,

		/// <summary>
		/// シーズンMVPタイトル獲得表彰　打者
		/// </summary>
		SeasonTitleBatter = 1634,

		/// <summary>
		/// シーズンMVPタイトル獲得表彰　投手
		/// </summary>
		SeasonTitlePitcher = 1635,

		/// <summary>
		/// シーズンMVPタイトル獲得表彰　賞品を受け取る時
		/// </summary>
		SeasonTitleReward = 1636,

		/// <summary>
		/// ネタ　交流戦首位 判定あり
		/// </summary>
		InterLeagueLeading = 1637,

		/// <summary>
		/// ネタ　交流戦首位になれなかったとき 判定あり
		/// </summary>
		InterLeagueUnLeading = 1638,

		/// <summary>
		/// インターリーグで「勝てた」 ネタ
		/// </summary>
		InterLeagueWin = 1639,

		/// <summary>
		/// インターリーグで負けた 判定あり
		/// </summary>
		InterLeagueLose = 1640,

		/// <summary>
		/// ペナント予報(打者)
		/// </summary>
		TitleAnounceBatter = 1641,

		/// <summary>
		/// ペナント予報(投手)
		/// </summary>
		TitleAnouncePitcher = 1642,

		/// <summary>
		/// ヨソ球団の最下位が決まるとき（復帰）
		/// </summary>
		ComebackLeagueResult = 1643,

		/// <summary>
		/// シーズンMVPタイトル獲得表彰　賞品を受け取る時（来期賞金）表彰を実行した後に参照する
		/// </summary>
		SeasonTitleReward2 = 1644,

		/// <summary>
		/// リザルトの２位以上で出る
		/// </summary>
		PennantLocation2A = 1646,

		/// <summary>
		/// リザルトの２位以上で出る
		/// </summary>
		PennantLocation2B = 1647,

		/// <summary>
		/// リザルトの２位以上で出る
		/// </summary>
		PennantLocation2C = 1648,

		/// <summary>
		/// リザルトの「３位」で出る
		/// </summary>
		PennantLocation3A = 1649,

		/// <summary>
		/// リザルトの「３位」で出る
		/// </summary>
		PennantLocation3B = 1650,

		/// <summary>
		/// リザルトの「３位」で出る
		/// </summary>
		PennantLocation3C = 1651,

		/// <summary>
		/// リザルトの「４位」で出る
		/// </summary>
		PennantLocation4A = 1652,

		/// <summary>
		/// リザルトの「４位」で出る
		/// </summary>
		PennantLocation4B = 1653,

		/// <summary>
		/// リザルトの「４位」で出る
		/// </summary>
		PennantLocation4C = 1654,

		/// <summary>
		/// リザルトの「５位」で出る
		/// </summary>
		PennantLocation5A = 1655,

		/// <summary>
		/// リザルトの「５位」で出る
		/// </summary>
		PennantLocation5B = 1656,

		/// <summary>
		/// リザルトの「５位」で出る
		/// </summary>
		PennantLocation5C = 1657,

		/// <summary>
		/// リザルトの「６位」で出る
		/// </summary>
		PennantLocation6A = 1658,

		/// <summary>
		/// リザルトの「６位」で出る
		/// </summary>
		PennantLocation6B = 1659,

		/// <summary>
		/// リザルトの「６位」で出る
		/// </summary>
		PennantLocation6C = 1660,

		/// <summary>
		/// 賞品があるとき
		/// </summary>
		ConpetitionReward = 1661,

		/// <summary>
		/// 補強分析　カテゴリ：空き枠があるとき
		/// </summary>
		TeamAnalysisEmptyPosition1 = 50101,
		TeamAnalysisEmptyPosition2 = 50102,
		TeamAnalysisEmptyPosition3 = 50103,
		TeamAnalysisEmptyPosition4 = 50104,
		TeamAnalysisEmptyPosition5 = 50105,

		/// <summary>
		/// 補強分析　カテゴリ：不得意がある場合
		/// </summary>
		TeamAnalysisBadPosition1 = 50201,
		TeamAnalysisBadPosition2 = 50202,
		TeamAnalysisBadPosition3 = 50203,
		TeamAnalysisBadPosition4 = 50204,
		TeamAnalysisBadPosition5 = 50205,

		/// <summary>
		/// 補強分析　カテゴリ：年齢に対して経験値が低い
		/// </summary>
		TeamAnalysisSlump1 = 50301,
		TeamAnalysisSlump2 = 50302,
		TeamAnalysisSlump3 = 50303,
		TeamAnalysisSlump4 = 50304,
		TeamAnalysisSlump5 = 50305,

		/// <summary>
		/// 補強分析　カテゴリ：昇給が高い
		/// </summary>
		TeamAnalysisTeamCost1 = 50401,
		TeamAnalysisTeamCost2 = 50402,
		TeamAnalysisTeamCost3 = 50403,
		TeamAnalysisTeamCost4 = 50404,
		TeamAnalysisTeamCost5 = 50405,

		/// <summary>
		/// 補強分析　カテゴリ：状態が悪い
		/// </summary>
		TeamAnalysisBadCondition1 = 50501,
		TeamAnalysisBadCondition2 = 50502,
		TeamAnalysisBadCondition3 = 50503,
		TeamAnalysisBadCondition4 = 50504,
		TeamAnalysisBadCondition5 = 50505,

		/// <summary>
		/// 補強分析　カテゴリ：疲労
		/// </summary>
		TeamAnalysisTired1 = 50601,
		TeamAnalysisTired2 = 50602,
		TeamAnalysisTired3 = 50603,
		TeamAnalysisTired4 = 50604,
		TeamAnalysisTired5 = 50605,

		/// <summary>
		/// 補強分析　カテゴリ：補強するとよい
		/// </summary>
		TeamAnalysisFill1 = 51001,
		TeamAnalysisFill2 = 51002,
		TeamAnalysisFill3 = 51003,
		TeamAnalysisFill4 = 51004,
		TeamAnalysisFill5 = 51005,

		/// <summary>
		/// 補強分析　カテゴリ：よい状態
		/// </summary>
		TeamAnalysisNone1 = 52001,
		TeamAnalysisNone2 = 52002,
		TeamAnalysisNone3 = 52003,
		TeamAnalysisNone4 = 52004,
		TeamAnalysisNone5 = 52005,

		#region 演出用

		//YP獲得
		GetYP = 60001,
		//特殊アイテム獲得
		GetItem = 60002,
		//パラメータ変動
		PlayerParameter = 60003,
		//選手覚醒
		PlayerRarityUp = 60004,
		//打順センス
		BattingOrderSence = 60005,
		//守備センス
		FieldingOrderSence = 60006,
		//変化球覚醒
		BreakingBall = 60007,
		//打線のつながり
		BattingLinkage = 60008,
		//バッテリー相性
		BatteryFit = 60009,
		//モチベ回復
		FatigueHeal = 60010,
		//コンディション変動
		Condition = 60011,
		//球団人気
		BallClubPopularity = 60012,
		//個人人気
		PlayerPopularity = 60013,
		//不調出現
		FlashRate = 60014,
		//オリジナルパワー回復
		OriginalPowerHeal = 60015,
		//MPMAX上昇
		MpMaxUp = 60016,
		//MP回復
		MpHeal = 60017,
		//ファンクラブ
		FanClub = 60018,
		//来場者数
		Audience = 60019,
		//施設割引
		BuildDiscount = 60020,
		//ランダムスキル
		RandomSkill = 60021,
		//ランダムスキル（スキルボード）
		RandomSkillBoard = 60022,
		//ランダム育成ワード
		RandomTrainingWord = 60023,

		#endregion 演出用

		#region ペナントクエスト

		/// <summary>
		/// ペナントクエストリザルト
		/// </summary>
		PennantQuestResult = 20024,

		/// <summary>
		/// ペナントクエスト開始
		/// </summary>
		PennantQuestStart = 20025,

		/// <summary>
		/// ペナントクエスト未達成
		/// </summary>
		PennantQuestNoClear = 20026,

		#endregion ペナントクエスト

		#region ファンクラブ

		/// <summary>
		/// ファンクラブ祭り　デイスケ開始
		/// </summary>
		FanClubFanFesta = 20045,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 通常　勝ち
		/// </summary>
		FanClubPlanResultWin = 20046,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 通常　負け
		/// </summary>
		FanClubPlanResultLose = 20047,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 お祭り　あたった
		/// </summary>
		FanClubFanFestaResult = 20048,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（入会者数）
		/// </summary>
		FanClubResultMember = 20049,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（YP）
		/// </summary>
		FanClubResultYP = 20050,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（アイテム）
		/// </summary>
		FanClubResultItem = 20051,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular1 = 20052,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular2 = 20053,

		/// <summary>
		/// ファンクラブ祭り　デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular3 = 20054,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（入会者数）
		/// </summary>
		FanClubResultMemberNext = 20055,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（Yp）
		/// </summary>
		FanClubResultYPNext = 20056,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（アイテム）
		/// </summary>
		FanClubResultItemNext = 20057,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular1Next = 20058,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular2Next = 20059,

		/// <summary>
		/// ファンクラブ祭り　翌日デイスケ結果 報酬（人気）
		/// </summary>
		FanClubResultPopular3Next = 20060,

		/// <summary>
		/// ペナントクエストリザルト(過去利用)
		/// </summary>
		PennantQuestResultPast = 20065,

		/// <summary>
		/// ペナントクエスト未達成(過去利用)
		/// </summary>
		PennantQuestNoClearPast = 20066,

		#endregion ファンクラブ

		#region 留学

		/// <summary>
		/// 留学 告知＿新選手発生時
		/// </summary>
		OriginalPlayerFindRookie = 24001,

		/// <summary>
		/// 留学 告知＿選手デビュー時
		/// </summary>
		OriginalPlayerDebut = 24002,

		/// <summary>
		/// 留学 告知＿選手リタイア時
		/// </summary>
		OriginalPlayerFreeAgent = 24003,

		/// <summary>
		/// 留学 留学終了
		/// </summary>
		OriginalPlayerFreeAgentZero = 24004,

		/// <summary>
		/// 留学 無所属選手発生(スカウトのソウルを使って)
		/// </summary>
		OriginalPlayerFreeAgentPotential = 24005,

		/// <summary>
		/// 留学 無所属選手発生(ソウルなしで)
		/// </summary>
		OriginalPlayerFreeAgentPotentialZero = 24006,

		/// <summary>
		/// 留学 無所属選手発生(特殊ソウル（秘密）を解除して)
		/// </summary>
		FreeAgentWithSoulAndHiden = 24007,

		/// <summary>
		/// 留学 無所属選手発生(特殊ソウル（通常）を解除して)
		/// </summary>
		FreeAgentWithSoulAndSPSoul = 24008,

		/// <summary>
		/// 留学 無所属選手発生(所持ソウルすべてを解除して)
		/// </summary>
		FreeAgentWithAllItems = 24009,

		#endregion 留学

		#region タウン

		/// <summary>
		/// 所持して無い時
		/// </summary>
		FollowTownUnPossession = 27000,

		/// <summary>
		/// YPゲットの時
		/// </summary>
		FollowTownGetYP = 27001,

		/// <summary>
		/// スキルゲットの時
		/// </summary>
		FollowTownGetSkill = 27002,

		/// <summary>
		/// アイテムゲットの時
		/// </summary>
		FollowTownGetItem = 27003,

		/// <summary>
		/// MP回復の時
		/// </summary>
		FollowTownRecoverMP = 27004,

		/// <summary>
		/// 共通項目、ファンクラブ人気アップの時
		/// </summary>
		FollowTownParamComm = 27005,

		/// <summary>
		/// 打者パラメータ上昇時
		/// </summary>
		FollowTownParamBatting = 27006,

		/// <summary>
		/// 投手パラメータ上昇時
		/// </summary>
		FollowTownParamPitching = 27007,

		/// <summary>
		/// 打撃適正アップ
		/// </summary>
		FollowTownAblityBatting = 27008,

		/// <summary>
		/// 守備適正増加時
		/// </summary>
		FollowTownAbilityDefence = 27009,

		/// <summary>
		/// 覚醒の進化
		/// </summary>
		FollowTownRarityUp = 27010,

		/// <summary>
		/// 人気度アップの時
		/// </summary>
		FollowTownTensionUp = 27011,

		/// <summary>
		/// 人口増加の時
		/// </summary>
		FollowTownPopurationUp = 27012,

		/// <summary>
		/// オリジナルトレーニングの時
		/// </summary>
		FollowTownOriginalTraining = 27013,

		/// <summary>
		/// 動員数増加時
		/// </summary>
		FollowTownAudience = 27014
		#endregion タウン
	}

	//演出を行う処理のソース種類 (1:スタジアム、2:資本、3:留学、4:その他）
	public enum SourceType {
		/// <summary>
		/// Values follow the key in the comment above: 1 is stadium, 2 is capital, 3 is study
		/// abroad and 4 is other.
		/// </summary>
		Dummy = 0,
		TownStadium = 1,
		TownCapitalize = 2,
		StudyAdd = 3,
		Etc = 4
	}

	//演出のリザルトのタイプが判定に使われる
	public enum SpecificType {
		Dummy = 0,

		/// <summary>
		/// ＭＶＰ
		/// </summary>
		PennantMvp = 1,

		/// <summary>
		/// ペナントレース勝敗告知
		/// </summary>
		PennantResult = 2,

		/// <summary>
		/// ペナントレース シーズン勝敗告知
		/// </summary>
		PennantSeasonResult = 3,

		/// <summary>
		/// ペナントレース シーズン未視聴勝敗告知
		/// </summary>
		PennantUnSeenResult = 4,

		/// <summary>
		/// ペナント後れを取っているとき
		/// </summary>
		PennantBehind = 5,

		/// <summary>
		/// 日本シリーズ勝敗告知
		/// </summary>
		PennantChampionResult = 6,

		/// <summary>
		/// 留学組が帰ってきた
		/// </summary>
		StudyAbroadEnd = 7,

		/// <summary>
		/// ペナントクエスト
		/// </summary>
		PennantQuest = 8,

		/// <summary>
		/// デイリークエストクリア時
		/// </summary>
		DailyQuestClear = 9,

		/// <summary>
		/// ルーキークエストクリア時
		/// </summary>
		RookieQuestClear = 10,

		/// <summary>
		/// Achievementsクエストクリア時
		/// </summary>
		AchievementsQuestClear = 11,

		/// <summary>
		/// ルーキークエスト全クリア時
		/// </summary>
		RookieQuestAllClear = 12,

		/// <summary>
		/// ペナント優勝
		/// </summary>
		PennantSeasonResultNew = 13,

		/// <summary>
		/// ペナント開幕ダッシュ
		/// </summary>
		PennantSeasonResultDouble = 14,

		/// <summary>
		/// アイテム報酬
		/// </summary>
		PennantItemGet = 15,

		/// <summary>
		/// 今週のあらまし
		/// </summary>
		WeekSynopsis = 16,

		/// <summary>
		/// 本城球団レベルアップ
		/// </summary>
		HometownBallClubLevelUp = 17,

		/// <summary>
		/// リーグ予報（ペナント前）
		/// </summary>
		IntroductionLeague = 18,

		/// <summary>
		/// 開始：ペナントレース賞品予報（ペナント前）
		/// </summary>
		IntroductionPennantReward = 19,

		/// <summary>
		/// 開始：クライマックスシリーズ予報
		/// </summary>
		IntroductionClimax = 20,

		/// <summary>
		/// インターリーグ結果
		/// </summary>
		InterLeagueResult = 21,

		/// <summary>
		/// ペナント（打者タイトル獲得時）
		/// </summary>
		TitleAnounceBatter = 22,

		/// <summary>
		/// ペナント（投手タイトル獲得時）
		/// </summary>
		TitleAnouncePitcher = 23,

		/// <summary>
		/// シーズンMVP
		/// </summary>
		SeasonMvp = 24,

		/// <summary>
		/// デイスケ結果
		/// </summary>
		ComebackSumResult = 25,

		/// <summary>
		/// デイスケ結果
		/// </summary>
		DLeagueSumResult = 26,

		/// <summary>
		/// トロフィー
		/// </summary>
		Torophy = 27,
	}

	/// <summary>
	/// シーズンタイトル表彰用の区分
	/// </summary>
	public enum TitleInfoType {
		/// <summary>
		///未設定
		/// </summary>
		None,

		/// <summary>
		/// 打率
		/// </summary>
		BATTING,

		/// <summary>
		/// 本塁打
		/// </summary>
		HOMERUN,

		/// <summary>
		/// 打点
		/// </summary>
		RBI,

		/// <summary>
		/// 盗塁
		/// </summary>
		STEAL,

		/// <summary>
		/// 安打
		/// </summary>
		HIT,

		/// <summary>
		/// 出塁率
		/// </summary>
		OBP,

		/// <summary>
		/// 防御率
		/// </summary>
		ERA,

		/// <summary>
		/// 勝利
		/// </summary>
		WINNING,

		/// <summary>
		/// 奪三振
		/// </summary>
		STRIKE,

		/// <summary>
		/// セーブ
		/// </summary>
		SAVE,

		/// <summary>
		/// ホールド
		/// </summary>
		HOLD,

		/// <summary>
		/// 勝率
		/// </summary>
		WINRATE,
	}

	//トーナメント結果告知
	public enum TournamentEvent {
		/// <summary>
		/// IDs run from 22100 to 22124, with 22107 to 22109 unused.
		/// </summary>
		None = 0,

		// トーナメント開始(エントリー中/日本一決定戦に参加できるかも？/シーズン無双予選の開始)
		Tournament_Begine = 22100,

		// ベスト16(他チームと対戦/フールシリーズ出場！/直接シーズン無双予選へ)
		Tournament_Best16 = 22101,

		// 決勝戦(決勝戦を戦って日本一を決めよう！/決勝戦を戦ってシーズン無双を決めよう！)
		Tournament_Final = 22102,

		// 負け(日本一決定戦出場ならず/ブロック予選敗退/ブロック予選敗退)
		Tournament_Lose = 22103,

		// 終了直前：ベスト16予告(ベスト16に残れるかも？)
		Tournament_Block_Best16 = 22104,

		// 終了直前：ブロック終了(ジュニア予選敗退/ブロック予選終了/ブロック予選終了)
		Tournament_Block_Lose = 22105,

		// 終了直前：ブロック終了(ジュニア１位！/ブロック予選通過！/ブロック予選通過！)
		Tournament_Block_Final = 22106,

		// 終了：ジュニア終了(ジュニア トーナメント終了)
		Tournament_End = 22110,

		// 順位：1位(優勝おめでとう！)
		Tournament_FirstPlace = 22111,

		// 順位：2位(惜しかったね！)
		Tournament_SecondPlace = 22112,

		// 順位：3位(3位おめでとう！)ファンクラブは関係なし、ジュニア用
		Tournament_ThirdPlace = 22113,

		// 順位：～16位
		Tournament_16WithinPlace = 22114,

		// 順位：～100位
		Tournament_100WithinPlace = 22115,

		// 順位：外枠(残念/残念/残念)3p17 3p33 4p17 4p33
		Tournament_OutLine = 22116,

		// 順位：ブロック１位(良い順位だね/良い順位だね)
		Tournament_Block_FirstPlace = 22117,

		// 終了：未エントリー(今回はスカウトしていません/今回はエントリーしていません/今回はスカウトしていません)
		Tournament_NoEntry_Finish = 22118,

		// 終了：ブロック予選無し(召喚できなかったチーム)
		Tournament_Leak_Finish = 22119,

		// エントリー
		Tournament_Entry = 22120,

		// 購入忘れ
		Tournament_Leak = 22121,

		//試合予約
		Tournament_PlayGame = 22122,

		//終了直前：ベスト16(全組合せベスト16)※日本代表専用
		Tournament_AllInBest16 = 22123,

		//終了直前：最終戦(ブロック予選1組目(自分と同じ予選)の試合出場)※日本代表専用
		Tournament_FinaleRound = 22124,
	}

	//勝率に対するコメント
	public enum WinRateCommentValue {
		// 99～95
		S = 0,

		// 94～90
		A,

		// 89～85
		B,

		// 84～80
		C,

		// 他
		D
	}
}
