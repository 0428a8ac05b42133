/*
 * Serializable skill facility state: level, slot, unlock with its unlockMax, and change.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SkillFacility {
		public Int32 level;
		public Int32 slot;
		public Int32 unlock;
		public Int32 unlockMax;
		public Int32 change;
	}
}
