/*
 * Serializable history entry: a date kept as a string, plus a category, a plan id and an action.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class FanServiceHistory {
		public String date;
		public Int32 category;
		public Int32 planId;
		public Int32 action;
	}
}
