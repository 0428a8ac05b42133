/*
 * Serializable record of three Int32 values: top, cleanup and bottom.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class BattingOrderLevel {
		public Int32 top;
		public Int32 cleanup;
		public Int32 bottom;
	}
}
