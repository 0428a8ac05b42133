using UnityEngine;

namespace Zentenix.HomeTown {
	//####################################################################
	//enums
	//####################################################################
	public enum BallClubFacilityType {
		Stadium = 1,        //球場
		Support = 2,        //支援センター
		Scout = 3,          //スカウト部
		StudyAbroad = 4,    //留学制度
		Practice = 5,       //練習施設
		Skill = 6,          //習得センター
		FanClub = 7,        //ファンクラブ
		Parking = 8,        //駐車場
		Monument = 9,       //記念碑
	}

	// Log表示値、建築状態）
	// ビルドと施設の括りも含む
	public enum BuildStatus {
		/// <summary>
		/// Builded is 0, so default(BuildStatus) reads as already built.
		/// </summary>
		Builded = 0,	// 建立済み
		LevelUpping,	// LvUp建築中
		Translating,	// 移設建築中
		Building,		// 建設中
		BuildConfWait,	// 施設設置確定待ち
		/// <summary>
		/// Newly put on the map and not yet a building of the town; the zoom step leaves its
		/// icon alone, as it does for BuildConfWait.
		/// </summary>
		New,
	}

	//駐車場に関して利用
	public enum CarCategory {
		/// <summary>
		/// デフォルトの車
		/// </summary>
		AutoCar = 0,

		/// <summary>
		/// タクシー
		/// </summary>
		Taxi = 1,

		/// <summary>
		/// バス
		/// </summary>
		Bus = 2,

		/// <summary>
		/// トラック
		/// </summary>
		Truck = 3,

		/// <summary>
		/// カテゴリの数（最後にして）
		/// </summary>
		Count = 4
	}

	/// <summary>
	/// 建設・施設レベルUp条件コード
	/// </summary>
	public enum FacilityConditionCode {
		/// <summary>
		/// 条件違反なし
		/// </summary>
		None = -1,

		/// <summary>
		/// 不明な違反条件
		/// </summary>
		UnknownReason = 0,

		/// <summary>
		/// オーナーレベル不足
		/// </summary>
		OwnerLevel,

		/// <summary>
		/// 人口不足
		/// </summary>
		Population,

		/// <summary>
		/// 必須施設未設置
		/// </summary>
		NecessaryFacility,

		/// <summary>
		/// 必須施設レベル不足
		/// </summary>
		NecessaryFacilityLevel,

		/// <summary>
		/// パラメータ不足:生活
		/// </summary>
		LifeParameter,

		/// <summary>
		/// パラメータ不足:交通
		/// </summary>
		TrafficParameter,

		/// <summary>
		/// パラメータ不足:経済
		/// </summary>
		EconomyParameter,

		/// <summary>
		/// パラメータ不足:娯楽
		/// </summary>
		EntertainmentParameter,

		/// <summary>
		/// 選択球団に所属していない
		/// </summary>
		BelongLeague,

		/// <summary>
		/// オーナーランク不足
		/// </summary>
		OwnerGrade,

		/// <summary>
		/// オーナーランク不足(アップまで必要)
		/// </summary>
		OwnerGradeLevel,

		/// <summary>
		/// YP不足
		/// </summary>
		InadequateYp,

		/// <summary>
		/// MP不足
		/// </summary>
		InadequateMp,

		/// <summary>
		/// タスク不足
		/// </summary>
		InadequateTask,

		/// <summary>
		/// 施設レベルが限界
		/// </summary>
		InstitutionLevelMax,

		/// <summary>
		/// 図鑑グレード不足
		/// </summary>
		InadequateGrade,

		/// <summary>
		/// 図鑑グレードで解放
		/// </summary>
		AdequateGrade,

		/// <summary>
		/// 建設数限界
		/// </summary>
		BuildCountMax,

		/// <summary>
		/// 星数不足
		/// </summary>
		InadequateStar,
	}

	public enum FacilityEffectCode {
		Life = 1,
		Traffic,
		Economy,
		Amusement
	}

	public enum FacilityKind {
		BallClub = 1,	// 球団
		Capitalized,	// 資本下
		/// <summary>
		/// Other spellings callers use: the ball club's own buildings (stadium and the like) and
		/// the institutions of the capitalized companies.
		/// </summary>
		Baseball = BallClub,
		BaseballStadium = BallClub,
		Institution = Capitalized,
		Position = Capitalized,
	}

	/// <summary>
	/// levelUpStatus of a facility's information: 0 nothing going on, 1 a level-up being built
	/// (建設状態 1:建設中).
	/// </summary>
	public enum FacilityStatusLevelUp {
		NotLevelUp = 0,
		LevelUpping = 1,
	}

	/// <summary>
	/// ＭＰチケットの種類
	/// </summary>
	public enum MpTicketType {
		FiftyPercent,
		OneHundredPercent,
	}
}
