/*
 * Serializable entry of SkillBoardInfo.massList with X and Y positions, a skill id, and main and
 * sub types.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class MassInfo {
		public Int32 positionX;
		public Int32 positionY;
		public Int32 skillId;
		public Int32 mainType;
		public Int32 subType;
	}
}
