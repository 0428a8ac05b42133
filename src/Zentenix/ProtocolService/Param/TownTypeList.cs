/*
 * Serializable entry with levelChange and unseen values and two TownTypeInfo objects, occurs and
 * next.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class TownTypeList {
		public Int32 levelChange;
		public Int32 unseen;
		public TownTypeInfo occurs;
		public TownTypeInfo next;
	}
}
