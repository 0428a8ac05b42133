/*
 * Serializable wrapper holding a single list of BuiltFacilityList records.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class BuiltFacilityLists {
		public List<BuiltFacilityList> builtFacilityList;
	}
}
