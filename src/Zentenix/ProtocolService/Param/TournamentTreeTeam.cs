/*
 * Serializable tree team entry with id, name, logo, power and type.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;

	[Serializable]
	public class TournamentTreeTeam
	{
		public long id;
		public string name;
		public int logo;
		public int power;
		public int type;
	}
}
