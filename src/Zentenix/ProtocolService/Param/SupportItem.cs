/*
 * Serializable item entry with id, mid and num.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SupportItem {
		public Int32 id;
		public Int32 mid;
		public Int32 num;
	}
}
