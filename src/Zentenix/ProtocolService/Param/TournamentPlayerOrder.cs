/*
 * One player card in a tournament order, with original player id, rarity and position.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentPlayerOrder
	{
		public long playerCardId;
		public long originalPlayerId;
		public int rarity;
		public int position;
	}
}
