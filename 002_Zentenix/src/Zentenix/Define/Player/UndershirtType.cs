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
	}
}
