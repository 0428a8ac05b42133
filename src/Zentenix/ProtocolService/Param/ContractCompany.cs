/*
 * Serializable pair of Int32 values: a company id and its status.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class ContractCompany {
		public Int32 id;
		public Int32 status;
	}
}
