/*
 * Serializable plan line record: Int64 line and player ids, a category, a status, a plan id, and
 * endTime as a string.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class FanServicePlanLineInfo {
		public Int64 planLineId;
		public Int32 category;
		public Int32 status;
		public Int32 planId;
		public Int64 playerId;
		public String endTime;
	}
}
