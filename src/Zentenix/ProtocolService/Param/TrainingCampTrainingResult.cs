/*
 * Serializable exp and rare ints for one parameter type.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TrainingCampTrainingResult
	{
		public int parameterType;
		public int exp;
		public int rare;
	}
}
