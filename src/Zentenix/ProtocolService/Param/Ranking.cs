/*
 * Serializable standings row in which victories is the only Double; every other number, including
 * rank, behind, lastwin and lastlose, is Int32.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class Ranking {
		public Int32 rank;
		public String name;
		public Int32 win;
		public Int32 lose;
		public Int32 draw;
		public Double victories;
		public Int32 behind;
		public Int32 lastwin;
		public Int32 lastlose;
	}
}
