namespace Zentenix
{
	public partial class EventPanelMVP
	{
		/// <summary>
		/// M.V.P の対象期間 (Receiver.scene). The event player sends the same values to
		/// GetEventMVPPlayer: 1 for the day, 2 for the interleague games, 4 for the season.
		/// </summary>
		public enum PanelScene
		{
			Daily = 1,
			Interleague = 2,
			Season = 4,
		}
	}
}
