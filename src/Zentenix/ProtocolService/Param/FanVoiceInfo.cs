/*
 * Serializable record linking a voice id, a card id and an Int64 player id.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class FanVoiceInfo {
		public Int32 voiceId;
		public Int32 cardId;
		public Int64 originalPlayerId;
	}
}
