namespace Zentenix.Pennant
{
	public enum BackButtonType
	{
		NormalRace = 0,     // 通常の順位表
		NormalDate,         // 通常の日付表
		CTournament,        // Climax順位表
		CTDate,             // Climax日付画面
		CTGameList,         // Climaxゲームリスト
		ChampionSeries,     // 日本シリーズ画面
		FriendlyMatchList,  // フレンドリーゲームリストから
	}

	public enum ClimaxTournamentType
	{
		/// <summary>
		/// Values are 0 to 2 and do not equal the team counts 3, 4 and 6 in the names.
		/// </summary>
		Tournament3 = 0,
		Tournament4 = 1,
		Tournament6 = 2,
	}

	public enum CurrentDateShowType
	{
		NormalRace = 0,     // リーグが選択されている
		NormalDate,         // 日付が選択されている
		CTournament,        // CTトーナメントボタンが選択されている
		CTDate,             // CTトーナメント日付
		CTGameList,         // CTローカルゲーム
		ChampionSeries,     // 日本シリーズ
		FriendlyMatchList,  // フレンドリーゲームリスト
		NoGame,             // 試合なし
	}

	public enum CurrentRankShowType
	{
		RankList = 0,       // Rankリスト
		BattleRecord,       // 対戦表
		RankGraph,          // ペナントグラフ
	}

	/// <summary>
	/// 選手情報テーブルの取得軸
	/// </summary>
	public enum DrumrollDataType {
		/// <summary>
		/// No drumroll picked yet (the value a new scene starts with)
		/// </summary>
		None,

		/// <summary>
		/// チーム別
		/// </summary>
		Team,

		/// <summary>
		/// 日時別
		/// </summary>
		Date,

		/// <summary>
		/// 項目別
		/// </summary>
		Category,

		/// <summary>
		/// 並び順
		/// </summary>
		Sort,

		/// <summary>
		/// 状況別
		/// </summary>
		Split,
	}

	/// <summary>
	/// タイトル情報項目
	/// </summary>
	public enum FielderScore
	{
		AVG = 0,    // 打率
		HR,         // 本塁打
		RBI,        // 打点
		SB,         // 盗塁
		HIT,        // 安打
		OBP,        // 出塁率
	}

	public enum InfoSplit
	{
		/// <summary>
		/// Count (4) is the number of splits and must stay last.
		/// </summary>
		ALL = 0,
		LEFT,
		RIGHT,
		SCORINGPOS,
		Count
	}

	public enum InfoType
	{
		/// <summary>
		/// None is -1 and the real kinds start at 0, so Count (3) is the number of real info types.
		/// </summary>
		None = -1,
		Batting = 0,		// 打撃タイトル
		Pitching,			// 投手タイトル
		Defense,			// 守備タイトル
		Count
	}

	public enum LeagueColor
	{
		/// <summary>
		/// NONE is -1, so RED is 0 and equal to default(LeagueColor).
		/// </summary>
		NONE = -1,
		RED = 0,
		BLUE,
	}

	public enum LeagueRankType {
		//初心者球団
		Begginner = 1,
		//見習い球団
		Rookie,
		//下位球団
		Minor,
		//上位球団
		Major,
		//強豪球団
		Premium,
	}

	//MVPの表示種別
	public enum MvpInfoType
	{
		Daily = 0,		//デイリー
		Title,			//タイトル
		Season,			//シーズンMVP
	} 
}
