/*
 * Serializable town type: an id, an icon, a level, an effect text, and a list of TownTypeCondition
 * entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class TownTypeInfo {
		public Int32 typeId;
		public Int32 icon;
		public Int32 level;
		public String effect;
		public List<TownTypeCondition> condition;
	}
}
