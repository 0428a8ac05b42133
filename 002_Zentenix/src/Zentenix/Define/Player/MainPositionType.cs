namespace Zentenix.Define.Player
{
	/// <summary>
	/// 主なポジション
	/// </summary>
	public enum MainPositionType
	{
		/// <summary>
		/// Pitcher roles take 0 to 3 and fielders 4 to 9; inserting a member shifts every later
		/// value.
		/// </summary>
		Starter,		//先発
		Middle,			//中継ぎ
		SetUpper,		//セットアッパー
		Closer,			//クローザー
		Catcher,		//キャッチャー
		FirstBaseman,	//ファースト
		SecondBaseman,	//セカンド
		ThirdBaseman,	//サード
		ShortBaseman,	//ショート
		Outfielder,		//外野手
	}
}
