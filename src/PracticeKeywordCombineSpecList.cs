/*
 * ScriptableObject asset whose serialized list holds PracticeKeywordCombineSpec records, starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PracticeKeywordCombineSpecList : ScriptableObject
{
	public List<PracticeKeywordCombineSpec> list = new List<PracticeKeywordCombineSpec>();
}
