/*
 * One team color number with an isNew int flag and a list of player ids.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TeamColorInfo
	{
		public int teamColorNo;
		public int isNew;
		public List<long> playerIds;
	}
}
