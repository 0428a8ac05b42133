namespace Zentenix.Baseball
{
	public enum GamePlayMember
	{
		GAME_PLAY_MEMBER_NUM = 10,
	}

	public enum ManagerType
	{
		DEFAULT = 1,
	}

	/// <summary>
	/// Values are implicit from 0, so adding a member in the middle renumbers every match type
	/// after it.
	/// </summary>
	public enum MatchType
	{
		MATCH_TYPE_FREE = 0,
		MATCH_TYPE_EXHIBITON_NPC_VS_MLB,
		MATCH_TYPE_EXHIBITON_NPC_VS_DORBETOR_ORIGINAL,
		MATCH_TYPE_EXHIBITON_NPC_VS_CHAMPION,
		MATCH_TYPE_EXHIBITON_USER_RANKING,
		MATCH_TYPE_EXHIBITON_USER_FRIEND,
		MATCH_TYPE_REGULAR_SEASON,
		MATCH_TYPE_CHAMPIONS_TOURNAMENT,
		MATCH_TYPE_WORLD_TOURNAMENT,
		MATCH_TYPE_WORLD_CHAMPIONS_TOURNAMENT,
	}

	public enum PlayerCycle
	{
		ZERO = 0,
	}

	public enum PlayerType
	{
		INVALID = 0,
	}

	/// <summary>
	/// Values are implicit from 0, so the order of members is the numeric value.
	/// </summary>
	public enum VisualType
	{
		Pitcher = 0,
		Batter,
		Catcher,
		Fielder,
		Runner,
		Umpire,
		UmpireField,
		Manager,
		Coach,
		Bench,
	}
	/// <summary>
	/// Values the playback setup compares with BaseballSettingsProxy.StadiumLevel.
	/// </summary>
	public static class BaseballDefine
	{
		public static class StadiumLevel
		{
			/// <summary>
			/// The high-school ground: level 1, the level of stadium types 1 and 2 (and of unknown
			/// types) in BaseballSettingsProxy.StadiumLevel.
			/// </summary>
			public const int HS = 1;
		}
	}

	/// <summary>
	/// The viewer's settings the playback reads.
	/// </summary>
	public static class UserSetting
	{
		public static class Quality
		{
			/// <summary>
			/// Graphics quality levels as set by GraphicsSettingsWindow: 0 "Good" is the lowest.
			/// </summary>
			public enum Scene
			{
				MIN = 0,
			}
		}
	}
}
