/*
 * Serializable record of one built facility: ids, type, level, text, an Effects list, levelup and
 * move costs, a status, and a separate list of Int32 effect ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class BuiltFacilityList {
		public Int64 townItemId;
		public Int32 facilityId;
		public Int32 facilityType;
		public String explanation;
		public Int32 level;
		public List<Effects> effects;
		public LevelupCost levelupCost;
		public MoveCost moveCost;
        public Int32 status;
		public List<Int32> effectId;
	}
}
