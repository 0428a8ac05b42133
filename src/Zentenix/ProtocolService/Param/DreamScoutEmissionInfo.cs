/*
 * Marked serializable, it pairs an int cost with a double rate.
 */
using System;

namespace Zentenix.ProtocolService.Param
{
	[Serializable]
	public class DreamScoutEmissionInfo 
	{
		public int cost;
		public double rate;
	}
}
