/*
 * Serializable tournament team entry with id, name, logo, owner id and rank.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentTeam
	{
		public long id;
		public string name;
		public int logo;
		public long ownerId;
		public int rank;
	}
}
