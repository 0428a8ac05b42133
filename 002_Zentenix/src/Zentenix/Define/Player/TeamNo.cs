namespace Zentenix.Define.Player
{
	/// <summary>
	/// 球団ID<para />
	/// [*_*]それっぽく出ている球団ロゴ(LogoColor.xlsxに記載)で球団番号が割り振られていると思われるので、一致しない番号は無し
	/// </summary>
	public enum TeamNo
	{
		/// <summary>
		/// Seibu is pinned to 0, so Legend is 12; the order must follow the team numbering.
		/// </summary>
		Seibu	= 0,//西武
		Softbank,	//ソフトバンク
		Nipponhamu,	//日本ハム
		Lotte,		//ロッテ
		Orix,		//オリックス
		Rakuten,	//楽天
		Chunichi,	//中日
		Yaklt,		//ｙ
		Kyojin,		//巨人
		Hanshin,	//阪神
		Hiroshima,	//広島
		Yokohama,	//YB（横浜）
		Legend,		//ﾚｼﾞｪﾝﾄﾞ
		COMMON = 13,
		Frontier = 14,
		SEIBU = Seibu,
		SOFT = Softbank,
		NIPPON = Nipponhamu,
		LOTTE = Lotte,
		ORIX = Orix,
		RAKUTEN = Rakuten,
		CHUNICHI = Chunichi,
		YAKLT = Yaklt,
		KYOJIN = Kyojin,
		HANSHIN = Hanshin,
		HIROSHIMA = Hiroshima,
		YOKOHAMA = Yokohama,
		LEGEND = Legend,
		TEAM_NO_SEIBU = Seibu,
		TEAM_NO_SOFTBANK = Softbank,
		TEAM_NO_NIPPON_HAM = Nipponhamu,
		TEAM_NO_LOTTE = Lotte,
		TEAM_NO_ORIX = Orix,
		TEAM_NO_RAKUTEN = Rakuten,
		TEAM_NO_CHUNICHI = Chunichi,
		TEAM_NO_YAKULT = Yaklt,
		TEAM_NO_KYOJIN = Kyojin,
		TEAM_NO_HANSHIN = Hanshin,
		TEAM_NO_HIROSHIMA = Hiroshima,
		TEAM_NO_YOKOHAMA = Yokohama,
		TEAM_NO_LEGEND = Legend,
		TG_SAMURAI_0 = 19,
		TG_SAMURAI_1 = 20,
		TG_SAMURAI_2 = 21,
		TG_SAMURAI_3 = 22,
		TG_SAMURAI_4 = 23,
		TG_SAMURAI_5 = 24,
		TG_NINJA_0 = 25,
		TG_NINJA_1 = 26,
		TG_NINJA_2 = 27,
		TG_NINJA_3 = 28,
		TG_NINJA_4 = 29,
		TG_NINJA_5 = 30,
		NONE = 31,
		None = NONE,
		NUM = 32,
		SOFTBANK = Softbank,
		NIPPONHAM = Nipponhamu,
		YAKULT = Yaklt,
		GIANTS = Kyojin,
		PLAYER = 36,
		INVALID = 37,
		Central_Tigers = 38,
		Central_BayStars = 39,
		Central_Dragons = 40,
		Central_Capelis = 41,
		Central_Buffaloes = 42,
		Central_Fighters = 43,
		Pacific_Lions = 44,
		Pacific_Eagles = 45,
		Pacific_SoftbanHawks = 46,
		Pacific_MarineStars = 47,
		Pacific_Greys = 48,
		Pacific_FightersFans = 49,
		LIONS = Seibu,
		HAWKS = Softbank,
		FIGHTERS = Nipponhamu,
		MARINES = Lotte,
		BUFFALOES = Orix,
		EAGLES = Rakuten,
		DRAGONS = Chunichi,
		SWALLOWS = Yaklt,
		TIGERS = Hanshin,
		CARP = Hiroshima,
		BAYSTARS = Yokohama,
		BASEBALL_LEGEND = Legend,
		NPB001 = Seibu,
		NPB002 = Softbank,
		NPB003 = Nipponhamu,
		NPB004 = Lotte,
		NPB005 = Orix,
		NPB006 = Rakuten,
		NPB007 = Chunichi,
		NPB008 = Yaklt,
		NPB009 = Kyojin,
		NPB010 = Hanshin,
		NPB011 = Hiroshima,
		NPB012 = Yokohama,
		JE = 74,
		NpcTeam001 = 75,
	}
}
