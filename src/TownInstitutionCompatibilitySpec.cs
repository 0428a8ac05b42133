/*
 * Links a company ID to a target company ID with a type and a range, plus four effect integers for
 * life, traffic, economy and amusement. The rows are kept in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TownInstitutionCompatibilitySpec {
	public int CompanyId;
	public int TargetCompanyId;
	public int Type;
	public int Range;
	public int EffectLife;
	public int EffectTraffic;
	public int EffectEconomy;
	public int EffectAmusement;
}

public class TownInstitutionCompatibilitySpecList : ScriptableObject {
	public List<TownInstitutionCompatibilitySpec> list= new List<TownInstitutionCompatibilitySpec>();
}
