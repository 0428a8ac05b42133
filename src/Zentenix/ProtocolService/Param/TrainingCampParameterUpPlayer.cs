/*
 * Serializable player id with a list of int points.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TrainingCampParameterUpPlayer
	{
		public long playerId;
		public List<int> pointList;
	}
}
