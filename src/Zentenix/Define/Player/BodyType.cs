namespace Zentenix.Define.Player
{
	/// <summary>
	/// 体格の識別IDを定義します。
	/// </summary>
	public enum BodyType
	{
		/// <summary>
		/// Slim is 0, so an unset field reads as slim, not standard.
		/// </summary>
		Slim,			//スリム
		Standard,		//標準
		Fat,			//太め
		Kumazou = 3,
		Skinny = Slim,
		Weight = 5,
	}
}
