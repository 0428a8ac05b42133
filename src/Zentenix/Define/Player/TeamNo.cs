/*
 * Numbers the teams 0 to 12 and adds a few further explicit values. Most members are alias
 * spellings or group names that resolve to those same numbers, so the enum holds far fewer
 * distinct values than names.
 */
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
		/// <summary>
		/// COMMON and Frontier follow Legend as 13 and 14. The later explicit numbers leave gaps,
		/// so the values are not contiguous past 14.
		/// </summary>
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
		/// <summary>
		/// The two six-team groups split the range. TG_NINJA_n equals n, covering 0 to 5, and
		/// TG_SAMURAI_n equals n plus 6, so TG_SAMURAI_2 is Kyojin, 8.
		/// </summary>
		TG_SAMURAI_0 = Chunichi,
		TG_SAMURAI_1 = Yaklt,
		TG_SAMURAI_2 = Kyojin,
		TG_SAMURAI_3 = Hanshin,
		TG_SAMURAI_4 = Hiroshima,
		TG_SAMURAI_5 = Yokohama,
		TG_NINJA_0 = Seibu,
		TG_NINJA_1 = Softbank,
		TG_NINJA_2 = Nipponhamu,
		TG_NINJA_3 = Lotte,
		TG_NINJA_4 = Orix,
		TG_NINJA_5 = Rakuten,
		/// <summary>
		/// None is 31, so a zero or unset field reads as Seibu, not as no team.
		/// </summary>
		NONE = 31,
		None = NONE,
		/// <summary>
		/// NUM is 12, the same value as Legend, so a loop from 0 while below NUM covers Seibu
		/// through Yokohama and leaves Legend out.
		/// </summary>
		NUM = 12,
		SOFTBANK = Softbank,
		NIPPONHAM = Nipponhamu,
		YAKULT = Yaklt,
		GIANTS = Kyojin,
		PLAYER = 36,
		INVALID = 37,
		Central_Tigers = Hanshin,
		Central_BayStars = Yokohama,
		Central_Dragons = Chunichi,
		Central_Capelis = Hiroshima,
		Central_Buffaloes = Kyojin,
		Central_Fighters = Yaklt,
		Pacific_Lions = Seibu,
		Pacific_Eagles = Rakuten,
		Pacific_SoftbanHawks = Softbank,
		Pacific_MarineStars = Lotte,
		Pacific_Greys = Orix,
		Pacific_FightersFans = Nipponhamu,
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
		/// <summary>
		/// NPB numbers run one above the value: NPB001 is Seibu, 0, and NPB012 is Yokohama, 11.
		/// </summary>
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
		/// <summary>
		/// JE and NpcTeam001 take 74 and 75, clear of every value above.
		/// </summary>
		JE = 74,
		NpcTeam001 = 75,
	}
}
