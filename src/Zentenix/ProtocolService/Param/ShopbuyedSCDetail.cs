/*
 * Serializable purchase detail: id, type, changeSC, item id and item count, a detail text and an
 * update date string.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class ShopbuyedSCDetail {
		public Int32 id;
		public Int32 type;
		public Int32 changeSC;
		public Int32 itemid;
		public Int32 itemnum;
		public String detail;
		public String updateDate;
	}
}
