namespace Zentenix.Define.Player
{
	/// <summary>
	/// 編成の枠 (slots of a team order, numbered as CommonDefine.DefensePosition): 0 to 8 the batting order,
	/// 9 to 13 the bench, 14 to 19 the starting rotation, 20 to 22 the middle relievers, then the setupper
	/// and the closer; TotalNum slots in all.
	/// </summary>
	public enum PlayerPosition
	{
		First = 0,				// 最初の枠
		NightPinitcher = 19,	// 先発6人目
		MiddleRelief3 = 22,		// 中継ぎ3人目
		Setupper = 23,			// セットアッパー
		Prevention = 24,		// 抑え
		TotalNum = 25,			// 枠の数
	}
}
