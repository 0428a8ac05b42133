/*
 * ScriptableObject asset whose serialized list holds SupportCenterSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportCenterSpecList : ScriptableObject
{
	public List<SupportCenterSpec> list = new List<SupportCenterSpec>();
}
