namespace Zentenix.Define.Player
{
	/// <summary>
	/// サービス区分 (PlayerCardFrameSpec / PlayerCardBackgroundSpec の Category)。
	/// ALL の行は選手カードと監督カードの両方に使う。
	/// </summary>
	public enum CategoryType
	{
		ALL = 0,		//共通
		PLAYER,			//選手
		MANAGER,		//監督
	}
}
