/*
 * Serializable effect record with an id, a type and a value.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class EventEffect {
		public Int32 id;
		public Int32 type;
		public Int32 value;
	}
}
