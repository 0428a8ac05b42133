/*
 * Serializable wrapper for a single Double value inside PlayerResult.resultList.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class Results {
		public Double value;
	}
}
