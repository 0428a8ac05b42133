/*
 * Groups facility lists under one subCategoryId; facilityLists stays null until something assigns
 * it.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class SubCategoryFacilityList
	{
		public int subCategoryId;
		public List<FacilityList> facilityLists;
	}
}
