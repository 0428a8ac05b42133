/*
 * Serializable owner and team summary in which isPlatinum is an int flag and platinumEndAt is a
 * date string.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class UserInfo
	{
		public long ownerId;
		public string ownerName;
		public int ownerLevel;
		public long teamId;
		public string teamName;
		public int teamIcon;
		public int homeId;
		public int isPlatinum;
		public string platinumEndAt;
	}
}
