/*
 * Serializable record of a level with its sponsor count and capacity.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class FrameInfo {
		public Int32 level;
		public Int32 sponsorCount;
		public Int32 capacity;
	}
}
