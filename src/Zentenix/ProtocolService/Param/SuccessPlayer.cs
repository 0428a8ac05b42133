/*
 * Serializable pair of player and card ids with a list of double results.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class SuccessPlayer
	{
		public long playerId;
		public long playerCardId;
		public List<double> results;
	}
}
