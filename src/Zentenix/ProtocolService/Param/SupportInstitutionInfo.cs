/*
 * Serializable institution entry: type, yp, a sales flag, and two SupportRoomInfo lists, rooms and
 * platinum_rooms.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SupportInstitutionInfo {
		public Int32 type;
		public Int32 yp;
		public Int32 salesFlag;
		public List<SupportRoomInfo> rooms;
		public List<SupportRoomInfo> platinum_rooms;
	}
}
