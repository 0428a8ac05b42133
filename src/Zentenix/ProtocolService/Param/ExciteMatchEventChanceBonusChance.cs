namespace Zentenix.ProtocolService.Param
{
	/// <summary>
	/// 激闘ジャパンのチャンスボーナス (宝箱) の状態値 (StartExciteMatchEventGame.Response).
	/// </summary>
	public static class ExciteMatchEventChanceBonusChance
	{
		/// <summary>isBonusTime: 1 はこの試合でボーナスタイムが発生した (鍵1本は後から付与)</summary>
		public enum IsBonusTime
		{
			NotUsed = 0,
			Used = 1,
		}

		/// <summary>victoryRoadStatus: 1 コンティニューなし, 2 勝利でコンティニュー可, 3 コンティニュー獲得</summary>
		public enum VictoryRoadStatus
		{
			Close = 1,
			Continuable = 2,
			Continue = 3,
		}
	}
}
