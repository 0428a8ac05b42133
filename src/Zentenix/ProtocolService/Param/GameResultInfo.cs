/*
 * Serializable result line: player and info strings, followed by first, second, third, defense and
 * status as Int32.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class GameResultInfo {
		public String player;
		public String info;
		public Int32 first;
		public Int32 second;
		public Int32 third;
		public Int32 defense;
		public Int32 status;
	}
}
