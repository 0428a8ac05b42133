/*
 * Serializable pair of Int32 values: vacant and status.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SponsorStatusInfo {
		public Int32 vacant;
		public Int32 status;
	}
}
