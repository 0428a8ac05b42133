namespace Zentenix
{
	/// <summary>
	/// Tween groups of a panel's open and close animations (3 opens, 4 closes, as on the other
	/// panels).
	/// </summary>
	public enum PanelTweenGroup
	{
		TicketSituationOpen = 3,
		TicketSituationClose = 4,
	}
}
