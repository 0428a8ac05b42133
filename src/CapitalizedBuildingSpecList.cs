/*
 * ScriptableObject asset whose serialized list holds CapitalizedBuildingSpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapitalizedBuildingSpecList : ScriptableObject
{
	public List<CapitalizedBuildingSpec> list = new List<CapitalizedBuildingSpec>();
}
