namespace Zentenix.Define.Player
{
	/// <summary>
	/// レガースの識別IDを定義します。
	/// </summary>
	public enum ShinGuardType
	{
		/// <summary>
		/// None is 0, so an unset field means no shin guard.
		/// </summary>
		None,	//なし
		Exist,	//あり
		SHIN = Exist,
	}
}
