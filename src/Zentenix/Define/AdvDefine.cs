namespace Zentenix.Define
{
	/// <summary>
	/// Wild cards by their number: kID_N is the TextWildCard whose value is N, so a text with the
	/// placeholder N gets the string set under it (the fan club screen names them this way).
	/// </summary>
	public static class AdvDefine
	{
		public const TextWildCard kID_8 = TextWildCard.POPULATION;
		public const TextWildCard kID_24 = TextWildCard.GET_YP;
		public const TextWildCard kID_54 = TextWildCard.CHANGE_VALUE;
		public const TextWildCard kID_62 = TextWildCard.TARGET_PLAYER_SCOPE;
		public const TextWildCard kID_66 = TextWildCard.ITEM_NAME;
		public const TextWildCard kID_67 = TextWildCard.ITEM_COUNT;
		public const TextWildCard kID_104 = TextWildCard.PLAYER_INFO_FIRST_NAME;
		public const TextWildCard kID_121 = TextWildCard.FUN_CLUB_LEVEL;
		public const TextWildCard kID_122 = TextWildCard.FUN_COUNT;
		public const TextWildCard kID_123 = TextWildCard.FAN_COUNTMAX;
		public const TextWildCard kID_124 = TextWildCard.FORECAST_VISITORS;
		public const TextWildCard kID_125 = TextWildCard.FORCAST_REVENUE;
		public const TextWildCard kID_127 = TextWildCard.FUNCLUB_PLAN_EXECUTION;
		public const TextWildCard kID_128 = TextWildCard.FUNCLUB_PLAN_EXECUTION_MAX;
		public const TextWildCard kID_129 = TextWildCard.FUNCLUB_PLAN_EXECUTION_REST;
		public const TextWildCard kID_246 = TextWildCard.PLAYER_INFO_FIRST_NAME2;
		public const TextWildCard kID_247 = TextWildCard.PLAYER_INFO_FIRST_NAME3;
		public const TextWildCard kID_662 = TextWildCard.FANCLUB_PLAN_NAME;
	}
}
