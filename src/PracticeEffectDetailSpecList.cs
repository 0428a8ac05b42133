/*
 * ScriptableObject asset whose serialized list holds PracticeEffectDetailSpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PracticeEffectDetailSpecList : ScriptableObject
{
	public List<PracticeEffectDetailSpec> list = new List<PracticeEffectDetailSpec>();
}
