/*
 * Serializable row of three Int32 values: fromWin, toWin and count.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class HighAndLowRewardList {
		public Int32 fromWin;
		public Int32 toWin;
		public Int32 count;
	}
}
