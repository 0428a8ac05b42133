/*
 * ScriptableObject asset whose serialized list holds SkillInstitutionLevelSpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillInstitutionLevelSpecList : ScriptableObject
{
	public List<SkillInstitutionLevelSpec> list = new List<SkillInstitutionLevelSpec>();
}
