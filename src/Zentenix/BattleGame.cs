namespace Zentenix
{
	/// <summary>
	/// 試合の定義.
	/// </summary>
	public static class BattleGame
	{
		/// <summary>
		/// 試合のシリーズ (gameSeries of a game result; the numbers of Result.GameResultSeriesType).
		/// </summary>
		public static class Series
		{
			/// <summary>日本シリーズ</summary>
			public const int Championship = (int)Result.GameResultSeriesType.Champion;
		}
	}
}
