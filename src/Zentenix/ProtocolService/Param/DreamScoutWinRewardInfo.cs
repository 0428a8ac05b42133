/*
 * Marked serializable, it pairs team_no and criteria_value with one RewardInfo.
 */
using System;

namespace Zentenix.ProtocolService.Param
{
	[Serializable]
	public class DreamScoutWinRewardInfo 
	{
		public int team_no;
		public int criteria_value;
		public RewardInfo reward;
	}
}
