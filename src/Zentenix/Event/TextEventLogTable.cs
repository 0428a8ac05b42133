/*
 * Maps integer event IDs to the text used for event log entries: each ID resolves to an
 * EventLogSet holding a TextId and an int array, and many IDs share the same TextId and array
 * contents. The dictionary is built once, when the class is first used, and GetEventLogSet is its
 * only read path. Negative keys sit beside the positive ones: -1 to -3 carry building and
 * final-win texts, and -10069 through -10079 mirror 10069 through 10079 but use
 * EVENT_LOG_STRENGTH_END_RAW with an empty array instead of EVENT_LOG_STRENGTH_END with { 66 }.
 * The collection initializer calls Add for every entry, so a repeated key throws while the type
 * initializes and makes the whole class unusable. Every key gets its own EventLogSet instance and
 * array, even where contents repeat, and a lookup returns that stored instance itself.
 */
namespace Zentenix.Event
{
	/// <summary>
	/// イベントログで使用するテキストのテーブル
	/// </summary>
	public static class TextEventLogTable
	{
		// イベントIDとテキストIDの対応定義
		private static readonly System.Collections.Generic.Dictionary<int, EventLogSet> dictionary = new System.Collections.Generic.Dictionary<int, EventLogSet> () {
			// 月曜体力
			{ 10001, new EventLogSet (TextId.EVENT_LOG_MONDAY_COST, new int[] { TextReferenceTable.FoodName, 24 }) },
			// 水曜体力
			{ 10002, new EventLogSet (TextId.EVENT_LOG_WEDNESDAY_COST, new int[] { TextReferenceTable.FoodName }) },
			// チームランク終了
			{ 10039, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10040, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10041, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10042, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10043, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10044, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10045, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10046, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10047, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10048, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10049, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10050, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10051, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10052, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10053, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10054, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10055, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			{ 10056, new EventLogSet (TextId.EVENT_LOG_PENNANT_END, new int[] { TextReferenceTable.RankThPlace }) },
			// 体力削値動的(1～12の12個)
			{ 10057, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10058, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10059, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10060, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10061, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10062, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10063, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10064, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10065, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10066, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10067, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10068, new EventLogSet (TextId.EVENT_LOG_STRENGTH_COST, new int[] { TextReferenceTable.FoodName }) },
			// 体力削終了
			{ 10069, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10070, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10071, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10072, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10073, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10074, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10075, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10076, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10077, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10078, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			{ 10079, new EventLogSet (TextId.EVENT_LOG_STRENGTH_END, new int[] { 66 }) },
			// 最終決戦体力削値(1～6)
			{ 10080, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10081, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10082, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10083, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10084, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10085, new EventLogSet (TextId.EVENT_LOG_CLIMAX_COST, new int[] { TextReferenceTable.FoodName }) },
			// 最終決戦敗北(1～5)
			{ 10086, new EventLogSet (TextId.EVENT_LOG_CLIMAX_LOSE, new int[] { }) },
			{ 10087, new EventLogSet (TextId.EVENT_LOG_CLIMAX_LOSE, new int[] { }) },
			{ 10088, new EventLogSet (TextId.EVENT_LOG_CLIMAX_LOSE, new int[] { }) },
			{ 10089, new EventLogSet (TextId.EVENT_LOG_CLIMAX_LOSE, new int[] { }) },
			{ 10090, new EventLogSet (TextId.EVENT_LOG_CLIMAX_LOSE, new int[] { }) },
			// 最終決戦勝利
			{ 10091, new EventLogSet (TextId.EVENT_LOG_CLIMAX_WIN, new int[] { }) },
			// リーグチャンピオン勝利
			{ 10092, new EventLogSet (TextId.EVENT_LOG_CHAMPION_WIN, new int[] { 66 }) },
			// リーグチャンピオン終了
			{ 10093, new EventLogSet (TextId.EVENT_LOG_CHAMPION_END, new int[] { }) },
			{ 10095, new EventLogSet (TextId.EVENT_LOG_DAILY_MVP, new int[]{ 104, 66 }) },
			{ 10096, new EventLogSet (TextId.EVENT_LOG_DAILY_MVP, new int[]{ 104, 66 }) },
			{ 10097, new EventLogSet (TextId.EVENT_LOG_DAILY_MVP, new int[]{ 104, 66 }) },
			{ 10098, new EventLogSet (TextId.EVENT_LOG_DAILY_MVP, new int[]{ 104, 66 }) },
			//体力切り替え
			{ 10099, new EventLogSet (TextId.EVENT_LOG_COST_CHANGE, new int[] { TextReferenceTable.AbroadName, TextReferenceTable.FoodName }) },
			//ライバル紹介(1～2)
			{ 10100, new EventLogSet (TextId.EVENT_LOG_INTRODUCTION_PENNANT, new int[] { TextReferenceTable.LeagueName }) },
			{ 10101, new EventLogSet (TextId.EVENT_LOG_INTRODUCTION_PENNANT, new int[] { TextReferenceTable.LeagueName }) },
			//木曜体力
			{ 10105, new EventLogSet (TextId.EVENT_LOG_THURSDAY_COST, new int[] { TextReferenceTable.FoodName }) },
			//土曜体力
			{ 10106, new EventLogSet (TextId.EVENT_LOG_SATURDAY_COST, new int[] { TextReferenceTable.FoodName }) },
			{ 10107, new EventLogSet (TextId.EVENT_LOG_INTERLEAGUE_MVP, new int[]{ 104, 66 }) },
			{ 10108, new EventLogSet (TextId.EVENT_LOG_PENNANT_MVP,    new int[]{ 104, 66 }) },
			{ 10109, new EventLogSet (TextId.EVENT_LOG_SEASON_MVP,     new int[]{ 104, 66 }) },
			//体力10116 火曜
			{ 10116, new EventLogSet (TextId.EVENT_LOG_TUESDAY_COST, new int[] { TextReferenceTable.FoodName }) },
			//体力10117 金曜
			{ 10117, new EventLogSet (TextId.EVENT_LOG_FRIDAY_COST, new int[] { TextReferenceTable.FoodName }) },
			//アイテムゲット
			{ 10118, new EventLogSet (TextId.EVENT_LOG_CLIMAX_WIN_ITEM_GET, new int[] { 66 }) },
			// 10274 ライバル首位チーム決定
			{ 10274, new EventLogSet (TextId.EVENT_LOG_INTRODUCTION_PENNANT_FIRST, new int[] { TextReferenceTable.LeagueName, 66 }) },

			//クラブハウス（施設）完成
			{ 20003, new EventLogSet (TextId.EVENT_LOG_BUILDING_COMPLETE, new int[] { TextReferenceTable.BuildingName }) },
			//オーナーレベルアップ
			{ 20004, new EventLogSet (TextId.EVENT_LOG_OWNER_LEVEL_UP, new int[] { TextReferenceTable.OwnerPointAmount }) },
			{ 20005, new EventLogSet (TextId.EVENT_LOG_OWNER_LEVEL_UP, new int[] { TextReferenceTable.OwnerPointAmount }) },
			{ 20006, new EventLogSet (TextId.EVENT_LOG_OWNER_LEVEL_UP, new int[] { TextReferenceTable.OwnerPointAmount }) },
			//海外凱旋完了
			{ 20007, new EventLogSet (TextId.EVENT_LOG_RETURN_ABROAD_C, new int[] { 104, 100 }) },
			//海外連動発生
			{ 20008, new EventLogSet (TextId.EVENT_LOG_ABROAD_CONNECTION, new int[] { 104 }) },
			//施設レベルアップ（クラブ以外）
			{ 20009, new EventLogSet (TextId.EVENT_LOG_BUILDING_LEVEL_UP, new int[] { TextReferenceTable.BuildingName }) },
			//落とし物発見
			{ 20014, new EventLogSet (TextId.EVENT_LOG_ORIGINAL_APPEAR, new int[] { }) },
			//球団設備　施設レベルアップ
			{ 20019, new EventLogSet (TextId.EVENT_LOG_BALLCLUB_LEVEL_UP, new int[] { TextReferenceTable.BallClubFacilityName } ) },
			//直接対決　開始
			{ 20026, new EventLogSet (TextId.EVENT_LOG_ORDERMATCH_START, new int[] { }) },
			//選手　契約終了
			{ 20028, new EventLogSet (TextId.EVENT_LOG_CONTRACT_FINISH, new int[] { TextReferenceTable.PlayerName }) },
			//選手　契約終了　(削除ログ)
			{ 20029, new EventLogSet (TextId.EVENT_LOG_PARTING_PRESENT, new int[] { TextReferenceTable.ItemName }) },
			//選手　スランプ発生
			{ 20031, new EventLogSet (TextId.EVENT_LOG_PLAYER_SLAMP, new int[] { TextReferenceTable.PlayerName }) },
			//選手　スランプ回復
			{ 20032, new EventLogSet (TextId.EVENT_LOG_PLAYER_SLAMP_FINISH, new int[] { TextReferenceTable.PlayerName }) },
			//召喚　告知配布
			{ 20038, new EventLogSet (TextId.EVENT_LOG_ALOTMENT_FRIEND, new int[] { 66 }) },
			//選手　契約終了　(削除ログ)
			{ 20044, new EventLogSet (TextId.EVENT_LOG_PARTING_PRESENT, new int[] { TextReferenceTable.ItemName }) },
			//オーナーグレード昇格
			{ 20045, new EventLogSet (TextId.EVENT_LOG_OWNER_GRADE_UP, new int[] { TextReferenceTable.OwnerGradeName }) },

			// 施設イベント
			{ -1, new EventLogSet(TextId.EVENT_LOG_BUILDING_EVENT, new int[] { TextReferenceTable.BuildingName }) },
			// 決勝ボーナス用
			{ -2, new EventLogSet(TextId.EVENT_LOG_CLIMAX_WIN_CHAMPION, new int[] {}) },
			// 接続地チームの施設イベント 共有BuildingMessageレコード用
			{ -3, new EventLogSet(TextId.EVENT_LOG_FOLLOW_TOWN_BUILDING_EVENT, new int[] { 378, TextReferenceTable.BuildingName }) },
			// 体力削終了（置換なし）
			{ -10069, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10070, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10071, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10072, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10073, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10074, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10075, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10076, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10077, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10078, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
			{ -10079, new EventLogSet(TextId.EVENT_LOG_STRENGTH_END_RAW, new int[] {}) },
		};

		/// <summary>
		/// イベントログ定義の取得
		/// </summary>
		public static EventLogSet GetEventLogSet(int eventId)
		{
			// The key is checked first because the Dictionary indexer throws KeyNotFoundException
			// for an absent key. IDs inside the listed ranges are not all present: 10094, 10102 to
			// 10104 and 10110 to 10115 have no entry, for example.
			if (dictionary.ContainsKey (eventId)) {
				// Returns the stored instance, not a copy, so every caller asking for the same ID
				// gets the same object; 10039 through 10056, for instance, each resolve to their
				// own instance with EVENT_LOG_PENNANT_END and { TextReferenceTable.RankThPlace }.
				return dictionary[eventId];
			}
			// Unknown IDs, including negative numbers other than the ones listed and the gaps
			// between ranges, yield null rather than an exception, so every caller must check the
			// result before reading it.
			return null;
		}
	}
}
