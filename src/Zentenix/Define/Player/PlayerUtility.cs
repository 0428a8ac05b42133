namespace Zentenix.Define.Player {
	/// <summary>
	/// Values are implicit from 0, so the order here is the numeric index.
	/// </summary>
	public enum BatterParamType {
		NiceHit,
		LongHit,
		Running,
		Bunt,
		Defense,
		Spirit,
		Popularity,
		TopBatterAptitude,
		CleanupBatterAptitude,
		BottomBatterAptitude,
		CatcherAptitude,
		FirstBasemanAptitude,
		SecondBasemanAptitude,
		ThirdBasemanAptitude,
		ShortstopAptitude,
		OutfielderAptitude,
	}

	/// <summary>
	/// Values run from Slump = -1 through Best = 4, with None set apart at -2. Ordering by value
	/// ranks condition from worst to best.
	/// </summary>
	public enum ConditionType {
		/// <summary>
		/// スランプ
		/// </summary>
		Slump = -1,

		/// <summary>
		/// 絶不調
		/// </summary>
		Worst,

		/// <summary>
		/// 不調
		/// </summary>
		Bad,

		/// <summary>
		/// 普通
		/// </summary>
		Normal,

		/// <summary>
		/// 好調
		/// </summary>
		Good,

		/// <summary>
		/// 絶好調
		/// </summary>
		Best,

		/// <summary>
		/// None (-2) sits below Slump (-1), so a check like "value &gt;= Worst" leaves out both.
		/// </summary>
		None = -2,
	}

	/// <summary>
	/// 野手の守備位置種類
	/// </summary>
	public enum FielderPositionPattern {
		/// <summary>
		/// Numbering starts at 1, with the nine field slots through DH and then the bench groups
		/// from 10 to 12.
		/// </summary>
		Catcher = 1,                // 捕手
		FirstBaseman = 2,			// 一塁手
		SecondBaseman = 3,			// 二塁手
		ThirdBaseman = 4,			// 三塁手
		ShortBaseman = 5,			// 遊撃手
		LeftFielder = 6,			// 左翼手
		CenterFielder = 7,			// 中堅手
		RightFielder = 8,			// 右翼手
		DH = 9,						// 指名打者
		SubstituteInfield = 10,		// 控え内野手
		SubstituteOutfield = 11,	// 控え外野手
		Bench = 12,					// ベンチ
	}

	/// <summary>
	/// BallLevel1 through BallLevel10 are consecutive (11 to 20), so BallLevel1 + n - 1 gives level
	/// n.
	/// </summary>
	public enum PitcherParamType {
		BallSpeed,
		BallPower,
		BallControl,
		BreakingBall,
		Physical,
		Spirit,
		Popularity,
		ForerunnerAptitude,
		RelayAptitude,
		SetupperAptitude,
		PreventionAptitude,
		BallLevel1,
		BallLevel2,
		BallLevel3,
		BallLevel4,
		BallLevel5,
		BallLevel6,
		BallLevel7,
		BallLevel8,
		BallLevel9,
		BallLevel10,
	}

	/// <summary>
	/// 投手の守備位置種類
	/// </summary>
	public enum PitcherPositionPattern {
		Starting = 1,				// 先発投手
		MiddleRelief = 2,			// 中継ぎ投手
		Setupman = 3,				// セットアッパー
		Closer = 4,					// クローザー
	}

	public enum PlayerPositionLinePattern {
		/// <summary>
		/// 一本
		/// </summary>
		BeeLine,
		
		/// <summary>
		/// 複数
		/// </summary>
		AllLine,
	}

	/// <summary>
	/// CatcherSub is 4, which is numerically equal to PitcherPositionPattern.Closer, although the
	/// two enums are separate types.
	/// </summary>
	public enum PlayerPositionPattern {
		/// <summary>
		/// 先発投手
		/// </summary>
		StartingPitcher = 1,

		/// <summary>
		/// 抑え時
		/// </summary>
		Closer = 2,

		/// <summary>
		/// 中継ぎ時
		/// </summary>
		Setupman = 3,

		CatcherSub = 4,
	}

	/// <summary>
	/// None is -1 and H starts at 0, so each rank's value is one less than the number in its doc
	/// comment; for example A is 7.
	/// </summary>
	public enum Rank {
		None = -1,

		/// <summary>
		/// 1
		/// </summary>
		H,

		/// <summary>
		/// 2
		/// </summary>
		G,

		/// <summary>
		/// 3
		/// </summary>
		F,

		/// <summary>
		/// 4
		/// </summary>
		E, 

		/// <summary>
		/// 5
		/// </summary>
		D,

		/// <summary>
		/// 6
		/// </summary>
		C,

		/// <summary>
		/// 7
		/// </summary>
		B,

		/// <summary>
		/// 8
		/// </summary>
		A,

		/// <summary>
		/// 9
		/// </summary>
		S,

		/// <summary>
		/// 10
		/// </summary>
		SS,

		/// <summary>
		/// 11
		/// </summary>
		SSP,

		/// <summary>
		/// 12
		/// </summary>
		SR,

		/// <summary>
		/// 13
		/// </summary>
		SRP,
	}

	/// <summary>
	/// Dummy (0) is the placeholder value, and the real rarities start at 1.
	/// </summary>
	public enum Rarity {
		Dummy = 0,
		C = 1,
		B = 2,
		A = 3,
		S = 4,
		SS = 5,
		RS = 6,
		SP = 7,
		Original = 8,
		LEGEND = Original,
		DEFAULT = Original,
		R_SPECIAL = Original,
		ORIGINAL = Original,
		Max = 12,
		NORMAL = 13,
	}
}
