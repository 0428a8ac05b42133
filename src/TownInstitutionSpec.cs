/*
 * One institution for each InstitutionId, with its company, level, model name, category and
 * subcategory, and a Length by Width size. Sponsor and offer integers follow. It shares the
 * CompanyId field name with TownInstitutionCompatibilitySpec, and the rows sit in a
 * ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TownInstitutionSpec {
	public int InstitutionId;
	public int CompanyId;
	public string CompanyName;
	public int Level;
	public string Model;
	public int Category;
	public int SubCategory;
	public int Length;
	public int Width;
	public int Condition1;
	public int SponsorPeriod;
	public int SponsorYp;
	public int OfferConditionId;
	public int OfferQuota;
	public int OfferBonusYp;
}

public class TownInstitutionSpecList : ScriptableObject {
	public List<TownInstitutionSpec> list= new List<TownInstitutionSpec>();
}
