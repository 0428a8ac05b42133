/*
 * Serializable row of slot, yp and level, as listed in the GetSkillSlotPrice reply.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SlotPrice {
		public Int32 slot;
		public Int32 yp;
		public Int32 level;
	}
}
