/*
 * One range from rangeStart to rangeEnd with the exp it requires.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TrainingCampParameterUpCondition
	{
		public int rangeStart;
		public int rangeEnd;
		public int requireExp;
	}
}
