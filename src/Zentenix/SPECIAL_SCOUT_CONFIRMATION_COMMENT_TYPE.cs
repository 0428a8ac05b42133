namespace Zentenix
{
	/// <summary>
	/// Number of the explanation SpecialScoutConfirmationPanel.StartOpen shows (counted from 1),
	/// as the limited and new-comer scouts pass them: 2 when the scout's time is over, 3 when no
	/// plays are left. 1, which no other caller uses, is the notice that time ran out during a
	/// high-and-low game.
	/// </summary>
	public static class SPECIAL_SCOUT_CONFIRMATION_COMMENT_TYPE
	{
		public const int TIME_OUT_WARNING_END = 1;
		public const int TIME_OUT_WARNING = 2;
		public const int COUNT_EXCEED_WARNING = 3;
	}
}
