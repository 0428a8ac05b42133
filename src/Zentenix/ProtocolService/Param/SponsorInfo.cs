/*
 * Serializable sponsor entry: id, no, yp, day, isBonus and record as Int32, timeLimit as a string,
 * and a status.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SponsorInfo {
		public Int32 sponsorId;
		public Int32 no;
		public Int32 yp;
		public Int32 day;
		public Int32 isBonus;
		public Int32 record;
		public String timeLimit;
		public Int32 status;
	}
}
