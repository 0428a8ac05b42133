/*
 * Serializable skill record: ids, kind, rank, recyclSp, twelve numbered Int32 params and a count.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SkillInfo {
		public Int32 skillId;
		public Int32 itemId;
		public Int32 kind;
		public Int32 rank;
		public Int32 recyclSp;
		/// <summary>
		/// param1 to param12 are separate fields rather than an array, so each one must be read by
		/// name.
		/// </summary>
		public Int32 param1;
		public Int32 param2;
		public Int32 param3;
		public Int32 param4;
		public Int32 param5;
		public Int32 param6;
		public Int32 param7;
		public Int32 param8;
		public Int32 param9;
		public Int32 param10;
		public Int32 param11;
		public Int32 param12;
		public Int32 count;
	}
}
