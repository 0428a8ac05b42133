/*
 * Holds a list of WarehouseFacility entries as one serializable object.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class WarehouseFacilityLists 
	{
		public List<WarehouseFacility> warehouseFacility;
	}
}
