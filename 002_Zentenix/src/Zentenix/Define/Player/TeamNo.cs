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
	}
}
