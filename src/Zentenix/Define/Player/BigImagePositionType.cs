namespace Zentenix.Define.Player
{
	/// <summary>
	/// Center is 0, so a default field places the image in the center.
	/// </summary>
	public enum BigImagePositionType
	{
		Center,		//中央
		Left,		//左
		Right,		//右
		Scale_1 = 3,
	}
}
