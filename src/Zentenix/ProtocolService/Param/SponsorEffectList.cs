/*
 * Serializable wrapper holding one list of SponsorEffect, which forms the inner level of the
 * GetSponsorEffect reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SponsorEffectList {
		public List<SponsorEffect> sponsorEffectLists;
	}
}
