/*
 * Reward entry with exp, a prize given by type, id and count, and clear and pickupFlag ints.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TrainingCampRewardInfo
	{
		public int exp;
		public int prizeType;
		public int prizeId;
		public int prizeNum;
		public int clear;
		public int pickupFlag;
	}
}
