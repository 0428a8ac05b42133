/*
 * Serializable link from a tournament id and type to an event id and a name.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentEventInfo
	{
		public int tournamentId;
		public int tournamentType;
		public int eventId;
		public string tournamentName;
	}
}
