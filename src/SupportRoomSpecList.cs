/*
 * ScriptableObject asset whose serialized list holds SupportRoomSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportRoomSpecList : ScriptableObject
{
	public List<SupportRoomSpec> list = new List<SupportRoomSpec>();
}
