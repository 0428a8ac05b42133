/*
 * Serializable achievement entry holding a title and a prize given by name, type, id and count.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TrainingCampAchieveInfo
	{
		public string title;
		public string prizeName;
		public int prizeType;
		public int prizeId;
		public int prizeNum;
	}
}
