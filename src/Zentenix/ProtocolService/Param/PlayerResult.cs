/*
 * Serializable per-player record used by ResultRank; all its id and name fields are Int32, and its
 * values arrive as a list of Results.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class PlayerResult {
		public Int32 playerId;
		public Int32 playerName;
		public Int32 cardId;
		public Int32 teamId;
		public Int32 teamName;
        public Int32 ownerId;
        public Int32 ownerName;
        public Int32 medalId;
		public Int32 type;
		public List<Results> resultList;
	}
}
