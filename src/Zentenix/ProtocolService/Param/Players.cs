/*
 * Serializable wrapper around a single Int64 player id.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class Players {
		public Int64 playerId;
	}
}
