/*
 * ScriptableObject asset whose serialized list holds CapitalizedCompanySpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapitalizedCompanySpecList : ScriptableObject
{
	public List<CapitalizedCompanySpec> list = new List<CapitalizedCompanySpec>();
}
