/*
 * Points used for one parameter type, plus its list of range-and-exp conditions.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TrainingCampParameterUpInfo
	{
		public int parameterType;
		public int usedPoint;
		public List<TrainingCampParameterUpCondition> conditions;
	}
}
