/*
 * ScriptableObject asset whose serialized list holds SkillSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillSpecList : ScriptableObject
{
	public List<SkillSpec> list = new List<SkillSpec>();
}
