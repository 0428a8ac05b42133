/*
 * Maps an aptitude level to a point value; the ScriptableObject list holds these rows as one Unity
 * asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AptitudeBattingLinkagePointSpec {
	public int AptitudeLevel;
	public int Point;
}

public class AptitudeBattingLinkagePointSpecList : ScriptableObject {
	public List<AptitudeBattingLinkagePointSpec> list= new List<AptitudeBattingLinkagePointSpec>();
}
