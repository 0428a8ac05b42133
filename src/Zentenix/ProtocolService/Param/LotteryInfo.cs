/*
 * Serializable lottery entry with an item id, a yp amount and a type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class LotteryInfo {
		public Int32 itemId;
		public Int32 yp;
		public Int32 type;
	}
}
