namespace Zentenix.Define.Player
{
	/// <summary>
	/// インナーシャツの丈
	/// </summary>
	public enum UndershirtType
	{
		/// <summary>
		/// ShortSleeve is 0, so an unset field means a short sleeve.
		/// </summary>
		ShortSleeve,	//半袖
		ThreeQuarter,	//七分袖
		LongSleeved,	//長袖
		LeftSleeveWhiteUpper = 3,
		AllSleeveWhiteUpper = 4,
		BothSleeveNone = 5,
		Short = 6,
		Long = 7,
		LongPattern = 8,
	}
}
