/*
 * Serializable condition: an Int32 type, a Double val and an Int32 check.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class TownTypeCondition {
		public Int32 type;
		public Double val;
		public Int32 check;
	}
}
