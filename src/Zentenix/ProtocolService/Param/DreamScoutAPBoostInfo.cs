/*
 * Marked serializable, it groups the consumption, win_num_bonus and boost_rate ints.
 */
using System;

namespace Zentenix.ProtocolService.Param
{
	[Serializable]
	public class DreamScoutAPBoostInfo 
	{
		public int consumption;
		public int win_num_bonus;
		public int boost_rate;
	}
}
