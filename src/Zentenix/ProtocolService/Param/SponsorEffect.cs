/*
 * Serializable sponsor effect with an id, explanation and comment text, a day, a list of
 * ContractCompany entries, an action and a status.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class SponsorEffect {
		public Int32 effectId;
		public String explanation;
		public String comment;
		public Int32 day;
		public List<ContractCompany> contractCompanyList;
		public Int32 action;
		public Int32 status;
	}
}
