/*
 * Marked serializable, it ties rank_begin and rank_end to a RewardInfo list.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService.Param
{
	[Serializable]
	public class DreamScoutRankedRewardInfo 
	{
		public int rank_begin;
		public int rank_end;
		public List<RewardInfo> reward_list;
	}
}
