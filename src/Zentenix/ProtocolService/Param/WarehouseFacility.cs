/*
 * Serializable stored facility with ids, type, explanation text, lists of effects and
 * compatibilities, and a separate effectId int list.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class WarehouseFacility
	{
		public int facilityId;
		public long townItemId;
		public int facilityType;
		public string explanation;
		public List<Effects> effects;
		public List<FacilityCompatibility> facilityCompatibilities;
		public List<int> effectId;
	}
}
