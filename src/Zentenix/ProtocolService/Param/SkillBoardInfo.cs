/*
 * Serializable skill board state: ids, type, gained skills, counters, the player's X and Y
 * position, passed cells as separate X and Y lists, and the MassInfo cells.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SkillBoardInfo {
		public Int32 id;
		public Int32 mid;
		public Int32 type;
		public List<Int32> getSkills;
		public Int32 changeNum;
		public Int32 ticketNum;
		public Int32 lotteryNum;
		public Int32 playerPositionX;
		public Int32 playerPositionY;
		public List<Int32> passedMassXList;
		public List<Int32> passedMassYList;
		public List<MassInfo> massList;
	}
}
