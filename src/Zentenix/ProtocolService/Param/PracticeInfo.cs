/*
 * Serializable practice record: no, practiceId, level, a time string, fieldLevel and status.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class PracticeInfo {
		public Int32 no;
		public Int32 practiceId;
		public Int32 level;
		public String time;
		public Int32 fieldLevel;
		public Int32 status;
	}
}
