/*
 * Serializable id and name pair for a team.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TeamNameInfo
	{
		public long id;
		public string name;
	}
}
