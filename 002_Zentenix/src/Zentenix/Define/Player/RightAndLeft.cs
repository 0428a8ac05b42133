namespace Zentenix.Define.Player
{
	/// <summary>
	/// 左右
	/// </summary>
	public enum RightAndLeft 
	{
		/// <summary>
		/// Right is 0 and the default; Switch is 2.
		/// </summary>
		Right,	//右
		Left,	//左
		Switch,	//両打ち
		RIGHT = Right,
		RHP = 3,
		RightThrows = 4,
		L = 5,
		R = 6,
		LEFT = Left,
		BOTH = 7,
		Swtich = 8,
	}
}
