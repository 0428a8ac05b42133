/*
 * Maps a rarity integer to a point value; a ScriptableObject list holds all the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerBattingLinkagePointSpec {
	public int Rarity;
	public int Point;
}

public class ManagerBattingLinkagePointSpecList : ScriptableObject {
	public List<ManagerBattingLinkagePointSpec> list= new List<ManagerBattingLinkagePointSpec>();
}
