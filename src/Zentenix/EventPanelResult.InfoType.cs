namespace Zentenix
{
	/// <summary>
	/// The result screens an EventPanelResult can show, by the scene number its receiver carries.
	/// The numbers are the ones the event player sends: 7 unseen games (ListReceiver), 8 comeback
	/// (ComebackReceiver), 9 daily summary and 15 halfway record (DailyReceiver), 10 to 12 the
	/// interleague, climax and strengthening day results (PostReceiver).
	/// </summary>
	public static class EventResultWindow
	{
		public enum InfoType
		{
			INTERLEAGUE = 1,		// 交流戦
			PENNANT,				// ペナント
			CLIMAX,					// クライマックス
			CHAMPION,				// 日本シリーズ
			STRENGTHENIG,			// 強化試合
			SEASON,					// シーズン
			UNSEEN_GAME,			// 未視聴試合
			COMEBACK,				// 復帰
			DAILY_SUMMARY,			// デイリーサマリー
			DAILY_PENNANT,			// 日別 ペナント(交流戦)
			DAILY_CLIMAX,			// 日別 クライマックス
			DAILY_TRAINIG,			// 日別 強化試合
			DAILY_CHAMPION,			// 日別 日本シリーズ
			DAILY_CHAMPION_OTHER,	// 日別 日本シリーズ(他球団)
			HALF_WAY_PENNANT,		// 途中経過
		}
	}
}
