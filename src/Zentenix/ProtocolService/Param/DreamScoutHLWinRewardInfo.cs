/*
 * Marked serializable, it pairs execute_num and reward_point with one RewardInfo.
 */
using System;

namespace Zentenix.ProtocolService.Param
{
	[Serializable]
	public class DreamScoutHLWinRewardInfo 
	{
		public int execute_num;
		public int reward_point;
		public RewardInfo reward;
	}
}
