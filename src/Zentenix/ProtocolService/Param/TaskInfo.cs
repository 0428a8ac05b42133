/*
 * Serializable task record for one facility, with ids, levels before and after, base cost,
 * frameNum and a compTime that stays an unparsed string.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TaskInfo
	{
		public long taskId;
		public long townItemId;
		public int taskType;
		public int facilityKind;
		public int facilityType;
		public int facilityId;
		public int levelBefore;
		public int levelAfter;
		public int baseCost;
		public string compTime;
		public int frameNum;
	}
}
