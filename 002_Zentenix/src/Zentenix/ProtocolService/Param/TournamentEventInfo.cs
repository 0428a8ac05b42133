namespace Zentenix.ProtocolService.Param
{
	using System;
	using Zentenix.ProtocolService.Enum;
	
	/// <summary>
	/// Identifies a tournament together with the event it belongs to.
	/// </summary>
	[Serializable]
	public class TournamentEventInfo
	{
		public int tournamentId;
		public int tournamentType;
		public int eventId;
		public string tournamentName;
	}
}
