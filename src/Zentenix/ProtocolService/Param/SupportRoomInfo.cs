/*
 * Serializable room state: Int64 room and player ids, a status, an endTime string and
 * unorganizedFlag.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SupportRoomInfo {
		public Int64 roomId;
		public Int32 status;
		public String endTime;
		public Int64 playerId;
		public Int32 unorganizedFlag;
	}
}
