/*
 * Serializable pair of PlayerResult records, one for a fielder and one for a pitcher.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class ResultRank {
		public PlayerResult fielderInfo;
		public PlayerResult pitcherInfo;
	}
}
