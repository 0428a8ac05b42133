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
		RHP = Right,
		RightThrows = Right,
		L = Left,
		R = Right,
		LEFT = Left,
		BOTH = Switch,
		Swtich = Switch,
	}
}
