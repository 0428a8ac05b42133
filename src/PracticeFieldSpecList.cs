/*
 * ScriptableObject asset whose serialized list holds PracticeFieldSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PracticeFieldSpecList : ScriptableObject
{
	public List<PracticeFieldSpec> list = new List<PracticeFieldSpec>();
}
