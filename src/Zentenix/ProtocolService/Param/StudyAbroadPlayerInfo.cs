/*
 * Serializable record of one player's stay abroad, with ids, place, counters and two rates, all
 * held as plain integers.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class StudyAbroadPlayerInfo
	{
		public long playerId;
		public int cardId;
		public int times;
		public int restDays;
		public int placeId;
		public int isHighestSuccess;
		public int uppingExplosionRate;
		public int explosionRate;
	}
}
