/*
 * Serializable facility offer: id, type and explanation, its Effects, a specialOffer value, two
 * kinds of compatibility list and an offerYp amount.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class HomeTownFacilityList {
		public Int32 facilityId;
		public Int32 facilityType;
		public String explanation;
		public List<Effects> effects;
		public Int32 specialOffer;
		public List<FacilityCompatibility> facilityCompatibilities;
		public List<CompatibilityEffect> compatibilityEffects;
		public Int32 offerYp;
	}
}
