namespace UI
{
	/// <summary>試合結果の本拠地/ビジター (ExciteMatchGameResult.isHomeGame)</summary>
	public enum ExciteMatchGameHomeAway
	{
		Away = 0,
		Home = 1,
	}

	/// <summary>レジェンドチーム戦の勝敗・条件達成 (isWon / isClear)</summary>
	public enum LegendTeamResultType
	{
		NotWin = 0,
		Win = 1,
	}

	/// <summary>シリーズ条件の範囲 (range): Over は「以上」</summary>
	public enum SeriesConditionRangePrefix
	{
		None = 0,
		Over = 1,
	}
}
