/*
 * ScriptableObject asset whose serialized list holds PracticeKeywordSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PracticeKeywordSpecList : ScriptableObject
{
	public List<PracticeKeywordSpec> list = new List<PracticeKeywordSpec>();
}
