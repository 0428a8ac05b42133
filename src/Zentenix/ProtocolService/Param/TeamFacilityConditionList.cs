/*
 * Serializable list of PreparationCondition entries, keyed by a facility type and level.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TeamFacilityConditionList
	{
		public int type;
		public int level;
		public List<PreparationCondition> conditions;
	}
}
