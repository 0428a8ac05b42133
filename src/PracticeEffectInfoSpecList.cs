/*
 * ScriptableObject asset whose serialized list holds PracticeEffectInfoSpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PracticeEffectInfoSpecList : ScriptableObject
{
	public List<PracticeEffectInfoSpec> list = new List<PracticeEffectInfoSpec>();
}
