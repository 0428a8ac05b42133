namespace Zentenix.Define
{
	/// <summary>
	/// Pennant screen and event player values (game series, quest lists, choices, ranks).
	/// </summary>
	public partial class CommonDefine
	{
		/// <summary>公式戦の種別 (request.gameSeries; 初年度は常に LEAGUE)</summary>
		public static class BaseballGameType
		{
			public const int LEAGUE = 0;		// ペナント
			public const int INTERLEAGUE = 1;	// 交流戦
		}

		/// <summary>
		/// Event kinds the server marks in eventInfo.specificOperation that have no member in
		/// Event.SpecificOperation; they take the free 1100 block of that numbering.
		/// </summary>
		public enum EventSpecificOperation
		{
			HawksHirePlayer = 1101,		// 選手獲得 (リーグ順位の絵とリーグ名を使う)
			TigersHirePlayer = 1102,	// 選手獲得 (同上)
			CraftsmenActivated = 1103,	// 職人クエスト開始
			CraftsmenFinished = 1104,	// 職人クエスト終了
		}

		/// <summary>
		/// GetPennantQuest の request.type: 0 はクエスト画面と同じ一覧, 1 は実績クエスト,
		/// 2 はクリア済みで報酬未受取のクエストだけ
		/// </summary>
		public enum QuestStatus
		{
			ActiveOrClear = 0,
			ClearNoRewarded = 2,
		}

		/// <summary>イベント選択肢の対象の種別 (eventInfo.choice.targetType)</summary>
		public enum EventChoiceType
		{
			None = 0,
			TargetPlayer = 1,			// 選手 (targetId はカードID)
			TargetOriginalPlayer = 2,	// オリジナル選手 (targetId はオリジナル選手ID)
		}

		/// <summary>ペナントの順位 (resultList[].rank は 1 から)</summary>
		public enum LeagueRank
		{
			First = 1,
		}

		/// <summary>
		/// MVP medal rank by league rank (teamInfo.leagueRankType): D is Rookie up to SS Diamond,
		/// the same 1..6 as League.DClass..SsClass.
		/// </summary>
		public enum SeasonRankType
		{
			Rookie = League.DClass,
			Bronze = League.CClass,
			Silver = League.BClass,
			Gold = League.AClass,
			Platinum = League.SClass,
			Diamond = League.SsClass,
		}
	}
}
