/*
 * Serializable scout entry with an id, a name, a lock flag, a level and a list of Select options.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class BonusScoutInfo {
		public Int32 scoutId;
		public String name;
		public Int32 lockFlag;
		public Int32 level;
		public List<Select> selects;
	}
}
