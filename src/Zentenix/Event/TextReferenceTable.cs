namespace Zentenix.Event
{
	/// <summary>
	/// Wildcard ids the event log table names (TextEventLogTable). Each one is the TextWildCard value the
	/// log text fills, chosen so EventLogValue.CreateWildCardMild shows the value the way the entry needs:
	/// ranks through the league-rank texts, buildings through the company name, ball club facilities
	/// through the facility names, owner grades through OwnerGradeManager, players by full name.
	/// </summary>
	public static class TextReferenceTable
	{
		/// <summary>料理名 (the food item of a strength cost entry; item values show the item name)</summary>
		public const int FoodName = (int)TextWildCard.ITEM_NAME;

		/// <summary>順位 (league rank 1 to 6 shown as "n位")</summary>
		public const int RankThPlace = (int)TextWildCard.ACQUIRE_POINT;

		/// <summary>施設名</summary>
		public const int BuildingName = (int)TextWildCard.COMPANY;

		/// <summary>リーグ名</summary>
		public const int LeagueName = (int)TextWildCard.LEAGUE_NAME;

		/// <summary>オーナーポイント (owner level reached)</summary>
		public const int OwnerPointAmount = (int)TextWildCard.OWNER_LEVEL;

		/// <summary>選手名</summary>
		public const int PlayerName = (int)TextWildCard.PLAYER;

		/// <summary>アイテム名</summary>
		public const int ItemName = (int)TextWildCard.ITEM_NAME;

		/// <summary>留学先</summary>
		public const int AbroadName = (int)TextWildCard.DESTINATION;

		/// <summary>球団設備名</summary>
		public const int BallClubFacilityName = (int)TextWildCard.BALL_CLUB_NAME;

		/// <summary>オーナーグレード名</summary>
		public const int OwnerGradeName = (int)TextWildCard.OFFICIAL_OWNER_GRADE;
	}
}
